/*
 * Hit receiver for StrongMonster with 3 life. Ice sets its freeze flag and duration. Fireballs and
 * player attacks share one 0.28 s cooldown; each plays a hit clip, subtracts the player's Damage
 * and updates the enemy bar with 3 as the maximum. At 0 or below it sets Death on every frame.
 */
using UnityEngine;

public class BodyStrongMonster : MonoBehaviour
{
    public StrongMonster SM;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// 0 when the body can be hit; a hit sets 0.0001, Update adds frame time, and it resets to 0
    /// after passing 0.28.
    /// </summary>
    private float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life = 3;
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
            SM.Death = true;            
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Freezing does not depend on Death here; the duration is copied from the player on each
        // contact frame.
        if (other.gameObject.tag == "IceBurst")
        {
            SM.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            SM.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            SM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Fire hits choose SoundHit 3 to 5 and melee hits 0 to 2, because integer Random.Range
            // excludes its top value.
            SM.GetComponent<AudioSource>().PlayOneShot(SM.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 3, SM.gameObject);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            GameObject.Instantiate(SM.Burst, transform.position, transform.rotation);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            SM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            SM.GetComponent<AudioSource>().PlayOneShot(SM.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            // With Damage 1, three hits drop Life from 3 to 0.
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 3, SM.gameObject);
        }
    }
}
