/*
 * Receives hits on the orc's body. Ice freezes it, while fireballs and player attacks subtract the
 * player's Damage from Life and refresh the shared enemy bar. At zero life it flags BlueOrc as
 * dead.
 */
using UnityEngine;

public class BlueOrcBody : MonoBehaviour
{
    public BlueOrc BO;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// 0 means the body can be hit. A hit sets it just above 0, and Update counts it up and resets
    /// it to 0 after 0.28 s, so melee hits land at most about once per 0.28 s.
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
            // Walk is set before Death so that BlueOrc's one-time death block sees a true flag on
            // the first dying frame.
            if (BO.Death == false)
            {
                BO.Walk = true;
            }
            BO.Death = true;
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst" && BO.Death == false)
        {
            // The freeze length comes from the player and is copied on every frame of contact.
            BO.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            BO.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall")
        {
            BO.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Integer Random.Range excludes its maximum, so fire picks SoundHit 3 to 5 and melee
            // picks 0 to 2; the array needs six clips.
            BO.GetComponent<AudioSource>().PlayOneShot(BO.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            GameObject.Instantiate(BO.Burst, transform.position, transform.rotation);
            // With Damage 1, two hits take Life from 2 to 0; 2 is also passed to the bar as the
            // maximum.
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, BO.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            BO.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            BO.GetComponent<AudioSource>().PlayOneShot(BO.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, BO.gameObject);
        }
    }
}
