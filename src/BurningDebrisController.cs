/*
 * Burning debris that blocks the player until it is put out. Touching it without the
 * FIRE_EXTINGUISHER upgrade only shows a warning. With the upgrade, the player is frozen while a
 * looping sound plays. After seven seconds the sound stops, and unless the world is in new-day
 * mode the player gains scrap, can move again and the debris is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurningDebrisController : MonoBehaviour
{
    public AudioClip fireExtinguishAudio;
    private AudioSource audioSource;
    private MessageSystemManager messageSystemManager;
    private world world;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = fireExtinguishAudio;
        audioSource.loop = true;
        audioSource.volume = 0.5f;
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();
        world = GameObject.FindObjectOfType<world>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Extinguish() {
        player player = GameObject.FindObjectOfType<player>();
        // The message lasts seven seconds, the same as the wait, so it clears as the fire goes
        // out.
        messageSystemManager.displaySystemMessage("Extinguishing fire...", 7);
        yield return new WaitForSeconds(7);
        audioSource.Stop();
        if(!world.inNewDayMode) {
            // The int overload of Random.Range excludes its upper bound, so each fire yields 3, 4
            // or 5 scrap.
            world.scrap += Random.Range(3, 6);
            player.canMove = true;
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            player player = GameObject.FindObjectOfType<player>();
            if(player.activeUpgrades.Find(id => id == "FIRE_EXTINGUISHER") == null) {
                messageSystemManager.displaySystemMessage("This debris if on fire. I need to extinguish it first.");
            } else {
                audioSource.Play();
                player.canMove = false;
                StartCoroutine(Extinguish());
            }
        }
    }
}
