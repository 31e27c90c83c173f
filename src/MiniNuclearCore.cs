/*
 * Nuclear core id, the string the engine checks before starting, and cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniNuclearCore
{
    public string id = "MINI_NUCLEAR_CORE";
    public int cost = 350;
}
