/*
 * Builds the control room's tile shape and rolls random burning-debris spots once, at
 * construction. While the room is not stabilized, populate spawns debris at those stored spots
 * plus five fixed ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControlRoom
{
    public bool isStabilized;
    private world worldInstance;
    
    private int controlRoomXOffset = -14;
    private int controlRoomYOffset = 3;

    private int randomBurningRubbleToCreate = 20;
    private List<Vector3> burningRubbleVectors = new List<Vector3>();

    public ControlRoom(world world) {
        this.worldInstance = world;

        // Column height grows by two after each of the first two columns and shrinks by two after
        // column 8, while the y offset moves the opposite way so each column stays centred on y 5.
        // For example, x -14 covers y 3 to 7, x -12 to -5 cover y 1 to 9, and x -1 covers only y
        // 5.
        var rowSize = 5;
        //Create the Control Room
        for(int x = 0; x < 14; x++) {
            for(int y = 0; y < rowSize; y++) {
                this.worldInstance.setTileAtPosition(x + controlRoomXOffset, y + controlRoomYOffset, "CONTROL_ROOM");
            }
            if(x < 2) {
                rowSize += 2;
                controlRoomYOffset -= 1;
            } else if(x > 8) {
                rowSize -= 2;
                controlRoomYOffset += 1;
            }
        }

        for(int i = 0; i < randomBurningRubbleToCreate; i++) {

            // x runs from -14 to -5, and each branch keeps y inside that column's tile span or
            // narrower; for example, x -14 gives y 3 to 7.
            int tempX = Random.Range(-14, -4);
            int tempY;
            if(tempX == -14 || tempX == -5) {
                tempY = Random.Range(3, 8);    
            } else if(tempX == -13 || tempX == -6) {
                tempY = Random.Range(2, 9);
            } else if(tempX == -4) {
                tempY = Random.Range(4, 7);
            } else if(tempX == -3) {
                tempY = 5;
            } else {
                tempY = Random.Range(1, 8);
            }

            this.burningRubbleVectors.Add(new Vector3(tempX, tempY, 0));
        }
    }

    public void populate() {
        if(!isStabilized) {
            foreach(Vector3 vec in this.burningRubbleVectors) {
                worldInstance.createBurningDebrisAtLocation((int)vec.x, (int)vec.y);
            }
            worldInstance.createBurningDebrisAtLocation(-2,5);
            worldInstance.createBurningDebrisAtLocation(-3,5);
            worldInstance.createBurningDebrisAtLocation(-4,4);
            worldInstance.createBurningDebrisAtLocation(-4,5);
            worldInstance.createBurningDebrisAtLocation(-4,6);
        }
    }
}
