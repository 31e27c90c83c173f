/*
 * Door whose response to player contact depends on its GameObject name. The mess door needs the
 * welding arm and is welded open over three seconds. The engine room door opens when the world's
 * code equals the code last submitted on the pad. The control room door needs gravity treads.
 * Opening removes the Rigidbody2D and BoxCollider2D and shows the open sprite, and reset puts them
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorController : MonoBehaviour
{
    public Sprite doorOpenSprite;
    public Sprite doorClosedSprite;
    public AudioClip weldingAudio;
    private AudioSource audioSource;
    private MessageSystemManager messageSystemManager;
    /// <summary>
    /// Holds afterWeld as the callback that Wait runs once the weld delay ends.
    /// </summary>
    private System.Action waitForWeldAction;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = weldingAudio;
        audioSource.loop = true;
        audioSource.volume = 0.5f;
        waitForWeldAction = afterWeld;
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Restores the closed sprite and adds each physics component only if it is absent, so calling
    /// this on a closed door creates no duplicates.
    /// </summary>
    public void reset() {
        gameObject.GetComponent<SpriteRenderer>().sprite = doorClosedSprite;
        if (null == gameObject.GetComponent<Rigidbody2D>())
            gameObject.AddComponent<Rigidbody2D>();
        if(null == gameObject.GetComponent<BoxCollider2D>())
            gameObject.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Shows a short message with the default ten-second display, waits numSeconds, then calls
    /// callback.
    /// </summary>
    IEnumerator Wait(int numSeconds, System.Action callback)
    {
        messageSystemManager.displaySystemMessage("kkksssh.....");
        yield return new WaitForSeconds(numSeconds);
        callback();
    }

    /// <summary>
    /// Finishes the weld: removing the body and collider lets the player pass, and the movement
    /// frozen on contact is restored.
    /// </summary>
    void afterWeld() {
        audioSource.Stop();
        Destroy(gameObject.GetComponent<Rigidbody2D>());
        Destroy(gameObject.GetComponent<BoxCollider2D>());
        gameObject.GetComponent<SpriteRenderer>().sprite = doorOpenSprite;
        GameObject.FindObjectOfType<player>().canMove = true;
    }

    /// <summary>
    /// The name checks are separate ifs, so a door with any other name only logs the hit.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            Debug.Log("player hit " + gameObject.name);
            if(gameObject.name == "DoorToMess") {
                player player = GameObject.FindObjectOfType<player>();
                if(player.activeUpgrades.Find(id => id == "WELDING_ARM") != null) {
                    audioSource.Play();
                    player.canMove = false;
                    StartCoroutine(Wait(3, waitForWeldAction));
                } else {
                    messageSystemManager.displaySystemMessage("The door is jammed! I'll need to weld my way through.");
                }
            }
            if(gameObject.name == "DoorToEngineRoom") {
                Debug.Log("Trying to open engine room. comparing " + GameObject.FindObjectOfType<world>().securityCode + " to entered code " + 
                    GameObject.FindObjectOfType<world>().securityCodeEntered);

                // securityCodeEntered is written by the pad's submit, so a later override at the
                // control panel makes this door refuse until the new code is entered.
                if(GameObject.FindObjectOfType<world>().securityCode == GameObject.FindObjectOfType<world>().securityCodeEntered) {
                    Destroy(gameObject.GetComponent<Rigidbody2D>());
                    Destroy(gameObject.GetComponent<BoxCollider2D>());
                    gameObject.GetComponent<SpriteRenderer>().sprite = doorOpenSprite;    
                }else {
                    messageSystemManager.displaySystemMessage("The engine room requires a code! Needs to be set in the control room.");
                }
            }
            if(gameObject.name == "DoorToControlRoom") {
                player player = GameObject.FindObjectOfType<player>();
                if(player.activeUpgrades.Find(id => id == "GRAVITY_TREADS") != null) {
                    Destroy(gameObject.GetComponent<Rigidbody2D>());
                    Destroy(gameObject.GetComponent<BoxCollider2D>());
                    gameObject.GetComponent<SpriteRenderer>().sprite = doorOpenSprite;
                }else {
                    messageSystemManager.displaySystemMessage("Sensors indicate gravity control is down in Control Room. Gravity treads required to safely enter.");
                }
            }


        }
    }

}
