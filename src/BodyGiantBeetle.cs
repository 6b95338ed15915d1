/*
 * Tracks hit points on the GiantBeetle boss's damage collider. Each fireball or player attack that
 * overlaps it removes one point, updates the shared boss bar and starts the flash on the linked
 * GiantBeetle through its TimeDamage field. A short TimeHit cooldown allows about one hit per
 * quarter second. Once half the points are gone, the component sets GB.Death, which GiantBeetle
 * reads to begin its transformation.
 */
using UnityEngine;

public class BodyGiantBeetle : MonoBehaviour
{
    [HideInInspector]
    public LifeBoss LB;
    public GiantBeetle GB;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    // Start is called before the first frame update
    void Start()
    {
        // Both hit paths draw the bar against a maximum of 20. From this start, ten hits bring
        // Life to 10 and end the fight.
        Life = 20;
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Life <= 10)
        {
            // OnTriggerStay2D runs in the physics step before this Update, so TimeHit holds its
            // exact start value only in the frame a hit landed; the final clip plays for that hit
            // alone.
            if (TimeHit == 0.0001f)
            {
                GB.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                GB.GetComponent<AudioSource>().PlayOneShot(GB.SoundHit[3]);
            }
            GB.Death = true;
        }
        // Cooldown: any nonzero TimeHit counts up until it reaches 0.25 and is then cleared, which
        // reopens the hit checks below.
        if (TimeHit < 0.25f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {

            GB.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            GB.GetComponent<AudioSource>().PlayOneShot(GB.SoundHit[Random.Range(0, 3)]);
            // 0.00001f is the exact value GiantBeetle.TackingDamage tests on its first call to
            // play the death clip, so the two must stay matched.
            GB.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            GB.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            GB.GetComponent<AudioSource>().PlayOneShot(GB.SoundHit[Random.Range(0, 3)]);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            GB.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
        }
    }
}
