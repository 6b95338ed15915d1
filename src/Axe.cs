/*
 * Swings a child pivot named AxeCenter about its z axis. With Limited set it rocks between about 1
 * and 179.5 degrees. Otherwise it spins without stopping. Start fills in default speeds and sets a
 * known starting angle. In the rocking mode, i holds the sweep direction, Timer walks along Curve,
 * and reaching either end flips i and restarts Timer.
 */
using UnityEngine;

public class Axe : MonoBehaviour
{
    private GameObject AxeCenter;
    public float VelocityOfUnlimited, Acceleration;
    public bool Limited;
    private bool PlayedSound;
    /// <summary>
    /// Sweep direction: 1 rises towards 179.5 and -1 falls towards 0.5. It is 0 only until the
    /// first limit check in Update sets it.
    /// </summary>
    public int i;
    public AnimationCurve Curve;
    public float Timer;
    public float Velocity;
    public AudioClip WooshSound;
    // Start is called before the first frame update
    void Start()
    {
        // Any swing speed of 5 or less, an unset 0 included, becomes 7.5.
        if(Velocity <= 5f)
        {
            Velocity = 7.5f;
        }
        AxeCenter = gameObject.transform.Find("AxeCenter").gameObject;
        i = 0;
        // Default spin is 90 degrees per second, one full turn every 4 seconds; any nonzero value,
        // negative included, is kept.
        if(VelocityOfUnlimited == 0 && !Limited)
        {
            VelocityOfUnlimited = 90f;
        }
        // Puts a start angle below 179 (0, or one inside the swing) at 1 and nudges an exact 180
        // inward, so the limit checks below (at most 1, at least 179) pick a direction on the first
        // frame.
        if(AxeCenter.transform.eulerAngles.z < 179)
        {
            AxeCenter.transform.eulerAngles = new Vector3(0, 0, 1f);
        }
        if (AxeCenter.transform.eulerAngles.z == 180)
        {
            AxeCenter.transform.eulerAngles = new Vector3(0, 0, 179.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Timer grows by Velocity/100 per second, so 0.075 per second at the default 7.5. If Curve
        // runs from time 0 to 1, one sweep takes about 13.3 seconds.
        if(Limited)
        {
            //Se for Occilatory
            Timer += Time.deltaTime * (Velocity / 100);
            if(i == 1) //de 0 a 180
            {
                // The whoosh plays at most once per sweep: while the sprite is visible to a camera
                // and the pivot is past 60 degrees. The volume is reread from the saved SFXVolume
                // each time.
                if(gameObject.GetComponentInChildren<SpriteRenderer>().isVisible && AxeCenter.transform.eulerAngles.z > 60f && !PlayedSound)
                {
                    gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                    gameObject.GetComponent<AudioSource>().PlayOneShot(WooshSound);
                    PlayedSound = true;
                }
                // The lerp ends at 179.5, just past the 179 limit, so a curve that reaches 1
                // triggers the flip below.
                AxeCenter.transform.eulerAngles = Vector3.Lerp(new Vector3(0, 0, 1f), new Vector3(0, 0, 179.5f), Curve.Evaluate(Timer));

            }
            if (i == -1) //de 180 a 0
            {
                if (gameObject.GetComponentInChildren<SpriteRenderer>().isVisible && AxeCenter.transform.eulerAngles.z < 120f && !PlayedSound)
                {
                    gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                    gameObject.GetComponent<AudioSource>().PlayOneShot(WooshSound);
                    PlayedSound = true;
                }
                // Falls from 179 to 0.5, past the 1 limit; here the sound waits until the angle
                // drops under 120.
                AxeCenter.transform.eulerAngles = Vector3.Lerp(new Vector3(0, 0, 179f), new Vector3(0, 0, 0.5f), Curve.Evaluate(Timer));
               
            }
            // Either limit flips the direction, clears PlayedSound and restarts Timer, so the next
            // sweep starts from the beginning of the curve.
            if (AxeCenter.transform.eulerAngles.z <= 1f)
            {
                PlayedSound = false;
                Timer = 0f;
                i = 1;
            }
            if (AxeCenter.transform.eulerAngles.z >= 179f)
            {
                PlayedSound = false;
                Timer = 0f;
                i = -1;
            }
        }
        if(!Limited) //Se for Unlimited
        {
            // Adds speed times frame time to the angle, e.g. 90 × 0.02 = 1.8 degrees in a 50 fps
            // frame.
            AxeCenter.transform.eulerAngles = new Vector3(0, 0, AxeCenter.transform.eulerAngles.z + VelocityOfUnlimited * Time.deltaTime);
        }
    }
}
