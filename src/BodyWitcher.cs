/*
 * Holds the Witcher boss's hit points on its body collider and also flips the boss when it touches
 * a wall during its RainShoot phase. Fireballs and player attacks each remove one point after a
 * TimeHit cooldown of about 0.25 seconds. Each hit also starts the Witcher's TimeDamage flash and
 * updates the boss bar, which Start finds by path and moves to a fixed anchored position. W.Death
 * is set once 10 of the 20 points are gone.
 */
using UnityEngine;

public class BodyWitcher : MonoBehaviour
{
    [HideInInspector]
    public LifeBoss LB;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    public Witcher W;

    // Start is called before the first frame update
    void Start()
    {
        Life = 20;
        LB = GameObject.Find("Canvas/LifeBoss").GetComponent<LifeBoss>();
        LB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeHit < 0.25f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        if (Life <= 10)
        {
            W.Death = true;
        }
    }
    /// <summary>
    /// Runs once as a contact begins, so each wall touch flips the boss a single time.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        //Flip
        if (other.gameObject.name.Contains("Walls") && W.RainShoot)
        {
            // Negating the x scale turns the whole boss around; y and z are forced to 1.
            W.gameObject.transform.localScale = new Vector3(W.gameObject.transform.localScale.x * -1, 1, 1);
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            W.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            W.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
        }
    }
}
