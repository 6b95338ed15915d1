/*
 * A card in a CardsMenu. Start turns it face up and disables its button when the saved flag for
 * its value is 1. ChooseIt hands CardValue to the parent menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    private CardsMenu CM;
    public int CardValue;
    public GameObject Symbol;
    // Start is called before the first frame update
    public void Start()
    {
        CM = transform.parent.GetComponent<CardsMenu>();
        // Only values 1, 2 and 5 have a saved flag, so other cards stay selectable. GetInt gives 0
        // for a missing key, which also leaves the card as it is.
        if(CardValue == 1 && PlayerPrefs.GetInt("HeartIncrease") == 1)
        {
            GetComponent<Button>().enabled = false;
            GetComponent<Image>().sprite = CM.FrontCard;
            Symbol.SetActive(true);
        }
        if (CardValue == 2 && PlayerPrefs.GetInt("ManaIncrease") == 1)
        {
            GetComponent<Button>().enabled = false;
            GetComponent<Image>().sprite = CM.FrontCard;
            Symbol.SetActive(true);
        }
        if (CardValue == 5 && PlayerPrefs.GetInt("GoldenTimeIncrease") == 1)
        {
            GetComponent<Button>().enabled = false;
            GetComponent<Image>().sprite = CM.FrontCard;
            Symbol.SetActive(true);
        }
    }

    /// <summary>
    /// CM must already be set, so Start has to run before this.
    /// </summary>
    public void ChooseIt()
    {
        CM.ChooseCard(CardValue);
    }
}
