/*
 * Defines the 11 by 10 main room at x 0 to 10, y 0 to 9, because both offsets stay at zero. It
 * picks five rubble positions and five crate positions once, and populate creates them while the
 * room is not stabilized.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainRoom
{
    public bool isStabilized;
    private int mainRoomXOffset;
    private int mainRoomYOffset;
    private world worldInstance;
    
    private int rubbleToCreate = 5;
    private List<Vector3> rubbleVectors = new List<Vector3>();
    private List<Vector3> crateVectors = new List<Vector3>();

    public MainRoom(world world) {
        this.worldInstance = world;
        //Create the Main Room
        for(int x = 0; x < 11; x++) {
            for(int y = 0; y < 10; y++) {
                this.worldInstance.setTileAtPosition(x + mainRoomXOffset, y + mainRoomYOffset, "MAIN_ROOM");
            }
        }

        //Add rubble at random locations
        for(int i = 0; i < rubbleToCreate; i++) {
            //place rubble
            int xVal = Random.Range(1, 10) + mainRoomXOffset;
            int yVal = Random.Range(1, 10) + mainRoomYOffset;
            this.rubbleVectors.Add(new Vector3(xVal, yVal, 0));
        }

        //add Crates at random locations
        for(int i = 0; i < 5; i++) {
            // Both coordinates run from 1 to 9, which keeps crates and rubble off the left, right
            // and bottom edges of the room.
            int xVal = Random.Range(1, 10) + mainRoomXOffset;
            int yVal = Random.Range(1, 10) + mainRoomYOffset;
            this.crateVectors.Add(new Vector3(xVal, yVal, 0));
        }
    }

    /// <summary>
    /// Each call creates objects again at the same stored spots, because the positions are never
    /// re-rolled.
    /// </summary>
    public void populate() {
        if(!isStabilized) {
            foreach(Vector3 vec in rubbleVectors) {
                worldInstance.createRubbleAtLocation((int)vec.x, (int)vec.y);
            }
            foreach(Vector3 vec in this.crateVectors) {
                worldInstance.createCrateAtLocation((int)vec.x, (int)vec.y);
            }
        }
    }

}
