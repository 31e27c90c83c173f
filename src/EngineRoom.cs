/*
 * Builds a 5 by 12 tile block at x 14 to 18, y -1 to 10, and picks five rubble spots once. While
 * the room is not stabilized, populate places rubble at those spots.
 */
using System.Collections.Generic;
using UnityEngine;

public class EngineRoom
{
    public bool isStabilized;
    private world worldInstance;
    
    private int engineRoomXOffset = 14;
    private int engineRoomYOffset = -1;

    private int rubbleToCreate = 5;
    private List<Vector3> rubbleVectors = new List<Vector3>();

    public EngineRoom(world world) {
        this.worldInstance = world;

        //Create the EngineRoom
        for(int x = 0; x < 5; x++) {
            for(int y = 0; y < 12; y++) {
                this.worldInstance.setTileAtPosition(x + engineRoomXOffset, y + engineRoomYOffset, "ENGINE_ROOM");
            }
        }

        for(int i = 0; i < rubbleToCreate; i++) {
            int xVal = Random.Range(14, 19);
            // Exclusive upper bounds give x 14 to 18 and y 0 to 10, so rubble never lands on the
            // bottom row at y -1.
            int yVal = Random.Range(0, 11);
            this.rubbleVectors.Add(new Vector3(xVal, yVal, 0));
        }
    }

    public void populate() {
        if(!isStabilized) {
            foreach(Vector3 vec in rubbleVectors) {
                worldInstance.createRubbleAtLocation((int)vec.x, (int)vec.y);
            }
        }
    }
}
