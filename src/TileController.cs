using UnityEngine;

public class TileController : MonoBehaviour
{
    /// <summary>
    /// Labels the tile with its room name, for example "CONTROL_ROOM" or "MAIN_ROOM".
    /// </summary>
    public string owner;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
