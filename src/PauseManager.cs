/*
 * Runs the in-game pause menu and its volume options panel. Start finds the pause panel, its four
 * buttons and the two sliders, hides both panels and sets the sliders from PlayerPrefsManager.
 * Each frame Update does one of three things: it opens the menu, it moves a marker over the Btns
 * entries and acts on the chosen one, or, while options are open, it moves between the music and
 * effects sliders and nudges them by 0.1. The UI buttons call the same public methods.
 * PressControl is cleared at the top of every Update and keeps one key press from being handled
 * twice in a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseManager : MonoBehaviour
{
    [HideInInspector]
    public GameObject PauseMenu;
    /// <summary>
    /// Assigned in the Inspector, since Start does not look it up; both sliders are found as its
    /// children.
    /// </summary>
    public GameObject PannelOptions;
    [HideInInspector]
    public Button BtnReturn;
    [HideInInspector]
    public Button BtnOptions;
    [HideInInspector]
    public Button BtnMainMenu;
    [HideInInspector]
    public Button BtnRestart;
    /// <summary>
    /// True from AcessMenu until Return or Restart, and gates all menu navigation in Update.
    /// </summary>
    bool InPause;
    bool InOptions;
    /// <summary>
    /// Set by BackOptionsMobile for a touch back press, read by the next Update and cleared in
    /// BackToPauseMenu.
    /// </summary>
    bool TouchBackOption;
    /// <summary>
    /// Selected options row, 0 for the music slider and 1 for the effects slider; Update keeps it
    /// in that range.
    /// </summary>
    public int OptionParameter;
    /// <summary>
    /// Marks that a key was already handled this frame, so later checks in the same Update skip it.
    /// </summary>
    bool PressControl;
    /// <summary>
    /// Index into Btns of the highlighted entry, kept between 0 and 3, so Btns needs at least four
    /// entries: 0 Return, 1 Options, 2 Restart, 3 MainMenu.
    /// </summary>
    public int PauseOption;
    public GameObject OptionMarkObj;
    public GameObject[] Btns;
    /// <summary>
    /// Copied from VersionManager in Start; keyboard navigation and the selection marker only work
    /// when it is true.
    /// </summary>
    bool PC;
    public ManagerUI MUI;
    Slider MusicSlider;
    Slider SfxSlider;
    public CameraPos Cam;
    void Start()
    {
        PC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;
        Cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>();
        // GameObject.Find skips inactive objects, so the panel and its buttons are fetched while
        // still active and the panels are hidden only afterwards.
        PauseMenu = GameObject.Find("Canvas/PannelPause");
        BtnReturn = GameObject.Find("Canvas/PannelPause/Background/BtnReturn").GetComponent<Button>();
        BtnOptions = GameObject.Find("Canvas/PannelPause/Background/BtnOptions").GetComponent<Button>();
        BtnMainMenu = GameObject.Find("Canvas/PannelPause/Background/BtnMainMenu").GetComponent<Button>();
        BtnRestart = GameObject.Find("Canvas/PannelPause/Background/BtnRestart").GetComponent<Button>();
        PauseMenu.SetActive(false);
        PannelOptions.SetActive(false);
        MusicSlider = PannelOptions.transform.Find("MusicSlider").GetComponent<Slider>();
        SfxSlider = PannelOptions.transform.Find("SoundFxSlider").GetComponent<Slider>();
        // Falls back to a ManagerUI on this same GameObject when none is assigned; the volume
        // lookups below need it.
        if (!MUI)
        {
            MUI = GetComponent<ManagerUI>();
        }
        MusicSlider.value = MUI.GetComponent<PlayerPrefsManager>().MusicVolume;
        SfxSlider.value = MUI.GetComponent<PlayerPrefsManager>().SFXVolume;
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared every frame so the flag only blocks handlers later in this same Update.
        PressControl = false;
        // Opening sets PressControl. InPause is now true, so the Escape and Return checks below
        // also run this frame, and the flag stops them from closing the menu or picking entry 0 at
        // once.
        if ((Input.GetButtonDown("Start") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape)) && !InPause && !GameObject.Find("Player").GetComponent<Player>().InMercant && !MUI.LevelCompleted)
        {
            PressControl = true;
            AcessMenu();
        }
        if (InPause && !InOptions)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && InPause && !PressControl && PC)
            {
                PressControl = true;
                Return();
            }

            // At index 3 the index stays put, but the sound still plays and the marker is placed
            // again on the same entry.
            if (Input.GetKeyDown(KeyCode.DownArrow) && PC)
            {
                MUI.PlaySound(0);
                if (PauseOption < 3)
                {                    
                    PauseOption += 1;                   
                }
                OptionMarkObj.GetComponent<RectTransform>().localPosition = Btns[PauseOption].GetComponent<RectTransform>().localPosition;
            }

            if (Input.GetKeyDown(KeyCode.UpArrow) && PC)
            {
                MUI.PlaySound(0);
                if (PauseOption > 0)
                {
                    PauseOption -= 1;
                }
                OptionMarkObj.GetComponent<RectTransform>().localPosition = Btns[PauseOption].GetComponent<RectTransform>().localPosition;
            }

            // Choosing Options sets InOptions, so the options block below also runs this frame;
            // the PressControl set here stops it from backing out at once.
            if ((Input.GetKeyDown(KeyCode.Return)) && !PressControl && PC)
            {
                PressControl = true;
                if (PauseOption == 0)
                {
                    Return();
                }
                if (PauseOption == 1)
                {
                    Options();
                }
                if (PauseOption == 2)
                {
                    Restart();
                }
                if (PauseOption == 3)
                {
                    MainMenu();
                }
            }
        }
        if (InOptions)
        {
            // Leaving options needs the game to be paused and no key already handled this frame.
            // Both slider values go to PlayerPrefs, where Return and Options read them back.
            if ((Input.GetKeyDown(KeyCode.Escape) || TouchBackOption))
            {
                if (InPause && !PressControl)
                {
                    MUI.PlaySound(1);
                    InOptions = false;
                    PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
                    PlayerPrefs.SetFloat("SFXVolume", SfxSlider.value);
                    PressControl = true;
                    BackToPauseMenu();
                }
            }
            //////////////////////////////////////////////
            //Seleção de opções

            if (Input.GetKeyDown(KeyCode.UpArrow) && OptionParameter > 0)
            {
                MUI.PlaySound(0);
                // SelectObj follows the chosen row by taking that slider's y, with x and z forced
                // to 0.
                OptionParameter -= 1;
                PressControl = true;
                PannelOptions.transform.Find("SelectObj").GetComponent<RectTransform>().localPosition = new Vector3(0, MusicSlider.GetComponent<RectTransform>().localPosition.y, 0);
            }
            if (Input.GetKeyDown(KeyCode.DownArrow) && OptionParameter < 1)
            {
                MUI.PlaySound(0);
                OptionParameter += 1;
                PressControl = true;
                PannelOptions.transform.Find("SelectObj").GetComponent<RectTransform>().localPosition = new Vector3(0, SfxSlider.GetComponent<RectTransform>().localPosition.y, 0);
            }

            //////////////////////////////////////////////
            //Opções

            /// //Música

            if (OptionParameter == 0)
            {
                // Each press moves the slider by 0.1. Unity's Slider clamps value to its min and
                // max, so the result never leaves the slider's range.
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    MUI.PlaySound(0);
                    PressControl = true;
                    MusicSlider.value = MusicSlider.value - 0.1f;
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    MUI.PlaySound(0);
                    PressControl = true;
                    MusicSlider.value =  MusicSlider.value + 0.1f;
                }
            }

            /// //SFX

            if (OptionParameter == 1)
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    MUI.PlaySound(0);
                    PressControl = true;
                    SfxSlider.value = SfxSlider.value - 0.1f;
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    MUI.PlaySound(0);
                    PressControl = true;
                    SfxSlider.value = SfxSlider.value + 0.1f;
                }
            }
        }
    }
    //abrir menu
    public void AcessMenu()
    {
        // On PC each button's Button and Image components are disabled, so only OptionMarkObj
        // shows the choice; on mobile the marker is hidden. The marker always starts on Btns[0].
        MUI.PlaySound(1);
        if (PC)
        {
            BtnReturn.GetComponent<Button>().enabled = false;
            BtnReturn.GetComponent<Image>().enabled = false;
            BtnOptions.GetComponent<Button>().enabled = false;
            BtnOptions.GetComponent<Image>().enabled = false;
            BtnMainMenu.GetComponent<Button>().enabled = false;
            BtnMainMenu.GetComponent<Image>().enabled = false;
            BtnRestart.GetComponent<Button>().enabled = false;
            BtnRestart.GetComponent<Image>().enabled = false;
        }
        PauseOption = 0;
        if (PC)
        {
            OptionMarkObj.gameObject.SetActive(true);
        }
        else
        {
            OptionMarkObj.gameObject.SetActive(false);
        }
        InPause = true;
        OptionMarkObj.GetComponent<RectTransform>().localPosition = Btns[0].GetComponent<RectTransform>().localPosition;
        // Time stops and the panel shows only in scenes whose names contain one of these markers.
        // It also needs the camera for that scene group, found by its own name, not to report
        // IsDead.
        if (SceneManager.GetActiveScene().name.Contains("Level_A") || SceneManager.GetActiveScene().name.Contains("BossA"))
        {

            print("paused");
			
            if (!GameObject.Find("Main Camera").GetComponent<CameraPos>().IsDead)
            {
                Time.timeScale = 0;
                PauseMenu.SetActive(true);
            }

        }
        if (SceneManager.GetActiveScene().name.Contains("Level_B") || SceneManager.GetActiveScene().name.Contains("BossB"))
        {
            if (!GameObject.Find("Main CameraMountain").GetComponent<CameraPos>().IsDead)
            {
                Time.timeScale = 0;
                PauseMenu.SetActive(true);
            }
        }
        if (SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC"))
        {
            if (!GameObject.Find("Main CameraFortress").GetComponent<CameraPos>().IsDead)
            {
                Time.timeScale = 0;
                PauseMenu.SetActive(true);
            }
        }
    }

    //Volta para o jogo
    public void Return()
    {
        // Restores normal time and applies the music volume saved in PlayerPrefs to the camera's
        // AudioSource.
        MUI.PlaySound(1);
        Time.timeScale = 1;
        PauseMenu.SetActive(false);
        InPause = false;
        Cam.ASource.volume = PlayerPrefs.GetFloat("MusicVolume");
    }
    public void BackToPauseMenu()
    {
        MUI.PlaySound(2);
        InOptions = false;
        PannelOptions.SetActive(false);
        // Clearing the flag here means one touch back press is handled once.
        TouchBackOption = false;
    }
    /// <summary>
    /// Reloads both sliders from PlayerPrefs, so values left unsaved are dropped. It points
    /// SelectObj at the music row and resets OptionParameter to match. On PC the touch Back button
    /// is hidden.
    /// </summary>
    public void Options()
    {
        MUI.PlaySound(1);
        if (PC)
        {
            PannelOptions.transform.Find("Back").gameObject.SetActive(false);
        }
        SfxSlider.value = PlayerPrefs.GetFloat("SFXVolume");
        MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        PannelOptions.transform.Find("SelectObj").GetComponent<RectTransform>().localPosition = new Vector3(0, MusicSlider.GetComponent<RectTransform>().localPosition.y, 0);
        InOptions = true;
        OptionParameter = 0;
        PannelOptions.SetActive(true);
    }
    public void Restart()
    {
        // Clears the saved checkpoint and tells the loading scene to reload the active scene.
        // timeScale is reset first because it is global and survives LoadScene.
        PlayerPrefs.SetInt("CheckPoint", 0);
        MUI.PlaySound(1);
        print("restart");
        Time.timeScale = 1;
        PauseMenu.SetActive(false);
        InPause = false;
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("LoadingScene");
    }
    public void MainMenu()
    {
        // Like Restart, but it also writes the Canvas ManagerUI coin count to PlayerPrefs and
        // targets the Menu scene.
        PlayerPrefs.SetInt("CheckPoint", 0);
        MUI.PlaySound(1);
        PlayerPrefs.SetInt("Coins", GameObject.Find("Canvas").GetComponent<ManagerUI>().Coins);
        Time.timeScale = 1;
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = "Menu";
        SceneManager.LoadScene("LoadingScene");        
    }
    /// <summary>
    /// Only raises a flag, so the touch back button and Escape share the saving path in Update.
    /// </summary>
    public void BackOptionsMobile()
    {
        TouchBackOption = true;

    }
    public void SetMusicVolume()
    {
        // Fetches the camera's AudioSource on first use when ASource is unset, then applies the
        // music slider value directly.
        if (!Cam.ASource)
        {
            Cam.ASource = Cam.GetComponent<AudioSource>();
        }
        Cam.ASource.volume = MusicSlider.value;

    }
}
