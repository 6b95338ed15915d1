/*
 * Falls straight down at 20 units/s from the moment it spawns. While it overlaps an object tagged
 * Ground, it stops and shows its first two children.
 */
using UnityEngine;

public class GroundFlame : MonoBehaviour
{
    public void Start()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, -20);
    }
    private void Update()
    {

    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // This runs on every frame of contact, so the flame stays at rest while it touches
            // Ground.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
