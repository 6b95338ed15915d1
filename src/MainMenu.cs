using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The main menu, on "MenuCanvas" beside SaveLoad. It works on save slot 0: a new game takes the
/// slot and plays the intro cinematic, which opens Level_A_001; continue opens the slot's reached
/// level through "LoadingScene". The menu's merchant opens the shop panel.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public TextMeshProUGUI CoinsText;
    public GameObject PanelMercant;
    public Cinematic IntroCinematic;
    // 0 move, 1 confirm, 2 back; played at the saved SFX volume.
    public AudioClip[] UISounds;
    SaveLoad SL;
    AudioSource ASource;

    void Start()
    {
        SL = GetComponent<SaveLoad>();
        ASource = GetComponent<AudioSource>();
        // LoadFile writes a default save first when the slot has none.
        SL.LoadFile(0);
        UpdateCoinsText();
    }

    public void UpdateCoinsText()
    {
        CoinsText.text = SL.TempCoin.ToString();
    }

    public void PlaySound(int i)
    {
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
        ASource.PlayOneShot(UISounds[i]);
    }

    /// <summary>
    /// Takes slot 0 (a slot without a file got its default save when it was loaded) and plays the
    /// intro; the cinematic loads Level_A_001 at its end.
    /// </summary>
    public void NewGame()
    {
        PlaySound(1);
        SL.TempOcuped = true;
        SL.SaveFile(0);
        IntroCinematic.gameObject.SetActive(true);
        IntroCinematic.Play = true;
    }

    /// <summary>
    /// TemporaryLevelReached is a build index (1 is Level_A_001) and GetLe counts from 0.
    /// </summary>
    public void Continue()
    {
        PlaySound(1);
        SL.LoadFile(0);
        GameObject.Find("LoadingObject").GetComponent<LoadingObject>().NextLevel = new IndexLevels().GetLe(SL.TemporaryLevelReached - 1);
        SceneManager.LoadScene("LoadingScene");
    }
}
