/*
 * Spins Center about its local z axis at Velocity degrees per second while Active, using 30 when
 * Velocity is left at zero.
 */
using UnityEngine;

public class SpikesStick : MonoBehaviour
{
    public GameObject Center;
    public float Velocity;
    public bool Active;
    void Start()
    {
        Active = true;
        if(Velocity == 0)
        {
            Velocity = 30f;
        }
    }

    void Update()
    {
        if (Active)
        {
            Center.transform.localEulerAngles = new Vector3 (0,0,Center.transform.localEulerAngles.z + (Time.deltaTime * Velocity));
        }
    }
}
