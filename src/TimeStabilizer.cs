/*
 * Time stabilizer id, the string that enables the place button, and cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeStabilizer
{
    public string id = "TIME_STABILIZER";
    public int cost = 200;
}
