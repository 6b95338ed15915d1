/*
 * Toggles its Sprites object on or off every 0.1 s. After the eleventh toggle, about 1.1 s in, it
 * spawns Boom at its place and destroys itself.
 */
using UnityEngine;

public class EnemyLightning : MonoBehaviour
{
    public GameObject Sprites;
    private float TimeBlink;
    private float FrequenceBlink;
    private int BlinkLimit;
    public GameObject Boom;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // TimeBlink is zero on the first frame and after every toggle.
        if (TimeBlink == 0)
        {
            FrequenceBlink = 0.1f;
        }
        TimeBlink += Time.deltaTime;
        if(TimeBlink > FrequenceBlink)
        {
            BlinkLimit++;
            TimeBlink = 0;
            if (Sprites.activeSelf)
            {
                Sprites.SetActive(false);
            }
            else
            {
                Sprites.SetActive(true);
            }
        }
        // BlinkLimit goes above 10 only after 11 toggles.
        if (BlinkLimit > 10)
        {
            Instantiate(Boom,transform.position,transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
