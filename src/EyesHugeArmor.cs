/*
 * Takes arrow hits on a boss's eyes. Any object whose name contains "Arrow" costs one of 10 life
 * points, shakes the camera, passes the new life and 10 to LB.ConfigureLife, sets HA.TimeDamage
 * and destroys the arrow. TimeHit is a cooldown of about 1 s, and at zero life HA.Death is set on
 * every frame.
 */
using UnityEngine;

public class EyesHugeArmor : MonoBehaviour
{
    public LifeBoss LB;
    public HugeArmor HA;
    public float TimeHit;
    public int Life;

    void Start()
    {
        Life = 10;
        // If LB is unset, it is found at Canvas/LifeBoss before being positioned and shown.
        if (!LB)
        {
            LB = GameObject.Find("Canvas/LifeBoss").GetComponent<LifeBoss>();
        }
        LB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
        LB.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // A hit sets TimeHit to 0.0001, which then counts up and returns to 0 at 1 s, when the
        // next arrow can land.
        if (TimeHit >= 1 || TimeHit == 0)
        {
            TimeHit = 0;
        }
        else
        {
            TimeHit = TimeHit + Time.deltaTime;
        }

        if (Life <= 0)
        {
            HA.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Arrow") && TimeHit == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            HA.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life = Life - 1;
            LB.ConfigureLife(Life, 10);
            Destroy(other.gameObject);
        }
    }
}
