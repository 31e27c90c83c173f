/*
 * Pickup that adds the FIRE_EXTINGUISHER entry that burning debris checks for. It then removes
 * itself and tells the player what it is for.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireExtinguisherController : MonoBehaviour
{
    player player;
    private MessageSystemManager messageSystemManager;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindObjectOfType<player>();
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            player.activeUpgrades.Add("FIRE_EXTINGUISHER");
            Destroy(this.gameObject);
            messageSystemManager.displaySystemMessage("This should be enough to put out burning debris.");
        }
    }

    void reset() {
        // List.Remove drops only the first matching entry, so if the id was added twice one copy
        // remains.
        player.activeUpgrades.Remove("FIRE_EXTINGUISHER");
    }
}
