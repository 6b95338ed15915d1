/*
 * Holds a Spitter's hit points and turns trigger contacts into damage, freezing and death on the
 * linked Spitter. Start takes life from the Spitter's level, OnTriggerStay2D applies hits and
 * refreshes the shared enemy bar, and Update runs the hit cooldown and raises Death once life
 * reaches zero.
 */
using UnityEngine;

public class SpitterBody : MonoBehaviour
{
    public Spitter Spi;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// Hit cooldown, where 0 means ready. A hit sets it just above 0, Update counts it up to 0.5 s,
    /// and then it drops back to 0.
    /// </summary>
    float TimeHit;
    int MaxLife;
    // Start is called before the first frame update
    void Start()
    {
        #region Atributos
        if (Spi.Lv == 0)
        {
            Life = 2;
            MaxLife = 2;
        }
        if (Spi.Lv == 2)
        {
            Life = 3;
            MaxLife = 3;
        }
        #endregion

    }

    // Update is called once per frame
    void Update()
    {
        if(TimeHit < 0.5f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        // Checking Spi.Death makes death get raised only once.
        if(Life <= 0 && !Spi.Death)
        {
            Spi.Death = true;
            Spi.Attack = true;
        }

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        #region Ataques
        if (other.gameObject.tag == "IceBurst")
        {
                Spi.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
                Spi.Frozed = true;
        }
        // Fireball hits ignore the cooldown, but the fireball is destroyed here, so each one
        // damages only once.
        if (other.gameObject.tag == "FireBall")
        {
            Spi.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Random.Range with ints excludes the upper bound, so fireballs pick clips 3 to 5 and
            // melee hits pick 0 to 2.
            Spi.GetComponent<AudioSource>().PlayOneShot(Spi.SoundHit[Random.Range(3, 6)]); // Sons de Acertar
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(Spi.Burst, transform.position, transform.rotation);

            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, MaxLife, Spi.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" )
        {
            // Melee contact is reported on every physics step while overlapping, so damage is
            // applied only when the cooldown is 0, about once per 0.5 s.
            if (TimeHit == 0)
            {
                Spi.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Spi.GetComponent<AudioSource>().PlayOneShot(Spi.SoundHit[Random.Range(0, 3)]); // Sons de Acertar
                TimeHit = 0.0001f;

                Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, MaxLife, Spi.gameObject);
            }
        }
        #endregion
    }
}
