/*
 * Tracks the bat's hit points and turns hits into state on the linked Bat. Fire balls and player
 * attacks subtract the player's Damage, play a hit sound and refresh the enemy bar, while ice
 * bursts freeze the bat. Update runs a short cooldown between hits and sets B.Death once Life
 * falls to zero or below.
 */
using UnityEngine;

/// <summary>
/// Controla la vida del murcielago
/// </summary>
public class BatBody : MonoBehaviour
{
    public Bat B;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    void Start()
    {
        Life = 2;
        //Hardcodeado pq la lifebar no pasa por Inspector
    }
    void Update()
    {
        // TimeHit at 0 means ready for a hit; a hit sets it to 0.0001 so it counts up here, and
        // once it reaches 0.28 it drops back to 0, giving about 0.28 s between hits.
        if (TimeHit < .28f && TimeHit != 0)//Usa time hit demanera alterna y propia.
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        if (Life <= 0 && !B.Death)
        {
            B.Death = true;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst" && !B.Death)
        {
            B.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            B.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            B.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Random.Range with ints excludes the upper bound, so fire hits pick clips 3 to 5 and
            // melee hits clips 0 to 2.
            B.GetComponent<AudioSource>().PlayOneShot(B.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(B.Burst, gameObject.transform.position, gameObject.transform.rotation);
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, B.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            B.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            B.GetComponent<AudioSource>().PlayOneShot(B.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, B.gameObject);
        }      
    }
}
