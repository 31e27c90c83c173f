/*
 * Welding arm id, the string the mess hall door checks, and cost.
 */
using UnityEngine;

public class WeldingArm
{
    public string id = "WELDING_ARM";
    public int cost = 35;
}
