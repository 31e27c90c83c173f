/*
 * Central game state: tracks scrap, the security code, the upgrade controller and the four rooms,
 * and offers helpers that instantiate prefabs at given positions. Start rolls a security code,
 * finds the player and message manager, and builds and populates each room. restartDay runs when
 * the new-day timer ends. It repopulates every room and restores the player and doors, keeping the
 * fire extinguisher and the code only for stabilized rooms. placeTimeStabilizerAtLocation maps a
 * position to a room through the tile list. Escape loads the StartScreen scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class world : MonoBehaviour
{
    public int scrap;
    /// <summary>
    /// Initialized with the component itself, so costs can be read without waiting for Start.
    /// </summary>
    public upgradeController upgradeController = new upgradeController();

    // Prefabs
    public GameObject rubblePrefab;
    public GameObject tilePrefab;
    public GameObject messageManagerPrefab;
    public GameObject timeStabilizerPrefab;
    public GameObject fireExtinguisherPrefab;
    public GameObject burningDebrisPrefab;
    public GameObject cratePrefab;
    public GameObject stovePrefab;
    public GameObject tablePrefab;

    /// <summary>
    /// Every tile made by setTileAtPosition is kept here so a placed stabilizer can be matched to
    /// its room by position.
    /// </summary>
    private List<GameObject> tiles = new List<GameObject>();

    public player player;

    
    private MainRoom mainRoom;
    private MessHall messHallRoom;
    private ControlRoom controlRoom;
    private EngineRoom engineRoom;

    public string securityCode;
    public string securityCodeEntered;

    public GameObject currMessage;

    public MessageSystemManager messageSystemManager;

    public bool gameIsRunning = true;
    public bool inNewDayMode;


    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes 10000, so the code is always four digits, 1000 to 9999.
        securityCode = UnityEngine.Random.Range(1000, 10000).ToString();
        player = FindObjectOfType<player>();
        messageSystemManager = FindObjectOfType<MessageSystemManager>();
        // Changing the prefab means every tile instantiated afterwards draws behind same-layer
        // sprites with a higher sorting order.
        tilePrefab.GetComponent<SpriteRenderer>().sortingOrder = -1;
        buildMainRoom();
        buildMessHall();
        buildControlRoom();
        buildEngineRoom();

        





    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("StartScreen");
        }
    }

    public void restartDay()
    {
        // Clearing this lets showMessage create a fresh message object the next time the battery
        // dies.
        currMessage = null;
        // Expects a newDay object to exist and removes it, ending its timer.
        Destroy(FindObjectOfType<newDay>().gameObject);
        mainRoom.populate();
        messHallRoom.populate();
        controlRoom.populate();
        engineRoom.populate();
        // Refilling the charge and setting checkBatteryLife re-arms the player's one-time
        // battery-death check.
        player.batteryLife = player.maxBatteryLife;
        player.checkBatteryLife = true;
        player.canMove = true;
        player.transform.position = new Vector3(0, 1, 0);

        GameObject[] doors = GameObject.FindGameObjectsWithTag("Door");
        foreach (GameObject t in doors)
        {
            t.GetComponent<DoorController>().reset();
        }

        // The extinguisher survives the loop only if the mess hall was stabilized.
        if (!messHallRoom.isStabilized)
        {
            player.activeUpgrades.Remove("FIRE_EXTINGUISHER");
        }

        if (!controlRoom.isStabilized)
        {
            securityCode = UnityEngine.Random.Range(1000, 10000).ToString();
        }


        messageSystemManager.displaySystemMessage("Analysis indicates time has looped. Rooms without time stabilizers have reset.");
        // Clearing this lets rubble pay out scrap again.
        inNewDayMode = false;


    }


    public void incrementScrap(int value)
    {
        scrap += value;
    }

    public void showMessage()
    {
        // The null check keeps repeated calls from stacking message objects until restartDay
        // clears the field.
        if (currMessage == null)
        {
            currMessage = Instantiate(messageManagerPrefab, player.transform.position, Quaternion.identity);
        }
        player.canMove = false;
        messageSystemManager.displaySystemMessage("Battery dead...... powering down.... good.. bye..");
    }

    public void setTileAtPosition(int x, int y, string owner)
    {
        GameObject newTile = Instantiate(tilePrefab, new Vector3(x, y, 0), Quaternion.identity);
        newTile.GetComponent<TileController>().owner = owner;
        tiles.Add(newTile);

    }

    public void createRubbleAtLocation(int x, int y)
    {
        Instantiate(rubblePrefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    public void createFireExtinguisherAtLocation(int x, int y)
    {
        Instantiate(fireExtinguisherPrefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    public void createBurningDebrisAtLocation(int x, int y)
    {
        Instantiate(burningDebrisPrefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    public void createCrateAtLocation(int x, int y)
    {
        Instantiate(cratePrefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    public void createStoveAtLocation(Vector3 pos)
    {
        Instantiate(stovePrefab, pos, Quaternion.identity);
    }

    public void createTableAtLocation(Vector3 pos)
    {
        Instantiate(tablePrefab, pos, Quaternion.identity);
    }

    public void placeTimeStabilizerAtLocation(float x, float y)
    {
        // Rounding snaps the stabilizer to the integer tile grid, for example (2.6, 1.4) becomes
        // (3, 1).
        Instantiate(timeStabilizerPrefab, new Vector3(Mathf.Round(x), Mathf.Round(y), 0), Quaternion.identity);

        // Exact float comparison works because tiles sit at integer positions; if no tile matches,
        // Find yields null.
        string owner = tiles.Find(t => t.transform.position.x == Mathf.Round(x) && t.transform.position.y == Mathf.Round(y)).GetComponent<TileController>().owner;
        player.activeUpgrades.Remove("TIME_STABILIZER");
        Debug.Log("Placed stabilizer in " + owner);

        if (owner == "CONTROL_ROOM")
        {
            controlRoom.isStabilized = true;
        }
        else if (owner == "MESS_HALL")
        {
            messHallRoom.isStabilized = true;
        }
        else if (owner == "ENGINE_ROOM")
        {
            engineRoom.isStabilized = true;
        }
        else if (owner == "MAIN_ROOM")
        {
            mainRoom.isStabilized = true;
        }
    }

    // Private functions

    private void buildMainRoom()
    {
        mainRoom = new MainRoom(this);
        mainRoom.populate();
    }

    private void buildControlRoom()
    {
        controlRoom = new ControlRoom(this);
        controlRoom.populate();
    }

    private void buildMessHall()
    {
        messHallRoom = new MessHall(this);
        messHallRoom.populate();
    }

    private void buildEngineRoom()
    {
        engineRoom = new EngineRoom(this);
        engineRoom.populate();
    }

}
