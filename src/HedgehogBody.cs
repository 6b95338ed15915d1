/*
 * Applies hits to a Hedgehog. Ice freezes the linked hedgehog unless it is dying. Fireballs and
 * melee attacks lower Life by the player's Damage and refresh the BarEnemy bar. Life at or below 0
 * sets its Death flag.
 */
using UnityEngine;

public class HedgehogBody : MonoBehaviour
{
    public Hedgehog He;
    public int Life;

    public bool ReciveHit;
    /// <summary>
    /// Melee cooldown. 0 means ready; a hit sets it to 0.0001 and Update counts it up to 0.5 s
    /// before resetting it.
    /// </summary>
    float TimeHit;
    // Use this for initialization
    void Start()
    {
        Life = 2;
    }

    // Update is called once per frame
    void Update()
    {

        if (TimeHit < 0.5 && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            He.Death = true;

        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "IceBurst" && !He.Death)
        {
            He.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            He.Frozed = true;
        }

        // Fireballs always land and consume themselves, whatever the cooldown, and then start the
        // cooldown, so melee is blocked for about 0.5 s afterwards.
        if (other.gameObject.tag == "FireBall")
        {
            TimeHit = 0.0001f;
            other.gameObject.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(He.Burst, transform.position, transform.rotation);
            He.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            He.GetComponent<AudioSource>().PlayOneShot(He.SoundHit[Random.Range(3, 6)]);
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, He.gameObject);
        }

       if(other.gameObject.tag == "PlayerAttack")
        {
            // Sound, cooldown and damage all sit under one check, so an overlapping attack deals
            // Damage once per 0.5 s.
            if (TimeHit == 0)
            {
                He.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                He.GetComponent<AudioSource>().PlayOneShot(He.SoundHit[Random.Range(0, 3)]);
                TimeHit = 0.0001f;
                Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, He.gameObject);
            }
        }
        
    }
}
