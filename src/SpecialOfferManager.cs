/*
 * Drives a special-offer panel that pauses through the PauseManager beside ManagerUI while shown,
 * then resumes and hides itself. Config picks which offer index to show from a counter kept in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferManager : MonoBehaviour
{
    public ManagerUI MUI;

    public GameObject[] Offers;
    public float[] OfferPrice;
    public Button BuyButton;
    public int IDOfferToShow;

    public SaveLoad SL;
    public bool CanCloseOffer;
    void Start()
    {
        CloseOffer();
    }
    /// <summary>
    /// Another script can set CanCloseOffer to ask for closing; the request is handled after the
    /// frame's Update calls and then cleared.
    /// </summary>
    private void LateUpdate()
    {
        if (CanCloseOffer)
        {
            CanCloseOffer = false;
            MUI.GetComponent<PauseManager>().Return();
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// AdCount cycles 0, 1, 2, 0, and a missing key reads as 0. Example: at 0 with Life, Mana and
    /// Golden all 1, offer 0 is chosen and 2 is stored; if any of them differs, offer 4 is chosen
    /// and 1 is stored.
    /// </summary>
    public void Config()
    {
        int LocalAdCount = PlayerPrefs.GetInt("AdCount");
        if (LocalAdCount == 0)
        {
            if (SL.TempLife != 1 || SL.TempMana != 1 || SL.TempGolden != 1)
            {
                IDOfferToShow = 4;
            }
            else LocalAdCount = 1;
        }
        if(LocalAdCount == 1 || LocalAdCount == 2)
        {
            IDOfferToShow = 0;
        }
        PlayerPrefs.SetInt("AdCount", LocalAdCount + 1);
        if (PlayerPrefs.GetInt("AdCount") >= 3)
        {
            PlayerPrefs.SetInt("AdCount", 0);
        }
    }
    public void ShowOffer(int IDOffer)
    {
        MUI.GetComponent<PauseManager>().AcessMenu();

        // Offers must hold at least five entries; only IDs 0 and 4 turn a panel back on.
        Offers[0].SetActive(false);
        Offers[1].SetActive(false);
        Offers[2].SetActive(false);
        Offers[3].SetActive(false);
        Offers[4].SetActive(false);
        if (IDOffer == 0)Offers[0].SetActive(true);
        if (IDOffer == 4) Offers[4].SetActive(true);
        
        CloseOffer();
    }
    public void BuyOffer()
    {
        CloseOffer();
    }
    public void CloseOffer()
    {
        MUI.GetComponent<PauseManager>().Return();
        this.gameObject.SetActive(false);
    }
    void Update()
    {
        CloseOffer();
    }
}
