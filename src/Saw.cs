using UnityEngine;

/// <summary>
/// Saw of the armored boss's arena. While DontMove is false it runs from way point to way point in
/// a loop; IsOnWayPoint is true while it sits on one, which is where HASawManager may stop it.
/// </summary>
public class Saw : MonoBehaviour
{
    public Transform[] WayPoints;
    public float Speed = 10;
    public bool DontMove;
    public bool IsOnWayPoint;
    int Target;

    void Awake()
    {
        // A saw placed on one of its way points starts there and heads for the next one.
        for (int i = 0; i < WayPoints.Length; i++)
        {
            if (Vector3.Distance(transform.position, WayPoints[i].position) < 0.01f)
            {
                IsOnWayPoint = true;
                Target = (i + 1) % WayPoints.Length;
            }
        }
    }

    void FixedUpdate()
    {
        if (DontMove)
        {
            return;
        }
        Vector3 Goal = WayPoints[Target].position;
        float Dist = Vector3.Distance(transform.position, Goal);
        float Step = Speed * Time.deltaTime;
        if (Dist <= Step)
        {
            // On arrival the flag stays set until the next step moves the saw on.
            transform.position = Goal;
            IsOnWayPoint = true;
            Target = (Target + 1) % WayPoints.Length;
        }
        else
        {
            float Fraction = Step / Dist;
            transform.position = new Vector3(transform.position.x + (Goal.x - transform.position.x) * Fraction, transform.position.y + (Goal.y - transform.position.y) * Fraction, transform.position.z);
            IsOnWayPoint = false;
        }
    }
}
