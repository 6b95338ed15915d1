/*
 * Hit box for the snake boss. It has ten life points and a 0.25 s hit cooldown, updates the boss
 * life bar, and sets the damage and death flags on the parent EvilSnake.
 */
using UnityEngine;

public class EvilSnakeBody : MonoBehaviour
{
    public LifeBoss LB;
    public EvilSnake ES;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    // Start is called before the first frame update
    void Start()
    {
        Life = 10;
        ES = transform.GetComponentInParent<EvilSnake>();
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
        // Deactivates itself right after caching its references, so it takes no hits until
        // something reactivates it.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(TimeHit < 0.25f && TimeHit !=0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if(Life<=0)
        {
            // Death is set again every frame while life stays at or below zero.
            ES.Death = true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {

            ES.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 10);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {

            ES.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 10);
        }
    }
}
