using UnityEngine;
using UnityEngine.SceneManagement;

public class ShipController : MonoBehaviour
{
   /// <summary>
   /// Speed subtracted from x each physics step; it grows by 0.001 per step until it reaches 0.5.
   /// </summary>
   public float thrust;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Y and z are forced to 0, so the ship moves only left along x.
        transform.position = new Vector3((transform.position.x - thrust), 0, 0);
        if(thrust < 0.5f)
            thrust += 0.001f;
    }

    public void exit() {
        SceneManager.LoadScene("StartScreen");
    }
}
