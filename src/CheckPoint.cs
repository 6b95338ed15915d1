using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level checkpoint (ID 1 or 2). The first time the hero touches it, it lights its GreenFlame and
/// saves in PlayerPrefs the hero's keys, the keys taken and doors opened that were registered with
/// it, the broken totems and a freed hostage. When the level is reloaded after a death, the
/// checkpoint that was reached puts the hero on it and restores that state. PauseManager clears
/// "CheckPoint" to start the level from its beginning. The GreenFlame copy carries a CheckPoint
/// with ID 0, which only answers ConfigurePerson.
/// </summary>
public class CheckPoint : MonoBehaviour
{
    public int ID;
    public GameObject GreenFlame;
    public GameObject Person;
    public Key[] Keys;
    public GameObject[] Doors;
    public EvilSymbol[] Totems;
    bool Lit;
    GameObject P;
    ManagerUI MUI;
    List<int> KeysUsed = new List<int>();
    List<int> DoorsOpened = new List<int>();

    void Awake()
    {
        if (ID == 0)
        {
            return;
        }
        P = GameObject.Find("Player");
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        // A saved checkpoint counts only for the level it was reached in; anything else starts
        // the level afresh, without keys.
        if (PlayerPrefs.GetInt("CheckPoint") == 0 || PlayerPrefs.GetString("CheckPointLevel") != SceneManager.GetActiveScene().name)
        {
            Clear();
            return;
        }
        if (PlayerPrefs.GetInt("CheckPoint") != ID)
        {
            return;
        }
        // Awake, so the hero is in place before the camera and the hostage start. Player.Start
        // reads "KeysWithPlayer" itself.
        P.transform.position = new Vector3(transform.position.x, transform.position.y, P.transform.position.z);
        Lit = true;
        Instantiate(GreenFlame, transform.position, transform.rotation);
        for (int i = 0; i < Keys.Length; i++)
        {
            if (IsSaved("CheckPointKeys", Keys[i].ID))
            {
                Destroy(Keys[i].gameObject);
            }
        }
        for (int i = 0; i < Doors.Length; i++)
        {
            if (Doors[i].GetComponent<ClosedDoor>() && IsSaved("CheckPointDoors", Doors[i].GetComponent<ClosedDoor>().IDDoor))
            {
                Doors[i].GetComponent<ClosedDoor>().OpenDoor();
                // Disabled, its Start does not lock it again, and walking back spends no key.
                Doors[i].GetComponent<ClosedDoor>().enabled = false;
            }
            if (Doors[i].GetComponent<MetalDoor>() && IsSaved("CheckPointDoors", Doors[i].GetComponent<MetalDoor>().IDDoor))
            {
                Doors[i].GetComponent<MetalDoor>().StartOpened = true;
            }
        }
        for (int i = 0; i < Totems.Length; i++)
        {
            if (IsSaved("CheckPointTotems", Totems[i].IDRelativeCheckPoint))
            {
                Totems[i].ConfigureCaptured();
            }
        }
    }

    void Start()
    {
        // The HUD counts the restored totems again, once every Awake (the Canvas's too) has run.
        if (ID != 0 && Lit)
        {
            for (int i = 0; i < Totems.Length; i++)
            {
                if (Totems[i].Destroyed)
                {
                    MUI.CollectSpecialItem(0);
                }
            }
        }
    }

    void Update()
    {
        // A finished level forgets its checkpoint, so playing it again starts from the beginning.
        if (ID != 0 && MUI.LevelCompleted)
        {
            Clear();
            enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && ID != 0 && !Lit)
        {
            Lit = true;
            Save();
            Instantiate(GreenFlame, transform.position, transform.rotation);
        }
    }

    public void RegisterKeyUsed(int KeyID)
    {
        if (!KeysUsed.Contains(KeyID))
        {
            KeysUsed.Add(KeyID);
        }
    }

    public void RegisterDoorOpened(int DoorID)
    {
        if (!DoorsOpened.Contains(DoorID))
        {
            DoorsOpened.Add(DoorID);
        }
    }

    /// <summary>
    /// Called by the hostage on a restart: one freed before the checkpoint was reached is set free
    /// and hidden, and the HUD records it again.
    /// </summary>
    public void ConfigurePerson(GameObject NewPerson)
    {
        if (PlayerPrefs.GetInt("CheckPointPerson") == 0)
        {
            return;
        }
        Prisioner Pr = NewPerson.GetComponent<Prisioner>();
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        // Free and EndDialogue keep Prisioner from making its balloons; inactive, it runs no more.
        Pr.free = true;
        Pr.EndDialogue = true;
        MUI.PersonRescued = true;
        if (Pr.Posicao == 1)
        {
            MUI.PrisionerA = Pr.ID;
        }
        if (Pr.Posicao == 2)
        {
            MUI.PrisionerB = Pr.ID;
        }
        if (Pr.Posicao == 3)
        {
            MUI.PrisionerC = Pr.ID;
        }
        MUI.CollectSpecialItem(1);
        NewPerson.SetActive(false);
    }

    /// <summary>
    /// Saved lists only grow while the level is played, so a later checkpoint keeps what an
    /// earlier one saved.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("CheckPoint", ID);
        PlayerPrefs.SetString("CheckPointLevel", SceneManager.GetActiveScene().name);
        PlayerPrefs.SetInt("KeysWithPlayer", P.GetComponent<Player>().KeysNumber);
        for (int i = 0; i < KeysUsed.Count; i++)
        {
            AddSaved("CheckPointKeys", KeysUsed[i]);
        }
        for (int i = 0; i < DoorsOpened.Count; i++)
        {
            AddSaved("CheckPointDoors", DoorsOpened[i]);
        }
        for (int i = 0; i < Totems.Length; i++)
        {
            if (Totems[i].Destroyed)
            {
                AddSaved("CheckPointTotems", Totems[i].IDRelativeCheckPoint);
            }
        }
        if (MUI.PersonRescued)
        {
            PlayerPrefs.SetInt("CheckPointPerson", 1);
        }
    }

    void Clear()
    {
        PlayerPrefs.SetInt("CheckPoint", 0);
        PlayerPrefs.SetString("CheckPointLevel", "");
        PlayerPrefs.SetInt("KeysWithPlayer", 0);
        PlayerPrefs.SetString("CheckPointKeys", "");
        PlayerPrefs.SetString("CheckPointDoors", "");
        PlayerPrefs.SetString("CheckPointTotems", "");
        PlayerPrefs.SetInt("CheckPointPerson", 0);
    }

    // Each list is kept as ",3,7," so one ID is found by its commas.
    bool IsSaved(string PrefKey, int Value)
    {
        return PlayerPrefs.GetString(PrefKey).Contains("," + Value + ",");
    }

    void AddSaved(string PrefKey, int Value)
    {
        if (!IsSaved(PrefKey, Value))
        {
            string Saved = PlayerPrefs.GetString(PrefKey);
            if (Saved == "")
            {
                Saved = ",";
            }
            PlayerPrefs.SetString(PrefKey, Saved + Value + ",");
        }
    }
}
