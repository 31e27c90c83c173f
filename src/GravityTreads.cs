/*
 * Gravity treads id, the same string the control room door checks, and cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class GravityTreads
{
    public string id = "GRAVITY_TREADS";
    public int cost = 150;
}
