/*
 * Takes hits for the golem boss and ends the fight when its 10 life points run out. Each
 * "FireBall" or "PlayerAttack" trigger contact costs one point, passes the new life and 10 to
 * LB.ConfigureLife, and sets the parent EvilGolen's TimeDamage so it flashes red. TimeHit acts as
 * a cooldown: zero means ready, a hit sets it just above zero, and Update counts it up to 0.25 s
 * before returning it to zero. At zero life, Update sets EvilGolen.Death on every frame.
 */
using UnityEngine;

public class BodyEvilGolen : MonoBehaviour
{
    public LifeBoss LB;
    public EvilGolen EG;
    public int Life;
    public bool ReciveHit;
    private float TimeHit;

    private void Start()
    {
        Life = 10;
        EG = transform.GetComponentInParent<EvilGolen>();
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
    }

    // Update is called once per frame
    void Update()
    {
        // A hit leaves TimeHit at 0.0001, so it climbs for about 0.25 s. Once it reaches 0.25 it
        // snaps back to 0, and the next contact can land.
        if (TimeHit >= 0.25 || TimeHit == 0)
        {
            TimeHit = 0;
        }
        else
        {
            TimeHit = TimeHit + Time.deltaTime;
        }

        if(Life <= 0)
        {
            EG.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {

        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            // A nonzero TimeDamage makes EvilGolen.Update call Damage, which keeps the sprite red
            // for 0.1 s.
            EG.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life = Life - 1;
            LB.ConfigureLife(Life, 10);
            // The effect is triggered before the ball object is destroyed.
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            EG.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life = Life - 1;
            LB.ConfigureLife(Life, 10);
        }
    }
}
