/*
 * Holds one instance of each upgrade kind, all created in the constructor so they exist as soon as
 * the controller does. The getters return the stored fields without building anything new. world
 * creates one controller as a field initializer, and fabricator reads purchase costs and ids
 * through it.
 */
using UnityEngine;

public class upgradeController 
{
    private BatteryUpgrade batteryUpgrade;
    private WeldingArm weldingArm;
    private GravityTreads gravityTreads;
    private MiniNuclearCore miniNuclearCore;
    private TimeStabilizer timeStabilizer;
    private FireExtinguisher fireExtinguisher;

    public upgradeController() {
        batteryUpgrade = new BatteryUpgrade();
        weldingArm = new WeldingArm();
        gravityTreads = new GravityTreads();
        miniNuclearCore = new MiniNuclearCore();
        timeStabilizer = new TimeStabilizer();
        fireExtinguisher = new FireExtinguisher();
     }

    public BatteryUpgrade GetBatteryUpgrade()
    {
        return batteryUpgrade;
    }

    public WeldingArm GetWeldingArmUpgrade()
    {
        return weldingArm;
    }

    public GravityTreads GetGravityTreadsUpgrade()
    {
        return gravityTreads;
    }

    public MiniNuclearCore GetMiniNuclearCoreUpgrade()
    {
        return miniNuclearCore;
    }

    public TimeStabilizer GetTimeStabilizer()
    {
        return timeStabilizer;
    }

    public FireExtinguisher GetFireExtinguisher()
    {
        return fireExtinguisher;
    }
}
