/*
 * A merchant character that opens the shop panel. Awake finds the panel under MenuCanvas in the
 * scene named "Menu" and under Canvas otherwise, and Start hides it. In other scenes, a player
 * attack collider touching the merchant sets Player.InMercant and plays animation 1. One second
 * later, Update opens the panel and returns the animation to 0. In the Menu scene, a mouse click
 * opens the panel directly. Update also bobs the shop balloon up and down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mercant : MonoBehaviour
{
    public GameObject Pannel;
    Animator Anim;
    bool Open;
    float TimeOpen;
    public GameObject BallonShop;
    float TimeBallon;

    void Awake()
    {
        if (SceneManager.GetActiveScene().name != "Menu")
            Pannel = GameObject.Find("Canvas/PannelMercant");
        else
            Pannel = GameObject.Find("MenuCanvas/PannelMercant");

    }

    void Start()
    {
        Anim = GetComponent<Animator>();
        Pannel.SetActive(false);
        BallonShop = transform.GetChild(0).gameObject;

        // With a parent x scale of -1, the balloon's -1 makes its net x scale 1.
        if (transform.localScale.x < 0)
        {
            BallonShop.transform.localScale = new Vector3(-1, 1, 1);
        }
        
    }

    void Update()
    {
        // TimeBallon rises from 0 to 1 while the balloon moves up, then jumps to -1 and climbs
        // back while it moves down. Each phase lasts about a second, so the balloon travels about
        // 1 unit each way.
        TimeBallon += Time.deltaTime;

        if(TimeBallon > 1)
            TimeBallon = -1;

        if (TimeBallon > 0)
            BallonShop.transform.localPosition = new Vector3(0, BallonShop.transform.localPosition.y + Time.deltaTime, 0); 
        else
            BallonShop.transform.localPosition = new Vector3(0, BallonShop.transform.localPosition.y - Time.deltaTime, 0);

        // Open starts the one-second delay between the attack hit and the panel appearing.
        if(Open)
        {
            TimeOpen += Time.deltaTime;
            if(TimeOpen > 1)
            {
                TimeOpen = 0;
                Open = false;
                ActivePannel();
                Anim.SetInteger("Animation", 0);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "PlayerAttack" && other.gameObject.name.Contains("ColliderAttack"))
        {
            GameObject.Find("Player").GetComponent<Player>().InMercant = true;
            Open = true;
            Anim.SetInteger("Animation", 1);
        }
    }

    public void ActivePannel()
    {
        // The panel is activated first, then switched to the upgrades tab, centred and opened.
        Pannel.SetActive(true);
        Pannel.GetComponent<MercantCanvas>().AcessPannelUpgrades();
        Pannel.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        Pannel.GetComponent<MercantCanvas>().OpenMercantCanvas();
    }

    public void OnMouseDown()
    {
        // Clicks act only in the Menu scene and only while the panel is hidden.
        if (!Pannel.activeSelf)
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                Pannel.SetActive(true);
                Pannel.GetComponent<MercantCanvas>().AcessPannelUpgrades();
                Pannel.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
                Pannel.GetComponent<MercantCanvas>().OpenMercantCanvas();
            }

    }
}
