/*
 * Shows an object as already opened when the save says its piece was collected, then plays the
 * opening effects. On its first LateUpdate it loads the current save slot. It checks one of three
 * saved arrays, chosen by RelicID, at index PieceID. If that entry is 1, it swaps in the BauAberto
 * sprite and disables the collider. From then on, an open sprite drives a one-time sound and the
 * removal of Brilho. While the object is closed and configured, the player's trigger contact
 * registers it with PlayerBtns as the object to interact with.
 */
using UnityEngine;

public class Bau : MonoBehaviour
{

    public Sprite BauAberto;
    public bool HasRelic;
    public bool HasWeapon;
    public int WeaponID;
    public bool HasSpell;
    public int SpellID;
    public GameObject Brilho;
    public int RelicID;
    public int PieceID;
    /// <summary>
    /// Stays false until the first LateUpdate has read the save, so the trigger handlers ignore the
    /// player before that.
    /// </summary>
    bool Configured;

    /// <summary>
    /// Seconds since the sprite became BauAberto; a value of exactly 0 marks the first open frame.
    /// </summary>
    float OpenedTime;

    public AudioSource ASource;
    public AudioClip SoundOpen;

    // Start is called before the first frame update
    public void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(Configured == false)
        {
            // The load must come before the array reads below, or they would see stale data.
            GameObject.Find("Canvas").GetComponent<SaveLoad>().LoadFile(GetComponent<PlayerPrefsManager>().SlotInUse);

            // RelicID selects the array (0, 1 or 2). Any other value leaves the object closed.
            // PieceID must be a valid index into the chosen array.
            if(RelicID == 0)
            {
                if(GameObject.Find("Canvas").GetComponent<SaveLoad>().TempPartsGreenMedal[PieceID] == 1)
                {
                    GetComponent<SpriteRenderer>().sprite = BauAberto;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }

            if (RelicID == 1)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempPartsHorseToy[PieceID] == 1)
                {
                    GetComponent<SpriteRenderer>().sprite = BauAberto;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }

            if (RelicID == 2)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempPartsArmor[PieceID] == 1)
                {
                    GetComponent<SpriteRenderer>().sprite = BauAberto;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }

            Configured = true;
        }

        // The open state is tracked only through the current sprite, so anything that assigns
        // BauAberto also starts this sequence.
        if(GetComponent<SpriteRenderer>().sprite == BauAberto)
        {
            // The sound plays only on the first open frame, because OpenedTime grows right after.
            // If the renderer is not visible on that frame, the sound is skipped.
            if (OpenedTime == 0 && GetComponent<SpriteRenderer>().isVisible == true)
            {
                ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                ASource.PlayOneShot(SoundOpen);
            }

            OpenedTime += Time.deltaTime;

            if(OpenedTime >= 0.27f)
            {
                Destroy(Brilho);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if(other.gameObject.tag == "Player")
        {
            if (Configured == true)
            {
                // Only a closed object offers itself for interaction, with ID 0.
                if(GetComponent<SpriteRenderer>().sprite != BauAberto)
                {
                    GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteract = gameObject;
                    GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteractID = 0;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player")
        {
            if (Configured == true)
            {
                // Clears the interaction target whether or not the object has been opened.
                GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteract = null;

            }
        }
    }

}
