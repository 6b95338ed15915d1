/*
 * Takes hits for the goat boss. Each fireball or player attack removes one of 10 life points, at
 * most once per roughly 0.25 s. Each hit updates the shared boss life bar and flags the GoatHead
 * for its damage reaction, or for death once life runs out.
 */
using UnityEngine;

public class BodyGoatHead : MonoBehaviour
{
    [HideInInspector]
    public LifeBoss LB;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    public GoatHead GH;

    // Start is called before the first frame update
    void Start()
    {
        Life = 10;

        if(!LB)
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
        // The shared boss life bar is moved into place and shown when this body starts.
        LB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
        LB.gameObject.SetActive(true);
        
    }

    // Update is called once per frame
    void Update()
    {
        // TimeHit is 0 when a hit can land. A hit sets it to a tiny positive value, and it then
        // counts up until it passes 0.25 and drops back to 0, which gives the cooldown.
        if (TimeHit < 0.25f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            LB.gameObject.SetActive(false);
            GH.Death = true;

            
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            // Any nonzero TimeDamage makes GoatHead run its damage reaction starting next Update.
            GH.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 10);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {

            GH.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 10);
        }
    }
}
