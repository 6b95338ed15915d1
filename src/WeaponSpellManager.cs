/*
 * Grants weapons and spells from chests and shows a "new item" message for three seconds.
 * CollectItem reloads the save slot and raises the unlocked weapon or spell count by one when the
 * chest's ID is above it. It then saves and calls ShowNewWeapon or ShowNewSpell. That first call
 * sets up the panel and starts a timer. Update keeps calling the same method while the timer is
 * nonzero, and it hides the panel and resets the timer once it passes 3 seconds. The Player is
 * flagged as talking while the message shows.
 */
using UnityEngine;
using TMPro;

public class WeaponSpellManager : MonoBehaviour
{
    public ManagerUI MUI;
    public Player P;
    public GameObject PannelMessage;
    public TextMeshProUGUI MessageText;
    /// <summary>
    /// Seconds the weapon message has shown. 0 means idle; any other value keeps Update calling
    /// ShowNewWeapon.
    /// </summary>
    float TimeShowWeapon;
    /// <summary>
    /// The ID that Update passes back on each repeated call.
    /// </summary>
    int WeaponCollected;
    float TimeShowSpell;
    int SpellCollected;
    

    void Start()
    {
        MUI = GetComponent<ManagerUI>();
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        PannelMessage = transform.Find("Message").gameObject;
        MessageText = PannelMessage.transform.Find("MessageText").GetComponent<TextMeshProUGUI>();
        PannelMessage.SetActive(false);
    }
    void Update()
    {
        if (TimeShowWeapon != 0)
        {            
            ShowNewWeapon(WeaponCollected);
        }
        if (TimeShowSpell != 0)
        {            
            ShowNewSpell(SpellCollected);
        }
    }
    public void CollectItem(int ItemType, int ItemID)
    {
        if (ItemType == 0)
        {
            // Loading first makes the check use the slot's saved values. The count goes up by one,
            // not to ItemID: with TempWeapon 0 and a chest WeaponID of 2, TempWeapon becomes 1.
            GetComponent<SaveLoad>().LoadFile(GetComponent<PlayerPrefsManager>().SlotInUse);
            if (GetComponent<SaveLoad>().TempWeapon < ItemID)
            {
                GetComponent<SaveLoad>().TempWeapon += 1;
                P.WeaponAquired++;
                GetComponent<SaveLoad>().SaveFile(GetComponent<PlayerPrefsManager>().SlotInUse);
                ShowNewWeapon(GetComponent<SaveLoad>().TempWeapon);
            }
        }
        if (ItemType == 1)
        {
            GetComponent<SaveLoad>().LoadFile(GetComponent<PlayerPrefsManager>().SlotInUse);
            if (GetComponent<SaveLoad>().TempSpell < ItemID)
            {
                // A TempMana of -1 is raised to 0 when a spell is gained, before the slot is
                // saved.
                if (GetComponent<SaveLoad>().TempMana == -1)
                {
                    GetComponent<SaveLoad>().TempMana = 0;
                }
                GetComponent<SaveLoad>().TempSpell += 1;
                P.SpellAquired++;
                GetComponent<SaveLoad>().SaveFile(GetComponent<PlayerPrefsManager>().SlotInUse);
                ShowNewSpell(GetComponent<SaveLoad>().TempSpell);
            }
        }       
    }
    public void ShowNewWeapon (int WeaponID)
    {
        print("wwww "+ WeaponID +" t "+ TimeShowWeapon);
        WeaponCollected = WeaponID;
        if (TimeShowWeapon == 0)
        {            
            MessageText.text = "You got a new weapon!";
            PannelMessage.gameObject.SetActive(true);
            // Centres the panel horizontally and keeps its y.
            PannelMessage.GetComponent<RectTransform>().localPosition = new Vector3(0, PannelMessage.GetComponent<RectTransform>().localPosition.y, 0);
            P.Talking = true;
            // Weapons 1 and 2 are equipped at once; any other ID only shows the message.
            if (WeaponID == 1)
            {
                MUI.AtualWeapon = 1;
                P.AttackID = 1;
                MUI.ConfigureUI();
                MUI.NBlinkChange = 16;
                MUI.AnimationChangeWeapon(16);
            }
            else if (WeaponID == 2)
            {
                MUI.AtualWeapon = 2;
                P.AttackID = 2;
                MUI.ConfigureUI();
                MUI.NBlinkChange = 16;
                MUI.AnimationChangeWeapon(16);
            }

        }
        // Adding deltaTime after setup makes the timer nonzero, which keeps Update calling back on
        // later frames.
        TimeShowWeapon += Time.deltaTime;
        if (TimeShowWeapon > 3)
        {
            PannelMessage.gameObject.SetActive(false);
            TimeShowWeapon = 0;
            P.Talking = false;
        }
        // Runs on every call, so the chest stops being the interact target and GetBau stays false
        // while the message shows.
        GetComponent<PlayerBtns>().ObjectToInteract = null;
        GetComponent<ManagerUI>().GetBau = false;        
    }
    public void ShowNewSpell(int SpellID)
    {
        SpellCollected = SpellID;
        if (TimeShowSpell == 0)
        {
            print("Spell porra "+SpellID);
            MessageText.text = "You got a new spell!";
            PannelMessage.gameObject.SetActive(true);
            PannelMessage.GetComponent<RectTransform>().localPosition = new Vector3(0, PannelMessage.GetComponent<RectTransform>().localPosition.y, 0);
            P.Talking = true;
            // Mana is set to 3 each time a spell message starts.
            P.ManaIndex = 3;
            // Spells 0 to 2 are equipped at once; any other ID only shows the message.
            if (SpellID == 0)
            {
                MUI.AtualSpell = 0;
                P.SpellID = 0;
                MUI.ConfigureUI();
                MUI.NBlinkChange = 16;
                MUI.AnimationChangeSpell(16);
            }
            else if (SpellID == 1)
            {
                MUI.AtualSpell = 1;
                P.SpellID = 1;
                MUI.ConfigureUI();
                MUI.NBlinkChange = 16;
                MUI.AnimationChangeSpell(16);
            }
            else if (SpellID == 2)
            {
                MUI.AtualSpell = 2;
                P.SpellID = 2;
                MUI.ConfigureUI();
                MUI.NBlinkChange = 16;
                MUI.AnimationChangeSpell(16);
            }

        }
        TimeShowSpell += Time.deltaTime;
        if (TimeShowSpell > 3)
        {
            PannelMessage.gameObject.SetActive(false);
            TimeShowSpell = 0;
            P.Talking = false;
        }
        GetComponent<PlayerBtns>().ObjectToInteract = null;
        GetComponent<ManagerUI>().GetBau = false;
    }    
}
