/*
 * Shows a weapon hint canvas while the player is inside this trigger. OnTriggerStay2D reads
 * P.AttackID and sets one of two flags. Update shows the ChangeWeapon message for AttackID 0 and
 * the UseAxe message for 1. OnTriggerExit2D hides the canvas.
 */
using UnityEngine;

public class TutorialNewWeapon : MonoBehaviour
{
    public GameObject CanvasNewWeapon;
    private GameObject ChangeWeaponMessage, UseAxeMessage;
    public Player P;
    public bool ChangeWeapon, BreakWall;
    // Start is called before the first frame update
    void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        ChangeWeaponMessage = CanvasNewWeapon.transform.Find("ChangeWeapon").gameObject;
        UseAxeMessage = CanvasNewWeapon.transform.Find("UseAxe").gameObject;
        CanvasNewWeapon.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The stay handler clears one flag whenever it sets the other. An AttackID other than 0 or
        // 1 keeps the last message.
        if(ChangeWeapon)
        {
            ChangeWeaponMessage.SetActive(true);
            UseAxeMessage.SetActive(false);
        }
        if (BreakWall)
        {
            ChangeWeaponMessage.SetActive(false);
            UseAxeMessage.SetActive(true);
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Any collider staying inside activates the canvas, not only the player. Only a
        // Player-tagged collider hides it on exit.
        CanvasNewWeapon.SetActive(true);
        if (other.gameObject.tag == "Player")
        {
            if (P.AttackID == 0)
            {
                BreakWall = false;
                ChangeWeapon = true;
            }
            if (P.AttackID == 1)
            {
                ChangeWeapon = false;
                BreakWall = true;
            }

        }
        
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            CanvasNewWeapon.SetActive(false);
        }
    }
}
