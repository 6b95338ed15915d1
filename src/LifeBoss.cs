/*
 * Shrinks the child RedBar along x to show life as a share of total life.
 */
using UnityEngine;

public class LifeBoss : MonoBehaviour
{
    public GameObject RedBar;

    public void Start()
    {
        RedBar = this.transform.Find("RedBar").gameObject;
    }
    void Update()
    {
        
    }
    public void ConfigureLife(float Life, float TotalLife)
    {
        RedBar = this.transform.Find("RedBar").gameObject;
        if (RedBar.transform.localScale.x > 0f)
        {
            // Example: 30 of 120 gives 0.25. Once x reaches 0 the bar is no longer updated.
            RedBar.transform.localScale = new Vector3(1f/TotalLife * Life,1,1);
        }
    }

}
