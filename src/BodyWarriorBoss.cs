/*
 * Holds the WarriorBoss hit points and forwards contacts to the linked WarriorBoss. Ice bursts
 * freeze it. Fireballs and player attacks each subtract the Player component's Damage value and
 * refresh the boss bar. A TimeHit cooldown of about 0.28 seconds spaces hits. Once Life falls to
 * 10 or below, WB.Death is set, after which all three contact kinds are ignored.
 */
using UnityEngine;
using UnityEngine.Audio;

public class BodyWarriorBoss : MonoBehaviour
{
    public WarriorBoss WB;
    public int Life;
    public bool ReciveHit;

    float TimeHit;
    public LifeBoss LB;

    // Start is called before the first frame update
    void Start()
    {
        Life = 20;
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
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
        // Uses at most 10 rather than equality, since one hit can remove several points; with
        // Damage 3, Life 11 drops straight to 8.
        if (Life <= 10 && !WB.Death)
        {
            WB.Death = true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        //Frozed
        if (other.gameObject.tag == "IceBurst" && !WB.Death)
        {
            // Reapplied on every physics step the burst overlaps, so the freeze is renewed for as
            // long as the contact lasts.
            WB.MaxFrozedTime = 1;
            WB.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && TimeHit == 0 && !WB.Death)
        {
            TimeHit = 0.0001f;
            WB.TimeDamage = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            // Destroy removes the fireball only at the end of the frame, so its transform can
            // still place the burst effect here.
            Instantiate(WB.Burst, other.transform.position, other.transform.rotation);
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            LB.ConfigureLife(Life, 20);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0 && !WB.Death)
        {
            TimeHit = 0.0001f;
            WB.TimeDamage = 0.0001f;
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            LB.ConfigureLife(Life, 20);
        }
    }
}
