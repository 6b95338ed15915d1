/*
 * Shows one control hint while the player stands in this trigger zone. NTut picks the hint: 0
 * jump, 1 double jump, 2 attack, 3 slide down, 4 fireball, 5 golden. Start finds the hint for the
 * platform and hides the other platform's branch and every hint, so nothing shows until a
 * Player-tagged collider stays in a zone. OnTriggerStay2D chooses a keyboard, joystick or touch
 * sprite, shows the hint, and in the fireball and golden zones tops up mana or a golden charge.
 * OnTriggerExit2D hides it again. Update animates the touch variants. VM.PC is set true in Start,
 * so the PC paths are the ones taken.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerTutorial : MonoBehaviour
{
    public bool Active;
    public GameObject Tutorial;
    public GameObject SlideDownTutorial;
    /// <summary>
    /// Step of the touch swipe. 0 shrinks the finger at the top, 1 slides it down, 2 grows it back,
    /// and then it returns to 0.
    /// </summary>
    public int SlidePhase;
    public GameObject ManaBottle;
    public GameObject GoldenBottle;
    public GameObject WhiteSquare;
    public GameObject JumpBtn, AttackBtn, FireBallBtn, GoldenBtn;
    /// <summary>
    /// Hint sprite arrays use index 0 for a joystick, 1 for keyboard and 2 for touch; ImageDownBtn
    /// uses only 0 and 1.
    /// </summary>
    public Sprite[] ImageJumpBtn;
    public Sprite[] ImageAttackBtn, ImageFireBallBtn, ImageGoldenBtn, ImageDownBtn;
    public int NTut;
    /// <summary>
    /// Seconds into the current button pulse, shared by whichever button is animated. 0 means the
    /// next AnimateBtn call starts a new pulse.
    /// </summary>
    public float Tempo;
    private VersionManager VM;
    public bool Joystic;
    public Player P;

    void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        VM = new VersionManager();
        VM.PC = true;


        JumpBtn = GameObject.Find("Canvas/JumpBtn");
        AttackBtn = GameObject.Find("Canvas/AttackBtn");
        FireBallBtn = GameObject.Find("Canvas/ShootBtn");
        GoldenBtn = GameObject.Find("Canvas/GoldenBtn");
        // Set once here and never cleared. The sprite choices in OnTriggerStay2D recheck the
        // joystick list on each step instead.
        if (Input.GetJoystickNames().Length != 0)
        {
            Joystic = true;
        }
        // At most one of these six branches matches. An NTut outside 0 to 5 leaves Tutorial as it
        // was set on the component.
        if (NTut == 0)
        {
            if (VM.PC)
            {
                // Found under the Tutorials root, which sees inactive children too: another
                // zone's Start may already have hidden every hint (below).
                Tutorial = GameObject.Find("Tutorials").transform.Find("PC/Jump").gameObject;
            }
            else
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("Mobile/Jump").gameObject;
            }
        }
        if (NTut == 1)
        {
            if (!VM.PC)
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("Mobile/DoubleJump").gameObject;
            }
            else
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("PC/DoubleJump").gameObject;
            }
        }
        if (NTut == 2)
        {
            if (!VM.PC)
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("Mobile/Attack").gameObject;
            }
            else
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("PC/Attack").gameObject;
            }
        }
        // The slide-down zone uses SlideDownTutorial, the standalone PCSlideDown or SlideDown
        // object found with GameObject.Find, which sees only active objects. On PC it also uses
        // Tutorial for the button image. The other platform's object is hidden and both start
        // hidden.
        if (NTut == 3)
        {
            if (!VM.PC)
            {
                GameObject.Find("PCSlideDown").SetActive(false);
                SlideDownTutorial = GameObject.Find("SlideDown").gameObject;
            }
            else
            {
                SlideDownTutorial = GameObject.Find("PCSlideDown").gameObject;
                GameObject.Find("SlideDown").SetActive(false);
                Tutorial = GameObject.Find("Tutorials").transform.Find("PC/SlideDown").gameObject;
                Tutorial.SetActive(false);
            }
            SlideDownTutorial.SetActive(false);
        }
        if (NTut == 4)
        {
            if (!VM.PC)
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("Mobile/Fireball").gameObject;
            }
            else
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("PC/Fireball").gameObject;
            }
        }
        if (NTut == 5)
        {
            if (!VM.PC)
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("Mobile/Golden").gameObject;
            }
            else
            {
                Tutorial = GameObject.Find("Tutorials").transform.Find("PC/Golden").gameObject;
            }
        }
        // Hides the other platform's whole branch. The check is needed because GameObject.Find
        // returns null once an earlier zone's Start has hidden that branch.
        if (VM.PC)
        {
            if (GameObject.Find("Tutorials/Mobile"))
            {
                GameObject.Find("Tutorials/Mobile").SetActive(false);
            }
        }
        else
        {
            if (GameObject.Find("Tutorials/PC"))
            {
                GameObject.Find("Tutorials/PC").SetActive(false);
            }
        }
        if (Tutorial)
        {
            Tutorial.SetActive(false);
        }
        // Every hint is hidden whatever NTut is, so with several zones all hints start hidden
        // whichever Start runs first. Each check skips a hint that is already hidden or sits under
        // a hidden branch, because GameObject.Find then returns null.
        if (GameObject.Find("Tutorials/PC/Jump"))
        {
            GameObject.Find("Tutorials/PC/Jump").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/Mobile/Jump"))
        {
            GameObject.Find("Tutorials/Mobile/Jump").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/Mobile/DoubleJump"))
        {
            GameObject.Find("Tutorials/Mobile/DoubleJump").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/PC/DoubleJump"))
        {
            GameObject.Find("Tutorials/PC/DoubleJump").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/Mobile/Attack"))
        {
            GameObject.Find("Tutorials/Mobile/Attack").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/PC/Attack"))
        {
            GameObject.Find("Tutorials/PC/Attack").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/Mobile/Fireball"))
        {
            GameObject.Find("Tutorials/Mobile/Fireball").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/PC/Fireball"))
        {
            GameObject.Find("Tutorials/PC/Fireball").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/Mobile/Golden"))
        {
            GameObject.Find("Tutorials/Mobile/Golden").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/PC/Golden"))
        {
            GameObject.Find("Tutorials/PC/Golden").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/Mobile/SlideDown"))
        {
            GameObject.Find("Tutorials/Mobile/SlideDown").gameObject.SetActive(false);
        }
        if (GameObject.Find("Tutorials/PC/SlideDown"))
        {
            GameObject.Find("Tutorials/PC/SlideDown").gameObject.SetActive(false);
        }
    }

    void Update()
    {

        // SlideDownTutorial is set only for NTut 3. The swipe runs only while it is shown, which
        // is while the player is inside.
        if (NTut == 3 && SlideDownTutorial)
        {
            if (!VM.PC && SlideDownTutorial.activeSelf)
            {
                // These are separate ifs, so a phase that ends this frame lets the next one run in
                // the same frame.
                if (SlidePhase == 0)
                {
                    FingerTouch();
                }
                if (SlidePhase == 1)
                {
                    FingerSlide();
                }
                if (SlidePhase == 2)
                {
                    FingerExit();
                }
            }
            if (VM.PC && SlideDownTutorial.activeSelf)
            {
                SlideDownTutorial.SetActive(true);
            }
        }
        // Touch hints in the other zones pulse the matching on-screen button. A button is looked
        // up again if the Start lookup found nothing.
        if (Tutorial && NTut != 3 && !VM.PC && Tutorial.activeSelf)
        {
            if (NTut == 0 || NTut == 1)
            {
                if (!JumpBtn)
                {
                    JumpBtn = GameObject.Find("Canvas/JumpBtn");
                }
                AnimateBtn(JumpBtn);
            }
            if (NTut == 2)
            {
                if (!AttackBtn)
                {
                    AttackBtn = GameObject.Find("Canvas/AttackBtn");
                }
                AnimateBtn(AttackBtn);
            }
            if (NTut == 4)
            {
                if (!FireBallBtn)
                {
                    FireBallBtn = GameObject.Find("Canvas/ShootBtn");
                }
                AnimateBtn(FireBallBtn);
            }
            if (NTut == 5)
            {
                if (!GoldenBtn)
                {
                    GoldenBtn = GameObject.Find("Canvas/GoldenBtn");
                }
                AnimateBtn(GoldenBtn);
            }
        }
    }
    /// <summary>
    /// Pulses on a 0.5-second cycle: scale 1.2 when Tempo is 0, back to 1 once it passes 0.25, and
    /// Tempo resets once it passes 0.5. At 60 fps the enlarged phase lasts about 15 frames.
    /// </summary>
    void AnimateBtn(GameObject Btn)
    {
        if (Tempo == 0)
        {
            Btn.GetComponent<RectTransform>().transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        Tempo += Time.deltaTime;
        if (Tempo > 0.25f)
        {
            Btn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
        }
        if (Tempo > 0.5f)
        {
            Tempo = 0;
        }
    }

    /// <summary>
    /// Holds the finger child at (0.5, 7) and shrinks it by 0.5 per second until its x scale is
    /// 0.28 or less. From the 0.35 that FingerExit leaves, that takes about 0.14 seconds.
    /// </summary>
    public void FingerTouch()
    {
        SlideDownTutorial.transform.GetChild(0).transform.localPosition = new Vector3(0.5f, 7f, 0f);
        if (SlideDownTutorial.transform.GetChild(0).transform.localScale.x > 0.28f)
        {
            SlideDownTutorial.transform.GetChild(0).transform.localScale = new Vector3(SlideDownTutorial.transform.GetChild(0).transform.localScale.x - 0.5f * Time.deltaTime, SlideDownTutorial.transform.GetChild(0).transform.localScale.y - 0.5f * Time.deltaTime, 0f);
        }
        else
        {
            SlidePhase = 1;
        }
    }
    /// <summary>
    /// Moves the finger down at 15 units per second until y is -6 or below. From 7 that is 13
    /// units, about 0.87 seconds.
    /// </summary>
    public void FingerSlide()
    {
     
        if (SlideDownTutorial.transform.GetChild(0).transform.localPosition.y > -6f)
        {
            SlideDownTutorial.transform.GetChild(0).transform.localPosition = new Vector3(0.5f, SlideDownTutorial.transform.GetChild(0).transform.localPosition.y - 15f * Time.deltaTime, 0f);
        }
        else
        {
            SlidePhase = 2;
        }
    }
    /// <summary>
    /// Grows the finger at 0.5 per second until its x scale reaches 0.35. Phase 0 then puts it back
    /// at the top.
    /// </summary>
    public void FingerExit()
    {
        if (SlideDownTutorial.transform.GetChild(0).transform.localScale.x < 0.35f)
        {
            SlideDownTutorial.transform.GetChild(0).transform.localScale = new Vector3(SlideDownTutorial.transform.GetChild(0).transform.localScale.x + 0.5f * Time.deltaTime, SlideDownTutorial.transform.GetChild(0).transform.localScale.y + 0.5f * Time.deltaTime, 0f);
        }
        else
        {
            SlidePhase = 0;
        }
    }
    /// <summary>
    /// Runs on every physics step while a collider stays inside, so the sprite choices and refills
    /// below repeat each step. Only Player-tagged colliders count.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (NTut == 3)
            {

                if (!VM.PC)
                {
                    SlideDownTutorial.SetActive(true);
                }
                else
                {

                    // On PC a joystick gets ImageDownBtn[0] plus the jump sprite in ImageB, and a
                    // keyboard gets ImageDownBtn[1]. SetNativeSize resizes the image to the chosen
                    // sprite.
                    Tutorial.SetActive(true);
                    if(Input.GetJoystickNames().Length == 0)
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageDownBtn[1];
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                    }
                    else
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageDownBtn[0];
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                        Tutorial.transform.Find("ImageB").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[0];
                    }
                    SlideDownTutorial.SetActive(true);
                }
             
            
            }
            // Jump, double-jump and attack hints show at once. The slide-down hint is handled
            // above. The fireball hint shows after the mana check, and the golden hint only when a
            // charge is granted.
            if(NTut != 4 && NTut!= 5 && NTut != 3)
            {
                Tutorial.SetActive(true);
            }
            if (NTut == 0)
            {
                if (!VM.PC)
                {
                    Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[2];
                }
                else
                {
                    if(Input.GetJoystickNames().Length == 0)
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[1];
                    }
                    else
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[0];
                    }
                }
            }
            // Double jump shows the same button sprite in both Image and ImageB.
            if (NTut == 1)
            {
                if (!VM.PC)
                {
                    Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[2];
                    Tutorial.transform.Find("ImageB").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[2];
                }
                else
                {
                    if (Input.GetJoystickNames().Length == 0)
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[1];
                        Tutorial.transform.Find("ImageB").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[1];
                    }
                    else
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[0];
                        Tutorial.transform.Find("ImageB").GetComponent<UnityEngine.UI.Image>().sprite = ImageJumpBtn[0];
                    }
                }
            }
            if (NTut == 2)
            {
                if (!VM.PC)
                {
                    Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageAttackBtn[2];
                }
                else
                {
                    if (Input.GetJoystickNames().Length == 0)
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageAttackBtn[1];
                    }
                    else
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageAttackBtn[0];
                    }
                }
            }
            if (NTut == 4)
            {
                if (!VM.PC)
                {
                    Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageFireBallBtn[2];
                }
                else
                {
                    if (Input.GetJoystickNames().Length == 0)
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageFireBallBtn[1];
                    }
                    else
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageFireBallBtn[0];
                    }
                }
                // Refills mana to 3 whenever it is empty, so the player can always practise the
                // fireball here; a negative TempSpell is reset to 0 and saved to the slot in use
                // first.
                if (P.ManaIndex < 1 || P.MUI.SL.TempSpell < 0)
                {
                    if (P.MUI.SL.TempSpell < 0)
                    {
                        P.MUI.SL.TempSpell = 0;
                        P.MUI.SL.SaveFile(P.MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                    }
                    P.MUI.ConfigureUI();
                    P.ManaIndex = 3;
                    P.MUI.ConsumeMana(3);
                }
            }
            if(NTut == 5)
            {
                if (!VM.PC)
                {
                    Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageGoldenBtn[2];
                }
                else
                {
                    if (Input.GetJoystickNames().Length == 0)
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageGoldenBtn[1];
                    }
                    else
                    {
                        Tutorial.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = ImageGoldenBtn[0];
                    }
                }
                // The golden hint appears only when the player has no golden charge and is not in
                // golden form. Granting 1 charge makes later steps skip this block, but the hint
                // stays until the player leaves. Re-entering with the charge unused shows nothing.
                // A TempGolden of -1 is first reset to 0 and saved to the slot in use.
                if (P.Golden == 0 && !P.IsGoldenForm)
                {
                    if (P.MUI.SL.TempGolden == -1)
                    {
                        P.MUI.SL.TempGolden = 0;
                        P.MUI.SL.SaveFile(P.MUI.GetComponent<PlayerPrefsManager>().SlotInUse);
                    }
                    P.Golden = 1;
                    P.MUI.ConfigureUI();

                    P.GoldenAquired = 0;
                    if (!Tutorial.activeSelf)
                    {
                        Tutorial.SetActive(true);
                    }
                    
                }



            }
            // Shown after the refill above, on every step while inside.
            if (NTut == 4)
            {
                Tutorial.SetActive(true);
            }
        }

    }
    /// <summary>
    /// Only Player-tagged colliders count. Zones other than slide-down put all four buttons back to
    /// scale 1, so a pulse cut off mid-cycle does not stay enlarged.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (NTut != 3)
            {
                if (JumpBtn)
                {
                    JumpBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
                }
                if (AttackBtn)
                {
                    AttackBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
                }
                if (FireBallBtn)
                {
                    FireBallBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
                }
                if (GoldenBtn)
                {
                    GoldenBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            if (NTut == 3)
            {
               
                // Both platforms end with SlideDownTutorial hidden. On touch the finger also moves
                // back to the top, but SlidePhase keeps its value, so the swipe resumes from that
                // phase on re-entry.
                if (VM.PC)
                {
                    SlideDownTutorial.SetActive(false);
                }
                if(!VM.PC)
                {
                    SlideDownTutorial.transform.GetChild(0).transform.localPosition = new Vector3(0.35f, 7f, 0f);
                }
                 SlideDownTutorial.SetActive(false);
            }
            if (Tutorial)
            {
                Tutorial.SetActive(false);
            }
            // Tempo is reset only when WhiteSquare is assigned; otherwise the next pulse carries
            // on from the current Tempo.
            if (WhiteSquare)
            {
                WhiteSquare.SetActive(false);
                Tempo = 0;
            }
        }
    }
}
