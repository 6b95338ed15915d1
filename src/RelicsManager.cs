using UnityEngine;
using TMPro;

/// <summary>
/// Relic pieces found in chests. CollectRelic saves the piece in the slot in use and shows the
/// relic panel; the next interact press calls ClosePannel. Relic 0 is the green medal, 1 the horse
/// toy and 2 the armor, each in three pieces; a relic with all three is marked in TempRelics.
/// </summary>
public class RelicsManager : MonoBehaviour
{
    public GameObject PannelRelic;
    public TextMeshProUGUI RelicText;
    public bool ReadyToClosePannel;
    Player P;
    string[] RelicNames = { "Green Medal", "Horse Toy", "Armor" };

    void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        PannelRelic.SetActive(false);
    }

    public void CollectRelic(int Relic, int Piece)
    {
        SaveLoad SL = GetComponent<SaveLoad>();
        int Slot = GetComponent<PlayerPrefsManager>().SlotInUse;
        // The save is reloaded first so the piece is added to the current data.
        SL.LoadFile(Slot);
        int[] Parts = SL.TempPartsGreenMedal;
        if (Relic == 1)
        {
            Parts = SL.TempPartsHorseToy;
        }
        if (Relic == 2)
        {
            Parts = SL.TempPartsArmor;
        }
        Parts[Piece] = 1;
        int Found = 0;
        for (int i = 0; i < Parts.Length; i++)
        {
            Found += Parts[i];
        }
        if (Found == Parts.Length)
        {
            SL.TempRelics[Relic] = 1;
        }
        SL.SaveFile(Slot);

        RelicText.text = "You found a piece of the " + RelicNames[Relic] + "! (" + Found + "/" + Parts.Length + ")";
        PannelRelic.SetActive(true);
        // Talking holds the hero still while the panel is open.
        P.Talking = true;
        ReadyToClosePannel = true;
    }

    /// <summary>
    /// Hides the panel and frees the hero; the opened chest stops offering itself.
    /// </summary>
    public void ClosePannel(GameObject Chest)
    {
        PannelRelic.SetActive(false);
        ReadyToClosePannel = false;
        P.Talking = false;
        Chest.GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<PlayerBtns>().ObjectToInteract = null;
        GetComponent<ManagerUI>().GetBau = false;
    }
}
