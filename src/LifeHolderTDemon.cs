/*
 * Holds the life total for this fight. On start it shows the boss bar at 3 of 3 and moves it. Once
 * Life falls to zero it hides the bar, opens DoorToOpen and destroys itself after two seconds.
 */
using UnityEngine;

public class LifeHolderTDemon : MonoBehaviour
{
    public int LifeMax;
    public int Life;
    public MetalDoor DoorToOpen;
    public GameObject BossLife;
    
    void Start()
    {
        LifeMax = 21;
        Life = LifeMax;
        BossLife = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.gameObject;

        BossLife.GetComponent<LifeBoss>().ConfigureLife(3, 3);
        BossLife.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);

    }

    void Update()
    {
        if(Life <= 0)
        {
            BossLife.SetActive(false);
            DoorToOpen.OpedDoor();
            Destroy(gameObject, 2.0f);
        }
    }
}
