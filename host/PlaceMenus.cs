using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The menus' jobs: in Level_A_002 the fireball tutorial zone, in Level_A_001 the new-weapon
/// hint; in the Menu the upgrade cards and the rating panel.
/// </summary>
public static partial class Scenes
{
    static partial void PlaceMenus(string level)
    {
        // The fireball zone gives the spell, so it follows Level_A_001, whose goal gives it with its mana.
        if (level == "Level_A_002")
        {
            // The hints of the tutorial zones, one branch a layout (TriggerTutorial finds them by path).
            GameObject hints = Root("Tutorials");
            foreach (string layout in new[] { "PC", "Mobile" })
            {
                GameObject hint = Obj("Fireball", Obj(layout, hints));
                Obj("Image", hint).AddComponent<Image>();
                Obj("ImageB", hint).AddComponent<Image>();
            }
            GameObject zone = Root("TriggerTutorial", 18, 0.5f);
            Box(zone, 2, 2, true);
            zone.AddComponent<TriggerTutorial>().NTut = 4;
        }
        if (level == "Level_A_001")
        {
            GameObject weapon = Root("TutorialNewWeapon", 24, 0.5f);
            Box(weapon, 2, 2, true);
            GameObject canvas = Obj("CanvasNewWeapon", weapon);
            Obj("ChangeWeapon", canvas);
            Obj("UseAxe", canvas);
            weapon.AddComponent<TutorialNewWeapon>();
        }
    }

    /// <summary>
    /// The Menu's upgrade cards (CardsMenu, opened by BtnCards) and the rating panel (PanelRating).
    /// </summary>
    static void MenuPanels(GameObject canvas)
    {
        GameObject panel = Obj("PanelCards", canvas);
        CardsMenu cards = panel.AddComponent<CardsMenu>();
        cards.ArrayCards = new GameObject[5];
        cards.Items = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            Card card = Btn("Card" + (i + 1), panel, null).gameObject.AddComponent<Card>();
            card.CardValue = i + 1;
            card.GetComponent<Button>().onClick.AddListener(card.ChooseIt);
            card.Symbol = Obj("Symbol", card.gameObject);
            card.Symbol.SetActive(false);
            cards.ArrayCards[i] = card.gameObject;
            cards.Items[i] = Obj("Item" + (i + 1), panel);
            cards.Items[i].SetActive(false);
        }
        cards.PrincipalCard = Obj("PrincipalCard", panel);
        cards.PrincipalCard.AddComponent<Image>();
        cards.PrincipalCard.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        cards.ConfirmPannel = Obj("ConfirmPannel", panel);
        cards.Cost = Obj("Cost", cards.ConfirmPannel);
        cards.BuyBtn = Btn("BtnBuyCard", cards.ConfirmPannel, cards.BuyCard).gameObject;
        Btn("BtnBackCards", cards.ConfirmPannel, cards.BackToCardsMenu);
        cards.CoinsText = Text<TextMeshProUGUI>("CardCoins", panel);
        Btn("BtnCloseCards", panel, () => panel.SetActive(false));
        panel.SetActive(false);
        Btn("BtnCards", canvas, () => panel.SetActive(true));

        GameObject rating = Obj("PanelRating", canvas);
        PanelRating rate = rating.AddComponent<PanelRating>();
        Btn("BtnRate", rating, rate.RateGame);
        Btn("BtnNoRate", rating, rate.NoRateGame);
    }
}
