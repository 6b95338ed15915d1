/*
 * Handles hits on the lizard's body: it counts Life, applies ice freezes, takes fireball and melee
 * damage, updates the shared health bar, and flags Li.Death once Life reaches zero or below.
 */
using UnityEngine;

public class LizardBody : MonoBehaviour {

    public Lizard Li;
    public int Life;
    public bool ReciveHit;

    private float TimeHit;

    void Start () {
        // Level 2 gets 4 life and any other level 3; the totals passed to ConfigureLife below must
        // match.
        if (Li.Lv == 2)
        {
            Life = 4;
        } else
        {
            Life = 3;
        }
    }

    // Update is called once per frame
    void Update () {       
        // TimeHit is a melee cooldown. Zero means the body can be hit; a hit sets it to 0.0001,
        // and it counts up to 0.28 s before dropping back to zero.
        if (TimeHit < 0.28f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        } else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            // Walk is set only before Death first turns true, so Lizard sees it and runs its
            // one-time death effects even for a Stoped lizard.
            if (!Li.Death)
            {
                Li.Walk = true;
            }
           
            Li.Death = true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        //FreezeAttack
        if (other.gameObject.tag == "IceBurst")
        {
            Li.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            Li.Frozed = true;
        }

        if (other.gameObject.tag == "FireBall")
        {

            Li.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Integer Random.Range excludes its maximum, so fireballs use SoundHit clips 3 to 5
            // and melee uses clips 0 to 2; the array needs at least six clips.
            Li.GetComponent<AudioSource>().PlayOneShot(Li.SoundHit[Random.Range(3, 6)]);
            // Fireballs skip the cooldown check but still start it, and each fireball is destroyed
            // so it deals damage once.
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(Li.Burst, this.transform.position, this.transform.rotation);

            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            if (Li.Lv == 2)
            {
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 4, Li.gameObject);
            } else
            {
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 3, Li.gameObject);
            }

        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            Li.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            Li.GetComponent<AudioSource>().PlayOneShot(Li.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            

            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            if (Li.Lv == 2)
            {
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 4, Li.gameObject);
            }
            else
            {
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 3, Li.gameObject);
            }
        }
       
    }
}
