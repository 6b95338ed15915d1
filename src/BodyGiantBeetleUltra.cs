/*
 * Counts hit points on the GiantBeetleUltra boss's collider in the same way as the regular beetle
 * body, but starts from 10 and dies only at zero. Each fireball or player attack that overlaps it
 * while the TimeHit cooldown is idle costs one point. It also plays a random hit clip through the
 * GiantBeetleUltra AudioSource, starts its TimeDamage flash and updates the boss bar. At zero the
 * body sets GBU.Death, and it switches the boss bar on at start.
 */
using UnityEngine;

public class BodyGiantBeetleUltra : MonoBehaviour
{
    [HideInInspector]
    public LifeBoss LB;
    public GiantBeetleUltra GBU;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    // Start is called before the first frame update
    void Start()
    {
        // Ten hits of one point each empty this, with at least one cooldown of about 0.25 seconds
        // between them.
        Life = 10;
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
        LB.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Life <= 0)
        {
            // TimeHit equals the start value only in the Update right after a hit, so clip 3 plays
            // for the killing hit.
            if (TimeHit == 0.0001f)
            {
                GBU.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                GBU.GetComponent<AudioSource>().PlayOneShot(GBU.SoundHit[3]);
                TimeHit += Time.deltaTime;
            }
            GBU.Death = true;
        }
        // Any nonzero TimeHit is counted up and cleared once it reaches 0.25, which lets
        // OnTriggerStay2D take the next hit.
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

            GBU.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Random.Range with int bounds excludes the upper bound, so only clips 0 to 2 serve as
            // hit sounds and index 3 is left for the death.
            GBU.GetComponent<AudioSource>().PlayOneShot(GBU.SoundHit[Random.Range(0, 3)]);
            GBU.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            GBU.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            GBU.GetComponent<AudioSource>().PlayOneShot(GBU.SoundHit[Random.Range(0, 3)]);
            // Melee hits also shake the main camera; fireball hits do not.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            GBU.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
        }
    }
}
