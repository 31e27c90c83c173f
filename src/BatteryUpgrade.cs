/*
 * Battery upgrade's id, as matched in player upgrade lists, and cost.
 */
using UnityEngine;

public class BatteryUpgrade
{
    public string id = "BATTERY_UPGRADE";
    public int batteryCost = 20;
}
