/*
 * Obstacle the player breaks down by touching it. Movement freezes and a looping sound plays for
 * four seconds. Then the object is destroyed, rubble is created at its position, and movement
 * returns unless the world is in new-day mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class Destructable : MonoBehaviour
{
    public AudioClip deconstructAudio;
    private AudioSource audioSource;
    private MessageSystemManager messageSystemManager;
    private world world;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = deconstructAudio;
        audioSource.loop = true;
        world = GameObject.FindObjectOfType<world>();
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            world.player.canMove = false;
            audioSource.Play();
            StartCoroutine(Deconstruct());
        }
    }

    IEnumerator Deconstruct() {
        messageSystemManager.displaySystemMessage("Deconstructing...", 4);
        yield return new WaitForSeconds(4);
        audioSource.Stop();
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so the transform can still be read here.
        // The cast truncates toward zero, so 3.7 becomes 3 and -2.5 becomes -2.
        world.createRubbleAtLocation((int)this.transform.position.x, (int)this.transform.position.y);
        if(!world.inNewDayMode)
            world.player.canMove = true;
    }
}
