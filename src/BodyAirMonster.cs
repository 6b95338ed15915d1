/*
 * The hurtbox of an air monster: it holds the monster's hit points and passes freezing and death
 * on to the linked AirMonster AM. When a fireball or player attack enters while it is hittable, it
 * subtracts the player's Damage, plays a hit sound and updates the enemy life bar. Ice bursts
 * freeze the monster. TimeHit gives a short window after each hit during which no further damage
 * lands.
 */
using UnityEngine;

public class BodyAirMonster : MonoBehaviour
{
    public AirMonster AM;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    void Start()
    {
        // Two hit points; the 2 passed to ConfigureLife below is this maximum.
        Life = 2;
    }

    void Update()
    {  
        // Counts from 0.0001 up to 0.28 s after a hit, and both damage branches require zero. On
        // the frame it reaches 0.28 it resets to 0, and the body can be hit again.
        if(TimeHit < 0.28f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        // Flight is set on the first dying frame so AirMonster's one-time death block runs even if
        // the monster was standing still.
        if(Life <=0 && !AM.Death) AM.Flight = true;
        if(Life <=0) AM.Death = true;
    }

    void OnTriggerStay2D(Collider2D other) 
    {
        if(other.gameObject.tag == "IceBurst" && !AM.Death)
        {
            // The freeze duration is read from the Player each time an ice burst touches the
            // monster.
            AM.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            AM.Frozed = true;
        }

        if(other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            AM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Random.Range with integers excludes the upper bound, so fireball hits use sounds 3
            // to 5 and melee hits use sounds 0 to 2.
            AM.GetComponent<AudioSource>().PlayOneShot(AM.SoundHit[Random.Range(3,6)]);

            TimeHit = 0.0001f;
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, AM.gameObject);
            // The fireball is consumed only when damage lands. During the hit window it is left
            // untouched.
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(AM.Burst, transform.position, transform.rotation);
        }
        if(other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            
            AM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            AM.GetComponent<AudioSource>().PlayOneShot(AM.SoundHit[Random.Range(0,3)]);
            TimeHit = 0.0001f;
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, AM.gameObject);
        
             
        }
    }

}
