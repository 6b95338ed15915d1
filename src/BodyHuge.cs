/*
 * Hit receiver for HugeWarrior with 4 life. While HugeWarrior.Defense is true, ice, fireballs and
 * player attacks are all ignored. Otherwise each hit, limited by a 0.28 s cooldown, subtracts the
 * player's Damage and refreshes the enemy bar with 4 as the maximum. Life at or below 0 sets
 * Death.
 */
using UnityEngine;

public class BodyHuge : MonoBehaviour
{
    public HugeWarrior Huge;
    public int Life;
    public bool ReciveHit;
    private float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life = 4;
    }

    // Update is called once per frame
    void Update()
    {
        // Cooldown: 0 means the body can be hit; a hit sets a tiny value that grows each frame and
        // drops back to 0 once it reaches 0.28 s.
        if (TimeHit < 0.28f && TimeHit != 0)
        {
            TimeHit = TimeHit + Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        
        if(Life <= 0)
        {
            Huge.Death = true;
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // This check does not test TimeHit, so freezing can start during the cooldown.
        if (other.gameObject.tag == "IceBurst" && Huge.Defense == false)
        {
            Huge.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            Huge.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && Huge.Defense == false && TimeHit == 0)
        {
            Huge.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Fire hits use clips 3 to 5 and melee hits use 0 to 2, because integer Random.Range
            // excludes its maximum.
            Huge.GetComponent<AudioSource>().PlayOneShot(Huge.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 4, Huge.gameObject);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            GameObject.Instantiate(Huge.Burst, transform.position, transform.rotation);
        }
        if (other.gameObject.tag == "PlayerAttack" && Huge.Defense == false && TimeHit == 0)
        {
            Huge.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            Huge.GetComponent<AudioSource>().PlayOneShot(Huge.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            // With Damage 1, it takes four unblocked hits, about 0.28 s or more apart, to reach 0.
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 4, Huge.gameObject);
        }
    }
}
