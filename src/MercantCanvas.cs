/*
 * Runs a shop canvas with four panels (items, upgrades, coins, skins) that spends coins held in a
 * SaveLoad component. It works in two contexts, told apart by whether the active scene is named
 * "Menu". In game it uses the Player, the ManagerUI on "Canvas" and the save slot in use; in the
 * menu it uses MainMenu on "MenuCanvas" and save slot 0. OpenMercantCanvas reloads the save and
 * resets the selection, and the AcessPannel methods switch the visible panel and refresh button
 * states. Buy and Upgrade methods compare TempCoin with the price arrays from ConfigStringPrices,
 * subtract the price, change the player and save. Update drives the blinking coins button, PC
 * keyboard selection of items and a five-minute countdown on the video reward button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class MercantCanvas : MonoBehaviour {
    /// <summary>
    /// Assigned only in Start's non-menu branch, by finding the object named "Player".
    /// </summary>
    private Player P;
    /// <summary>
    /// True while the PC keyboard item list is active. OpenMercantCanvas sets it in game on PC, and
    /// ClosePannel and the menu branch clear it.
    /// </summary>
    public bool InItemsPC;
    public GameObject PCPanel;
    public GameObject MobilePanel;
    public GameObject SelectItemObj;
    /// <summary>
    /// Rows of the PC item list. SelectItemObj is moved to the local y of the row at index
    /// AtualItem.
    /// </summary>
    public GameObject[] ItemsList;
    /// <summary>
    /// The arrow keys keep this within 0 to ItemsList.Length - 1, and Return maps values 0 to 5
    /// onto the six Buy methods.
    /// </summary>
    public int AtualItem;
    public GameObject PannelItens;
    public GameObject PannelUpgrades;
    public GameObject PannelCoins;
    public GameObject PannelSkins;
    public  GameObject ItemsBTN;
    public  GameObject UpgradeBTN;
    public  GameObject CoinsBTN;
    public  GameObject SkinsBTN;
    public Image CoinBtnCoins;
    /// <summary>
    /// Counts from 0 up to 1 second, then jumps to -0.1, so the white material shows for about 0.1
    /// s in each cycle.
    /// </summary>
    private float TimeBlinkCoin;
    /// <summary>
    /// Update calls BlinkCoinBtn whenever this is not -1, so the default of 0 already blinks.
    /// AcessPannelCoins sets it to -1 to stop blinking, and OpenMercantCanvas sets it to 1 to
    /// restart it.
    /// </summary>
    private int NBlinkCoin;
    public Material NormalMaterial;
    public Material WhiteMaterial;
    public bool VersionPC;
    public ManagerUI MUI;
    /// <summary>
    /// Cleared at the start of each Update. Within one frame it stops a second arrow or Return
    /// press from acting after the first.
    /// </summary>
    bool PressControl;
    public SaveLoad SL;
    public MainMenu MM;
    /// <summary>
    /// Set in Start when the scene is "Menu". It chooses slot 0 and MainMenu in ConsumeCoin,
    /// ClosePannel and the upgrade methods.
    /// </summary>
    public bool InMenuScene;
    /// <summary>
    /// Refilled by ConfigStringPrices with 8 entries. The upgrade methods use indexes 0 to 6.
    /// </summary>
    public int[] UpgradePrices;
    /// <summary>
    /// Holds pairs for life, mana and golden, in that order: one unit first, then a full refill.
    /// </summary>
    public int[] ItemsPrices;
    public Button[] UpgradeBtns;
    public Button[] ItemsBtns;
    /// <summary>
    /// Index 0 is the video reward button, gated by the five-minute timer. Index 1 is disabled when
    /// TempReAds is set.
    /// </summary>
    public Button[] CoinBtns;
    /// <summary>
    /// Shows either the time left until the next reward or the free label.
    /// </summary>
    public Text TimeWatch;


    void Start() {
       
        // Runs first so both price arrays exist before any panel reads them.
        ConfigStringPrices();
        // Requires an object named "VersionManager" in the scene.
        VersionPC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;
        SkinsBTN.SetActive(false);

        // Game branch: collects the Player, ManagerUI and SaveLoad. The coins tab is shown only on
        // mobile.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
           P = GameObject.Find("Player").GetComponent<Player>();
            MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
            SL = MUI.GetComponent<SaveLoad>();
            if (VersionPC)
            {
                CoinsBTN.SetActive(false);
            }
            else if (!VersionPC)
            {
                CoinsBTN.SetActive(true);
            }
            // Opens on the items panel. On PC this call does nothing, because AcessPannelItens
            // acts only when VersionPC is false.
            AcessPannelItens();
        }
        else if (SceneManager.GetActiveScene().name == "Menu")
        {
            // Menu branch: the items tab is hidden, and SaveLoad and MainMenu both come from
            // "MenuCanvas".
            InMenuScene = true;
            MM = GameObject.Find("MenuCanvas").GetComponent<MainMenu>();
            ItemsBTN.SetActive(false);
            SL = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>();
        }

    }
	void BlinkCoinBtn()
	{
        if (NBlinkCoin == -1)
        {
            TimeBlinkCoin = 0;
            CoinsBTN.GetComponent<Image> ().material = NormalMaterial;
            NBlinkCoin = 0;
        }
        // At timer zero, the button's current material is captured as the normal one that the
        // blink returns to.
        if (TimeBlinkCoin == 0)
        {
            NormalMaterial = CoinsBTN.GetComponent<Image>().material;
        }
        TimeBlinkCoin += Time.deltaTime;
        if (TimeBlinkCoin >= 1)
        {
            // Example: at 1.02 s the timer becomes -0.1, so white shows until the timer climbs
            // back past 0.
            TimeBlinkCoin = -0.1f;
        }
        if (TimeBlinkCoin < 0)
        {
            CoinsBTN.GetComponent<Image>().material = WhiteMaterial;
        }
        if (TimeBlinkCoin >= 0)
        {
            CoinsBTN.GetComponent<Image>().material = NormalMaterial;
        }
    }
    void Update () {
        // Blinking continues until the coins panel is opened.
        if (NBlinkCoin!= -1)
        {
            BlinkCoinBtn();
        }

        if (PressControl)
        {
            PressControl = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClosePannel();

        }

        if (VersionPC)
        {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ClosePannel();
            }
            // Each arrow press moves the selection one row and puts the highlight at that row's
            // local y, with x and z set to zero.
            if (InItemsPC)
            {
                if (Input.GetKeyDown(KeyCode.DownArrow) && !PressControl && AtualItem < ItemsList.Length - 1)
                {
                    PressControl = true;
                    AtualItem++;
                    SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
                }
                if (Input.GetKeyDown(KeyCode.UpArrow) && !PressControl && AtualItem > 0)
                {                    
                    PressControl = true;
                    AtualItem--;
                    SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
                }
                // Return buys the selected row: 0 one life, 1 full life, 2 one mana, 3 full mana,
                // 4 one golden, 5 full golden.
                if (Input.GetKeyDown(KeyCode.Return) && !PressControl)
                {
                    PressControl = true;
                    if (AtualItem == 0)
                    {
                        BuyOneLife();
                    }
                    if (AtualItem == 1)
                    {
                        BuyAllLife();
                    }
                    if (AtualItem == 2)
                    {
                        BuyOneMana();
                    }
                    if (AtualItem == 3)
                    {
                        BuyAllMana();
                    }
                    if (AtualItem == 4)
                    {
                        BuyOneGolden();
                    }
                    if (AtualItem == 5)
                    {
                        BuyAllGolden();
                    }
                }
            }
        }
        if (PannelCoins.activeSelf)
        {
            if (TimeWatch)
            {
                // While the video button is disabled, the time now is compared with the last
                // reward plus five minutes. Example: last reward at 12:00:00 and now 12:03:30
                // enables nothing and shows "1:30". Seconds are not zero-padded, so 65 seconds
                // left shows "1:5".
                if (!CoinBtns[0].interactable)
                {
                    System.DateTime DateLastReward = SL.TempDateLastReward;
                    System.TimeSpan Time = new System.TimeSpan(0, 0, 5, 0);
                    System.DateTime DateNextReward = DateLastReward.Add(Time);
                    if (System.DateTime.Now > DateNextReward)
                    {
                        // Re-enables the button once five minutes have passed since the last
                        // reward. The next frame then takes the else branch and shows the free
                        // label.
                        CoinBtns[0].interactable = true;
                    }
                    else
                    {
                        System.TimeSpan Restante = DateNextReward.Subtract(System.DateTime.Now);
                        TimeWatch.text = Restante.Minutes.ToString() + ":" + Restante.Seconds.ToString();
                    }

                }
                else
                {
                    if (!TimeWatch)
                    {
                        TimeWatch = CoinBtns[0].transform.Find("Price").GetComponent<Text>();
                    }
                    TimeWatch.text = "Watch Video    FREE!";
                }
            }

        }
    }
    public void ConfigStringPrices()
    {
        // In game, SL is looked up on "Canvas" if it is still unset. In the menu it is left to
        // Start or AcessPannelUpgrades.
        if (!SL)
        {
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                SL = GameObject.Find("Canvas").GetComponent<SaveLoad>();
            }                
        }
        // The arrays are rebuilt on every call, so values set anywhere else are replaced. Items
        // cost 100 for one unit and 150 for a full refill.
        ItemsPrices = new int[6] { 100, 150, 100, 150, 100, 150 };
        // All eight upgrades cost 2000.
        UpgradePrices = new int[8] { 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000 };
    }
    public void OpenMercantCanvas()
    {
        // Restarts the coins button blink each time the shop opens.
        NBlinkCoin = 1;

        // Makes sure an object named "AdsObj" with an AdmobScript exists, then asks it to request
        // a rewarded ad.
        if (!GameObject.Find("AdsObj"))
        {
            GameObject AdmobObj = Instantiate(new GameObject(), transform.position, transform.rotation);
            AdmobObj.name = "AdsObj";
            AdmobObj.AddComponent<AdmobScript>();
        }
        GameObject.Find("AdsObj").GetComponent<AdmobScript>().RequestRewarded();



        ConfigStringPrices();
        VersionPC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
            // Reloads the slot in use so the following price and button checks read the stored
            // values.
            MUI.gameObject.GetComponent<SaveLoad>().LoadFile(MUI.gameObject.GetComponent<PlayerPrefsManager>().SlotInUse);
            // On PC the shop starts in keyboard mode with the first row highlighted.
            if (VersionPC)
            {
                InItemsPC = true;
                AtualItem = 0;
                SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);
            }
        }else if(SceneManager.GetActiveScene().name == "Menu")
        {
            // The menu reads save slot 0, and keyboard mode stays off.
            SL.LoadFile(0);
            InItemsPC = false;
            AtualItem = 0;
            SelectItemObj.transform.localPosition = new Vector3(0, ItemsList[AtualItem].transform.localPosition.y, 0);

        }


    }
    public void AcessPannelItens()
    {
		// Acts only on mobile. Its own tab button is disabled while the others are enabled, then
		// the mobile layout and the items panel are shown and the item buttons are refreshed.
		if (!VersionPC) {
			ItemsBTN.GetComponent<Button> ().interactable = false;
			CoinsBTN.GetComponent<Button> ().interactable = true;
			UpgradeBTN.GetComponent<Button> ().interactable = true;
			MUI.PlaySound (0);
			MobilePanel.SetActive (true);
			PCPanel.SetActive (false);

			PannelItens.SetActive (true);
			PannelUpgrades.SetActive (false);
			PannelSkins.SetActive (false);
			PannelCoins.SetActive (false);
			ConfigureItemsPrices ();
		}
    }
    public void AcessPannelUpgrades()
    {

        // MUI, SL or MM are looked up by name if still unset, depending on the scene, before the
        // click sound plays.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            if (!MUI)
            {
                MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
            }
            MUI.PlaySound(0);
        }
        else
        {
            if (!SL)
            {
                SL = GameObject.Find("MenuCanvas").GetComponent<SaveLoad>();
            }
            if (!MM)
            {
                MM = GameObject.Find("MenuCanvas").GetComponent<MainMenu>();
            }
            MM.PlaySound(0);
        }
        // Same tab pattern as the other panels: the active tab's button is disabled so it cannot
        // be pressed again.
        UpgradeBTN.GetComponent<Button>().interactable = false;
        CoinsBTN.GetComponent<Button>().interactable = true;
        ItemsBTN.GetComponent<Button>().interactable = true;

        PannelItens.SetActive(false);
        PannelUpgrades.SetActive(true);
        PannelSkins.SetActive(false);
        PannelCoins.SetActive(false);
        ConfigureUpgradePrices();
    }
    /// <summary>
    /// Only swaps panel visibility and plays a click. Unlike the other tabs, no tab button states
    /// change here.
    /// </summary>
    public void AcessPannelSkins()
    {

        if (SceneManager.GetActiveScene().name != "Menu")
        {
            MUI.PlaySound(0);
        }
        else
        {
         MM.PlaySound(0);
        }
        PannelItens.SetActive(false);
        PannelUpgrades.SetActive(false);
        PannelSkins.SetActive(true);
        PannelCoins.SetActive(false);
    }
    public void AcessPannelCoins()
    {

        // Opening the coins panel stops the blink and puts the normal material back, capturing it
        // first if none was stored.
        NBlinkCoin = -1;
        if (!NormalMaterial)
        {
            NormalMaterial = CoinsBTN.GetComponent<Image>().material;
        }        
        CoinsBTN.GetComponent<Image>().material = NormalMaterial;
        // This reads the slot in use in game, and slot 0 in the menu, to get the reward state.
        SL.LoadFile(InMenuScene ? 0 : MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
        System.DateTime DateLastReward = SL.TempDateLastReward;
        CoinsBTN.GetComponent<Button>().interactable = false;
        UpgradeBTN.GetComponent<Button>().interactable = true;
        ItemsBTN.GetComponent<Button>().interactable = true;
        // TempReAds being set disables CoinBtns[1].
        if (SL.TempReAds)
        {
            CoinBtns[1].GetComponent<Button>().interactable = false;
        }
       
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            MUI.PlaySound(0);
        }else
        {
            MM.PlaySound(0);
        }
        // Disables the video button if fewer than five minutes have passed since the last reward.
        // Example: a last reward at 10:00 with the panel opened at 10:02 keeps it disabled until
        // Update sees a time past 10:05.
        System.TimeSpan Time = new System.TimeSpan(0, 0, 5, 0);
        System.DateTime DateNextReward = DateLastReward.Add(Time);
        if (System.DateTime.Now < DateNextReward)
        {
            print("desativou");
            CoinBtns[0].GetComponent<Button>().interactable = false;
        }
        
        PannelItens.SetActive(false);
        PannelUpgrades.SetActive(false);
        PannelSkins.SetActive(false);
        PannelCoins.SetActive(true);
    }
    /// <summary>
    /// Increments the potion achievement counter and pushes it to the stat "POTION". Each Buy
    /// method calls this before its coin check.
    /// </summary>
    void BuyPotion()
    {
        Achievements.Potion++;
        Achievements.SetStat("POTION", Achievements.Potion);
    }
    /// <summary>
    /// The life cap is 3, or 4 when TempLife is 1. At the cap, Life does not change but the price
    /// is still taken; ConfigureItemsPrices disables the button in that state. Example: TempCoin
    /// 250, Life 2 and TempLife 0 end with Life 3 and TempCoin 150, and then rows 0 and 1 are
    /// disabled.
    /// </summary>
    public void BuyOneLife()
    {
        BuyPotion();
        if (MUI.GetComponent<SaveLoad>().TempCoin >= ItemsPrices[0])
        {
            MUI.PlaySound(1);
            if ((MUI.GetComponent<SaveLoad>().TempLife == 0 && P.Life < 3) || (MUI.GetComponent<SaveLoad>().TempLife == 1 && P.Life < 4))
            {
                P.Life++;
            }
            MUI.GetComponent<SaveLoad>().TempCoin = MUI.GetComponent<SaveLoad>().TempCoin - ItemsPrices[0];
            MUI.GetComponent<SaveLoad>().SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(P.Life);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
            ConfigureItemsPrices();
        }

    }
    /// <summary>
    /// Sets Life straight to the cap. In game SL is the SaveLoad on the ManagerUI object, so this
    /// reads the same data as BuyOneLife.
    /// </summary>
    public void BuyAllLife()
    {
        BuyPotion();
        if (SL.TempCoin>= ItemsPrices[1])
    {
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if (SL.TempLife == 0)
        {
            P.Life = 3;
        }
        else
        {
            P.Life = 4;
        }
        SL.TempCoin = SL.TempCoin - ItemsPrices[1];
        SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureLife(P.Life);
        GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        ConfigureItemsPrices();
    }

    }
    /// <summary>
    /// Same cap rule for ManaIndex: 3, or 4 when TempMana is 1. ConsumeMana is called with the new
    /// index to redraw the mana display.
    /// </summary>
    public void BuyOneMana()
    {
        BuyPotion();
        if (SL.TempCoin >= ItemsPrices[2])
        {
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if ((SL.TempMana == 0 && P.ManaIndex < 3) || (SL.TempMana == 1 && P.ManaIndex < 4))
            {
                P.ManaIndex++;

            }
            
            SL.TempCoin = SL.TempCoin - ItemsPrices[2];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(P.ManaIndex);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
            ConfigureItemsPrices();
        }
    }
    /// <summary>
    /// Sets ManaIndex straight to its cap of 3 or 4, then saves and redraws.
    /// </summary>
    public void BuyAllMana()
    {
        BuyPotion();
        if (SL.TempCoin >= ItemsPrices[3])
        {
            MUI.PlaySound(1);
            if (SL.TempMana == 0)
            {
                P.ManaIndex = 3;
            }
            else
            {
                P.ManaIndex = 4;
            }
            
            SL.TempCoin = SL.TempCoin - ItemsPrices[3];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConsumeMana(P.ManaIndex);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
            ConfigureItemsPrices();
        }
    }
    /// <summary>
    /// The golden cap is 1, or 2 when TempGolden is 1.
    /// </summary>
    public void BuyOneGolden()
    {
        BuyPotion();
        if (SL.TempCoin >= ItemsPrices[4])
        {
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if ((SL.TempGolden == 0 && P.Golden < 1) || (SL.TempGolden == 1 && P.Golden < 2))
            {
                P.Golden++;
            }
            
            SL.TempCoin = SL.TempCoin - ItemsPrices[4];
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(P.Golden);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
            ConfigureItemsPrices();
        }
    }
    public void BuyAllGolden()
    {
        BuyPotion();
        // Reloads the slot first, so the coin check reads the saved total.
        SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
        if (SL.TempCoin>= ItemsPrices[5])
        {
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                MUI.PlaySound(1);
            }
            else
            {
                MM.PlaySound(1);
            }
            if (SL.TempGolden == 0)
        {
            P.Golden = 1;
        }
        else
        {
            P.Golden = 2;
        }
        SL.TempCoin = SL.TempCoin - ItemsPrices[5];
        SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);

        GameObject.Find("Canvas").GetComponent<ManagerUI>().ConfigureGolden(P.Golden);
        GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        ConfigureItemsPrices();
    }

    }
    /// <summary>
    /// In game the slot is reloaded and the price taken through ConsumeCoin, which saves. TempLife
    /// is then raised and saved again, Life is refilled to 4 and the UI is refreshed. In the menu
    /// only the saved data in slot 0 changes.
    /// </summary>
    public void UpgradeLifeLimit()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[0])
            {
                MUI.PlaySound(1);
                P.Life = 4;
                MUI.ConfigureLife(4);
                ConsumeCoin(UpgradePrices[0]);
                SL.TempLife++;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }
        }
        if (InMenuScene)
        {
            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[0])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[0]);
                SL.TempLife++;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }
    }
    /// <summary>
    /// Mirrors UpgradeLifeLimit for mana: TempMana is raised, and in game ManaIndex is refilled to
    /// 4.
    /// </summary>
    public void UpgradeManaLimit()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[1])
            {
                MUI.PlaySound(1);
                P.ManaIndex = 4;
                MUI.ConsumeMana(P.ManaIndex);
                ConsumeCoin(UpgradePrices[1]);
                SL.TempMana++;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                MUI.ConfigureUI();
                ConfigureUpgradePrices();

            }
        }

        if (InMenuScene)
        {
            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[1])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[1]);
                SL.TempMana++;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }
    }
    /// <summary>
    /// Mirrors UpgradeLifeLimit for golden: TempGolden is raised, and in game Golden is set to 2.
    /// </summary>
    public void UpgradeGoldenLimit()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[2])
            {
                if (SceneManager.GetActiveScene().name != "Menu")
                {
                    MUI.PlaySound(1);
                }
                else
                {
                    MM.PlaySound(1);
                }
                P.Golden = 2;
                MUI.ConfigureGolden(2);
                ConsumeCoin(UpgradePrices[2]);
                SL.TempGolden++;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }
        }
        if (InMenuScene)
        {

            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[2])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[2]);
                SL.TempGolden++;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }
    }
    /// <summary>
    /// In game this sets the player's MaxTimeGolden to 2 and raises TempGoldenTLimit. A player with
    /// no golden is given one, after the save.
    /// </summary>
    public void UpgradeTimeGolden()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[3])
            {
                MUI.PlaySound(1);
                P.MaxTimeGolden = 2;
                MUI.ConfigureGolden(2);
                ConsumeCoin(UpgradePrices[3]);
                SL.TempGoldenTLimit++;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                if (P.Golden == 0)
                {
                    P.Golden++;
                }
                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }
        }
        if (InMenuScene)
        {
            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[3])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[3]);
                SL.TempGoldenTLimit++;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }
    }
    /// <summary>
    /// In game this reads and writes the slot in use, in the menu slot 0.
    /// </summary>
    public void UpgradeCoinDrop()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[4])
            {
                SL.TempCoinDrop++;
                MUI.PlaySound(1);
                ConsumeCoin(UpgradePrices[4]);
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                MUI.ConfigureUI();
                ConfigureUpgradePrices();
            }
        }

        if (InMenuScene)
        {
            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[4])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[4]);
                SL.TempCoinDrop++;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }

    }
    /// <summary>
    /// Sets TempInvTime to 1 rather than incrementing it. In game the player's MaxFlickDamage also
    /// becomes 20.
    /// </summary>
    public void UpgradeInvencibleTime()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[5])
            {
                MUI.PlaySound(1);
                ConsumeCoin(UpgradePrices[5]);
                SL.TempInvTime = 1;
                P.MaxFlickDamage = 20;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                ConfigureUpgradePrices();
                MUI.ConfigureUI();
            }
        }
        if (InMenuScene)
        {
            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[5])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[5]);
                SL.TempInvTime = 1;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }

    }
    /// <summary>
    /// In game the raised level is saved before ConsumeCoin runs. ConsumeCoin saves again, so both
    /// the level and the new coin total are written.
    /// </summary>
    public void UpgradeItemDrop()
    {
        if (!InMenuScene)
        {
            SL.LoadFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            if (SL.TempCoin >= UpgradePrices[6])
            {
                MUI.PlaySound(1);
                SL.TempItemDrop++;
                SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                ConsumeCoin(UpgradePrices[6]);
                ConfigureUpgradePrices();
                MUI.ConfigureUI();
            }
        }
        if (InMenuScene)
        {
            SL.LoadFile(0);
            if (SL.TempCoin >= UpgradePrices[6])
            {
                MM.PlaySound(1);
                ConsumeCoin(UpgradePrices[6]);
                SL.TempItemDrop++;
                SL.SaveFile(0);
                MM.CoinsText.text = SL.TempCoin.ToString();
                ConfigureUpgradePrices();
            }
        }

    }
    /// <summary>
    /// The balance check reads the PlayerPrefs key "Coins", while ConsumeCoin subtracts from
    /// SL.TempCoin.
    /// </summary>
    public void ExtremeForm()
    {
        if (PlayerPrefs.GetInt("Coins") >= 1500)
        {
            PlayerPrefs.SetInt("ExtremeForm", 1);
            ConsumeCoin(1500);
        }

    }
    /// <summary>
    /// Subtracts without a floor and saves at once; callers check the balance first. In game the
    /// coins text on "Canvas" is updated here, while in the menu callers update MM.CoinsText
    /// themselves.
    /// </summary>
    void ConsumeCoin(int Value)
    {

        SL.TempCoin = SL.TempCoin - Value;
        if (!InMenuScene)
        {
            SL.SaveFile(MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().CoinsText.text = SL.TempCoin.ToString();
        }
        else
        {
            SL.SaveFile(0);
        }
    }
    /// <summary>
    /// Plays the close sound, resets the selection and keyboard mode, and deactivates this object,
    /// which also stops its Update. In game it first clears the player's InMercant flag.
    /// </summary>
    public void ClosePannel()
    {

        if (!InMenuScene)
        {
            MUI.PlaySound(2);
        }
        else
        {
            MM.PlaySound(2);
        }
        if (!InMenuScene)
        {
            AtualItem = 0;
            InItemsPC = false;
            GameObject.Find("Player").GetComponent<Player>().InMercant = false;
            gameObject.SetActive(false);
        }else
        {
            AtualItem = 0;
            InItemsPC = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes each price into the TextMeshPro first child of the button's "Price" child. A button
    /// is disabled when its stored level is 1, for indexes 0 to 6; this loop only disables and
    /// never re-enables.
    /// </summary>
    public void ConfigureUpgradePrices()
    {
        ConfigStringPrices();
        for (int a = 0; a < UpgradeBtns.Length; a++)
        {
            UpgradeBtns[a].transform.Find("Price").GetChild(0).GetComponent<TextMeshProUGUI>().text = UpgradePrices[a].ToString();
            if (a == 0 && SL.TempLife == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
            if (a == 1 && SL.TempMana == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
            if (a == 2 && SL.TempGolden == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
            if (a == 3 && SL.TempGoldenTLimit == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
            if (a == 4 && SL.TempCoinDrop == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
            if (a == 5 && SL.TempInvTime == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
            if (a == 6 && SL.TempItemDrop == 1)
            {
                UpgradeBtns[a].interactable = false;
            }
        }
    }
    /// <summary>
    /// Each pair of rows shares one cap test. A button is enabled only when its resource is below
    /// the cap and TempCoin covers its own price. Example: TempMana 1, ManaIndex 3 and TempCoin 120
    /// enable row 2 at 100 and disable row 3 at 150.
    /// </summary>
    public void ConfigureItemsPrices()
    {
        ConfigStringPrices();
        for (int a = 0; a < ItemsBtns.Length; a++)
        {
            if (a == 0)
            {
                if ((SL.TempLife == 0 && P.Life == 3) || (SL.TempLife == 1 && P.Life == 4) || SL.TempCoin < ItemsPrices[a])
                {
                    ItemsBtns[a].interactable = false;
                }
                else
                {
                    ItemsBtns[a].interactable = true;
                }
            }
            if (a == 1)
            {
                if ((SL.TempLife == 0 && P.Life == 3) || (SL.TempLife == 1 && P.Life == 4) || SL.TempCoin < ItemsPrices[a])
                {
                    ItemsBtns[a].interactable = false;
                }
                else
                {
                    ItemsBtns[a].interactable = true;
                }
            }
            if (a == 2)
            {
                if ((SL.TempMana == 0 && P.ManaIndex == 3) || (SL.TempMana == 1 && P.ManaIndex == 4) || SL.TempCoin < ItemsPrices[a])
                {
                    ItemsBtns[a].interactable = false;
                }
                else
                {
                    ItemsBtns[a].interactable = true;
                }
            }
            if (a == 3)
            {
                if ((SL.TempMana == 0 && P.ManaIndex == 3) || (SL.TempMana == 1 && P.ManaIndex == 4) || SL.TempCoin < ItemsPrices[a])
                {
                    ItemsBtns[a].interactable = false;
                }
                else
                {
                    ItemsBtns[a].interactable = true;
                }
            }
            if (a == 4)
            {
                if ((SL.TempGolden == 0 && P.Golden == 1) || (SL.TempGolden == 1 && P.Golden == 2) || SL.TempCoin < ItemsPrices[a])
                {
                    ItemsBtns[a].interactable = false;
                }
                else
                {
                    ItemsBtns[a].interactable = true;
                }
            }
            if (a == 5)
            {
                if ((SL.TempGolden == 0 && P.Golden == 1) || (SL.TempGolden == 1 && P.Golden == 2) || SL.TempCoin < ItemsPrices[a])
                {
                    ItemsBtns[a].interactable = false;
                }
                else
                {
                    ItemsBtns[a].interactable = true;
                }
            }
            // Here the price text sits directly on the "Price" child, not on its first child as in
            // the upgrade buttons.
            ItemsBtns[a].transform.Find("Price").GetComponent<TextMeshProUGUI>().text = ItemsPrices[a].ToString();
        }
    }
}
