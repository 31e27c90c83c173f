/*
 * Sells upgrades to the player in exchange for scrap held by world. Each purchase method reads the
 * current cost from world's upgradeController and compares it with world.scrap. On success it
 * plays the fabrication sound, posts a message, subtracts the cost and records an upgrade id in
 * the player's activeUpgrades list; otherwise it only posts a shortage message. Start must run
 * first, because it looks up world, the message manager and the player and creates the audio
 * source used for playback.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class fabricator : MonoBehaviour
{
    private world world;
    private player player;

    public MessageSystemManager messageSystemManager;
    
    public AudioClip fabricateAudio;
    public AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        world = FindObjectOfType<world>();
        messageSystemManager = FindObjectOfType<MessageSystemManager>();
        player = FindObjectOfType<player>();
        // A new AudioSource is added here and given the fabrication clip; purchases play it with
        // PlayOneShot, so back-to-back purchases overlap instead of cutting each other off.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = fabricateAudio;

        

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void purchaseBatteryUpgrade()
    {
        // The check is inclusive: with 5 scrap and a cost of 5 the purchase goes through and
        // leaves 0 scrap.
        if (world.scrap >= world.upgradeController.GetBatteryUpgrade().batteryCost)
        {
            audioSource.PlayOneShot(fabricateAudio);
            // Unlike the other purchases, this one changes the player directly: the maximum
            // battery becomes 60 and the charge is refilled to it, so the message reports 60.
            FindObjectOfType<player>().maxBatteryLife = 60f;
            FindObjectOfType<player>().batteryLife = FindObjectOfType<player>().maxBatteryLife;
            messageSystemManager.displaySystemMessage("Battery repaired. Battery power at " + FindObjectOfType<player>().batteryLife);

            world.scrap -= world.upgradeController.GetBatteryUpgrade().batteryCost;
            // Recorded under a fixed string id, whereas the other purchases use the id supplied by
            // their upgrade object.
            player.activeUpgrades.Add("BATTERY_UPGRADE");
        } else
        {
            messageSystemManager.displaySystemMessage("Not enough scrap to fabricate a battery upgrade.");
        }
    }

    public void purchaseWeldingArmUpgrade()
    {
        // The upgrade object is fetched once, and its cost serves both the check and the
        // deduction.
        WeldingArm wa = world.upgradeController.GetWeldingArmUpgrade();
        if (world.scrap >= wa.cost)
        {
            audioSource.PlayOneShot(fabricateAudio);
            messageSystemManager.displaySystemMessage("Welding Arm upgrade fabricated and installed.");
            world.scrap -= wa.cost;
            FindObjectOfType<player>().activeUpgrades.Add(wa.id);
        } else
        {
            messageSystemManager.displaySystemMessage("Not enough scrap to fabricate a Welding Arm upgrade!");
        }
    }

    public void purchaseGravityTreads()
    {
        GravityTreads gt = world.upgradeController.GetGravityTreadsUpgrade();
        if (world.scrap >= gt.cost)
        {
            audioSource.PlayOneShot(fabricateAudio);
            messageSystemManager.displaySystemMessage("Gravity Treads upgrade fabricated and installed.");
            world.scrap -= gt.cost;
            FindObjectOfType<player>().activeUpgrades.Add(gt.id);
        }
        else
        {
            messageSystemManager.displaySystemMessage("Not enough scrap to fabricate Gravity Treads.");
        }
    }

    public void purchaseMiniNuclearCore()
    {
        MiniNuclearCore mn = world.upgradeController.GetMiniNuclearCoreUpgrade();
        if (world.scrap >= mn.cost)
        {
            audioSource.PlayOneShot(fabricateAudio);
            messageSystemManager.displaySystemMessage("Mini Nuclear Core fabricated and installed. This should be powerful enough to jump start the engines.");
            world.scrap -= mn.cost;
            FindObjectOfType<player>().activeUpgrades.Add(mn.id);
        } else
        {
            messageSystemManager.displaySystemMessage("Not enough scrap to fabricate a Mini Nuclear Core.");
        }
    }

    public void purchaseTimeStabilizer()
    {
        TimeStabilizer ts = world.upgradeController.GetTimeStabilizer();
        if (world.scrap >= ts.cost)
        {
            audioSource.PlayOneShot(fabricateAudio);
            messageSystemManager.displaySystemMessage("Time Stabilizer fabricated. Place in a room to prevent the time loop from affecting the room.");
            world.scrap -= ts.cost;
            FindObjectOfType<player>().activeUpgrades.Add(ts.id);
        }
        else
        {
            messageSystemManager.displaySystemMessage("Not enough scrap to fabricate a Time Stabilizer.");
        }
    }
}
