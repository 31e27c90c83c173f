/*
 * Console that resets the engine room code. On player contact it freezes the player and plays a
 * sound. After three seconds it frees the player, picks a new code and stores it on the world,
 * where the door and the security pad compare against it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class ControlPanelController : MonoBehaviour
{
    public AudioClip hackerAudio;
    private AudioSource audioSource;
    private MessageSystemManager messageSystemManager;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = hackerAudio;
        audioSource.volume = 0.3f;
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            messageSystemManager.displaySystemMessage("Connecting to console... overriding engine room security code...");
            GameObject.FindObjectOfType<player>().canMove = false;
            audioSource.Play();
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        GameObject.FindObjectOfType<player>().canMove = true;
        // The int overload excludes 10000, so the code is always four digits, 1000 to 9999, which
        // fits the pad's four-character limit.
        string newCode = Random.Range(1000, 10000).ToString();
        messageSystemManager.displaySystemMessage("Security code overidden! The code is now " + newCode);
        GameObject.FindObjectOfType<world>().securityCode = newCode;
    }
}
