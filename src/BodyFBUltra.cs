/*
 * Hit box for a FinalBossUltra. Fireballs and player attacks touching its trigger subtract the
 * player's Damage from Life, redraw the boss bar out of 20 and start FBU's TimeDamage. A short
 * cooldown separates hits. Once Life reaches zero it sets FBU.Death.
 */
using UnityEngine;

public class BodyFBUltra : MonoBehaviour
{
    public FinalBossUltra FBU;
    public int Life;
    public bool ReciveHit;
    private float TimeHit;

    public LifeBoss LB;
    void Start()
    {
        Life = 20;
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
    }
    void Update()
    {
        // A hit sets TimeHit to 0.0001f, which then grows each frame and drops to 0 at 0.28 s.
        // Hits land only at 0, so they come at least about 0.28 s apart.
        if(TimeHit < 0.28f &&TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        if(Life <= 0 && FBU.Death == false)
        {
            FBU.Death = true;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0 && FBU.Death == false)
        {
            TimeHit = 0.0001f;
            FBU.TimeDamage = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            // Destroy takes effect at the end of the frame, so the fireball's transform can still
            // place the burst.
            Instantiate(FBU.Burst, other.transform.position, other.transform.rotation);  
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            LB.ConfigureLife(Life, 20);   
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0 && FBU.Death == false)
        {
            TimeHit = 0.0001f;
            FBU.TimeDamage = 0.0001f;
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            LB.ConfigureLife(Life, 20);        
        }   
    }
}
