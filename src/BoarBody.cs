/*
 * Takes hits for a Boar. Ice freezes it while it is alive. Each fireball or player attack, gated
 * by the same 0.28 s cooldown, plays a hit clip, subtracts the player's Damage and updates the
 * shared enemy bar with a maximum of 2. At zero or less it marks the Boar dead.
 */
using UnityEngine;

public class BoarBody : MonoBehaviour
{
    public Boar Bo;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// 0 when the body can be hit; a hit sets it to 0.0001, and Update advances it until it passes
    /// 0.28, then resets it.
    /// </summary>
    private float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life = 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeHit < 0.28f && TimeHit != 0)
        {
            TimeHit = TimeHit + Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            // Only Death is set here; Boar's death block relies on its own Walk, Attack or Frozed
            // being true at that moment.
            Bo.Death = true;
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst" && Bo.Death == false)
        {
            Bo.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            Bo.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            Bo.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            Bo.GetComponent<AudioSource>().PlayOneShot(Bo.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            // Life can go below zero when Damage exceeds what is left: 1 minus 2 gives -1, which
            // still counts as dead because the check uses <= 0.
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, Bo.gameObject);
            // The fireball is removed on impact and a burst is spawned at the body.
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            GameObject.Instantiate(Bo.Burst, transform.position, transform.rotation);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            Bo.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            Bo.GetComponent<AudioSource>().PlayOneShot(Bo.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, Bo.gameObject);
        }
    }
}
