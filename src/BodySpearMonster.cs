/*
 * Hit receiver for SpearMonster with 2 life. Ice freezes it while it is alive. Fireballs and
 * player attacks, both gated by a 0.28 s cooldown, play a hit clip, subtract the player's Damage
 * and update the shared enemy bar with 2 as the maximum. Once life reaches 0 it flags the monster
 * dead.
 */
using UnityEngine;

public class BodySpearMonster : MonoBehaviour
{
    public SpearMonster SM;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// 0 means ready; after a hit it counts up from 0.0001 in Update and returns to 0 once past
    /// 0.28 s.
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
            // Sets Walk so SpearMonster's one-time death block runs even if the monster was
            // standing still.
            if (SM.Death == false)
            {
                SM.Walk = true;
            }
            SM.Death = true;
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // The freeze duration is read from the player on every frame of contact; a dead monster is
        // not frozen.
        if (other.gameObject.tag == "IceBurst" && SM.Death == false)
        {
            SM.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            SM.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            SM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Integer Random.Range excludes its top value, so fire uses SoundHit 3 to 5 and melee
            // uses 0 to 2.
            SM.GetComponent<AudioSource>().PlayOneShot(SM.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, SM.gameObject);
            // The fireball is cleaned up and a burst is spawned after the damage is applied.
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            GameObject.Instantiate(SM.Burst, transform.position, transform.rotation);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            SM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            SM.GetComponent<AudioSource>().PlayOneShot(SM.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            // Example: with Damage 1, Life goes from 2 to 1 to 0 over two hits at least about 0.28
            // s apart.
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, SM.gameObject);
        }
    }
}
