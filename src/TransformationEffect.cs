/*
 * Plays the transition that replaces a boss. The sprite first flickers, then stretches wide and
 * tall while fading in. Once fully opaque, it spawns the new form NewForm[i] and destroys
 * FirstForm, or it loads the FinalCinematic scene when FirstForm is named FinalBossUltra. Past an
 * x scale of 1550 it fades out and destroys itself. Player.InMercant is set true while the x scale
 * is exactly 3 and false at the end.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class TransformationEffect : MonoBehaviour
{
    public bool Play;
    public float Velo;
    public float TimeBlink;
    public GameObject[] NewForm;
    public int i;
    public GameObject FirstForm;
    bool Instantiated;
    void Start()
    {
        Play = true;
        Velo = 900f;
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
    }

    void Update()
    {
        if (Play)
        {
            PlayAnim();
        }
    }
    public void PlayAnim()
    {
        // TimeBlink gains 2 per second, so the flicker lasts 0.5 s; the sprite is hidden in five
        // windows of 0.1 each, about 0.05 s apiece.
        if(TimeBlink < 1)
        {
            TimeBlink += Time.deltaTime * 2;
            if ((TimeBlink > 0 && TimeBlink < 0.1f) || (TimeBlink > 0.2 && TimeBlink < 0.3f) || (TimeBlink > 0.4 && TimeBlink < 0.5f)
                || (TimeBlink > 0.6 && TimeBlink < 0.7f) || (TimeBlink > 0.8 && TimeBlink < 0.9f))
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
            else GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            // Exact float match on an x scale of 3, which holds only before any growth is added;
            // alpha drops to 0 there so the fade-in starts from transparent.
            if (transform.localScale.x == 3)
            {
                GameObject.Find("Player").GetComponent<Player>().InMercant = true;
                GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0f);
            }
            if (transform.localScale.x < 1550)
            {
                // Width grows 900 per second while height stays at 2000, and alpha rises by 1
                // every 1.5 s. Example from x = 3: alpha reaches 1 after 1.5 s at x ≈ 1353, below
                // 1550, so the spawn runs before the fade-out branch.
                transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * Velo, 2000f, 1f);
                if (GetComponent<SpriteRenderer>().material.color.a < 1f)
                {
                    GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().material.color.a + (Time.deltaTime / 1.5f));
                }

                if (GetComponent<SpriteRenderer>().material.color.a >= 1f)
                {
                    // Instantiated keeps the spawn to a single frame even though alpha stays at 1
                    // for the rest of the growth.
                    if (Instantiated == false)
                    {
                        Instantiated = true;

                        if (FirstForm && FirstForm.name.Contains("FinalBossUltra"))
                        {
                            Destroy(FirstForm);
                            SceneManager.LoadScene("FinalCinematic");
                            return;
                        }
                        if (FirstForm && NewForm[i].name.Contains("FinalBoss"))
                        {
                            Instantiate(NewForm[i], new Vector3(FirstForm.transform.position.x, FirstForm.transform.position.y,0), transform.rotation);
                        }
                        // The Witcher form is placed at a fixed y of -90.9 and, like the
                        // GiantBeetle form, takes over the old form's DoorToOpen.
                        if (FirstForm && NewForm[i].name.Contains("Witcher"))
                        {
                            GameObject _Form = Instantiate(NewForm[i], new Vector3(FirstForm.transform.position.x, -90.900f,0), transform.rotation);
                            _Form.GetComponent<WitcherUltra>().DoorToOpen = FirstForm.GetComponent<Witcher>().DoorToOpen;
                        }
                        if (FirstForm && NewForm[i].name.Contains("GiantBeetle"))
                        {
                            GameObject _Form = Instantiate(NewForm[i], transform.position, transform.rotation);
                            _Form.GetComponent<GiantBeetleUltra>().DoorToOpen = FirstForm.GetComponent<GiantBeetle>().DoorToOpen;
                        }
                        Destroy(FirstForm);
                    }
                }
            }
            // Alpha falls by 1 per second, so fading takes about a second; once alpha is no longer
            // above 0, InMercant is cleared and the effect is destroyed.
            if (transform.localScale.x >= 1550)
            {
                transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * Velo, 2000f, 1f);
                if (GetComponent<SpriteRenderer>().material.color.a > 0)
                {
                    GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().material.color.a - Time.deltaTime);
                }
                else
                {
                    GameObject.Find("Player").GetComponent<Player>().InMercant = false;
                    Destroy(gameObject);
                }
            }
        }
    }
}
