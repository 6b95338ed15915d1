/*
 * An ending sequence started by the player. On first contact it fixes the camera and stores a
 * child transform in CameraPos. On every stay frame it hides HUD elements, calls RightArrowUP,
 * disables PlayerBtns and sets the player's Winning animation. Once CameraPos is set, Update lifts
 * the camera with decaying speed and shows the logo canvas after 2 seconds. From 2.1 seconds it
 * restores the logo's normal material and sweeps the Brilho image to the right.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialScene : MonoBehaviour
{
    public Transform CameraPos;
    float VeloY;
    public float Tempo;
    public GameObject Cam;
    public Canvas LOGO;
    public Image LOGOImage;
    public Image Brilho;
    public Material WhiteMaterial;
    public Material NormalMaterial;
    int NAnim;
    float TempoAnim;

    void Start()
    {
        // VeloY loses 1.3 per second, so the camera rises for about 3.85 seconds (5 / 1.3) and
        // covers about 9.6 units (5² / 2.6) before stopping.
        VeloY = 5f;
        Cam = GameObject.Find("Main Camera");
        LOGO = GameObject.Find("LOGO").GetComponent<Canvas>();
        // The original material is kept so it can be restored. The logo is hidden until 2.0 s,
        // shown with the white material from 2.0 to 2.1 s, then shown normally.
        NormalMaterial = LOGOImage.GetComponent<Image>().material;
        LOGOImage.GetComponent<Image>().material = WhiteMaterial;
        LOGO.gameObject.SetActive(false);
    }

    void Update()
    {
        // CameraPos stays null until the trigger assigns it, so nothing moves before the player
        // arrives.
        if(this.CameraPos)
        {
            if(VeloY > 0)
            {
                VeloY -= Time.deltaTime * 1.3f;
            }
            else
            {
                // Clamped at zero so the decay never reverses the camera downwards.
                VeloY = 0;
            }

            Cam.transform.position = new Vector3(Cam.transform.position.x, Cam.transform.position.y + VeloY * Time.deltaTime, -10);

            Tempo += Time.deltaTime;

            if(Tempo > 2.0f)
            {
                LOGO.gameObject.SetActive(true);
            }
            if(Tempo > 2.1f)
            {
                AnimateLogo();
                LOGOImage.GetComponent<Image>().material = NormalMaterial;
            }
        }
    }

    void AnimateLogo()
    {
        TempoAnim += Time.deltaTime;

        // Brilho moves right at 500 units per second, and its y and z are set to 0 on every frame.
        Brilho.GetComponent<RectTransform>().localPosition = new Vector3(
        Brilho.GetComponent<RectTransform>().localPosition.x + 500 * Time.deltaTime, 0, 0
        );
    }

    void OnTriggerStay2D(Collider2D other) 
    {
        if(other.gameObject.tag == "Player")
        {
            // Runs once: after CameraPos is set, later stay frames skip the camera setup.
            if(!this.CameraPos)
            {
                GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6,0);
                this.CameraPos = this.transform.GetChild(0);
                this.CameraPos.position = GameObject.Find("Player").transform.position;
                GameObject.Find("Main Camera").GetComponent<CameraPos>().FixedCamera = true;
            }
            
            // Tempo only advances in Update once CameraPos is set. Winning is 1 for the first 0.33
            // s of the sequence and 2 after that.
            if(Tempo > 0.33f)
                GameObject.Find("Player").GetComponentInChildren<Animator>().SetInteger("Winning",2);
            else
                GameObject.Find("Player").GetComponentInChildren<Animator>().SetInteger("Winning",1);

            GameObject.Find("Canvas").transform.Find("LifeMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("Face").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("SpellMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.Find("WeaponMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().transform.Find("ManaMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().transform.Find("GoldenMoldure").gameObject.SetActive(false);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().transform.Find("Coins").gameObject.SetActive(false);
            // RightArrowUP is called before PlayerBtns is disabled.
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().RightArrowUP();

            GameObject.Find("Canvas").GetComponent<PlayerBtns>().enabled = false;

            GameObject.Find("Player").GetComponentInChildren<Animator>().SetLayerWeight(6,1);


        }
    }

}
