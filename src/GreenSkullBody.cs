/*
 * Applies hits to a GreenSkull. Ice freezes the linked skull for the player's freeze time.
 * Fireballs and melee attacks lower Life by the player's Damage and refresh the BarEnemy bar. Life
 * at or below 0 sets the skull's Death flag.
 */
using UnityEngine;

public class GreenSkullBody : MonoBehaviour
{
    public GreenSkull Green;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// Shared hit cooldown. 0 means ready; a hit sets it to 0.0001, and Update counts it up to 0.28
    /// s before it returns to 0. At 60 fps that is about 17 frames.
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

        if (TimeHit < 0.28f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            // Death is set again on every frame while Life stays at or below 0; GreenSkull's
            // Approximate guard keeps its effects single.
            Green.Death = true;

        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Trigger stay fires every physics step during overlap, so ice keeps setting Frozed and
        // MaxFrozedTime for as long as it touches.
        if(other.gameObject.tag == "IceBurst")
        {
            Green.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            Green.Frozed = true;
        }

        // Fireballs here respect the cooldown, as melee hits do, so a fireball arriving
        // within 0.28 s of a hit is neither consumed nor damaging.
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            Green.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            Green.GetComponent<AudioSource>().PlayOneShot(Green.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            other.gameObject.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(Green.Burst, transform.position, transform.rotation);
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, Green.gameObject);

        }

        
       // Sound and damage both need the cooldown to be at 0. A hitbox held against the skull deals
       // Damage again each time TimeHit returns to 0.
       if(other.gameObject.tag == "PlayerAttack")
        {
            if(TimeHit == 0)
            {
                Green.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Green.GetComponent<AudioSource>().PlayOneShot(Green.SoundHit[Random.Range(0, 3)]);
            }

            if (TimeHit == 0)
            {
                TimeHit = 0.0001f;
                Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, Green.gameObject);
            }
        }
        
        
    }

}
