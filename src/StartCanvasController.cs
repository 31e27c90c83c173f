/*
 * Runs the start screen. Start hides the mission panel and the begin button. StartGame swaps in
 * the mission panel and plays a timed message. The begin button appears only when the message
 * ends, and it loads the world scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartCanvasController : MonoBehaviour
{
    public GameObject startScreenPanel;
    public GameObject startMessagePanel;
    public Button beginBtn;
    // Start is called before the first frame update
    void Start()
    {
        // Hidden here so that only StartGame reveals the panel and only the finished message
        // reveals the button.
        startMessagePanel.SetActive(false);
        beginBtn.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Application.Quit has no effect in the editor, only in built players.
    /// </summary>
    public void Quit() {
        Application.Quit();
    }


    public void StartGame() {
        startScreenPanel.SetActive(false);
        startMessagePanel.SetActive(true);
        StartCoroutine(DisplayStartMessage());
        
    }

    public void BeginGameplay() {
        SceneManager.LoadScene("WorldScene");
    }

    IEnumerator DisplayStartMessage()
    {
        // The first step replaces whatever text the panel held, and later steps append lines. The
        // waits total 28 seconds, seven of 3 s then 5 s and 2 s, before the begin button appears.
        var missionText = startMessagePanel.GetComponentInChildren<Text>();
        yield return new WaitForSeconds(3);
        missionText.text = ".....";
        yield return new WaitForSeconds(3);
        missionText.text += "\n.....";
        yield return new WaitForSeconds(3);
        missionText.text += "\nEarth One to Starship Odyssey, do you copy?...";       
        yield return new WaitForSeconds(3);
        missionText.text += "\nOur sensors indicate an unknown time anomaly in your sector....";
        yield return new WaitForSeconds(3);
        missionText.text += "\nRecommend immediate engine repair and evac...";
        yield return new WaitForSeconds(3);
        missionText.text += "\n... Unable to open crew stasis. Powering up Maintenance Bot J7RV15...";
        yield return new WaitForSeconds(3);
        missionText.text += "\n... Get those engines on line before it's too late, Odyssey";
        yield return new WaitForSeconds(5);
        missionText.text += "\n.... Good luck ....";
        yield return new WaitForSeconds(2);
        missionText.text += "\n(Automated voice) Message sent at 1500 on 30 Andromeda, Stellar Year 4257B.....";
        beginBtn.gameObject.SetActive(true);
    }
}
