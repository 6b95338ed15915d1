/*
 * Moves the player between this trigger and PositionB behind a black fade, switching between
 * normal and cave scenery. While the player is inside the trigger, this component registers itself
 * as PlayerBtns.CE and shows the TutCave prompt. Once Enter is true, Update holds the player and
 * ramps TimeFade up to 1. It then calls RelocateItems, which swaps backgrounds, tints the camera,
 * teleports the player and sets TeleportDone. Setting TeleportDone reverses the fade back to 0,
 * where every flag is reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaveEntrance : MonoBehaviour
{
    public bool PlayerPresence;
    public bool PlayerOnDoor;
    public bool Enter;
    /// <summary>
    /// Alpha of the black overlay, which is ramped between 0 and 1.
    /// </summary>
    float TimeFade;
    GameObject BlackFade;
    Player Player;
    public Transform PositionB;
    bool TeleportDone;
    public bool IsEntrance;
    GameObject Cam;
    public Transform[] CamObject;
    public GameObject[] BackgroundsNormal;
    public GameObject[] BackgroundsCave;
    GameObject Ballon;
    bool PC;
    /// <summary>
    /// Number of joystick names seen when the player entered, used to pick the prompt sprite.
    /// </summary>
    int Gamepad;

    GameObject TutCave;
    public Sprite[] ImageButton;
    // Start is called before the first frame update
    void Start()
    {
        // FindGameObjectsWithTag returns only active objects, so backgrounds that are inactive at
        // Start are never toggled.
        BackgroundsNormal = GameObject.FindGameObjectsWithTag("Background");
        BackgroundsCave = GameObject.FindGameObjectsWithTag("CaveBackground");

        // The scene name decides which camera object is used; the A, B and C names each map to
        // their own camera.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("Level_A") || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("BossA"))
        {
            Cam = GameObject.Find("Main Camera").gameObject;
            
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("Level_B") || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("BossB"))
        {
            Cam = GameObject.Find("Main CameraMountain").gameObject;

        }

        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("Level_C") || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("BossC"))
        {
            Cam = GameObject.Find("Main CameraFortress").gameObject;
            // GetComponentsInChildren includes the camera's own transform at index 0, which is why
            // the loops in RelocateItems start at 1 and leave the camera itself active.
            CamObject = Cam.GetComponentsInChildren<Transform>();

        }

        BlackFade = GameObject.Find("Canvas/BlackFade").gameObject;
        Player = GameObject.Find("Player").GetComponent<Player>();
        PC = GameObject.Find("VersionManager").GetComponent<VersionManager>().PC;

        TutCave = GameObject.Find("Canvas").GetComponent<ManagerUI>().TutorialCave;
    }

    // Update is called once per frame
    void Update()
    {
        if (Enter == true)
        {
            // Only horizontal velocity is zeroed, so gravity still acts during the fade.
            Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, Player.GetComponent<Rigidbody2D>().velocity.y);
            Player.InMercant = true;
            BlackFade.SetActive(true);
            if (TimeFade <= 1 && TeleportDone == false)
            {

                // At 2 units per second, each half of the fade takes about 0.5 s. For example, at
                // 60 fps TimeFade gains about 0.033 per frame.
                TimeFade += Time.deltaTime * 2;

            }

            if (TimeFade >= 0 && TeleportDone == true)
            {

                TimeFade -= Time.deltaTime * 2;

            }

            // The colour is written only strictly between 0 and 1; the branches below handle the
            // ends.
            if (TimeFade < 1 && TimeFade > 0)
            {
                BlackFade.GetComponent<Image>().color = new Color(0, 0, 0, TimeFade);
            }

            if (TimeFade > 1 && TeleportDone == false)
            {
                // RelocateItems sets TeleportDone, so it runs once, and the next frame starts
                // fading back out.
                RelocateItems();
            }

            // Once the fade-out passes 0, the overlay is hidden and the player is released, so
            // Enter can start a new transition.
            if(TimeFade < 0 && TeleportDone == true)
            {
                BlackFade.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                BlackFade.SetActive(false);
                Player.InMercant = false;
                TeleportDone = false;
                Enter = false;
            }

        }

    }

    void RelocateItems()
    {
        // IsEntrance chooses the direction: entrances switch to cave scenery, and exits restore
        // the normal scenery.
        if (IsEntrance == true)
        {

            for(int i = 0; i < BackgroundsNormal.Length; i++)
            {
                BackgroundsNormal[i].SetActive(false);
            }

            for (int i = 0; i < BackgroundsCave.Length; i++)
            {
                BackgroundsCave[i].SetActive(true);
            }
            GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave = true;



            // The camera's first child is tinted black inside the cave and back to white outside.
            Cam.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);

            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("Level_C") || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("BossC"))
            {
                for (int i = 1; i < CamObject.Length; i++)
                {
                    CamObject[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < BackgroundsNormal.Length; i++)
            {
                BackgroundsNormal[i].SetActive(true);
            }

            for (int i = 0; i < BackgroundsCave.Length; i++)
            {
                BackgroundsCave[i].SetActive(false);
            }

            GameObject.Find("Canvas").GetComponent<ManagerUI>().InCave = false;

            Cam.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("Level_C") || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("BossC"))
            {
                for (int i = 1; i < CamObject.Length; i++)
                {
                    CamObject[i].gameObject.SetActive(true);
                }
            }
        }

        TutCave.SetActive(false);

        Player.gameObject.transform.position = PositionB.position;
        TeleportDone = true;
        // Clearing CE after the teleport means the interaction can't fire again until a trigger
        // callback registers an entrance anew.
        GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = null;

    }


    void OnTriggerEnter2D(Collider2D other)
    {

        if(other.gameObject.tag == "Player")
        {

            GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = transform.GetComponent<CaveEntrance>();
            // Sampled only on entry. On PC the prompt uses ImageButton[Gamepad + 1], so the array
            // needs at least Gamepad + 2 sprites; other platforms use index 0.
            Gamepad = Input.GetJoystickNames().Length;
            if (PC == true)
            {
                // The prompt sits at height 30 on PC and 80 elsewhere.
                TutCave.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 30, 0);
            }
            else
            {
                TutCave.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 80, 0);
            }
            
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player")
        {

            // Re-registering every physics step keeps this entrance as CE while the player stays
            // inside.
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = transform.GetComponent<CaveEntrance>();
            PlayerPresence = true;

            if (PC == true)
            {
                TutCave.transform.Find("Image").GetComponent<Image>().sprite = ImageButton[Gamepad + 1];
            }
            else
            {
                TutCave.transform.Find("Image").GetComponent<Image>().sprite = ImageButton[0];
            }

            TutCave.SetActive(true);
            TutCave.transform.Find("Image").GetComponent<Image>().SetNativeSize();
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player")
        {

            // Leaving the trigger drops the registration and hides the prompt.
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE = null;
            TutCave.SetActive(false);
            PlayerPresence = false;
        }

    }
}
