/*
 * Shows one status message at a time in a child Text and clears it after a delay, which is ten
 * seconds unless one is given. Start shows the opening battery hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageSystemManager : MonoBehaviour
{
    private IEnumerator runningCoroutine;
    // Start is called before the first frame update
    void Start()
    {
        displaySystemMessage("My battery is badly damaged.\nI should collect scrap to fabricate a repair...");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void displaySystemMessage(string message) {
        displaySystemMessage(message, 10);
    }

    public void displaySystemMessage(string message, int timeToDisplay) {

        // Stopping the pending clear keeps an older timer from blanking a newer message. For
        // example, if message A shows at 0 s and B at 4 s, both for ten seconds, the text clears
        // at 14 s.
        if(runningCoroutine != null) {
            StopCoroutine(runningCoroutine);
            runningCoroutine = null;
        }

        this.gameObject.GetComponentInChildren<Text>().text = message;
        runningCoroutine = WaitToClear(timeToDisplay);
        StartCoroutine(runningCoroutine);
    }

    IEnumerator WaitToClear(int numSeconds)
    {
        yield return new WaitForSeconds(numSeconds);
        this.gameObject.GetComponentInChildren<Text>().text = "";
        this.runningCoroutine = null;
    }
}
