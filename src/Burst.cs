/*
 * Gives the effect a random rotation of 0 to 180 degrees about z and removes it after 0.565
 * seconds.
 */
using UnityEngine;

public class Burst : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.eulerAngles = new Vector3(0, 0, (Random.value * 180));
        Destroy(gameObject, 0.565f);
    }
}
