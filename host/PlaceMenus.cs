using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The menus and hints: a tutorial zone in each of world A's first six levels (README says which), the
/// new-weapon hint before Level_B_004_FallPlatforms' breakable rock; in the Menu the upgrade cards
/// and the rating panel.
/// </summary>
public static partial class Scenes
{
    static partial void PlaceMenus(string level)
    {
        // One zone a level: each call makes its own Tutorials root, where TriggerTutorial finds its hint.
        // The golden zone gives the golden form before loot can first drop a golden orb (Level_A_006).
        if (level == "Level_A_001") Tutorial("Jump", 0, 6, 0.5f);
        // The fireball zone gives the spell, so it follows Level_A_001, whose goal gives it with its mana.
        if (level == "Level_A_002") Tutorial("Fireball", 4, 18, 0.5f);
        if (level == "Level_A_003_PrimeiraCaverna") Tutorial("Attack", 2, 4, 0.5f);
        if (level == "Level_A_004") Tutorial("DoubleJump", 1, 23, 0.5f);
        if (level == "Level_A_005_SeguirPlataforma") Tutorial("Golden", 5, 20, 0.5f);
        if (level == "Level_A_006")
        {
            // Made before the hints, so that Find("SlideDown") meets this one and not a hint.
            Root("PCSlideDown", 30, 7);
            Root("SlideDown", 30, 7);
            Tutorial("SlideDown", 3, 30, 5.25f);
        }
        if (level == "Level_B_004_FallPlatforms")
        {
            GameObject weapon = Root("TutorialNewWeapon", 1.5f, 0.5f);
            Box(weapon, 2, 2, true);
            GameObject canvas = Obj("CanvasNewWeapon", weapon);
            Obj("ChangeWeapon", canvas);
            Obj("UseAxe", canvas);
            weapon.AddComponent<TutorialNewWeapon>();
        }
    }

    /// <summary>
    /// A tutorial zone (TriggerTutorial NTut n) at (x, y), as wide as the sky platform, and its hint.
    /// </summary>
    static void Tutorial(string name, int n, float x, float y)
    {
        // The hint, one branch a layout (TriggerTutorial finds it by path).
        GameObject hints = Root("Tutorials");
        foreach (string layout in new[] { "PC", "Mobile" })
        {
            GameObject hint = Obj(name, Obj(layout, hints));
            Obj("Image", hint).AddComponent<Image>();
            Obj("ImageB", hint).AddComponent<Image>();
        }
        GameObject zone = Root("TriggerTutorial", x, y);
        Box(zone, 4, 2, true);
        zone.AddComponent<TriggerTutorial>().NTut = n;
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
