/*
 * Opens a door by spending one of the player's keys. While an object named "Player" with at least
 * one key stays in the trigger and the door is still closed, OpenDoor swaps the sprite and
 * disables the collider. It then reports IDDoor to the first two checkpoints. After that, one key
 * is removed from both the Player count and the ManagerUI count, and the key UI is hidden at zero.
 * OpenDoor is public, so calling it directly opens the door without spending a key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClosedDoor : MonoBehaviour
{
    public CheckPoint[] CP;
    public int IDDoor;
    bool Closed;
    public Sprite OpenedDoor;

    void Start()
    {
        Closed = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenDoor()
    {
        
        GetComponent<SpriteRenderer>().sprite = OpenedDoor;
        GetComponent<BoxCollider2D>().enabled = false;
        Closed = false;



        // Only CP[0] and CP[1] are notified; null entries and any later entries are skipped.
        if(CP.Length != 0)
        {
            if(CP[0] != null)
            {
                CP[0].RegisterDoorOpened(IDDoor);
            }

            if (CP.Length > 1 && CP[1] != null)
            {
                CP[1].RegisterDoorOpened(IDDoor);
            }
        }

        
        
    }

    void OnTriggerStay2D(Collider2D other)
    {

        // The match uses the object's name, not its tag.
        if (other.name == "Player")
        {
            // OpenDoor sets Closed to false, so each door takes at most one key.
            if(other.GetComponent<Player>().KeysNumber > 0 && Closed == true)
            {
                OpenDoor();
                other.GetComponent<Player>().KeysNumber -= 1;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber -= 1;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysText.text = GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber.ToString();

                if (GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber == 0)
                {
                    GameObject.Find("Canvas").GetComponent<ManagerUI>().Keys.SetActive(false);
                }
            }
           
        }
        
    }
}
