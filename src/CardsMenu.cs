/*
 * Runs a card shop where picking a card opens a confirm panel and buying spends 1500 coins to save
 * an upgrade flag. The main card then flips frame by frame and reveals the matching item. The
 * Flipping flag links BuyCard to Update, which keeps calling AnimateCard until the flip ends.
 * BackToCardsMenu undoes the panel, the flip and the reveal so another card can be chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardsMenu : MonoBehaviour
{
    public GameObject[] ArrayCards;
    public GameObject[] Items;
    public GameObject PrincipalCard;
    public GameObject ConfirmPannel;
    public GameObject Cost;
    public GameObject BuyBtn;
    private bool Flipping;
    private int CardChosed;
    public Sprite FrontCard;
    public Sprite BackCard;
    private int HeartIncrease;
    private int ManaIncrease;
    private int Coins;
    public TextMeshProUGUI CoinsText;
    // Start is called before the first frame update
    void Start()
    {
        HeartIncrease = PlayerPrefs.GetInt("HeartIncrease");
        ManaIncrease = PlayerPrefs.GetInt("ManaIncrease");
        Coins = PlayerPrefs.GetInt("Coins");
        CoinsText.text = Coins.ToString();
        ConfirmPannel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Flipping)
        {
            AnimateCard();
        }

    }
    public void ChooseCard(int C)
    {
        // Only card numbers 1, 2 and 5 have a purchase and an item, but any other number still
        // opens the panel.
        CardChosed = C;
        ConfirmCard();
    }
    public void ConfirmCard()
    {
        ConfirmPannel.SetActive(true);
    }
    public void BuyCard()
    {
        // Cost and button are hidden, and the flip runs, whether or not a purchase happened.
        // Example: with 1600 coins and card 2, ManaIncrease is saved as 1 and 100 coins are saved
        // and shown.
        Cost.SetActive(false);
        BuyBtn.SetActive(false);
        if (CardChosed == 1 && Coins >= 1500)
        {
            PlayerPrefs.SetInt("HeartIncrease", 1);
            Coins -= 1500;
            CoinsText.text = Coins.ToString();
            PlayerPrefs.SetInt("Coins", Coins);
        }
        if (CardChosed == 2 && Coins >= 1500)
        {
            PlayerPrefs.SetInt("ManaIncrease", 1);
            Coins -= 1500;
            CoinsText.text = Coins.ToString();
            PlayerPrefs.SetInt("Coins", Coins);
        }
        if (CardChosed == 5 && Coins >= 1500)
        {
            PlayerPrefs.SetInt("GoldenTimeIncrease", 1);
            Coins -= 1500;
            CoinsText.text = Coins.ToString();
            PlayerPrefs.SetInt("Coins", Coins);
        }



        AnimateCard();
    }
    public void RevelItem(int Item)
    {
        if (Item == 1)
        {
            // Items is indexed by card number minus one, so it needs at least five entries for
            // card 5.
            Items[Item - 1].SetActive(true);
        }
        if (Item == 2)
        {
            Items[Item - 1].SetActive(true);
        }
        if (Item == 5)
        {
            Items[Item - 1].SetActive(true);
        }

    }
    public void AnimateCard()
    {
        Flipping = true;
        // The x scale drops 5 per second from 0.3 to -0.3, about 0.12 seconds. The front sprite is
        // set once x goes below zero. At the end the item is revealed, x is pinned to -0.3 and
        // Flipping stops.
        if (PrincipalCard.transform.localScale.x > -0.3f)
        {
            PrincipalCard.transform.localScale = new Vector3(PrincipalCard.transform.localScale.x - 5f * Time.deltaTime, 0.3f, 1);
        }
        else
        {
            RevelItem(CardChosed);
            PrincipalCard.transform.localScale = new Vector3(-0.3f, 0.3f, 1);
            Flipping = false;
        }
        if (PrincipalCard.transform.localScale.x < 0f)
        {
            PrincipalCard.GetComponent<Image>().sprite = FrontCard;
        }
    }
    public void BackToCardsMenu()
    {
        Cost.SetActive(true);
        BuyBtn.SetActive(true);
        ConfirmPannel.SetActive(false);
        // Entries 0, 1 and 4 line up with card numbers 1, 2 and 5.
        ArrayCards[0].GetComponent<Card>().Start();
        ArrayCards[1].GetComponent<Card>().Start();
        ArrayCards[4].GetComponent<Card>().Start();
        PrincipalCard.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        PrincipalCard.GetComponent<Image>().sprite = BackCard;
        // Needs CardChosed of at least 1 so the index is not negative.
        Items[CardChosed - 1].SetActive(false);
    }


}
