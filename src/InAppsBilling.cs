/*
 * Applies store purchases to the shared SaveLoad state and then saves and refreshes whichever menu
 * is present. Each Buy method sets the remove-ads flag, adds its coin amount, and then calls
 * UpdateCoin. UpdateCoin checks MM and MUI separately. With MM it saves slot 0, and with MUI it
 * saves the slot stored under the SlotInUse key.
 */
using TMPro;
using UnityEngine;

public class InAppsBilling : MonoBehaviour
{
    public ManagerUI MUI;
    public MainMenu MM;

    public SaveLoad SL;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// If both MM and MUI are set, the data is saved twice: to slot 0 and to the slot in use.
    /// </summary>
    public void UpdateCoin()
    {
        if (MM)
        {
            SL.SaveFile(0);
            MM.UpdateCoinsText();
            if (MM.PanelMercant.gameObject.activeSelf)
            {
                MM.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }
        }

        if (MUI)
        {
            SL.SaveFile(PlayerPrefs.GetInt("SlotInUse"));
            // The in-game coin label is read from SL.TempCoin, so it shows the amount just added.
            MUI.CoinsText.text = SL.TempCoin.ToString();
            MUI.ConfigureUI();
            if (MUI.PannelMercant.gameObject.activeSelf)
            {
                MUI.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
            }

            MUI.PanelSpecialOffer.GetComponent<SpecialOfferManager>().CanCloseOffer = true;
        }
    }

    public void ShowRewarded()
    {
        // This needs an object named AdsObj that has an AdmobScript. GameObject.Find returns null
        // when no such object exists.
        GameObject.Find("AdsObj").GetComponent<AdmobScript>().ShowReward();
        if (MUI)
        {
            MUI.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
        }

        if (MM)
        {
            MM.GetComponentInChildren<MercantCanvas>().AcessPannelCoins();
        }
    }

    public void BuyRemoveAds()
    {
        // Sets only the flag and leaves coins unchanged.
        SL.TempReAds = true;
        UpdateCoin();
    }

    public void BuyTwoThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 2000;
        UpdateCoin();
    }

    public void BuySixThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 6000;
        UpdateCoin();
    }

    public void BuyEighteenThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 18000;
        UpdateCoin();
    }

    public void BuyFiftyThousandCoin()
    {
        SL.TempReAds = true;
        // For example, TempCoin 1000 becomes 56000.
        SL.TempCoin += 55000;
        UpdateCoin();
    }

    public void BuyHundredThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 110000;
        UpdateCoin();
    }

    public void BuyFiveHundredThousandCoin()
    {
        SL.TempReAds = true;
        SL.TempCoin += 500000;
        UpdateCoin();
    }

    public void BuyPackRemoveAds()
    {
        SL.TempReAds = true;
        SL.TempCoin += 1000;
        UpdateCoin();
    }

    public void BuyPackLifeManaGolden()
    {
        SL.TempReAds = true;
        SL.TempCoin += 50000;
        // The saved fields are set to 1, but the live Player gets 4, 4 and 2. The live Player is
        // changed only when an object tagged Player exists.
        SL.TempLife = 1;
        SL.TempMana = 1;
        SL.TempGolden = 1;
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Life = 4;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ManaIndex = 4;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Golden = 2;
        }

        UpdateCoin();

        if (MUI)
        {
            MUI.PanelSpecialOffer.GetComponent<SpecialOfferManager>().CanCloseOffer = true;
        }
    }
}
