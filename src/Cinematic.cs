/*
 * Plays a slide-show cutscene where each slide stays up for its TimeSlides time. A black overlay
 * darkens near the end of a slide and clears at the start of the next, and after the last slide
 * the scene changes. Update drives the timer and sets FadeState, which selects Escurecer, Revelar
 * or, on the first slide when a white overlay is set, WhiteExit. LateUpdate restarts the music
 * whenever it stops, and Skip needs two presses to leave.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Cinematic : MonoBehaviour
{
    public bool Play;
    public Image Fade;
    public Image WhiteFade;
    public GameObject[] Slides;
    public float[] TimeSlides;
    public GameObject[] Texts;
    public float Tempo;
    public float Frequence; //Intervalo para escurecer ou revelar
    public int i;
    public int FadeState; // 0:parado 1:escurecendo 2:revelando  
    public float Velo;
    public AudioClip CinematicMusic;
    public GameObject SkipMessage;

    // Start is called before the first frame update
    void Start()
    {
        if (SkipMessage)
        {
            SkipMessage.SetActive(false);
        }
        // These timings replace whatever the inspector holds; only five slides are timed, and any
        // slide past the fifth takes the fifth's time.
        TimeSlides = new float[5];
        TimeSlides[0] = 2f;
        TimeSlides[1] = 4f;
        TimeSlides[2] = 4f;
        TimeSlides[3] = 4f;
        TimeSlides[4] = 4f;
        Frequence = 3f;
        // State 2 comes first, so the opening frames clear an overlay instead of darkening.
        FadeState = 2;
        // With a white overlay the black one starts clear and the white one fades out first.
        // Without it the black one starts opaque and Revelar lifts it.
        if (WhiteFade)
        {
            this.Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 0);
        }
        else
        {
            this.Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 1);
        }
        Texts = new GameObject[Slides.Length];
        // The loop's own i hides the field, so the slide index stays at its value. Each slide
        // needs a child, and its first child is taken as its text.
        for (int i = 0; i < Slides.Length; i++)
        {
            Texts[i] = Slides[i].transform.GetChild(0).gameObject;
            Texts[i].SetActive(false);
        }
        Texts[0].SetActive(true);


    }
    public void Skip()
    {
        // The first press only shows the message, and a press while it is shown loads the first
        // level.
        if (SkipMessage.gameObject.activeSelf == false)
        {
            SkipMessage.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene("Level_A_001");
        }
    }
    void LateUpdate()
    {
        // Checking every frame makes the track loop. Volume comes from the saved MusicVolume
        // setting, which is 0 if never saved.
        if (GetComponent<AudioSource>().isPlaying == false)
        {
            CinematicMusic = Resources.Load<AudioClip>("Musics/Forward-Assault");

            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
            GetComponent<AudioSource>().clip = CinematicMusic;
            GetComponent<AudioSource>().Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Play)
        {
            // Velo scales the slide clock but not the fades, which move alpha 2 per second of
            // frame time. Example with Velo 1 and a 4 second slide: darkening starts past 3.5 and
            // the slide ends past 4. Tempo then resets, so below 0.5 the next frame sets state 2
            // again.
            Tempo += Time.deltaTime * Velo;
            if (i >= Slides.Length)
            {
                // In the final cutscene the end goes to the menu. Elsewhere the screen is forced
                // black before the first level loads.
                if (SceneManager.GetActiveScene().name == "FinalCinematic")
                {
                    SceneManager.LoadScene("Menu");
                    this.Play = false;
                    gameObject.SetActive(false);
                    GetComponent<Cinematic>().enabled = false;
                }
                else
                {
                    Fade.gameObject.SetActive(true);
                    Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 1);
                    SceneManager.LoadScene("Level_A_001");
                    this.Play = false;
                    gameObject.SetActive(false);
                    GetComponent<Cinematic>().enabled = false;
                }
            }
            else
            {
                if (Tempo > (TimeSlides[i < 5 ? i : 4] - 0.5f)) //Começa a escurecer
                {
                    FadeState = 1;
                }
                if (Tempo < 0.5f) //Começa a revelar
                {
                    FadeState = 2;
                }
                // The index stops at 4, the last of the five TimeSlides entries, so that a longer
                // Slides goes on with the fifth slide's time.
                if (Tempo > TimeSlides[i < 5 ? i : 4])
                {
                    Slides[i].SetActive(false);
                    Texts[i].SetActive(false);
                    i += 1;
                    Tempo = 0; //Volta o tempo
                }

                if (FadeState == 2)
                {
                    if (WhiteFade && i == 0)
                    {
                        WhiteExit();
                    }
                    else
                    {
                        Revelar();
                    }
                }
                // The frame the last slide ends, i is past the texts, and there is none to darken.
                if (FadeState == 1 && i < Slides.Length)
                {
                    Escurecer();
                }
            }
        }
    }
    public void WhiteExit()
    {
        Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 0);
        Texts[i].SetActive(true);
        WhiteFade.GetComponent<Image>().material.color = new Color(1, 1, 1, WhiteFade.GetComponent<Image>().material.color.a - Time.deltaTime * 2f);
        if (WhiteFade.GetComponent<Image>().material.color.a <= 0)
        {
            WhiteFade.gameObject.SetActive(false);
            // Alpha goes back to 1 so the white overlay is opaque if it is shown again.
            WhiteFade.GetComponent<Image>().material.color = new Color(1, 1, 1, 1);
            FadeState = 0;
        }
    }
    public void Escurecer()
    {
        // Texts for slides after the first become visible only here, as the slide starts to
        // darken.
        Texts[i].SetActive(true);
        Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, Fade.GetComponent<Image>().material.color.a + Time.deltaTime * 2f);
        if (Fade.GetComponent<Image>().material.color.a > 1)
        {
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 1);
            FadeState = 0;
        }
    }
    public void Revelar()
    {

        Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, Fade.GetComponent<Image>().material.color.a - Time.deltaTime * 2f);
        // State stays 2 after clearing, and Update replaces it once the slide nears its end.
        if (Fade.GetComponent<Image>().material.color.a < 0)
        {
            Fade.GetComponent<Image>().material.color = new Color(0, 0, 0, 0);

        }
    }
}
