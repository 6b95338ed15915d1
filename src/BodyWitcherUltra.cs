/*
 * Tracks WitcherUltra's hit points on its body collider. Each fireball or player attack removes
 * one point, starts the TimeDamage flash on WU and updates the boss bar, and a melee hit also
 * shakes the camera. Its TimeHit cooldown lasts about two seconds, much longer than the other boss
 * bodies. WU.Death is set once all 10 points are gone.
 */
using UnityEngine;

public class BodyWitcherUltra : MonoBehaviour
{
    [HideInInspector]
    public LifeBoss LB;
    public WitcherUltra WU;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    // Start is called before the first frame update
    void Start()
    {
        Life = 10;
        // Found by path under the canvas and moved to a fixed anchored position before the first
        // hit refreshes it.
        LB = GameObject.Find("Canvas/LifeBoss").GetComponent<LifeBoss>();
        LB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
    }

    // Update is called once per frame
    void Update()
    {
        // With a two-second window, the nine gaps between ten hits make emptying Life take at
        // least about 18 seconds.
        if (TimeHit < 2 && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }
        if (Life <= 0)
        {
            WU.Death = true;
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            WU.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            WU.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 20);
        }
    }
}
