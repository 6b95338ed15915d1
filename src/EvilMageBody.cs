/*
 * Applies hits to an EvilMage. Ice contact freezes the linked mage for the player's freeze time.
 * Fireballs and melee attacks lower this component's Life by the player's Damage and refresh the
 * shared BarEnemy bar. When Life reaches 0 or below, Update sets the mage's Death flag, and
 * EvilMage then carries out the death.
 */
using UnityEngine;

public class EvilMageBody : MonoBehaviour
{
    
    public EvilMage EM;
    public int Life;

    public bool ReciveHit;
    /// <summary>
    /// Melee cooldown. 0 means a hit can land; a hit sets it to 0.0001, Update counts it up to 0.5
    /// s, and then it drops back to 0.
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
            // Walk is forced on before Death so that EvilMage's one-time death block, which needs
            // Walk, Attack or Frozed, also runs for a Stoped or idle mage.
            if (EM.Death == false)
            {
                EM.Walk = true;
            }
            EM.Death = true;

        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        
     if(other.gameObject.tag == "IceBurst" && EM.Death == false)
        {
            EM.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            EM.Frozed = true;
        }

    // Fireballs are not held back by the cooldown: every one consumed here deals Damage, then
    // starts the cooldown that blocks melee. Fireball hits play SoundHit entries 3 to 5 and melee
    // hits play 0 to 2, so the array needs at least six clips.
    if (other.gameObject.tag == "FireBall")
        {
            EM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            EM.GetComponent<AudioSource>().PlayOneShot(EM.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            other.gameObject.GetComponent<FireBall>().DestroyEffect();

            Destroy(other.gameObject);
            Instantiate(EM.Burst, transform.position, transform.rotation);
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;

            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, EM.gameObject);
        }

       if(other.gameObject.tag == "PlayerAttack")
        {
            if (TimeHit == 0)
            {
                EM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                EM.GetComponent<AudioSource>().PlayOneShot(EM.SoundHit[Random.Range(0, 3)]);
            }

            if (TimeHit == 0)
            {
                TimeHit = 0.0001f;
                Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, EM.gameObject);
            }
        }
       

    }
}
