/*
 * Defines the mess hall as an 11 by 15 tile block at x 0 to 10, y 14 to 28, and rolls twenty
 * rubble spots across it once. While the hall is not stabilized, populate creates that rubble,
 * four fixed tables, the stove and a fire extinguisher at (7, 28) on the top row.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessHall
{
    public bool isStabilized;
    private int messHallXOffset;
    private int messHallYOffset = 14;
    private world worldInstance;
    
    private int rubbleToCreate = 20;
    private List<Vector3> rubbleVectors = new List<Vector3>();

    private List<Vector3> tableVectors = new List<Vector3>();
    /// <summary>
    /// Half-unit coordinates, unlike the integer grid spots, passed through unchanged as a Vector3.
    /// </summary>
    private Vector3 stoveVector = new Vector3(5.5f, 27.5f, 0);

    public MessHall(world world) {
        this.worldInstance = world;
        //Create the Mess Hall room
        for(int x = 0; x < 11; x++) {
            for(int y = 0; y < 15; y++) {
                this.worldInstance.setTileAtPosition(x + messHallXOffset, y + messHallYOffset, "MESS_HALL");
            }
        }

        //Add rubble at random locations
        for(int i = 0; i < rubbleToCreate; i++) {
            //place rubble
            int xVal = Random.Range(0, 11) + messHallXOffset;
            // The lower bounds are 0 here, unlike the main room, so rubble may fall on any tile of
            // the hall, edges included.
            int yVal = Random.Range(0, 15) + messHallYOffset;
            this.rubbleVectors.Add(new Vector3(xVal, yVal, 0));
        }

        tableVectors.Add(new Vector3(3, 18, 0));
        tableVectors.Add(new Vector3(8, 18, 0));
        tableVectors.Add(new Vector3(3, 24, 0));
        tableVectors.Add(new Vector3(8, 24, 0));

    }

    public void populate() {
        if(!isStabilized) {
            foreach(Vector3 vec in rubbleVectors) {
                worldInstance.createRubbleAtLocation((int)vec.x, (int)vec.y);
            }
            foreach(Vector3 vec in tableVectors) {
                worldInstance.createTableAtLocation(vec);
            }
            worldInstance.createStoveAtLocation(stoveVector);
            worldInstance.createFireExtinguisherAtLocation(7,28);
        }
    }
}
