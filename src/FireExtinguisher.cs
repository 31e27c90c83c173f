/*
 * Fire extinguisher id, the string the burning debris checks for, and cost.
 */
using UnityEngine;

public class FireExtinguisher
{
    public string id = "FIRE_EXTINGUISHER";
    public int cost = 25;
}
