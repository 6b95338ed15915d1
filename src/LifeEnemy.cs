/*
 * Shared enemy health bar that follows the LifePoint child of Monster and parks at (1000, 1000, 0)
 * whenever Monster is null.
 */
using UnityEngine;

public class LifeEnemy : MonoBehaviour {

    public GameObject Bar;
    public GameObject Monster;
    public bool Following;

	void Start () {
        transform.position = new Vector3(1000, 1000, 0);
    }

    void Update()
    {
        if (Monster)
        {
            transform.position = Monster.transform.Find("LifePoint").transform.position;
        } else
        {
            transform.position = new Vector3(1000, 1000, 0);
        }
    }

    public void ConfigureLife(int Life, int TotalLife, GameObject Mons)
    {
        Monster = Mons;

        Bar.transform.localScale = new Vector3(1, 1, 1);

        if (Life >= 0)
        {
            // The x scale is Life/TotalLife, so 2 of 4 gives 0.5; a negative Life gives 0.
            Bar.transform.localScale = new Vector3((1.0f/(float)TotalLife) * Life, 1, 1);
        } else
        {
            Bar.transform.localScale = new Vector3(0, 1, 1);
        }
        
    }
}
