/*
 * Keypad canvas that opens when the player touches the pad. Digit buttons build an entry of up to
 * four characters. Submit stores the entry on the world, reports whether it equals the current
 * security code, and hides the pad through the interface controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecurityPadController : MonoBehaviour
{
    public string securityCodeGuess;
    private InputField displayField;
    private MessageSystemManager messageSystemManager;
    // Start is called before the first frame update
    void Start()
    {
        displayField = this.GetComponentInChildren<InputField>();
        messageSystemManager = GameObject.FindObjectOfType<MessageSystemManager>();
    
    }

    public void onBtnPress(int numPressed) {
        // The four-character cap matches the control panel's codes, 1000 to 9999.
        if(displayField.text.Length < 4)
            displayField.text = displayField.text + numPressed.ToString();
    }

    public void clear() {
        displayField.text = "";
    }

    public void submit() {
        Debug.Log("Submit code: " + displayField.text);
        securityCodeGuess = displayField.text;
        // The entry is stored even when it is wrong, because the engine room door compares this
        // value on every contact rather than using the pad's result.
        GameObject.FindObjectOfType<world>().securityCodeEntered = displayField.text;
        if(GameObject.FindObjectOfType<world>().securityCode == securityCodeGuess) {
            messageSystemManager.displaySystemMessage("... Access Granted ...");
        } else {
            messageSystemManager.displaySystemMessage("... Access Code Invalid ...\nIn case of emergency, override security code in the control room.");
        }
        GameObject.FindObjectOfType<UserInterfaceController>().hideSecurityPad();
        Debug.Log("Set code to " + securityCodeGuess);
    }
        void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == "Player") {
            GameObject.FindObjectOfType<UserInterfaceController>().showSecurityPad();
        }
    }
}
