/*
 * Drives the player's robot. FixedUpdate moves its Rigidbody2D from the input axes while canMove
 * is set, and Update drains batteryLife by the elapsed seconds. When the charge drops below zero,
 * movement freezes and world shows the battery-dead message once; world.restartDay later refills
 * the battery and re-arms the check.
 */
using UnityEngine;
using System.Collections.Generic;

public class player : MonoBehaviour
{
    public float speed = 10f;
    public bool checkBatteryLife = true;
    private world world;
    public float maxBatteryLife;
    public float batteryLife;
    public bool canMove = true;

    public List<string> activeUpgrades = new List<string>();

    // Start is called before the first frame update
    void Start()
    {
        world = FindObjectOfType<world>();
    }

    // Update is called once per frame
    void Update()
    {
        if (world.gameIsRunning)
        {
            // Draining stops once the value goes negative, so it stays just below zero.
            if (batteryLife >= 0)
            {
                batteryLife -= Time.deltaTime;
            }

            if (batteryLife < 0 && checkBatteryLife && world.gameIsRunning)
            {
                Debug.Log("Battery died!");
                checkBatteryLife = false;
                canMove = false;
                FindObjectOfType<world>().showMessage();
            }
        }
        
    }


    void FixedUpdate()
    {
        if (world.gameIsRunning && canMove)
        {
            float y = Input.GetAxis("Vertical") * speed;
            float x = Input.GetAxis("Horizontal") * speed;
            // Inside FixedUpdate Time.deltaTime is the fixed step: speed 10, full axis input and a
            // 0.02 s step move 0.2 units per step.
            x *= Time.deltaTime;
            y *= Time.deltaTime;

            this.GetComponent<Rigidbody2D>().MovePosition(transform.position + new Vector3(x, y, 0));
        }

    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "wall")
        {
            Debug.Log("STOPPED BY " + other.gameObject.name);
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
