/*
 * Keeps the HUD in step with game state. Every frame it enables or disables the upgrade buttons
 * from the player's upgrade list and refreshes the scrap, battery and price labels. Button
 * handlers place a time stabilizer at the player's position and toggle the fabricator panel
 * together with the world's running flag. The security pad canvas is shown or hidden when the pad
 * asks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInterfaceController : MonoBehaviour
{
    world world;
    public Text scrapValue;
    public Text batteryPercentText;
    public Button fabricatorBtn;
    public Button placeTimeStabilizerBtn;
    public Button batteryUpgradeBtn;
    public Button weldingArmBtn;
    public Button gravityTreadsBtn;
    public Button miniNuclearCoreBtn;
    public Canvas fabricatorCanvas;
    public Canvas securityPadCanvas;
    player player;
    void Start()
    {
        world = GameObject.FindObjectOfType<world>();
        player = GameObject.FindObjectOfType<player>();
        // Both canvases start hidden; the fabricator opens only through the toggle, and the pad
        // opens only through showSecurityPad.
        hideFabricator();
        hideSecurityPad();
    }

    // Update is called once per frame
    void Update()
    {

        // Placing is allowed only while a TIME_STABILIZER entry is held. The purchase buttons
        // below work the other way and are disabled once the upgrade is owned.
        if(player.activeUpgrades.Find(id => id == "TIME_STABILIZER") == null) {
            placeTimeStabilizerBtn.interactable = false;
        } else {
            placeTimeStabilizerBtn.interactable = true;
        }

        if(player.activeUpgrades.Find(id => id == "BATTERY_UPGRADE") != null) {
            batteryUpgradeBtn.interactable = false;
        } else {
            batteryUpgradeBtn.interactable = true;
        }

        if(player.activeUpgrades.Find(id => id == "WELDING_ARM") != null) {
            weldingArmBtn.interactable = false;
        } else {
            weldingArmBtn.interactable = true;
        }

        if(player.activeUpgrades.Find(id => id == "GRAVITY_TREADS") != null) {
            gravityTreadsBtn.interactable = false;
        } else {
            gravityTreadsBtn.interactable = true;
        }

        if(player.activeUpgrades.Find(id => id == "MINI_NUCLEAR_CORE") != null) {
            miniNuclearCoreBtn.interactable = false;
        } else {
            miniNuclearCoreBtn.interactable = true;
        }

        scrapValue.text = world.scrap.ToString();
        var batteryLife = getBatteryLife();
        batteryPercentText.text = "Battery: " + batteryLife + "%";
        // Rounding happens first, so 10.4 shows 10 in red while 10.6 shows 11 in white.
        // Mathf.Round sends 10.5 to the even value, giving 10.
        if(batteryLife <= 10)
            batteryPercentText.color = Color.red;
        else
            batteryPercentText.color = Color.white;

        batteryUpgradeBtn.GetComponentInChildren<Text>().text = "Battery Upgrade (" + world.upgradeController.GetBatteryUpgrade().batteryCost + ")";
        weldingArmBtn.GetComponentInChildren<Text>().text = "Welding Arm (" + world.upgradeController.GetWeldingArmUpgrade().cost + ")";
    }

    public void placeTimeStabilizer() {
        var playerPos = GameObject.FindObjectOfType<player>().transform.position;
        world.placeTimeStabilizerAtLocation(playerPos.x, playerPos.y);
    }

    public void displayFabricatorShop() {
        // The flag flips on every click while the panel follows the button label, so the two stay
        // paired only if the label starts as Open Fabricator with the game running. Any other
        // label text takes the hide branch.
        world.gameIsRunning = !world.gameIsRunning;
        if(fabricatorBtn.GetComponentInChildren<Text>().text == "Open Fabricator") {
            fabricatorBtn.GetComponentInChildren<Text>().text = "Close Fabricator";
            showFabricator();
        } else {
            fabricatorBtn.GetComponentInChildren<Text>().text = "Open Fabricator";
            hideFabricator();
        }
        
    }
    private void hideFabricator() { 
        fabricatorCanvas.gameObject.SetActive(false);
    }
    private void showFabricator() {
        fabricatorCanvas.gameObject.SetActive(true);
    }

    private int getBatteryLife() {
        return (int)Mathf.Round(world.player.batteryLife);
    }

    public void hideSecurityPad() {
        securityPadCanvas.gameObject.SetActive(false);
    }
    public void showSecurityPad() {
        securityPadCanvas.gameObject.SetActive(true);
    }

}
