using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's HUD, on the "Canvas" object beside SaveLoad and PlayerPrefsManager. It shows the
/// hero's hearts, mana points, golden charges, coins, keys, arrows and the weapon and spell icons,
/// keeps the level's counters, and when the goal is reached shows the level-complete view, saves
/// the next level as reached and hands its name to the LoadingObject.
/// </summary>
public class ManagerUI : MonoBehaviour
{
    public SaveLoad SL;
    Player P;
    AudioSource ASource;
    // 0 move, 1 confirm, 2 back; played at the saved SFX volume.
    public AudioClip[] UISounds;

    //Vida, mana e golden
    public GameObject[] Hearts;
    public GameObject ManaMoldure;
    public GameObject[] ManaPoints;
    public GameObject GoldenMoldure;
    public GameObject[] GoldenCharges;

    //Moedas, chaves e flechas
    public TextMeshProUGUI CoinsText;
    public GameObject Keys;
    public TextMeshProUGUI KeysText;
    public int KeysNumber;
    public TextMeshProUGUI NArrowText;

    //Arma e magia
    public GameObject[] WeaponIcons;
    public GameObject[] SpellIcons;
    public int AtualWeapon;
    public int AtualSpell;
    public int NBlinkChange;
    public float TimeChangeWeapon;
    public float TimeChangeSpell;

    //Painéis
    public GameObject Message;
    public GameObject LifeBoss;
    public GameObject TutorialCave;
    public GameObject PannelMercant;
    public GameObject PanelSpecialOffer;
    public GameObject LevelCompletePanel;

    //Contadores do nível
    public bool LevelCompleted;
    public int NKilledMonster;
    public int NTotems;
    public bool GetBau;
    public bool PersonRescued;
    public int PrisionerA;
    public int PrisionerB;
    public int PrisionerC;
    public bool InCave;
    public bool PCVersion;

    /// <summary>
    /// The slot's coins. Coins and the shop change SaveLoad.TempCoin directly, so this reads it.
    /// </summary>
    public int Coins
    {
        get { return SL.TempCoin; }
    }

    void Awake()
    {
        // The slot is read here, before any Start, because Player.Start takes its limits from SL.
        SL = GetComponent<SaveLoad>();
        SL.LoadFile(GetComponent<PlayerPrefsManager>().SlotInUse);
        ASource = GetComponent<AudioSource>();
        Keys.SetActive(false);
        LevelCompletePanel.SetActive(false);
    }

    void Start()
    {
        ConfigureUI();
    }

    void Update()
    {
        if (TimeChangeWeapon != 0)
        {
            TimeChangeWeapon = BlinkIcon(WeaponIcons, AtualWeapon, true, TimeChangeWeapon);
            // Start drew the arrows before Player.Start gave the hero his ten; a weapon taken
            // draws them again.
            ConfigureNArrow(P.NArrow);
        }
        if (TimeChangeSpell != 0)
        {
            TimeChangeSpell = BlinkIcon(SpellIcons, AtualSpell, SL.TempSpell != -1, TimeChangeSpell);
        }
        // GoPlate sets LevelCompleted; the view is shown once, and stays until the next scene.
        if (LevelCompleted && !LevelCompletePanel.activeSelf)
        {
            CompleteLevel();
        }
    }

    /// <summary>
    /// Redraws the whole HUD from the slot and the hero. Mana shows only once a spell is owned
    /// (TempSpell -1 is none), golden only once it is unlocked (TempGolden -1 is none).
    /// </summary>
    public void ConfigureUI()
    {
        if (!P)
        {
            P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }
        CoinsText.text = SL.TempCoin.ToString();
        ManaMoldure.SetActive(SL.TempSpell != -1);
        GoldenMoldure.SetActive(SL.TempGolden != -1);
        ConfigureLife(P.Life);
        ConsumeMana(P.ManaIndex);
        ConfigureGolden(P.Golden);
        ShowIcon(WeaponIcons, AtualWeapon, true);
        ShowIcon(SpellIcons, AtualSpell, SL.TempSpell != -1);
        // The arrow counter belongs to the bow, weapon 2.
        NArrowText.gameObject.SetActive(AtualWeapon == 2);
        ConfigureNArrow(P.NArrow);
    }

    /// <summary>
    /// One heart per point of life: with Life 2, hearts 0 and 1 show.
    /// </summary>
    public void ConfigureLife(float Life)
    {
        for (int i = 0; i < Hearts.Length; i++)
        {
            Hearts[i].SetActive(i < Life);
        }
    }

    /// <summary>
    /// Shows ManaIndex mana points; -1 (no spell) and 0 show none.
    /// </summary>
    public void ConsumeMana(int ManaIndex)
    {
        for (int i = 0; i < ManaPoints.Length; i++)
        {
            ManaPoints[i].SetActive(i < ManaIndex);
        }
    }

    public void ConfigureGolden(int Golden)
    {
        for (int i = 0; i < GoldenCharges.Length; i++)
        {
            GoldenCharges[i].SetActive(i < Golden);
        }
    }

    public void ConfigureNArrow(int NArrow)
    {
        NArrowText.text = NArrow.ToString();
    }

    public void AnimationChangeWeapon(int NBlink)
    {
        NBlinkChange = NBlink;
        TimeChangeWeapon = 0.0001f;
    }

    public void AnimationChangeSpell(int NBlink)
    {
        NBlinkChange = NBlink;
        TimeChangeSpell = 0.0001f;
    }

    /// <summary>
    /// Only the icon at Atual is shown, and none when Owned is false.
    /// </summary>
    void ShowIcon(GameObject[] Icons, int Atual, bool Owned)
    {
        for (int i = 0; i < Icons.Length; i++)
        {
            Icons[i].SetActive(Owned && i == Atual);
        }
    }

    /// <summary>
    /// One blink is 0.1 s hidden then 0.1 s shown, so 4 blinks take 0.8 s. Unscaled time keeps it
    /// going while the golden transformation stops the clock. Returns 0 when done.
    /// </summary>
    float BlinkIcon(GameObject[] Icons, int Atual, bool Owned, float T)
    {
        T += Time.unscaledDeltaTime;
        int Step = (int)(T / 0.1f);
        if (Step >= NBlinkChange * 2)
        {
            ShowIcon(Icons, Atual, Owned);
            return 0;
        }
        ShowIcon(Icons, Atual, Owned && Step % 2 == 1);
        return T;
    }

    public void PlaySound(int i)
    {
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
        ASource.PlayOneShot(UISounds[i]);
    }

    /// <summary>
    /// 0 is a totem broken (each totem calls once); 1 is a prisoner freed, which Prisioner calls
    /// every frame until its talk ends, so it only sets the flag.
    /// </summary>
    public void CollectSpecialItem(int ItemType)
    {
        if (ItemType == 0)
        {
            NTotems++;
        }
        if (ItemType == 1)
        {
            PersonRescued = true;
        }
    }

    /// <summary>
    /// Build index 0 is the menu and GetLe counts levels from 0, so the level after build index b
    /// is GetLe(b), at build index b + 1. TemporaryLevelReached holds that build index (1 is
    /// Level_A_001) and never goes down; after the last level GetLe answers "Menu". The slot is
    /// saved with the hostage freed here.
    /// </summary>
    void CompleteLevel()
    {
        int Current = SceneManager.GetActiveScene().buildIndex;
        string Next = new IndexLevels().GetLe(Current);
        if (Next != "Menu" && SL.TemporaryLevelReached < Current + 1)
        {
            SL.TemporaryLevelReached = Current + 1;
        }
        // A hostage freed here is kept in the slot: PrisionerA, B and C hold the freed one's ID
        // for the person lists TempPerA, B and C.
        if (PrisionerA != 0)
        {
            SL.TempPerA[PrisionerA] = 1;
        }
        if (PrisionerB != 0)
        {
            SL.TempPerB[PrisionerB] = 1;
        }
        if (PrisionerC != 0)
        {
            SL.TempPerC[PrisionerC] = 1;
        }
        SL.SaveFile(GetComponent<PlayerPrefsManager>().SlotInUse);
        // The view's next button (BtnGoNext) loads "LoadingScene", which opens NextLevel.
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = Next;
        LevelCompletePanel.SetActive(true);
        // While the view is up the on-screen pause is not offered, as the keyboard's is not.
        transform.Find("BtnPause").gameObject.SetActive(false);
    }
}
