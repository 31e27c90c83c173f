using UnityEngine;

/// <summary>
/// This timer starts a new day once. It counts 10 seconds of running game time and then calls
/// restartDay, which destroys this object.
/// </summary>
public class newDay : MonoBehaviour
{
    private float timer;
    private world world;
    public bool runTimer;
    // Start is called before the first frame update
    void Start()
    {
        world = FindObjectOfType<world>();
        timer = 10f;
        runTimer = true;
        world.inNewDayMode = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (world.gameIsRunning)
        {
            // The countdown pauses while gameIsRunning is false, so paused time does not count
            // toward the 10 seconds.
            timer -= Time.deltaTime;

            if (timer < 0f && runTimer)
            {
                // This is cleared before the call so the day cannot restart twice even if the
                // object lingers for the rest of the frame.
                runTimer = false;
                world.restartDay();
            }
        }
        

        
    }
}
