/*
 * When IsParent is set, activates its first two Groups on the first LateUpdate and then disables
 * itself. Entering its trigger, the player sets the camera's InferiorYLimit to NewInfYLimit.
 */
using UnityEngine;

public class CameraAjuster : MonoBehaviour
{
    public bool IsParent;
    public GameObject[] Groups;
    public float NewInfYLimit;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void LateUpdate()
    {
        
        if(IsParent)
        {
            // Groups needs at least two entries.
            Groups[0].SetActive(true);
            Groups[1].SetActive(true);
            this.gameObject.GetComponent<CameraAjuster>().enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D coll) 
    {
        if(coll.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().InferiorYLimit = NewInfYLimit;
        }
    }
}
