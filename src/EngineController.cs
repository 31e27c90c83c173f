/*
 * Engine that ends the game. Touching it with the MINI_NUCLEAR_CORE upgrade shows a power-up
 * message, clears the world's running flag, spawns the core prefab and loads the game over scene
 * three seconds later. Without the upgrade, touching it only shows a hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EngineController : MonoBehaviour
{
    public GameObject nuclearCorePrefab;
    private MessageSystemManager messageSystemManager;
    // Start is called before the first frame update
    void Start()
    {
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            player player = GameObject.FindObjectOfType<player>();
            if(player.activeUpgrades.Find(id => id == "MINI_NUCLEAR_CORE") != null) {
                messageSystemManager.displaySystemMessage("brrrrrzzzzzzzzzzzz!!!!!! The engines have powered up!");
                GameObject.FindObjectOfType<world>().gameIsRunning = false;
                // The point (17, 5) lies inside the engine room tiles, which cover x 14 to 18 and
                // y -1 to 10.
                Instantiate(nuclearCorePrefab, new Vector3(17, 5, 0), Quaternion.identity);
                StartCoroutine(endGame());
            } else {
                messageSystemManager.displaySystemMessage("Analysis of the engine confirms non-functional. Nuclear device required for jump start.");
            }
        }
    }

    IEnumerator endGame() {
        yield return new WaitForSeconds(3);

        Debug.Log("Load end scene");
        SceneManager.LoadScene("GameOverScene");
    }

}
