/*
 * A rubble pile the player clears by standing in its trigger. Entering freezes the player and
 * starts a looping sweep sound. Each physics step inside counts timeToClear down; once it goes
 * negative the sound stops, and outside new-day mode the player is released and paid the pile's
 * value, and the pile is destroyed.
 */
using UnityEngine;

public class rubble : MonoBehaviour
{
    public AudioClip sweepAudio;
    AudioSource audioSource;
    private world world;
    private MessageSystemManager messageSystemManager;
    public int value;
    public float timeToClear;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = sweepAudio;
        audioSource.loop = true;
        audioSource.volume = 0.3f;
        world = FindObjectOfType<world>();
        messageSystemManager = FindObjectOfType<MessageSystemManager>();
        // Integer Random.Range excludes its upper bound, so each pile is worth 1, 2 or 3 scrap.
        value = Random.Range(1, 4);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<player>().canMove = false;
            audioSource.Play();
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            timeToClear -= Time.deltaTime;
            messageSystemManager.displaySystemMessage("Clearing rubble...", 1);
            if (timeToClear < 0f)
            {
                audioSource.Stop();
                // While world is in new-day mode, the pile is not removed and no scrap is paid.
                if (!world.inNewDayMode)
                {
                    FindObjectOfType<player>().canMove = true;
                    FindObjectOfType<world>().incrementScrap(value);
                    Destroy(this.gameObject);
                }
                    
            }
        }



        
    }
}
