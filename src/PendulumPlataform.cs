/*
 * Rotates a pivot child so that attached platforms swing or spin while staying level. A limited
 * pendulum sweeps its pivot's local z angle back and forth between 0 and 180, reversing at each
 * bound. A synced pendulum holds still until the pendulum in ChildToSyncronize reaches a bound,
 * and then both move together. An unlimited pendulum spins continuously.
 */
using UnityEngine;

public class PendulumPlataform : MonoBehaviour
{
    public bool Sync;
    public PendulumPlataform ChildToSyncronize;
    public bool Syncronized;
    public bool SyncChild;
    public bool IsInPoint;
    public GameObject PendulumCenter;
    public GameObject[] Plataform;
    public float Velocity;
    public bool Limited;
    public int i, j;
    public int NumberOfArms;

    // Use this for initialization
    void Start()
    {
        // Child 0 must exist; it is the pivot that rotates.
        PendulumCenter = transform.GetChild(0).gameObject;
        // i is the swing direction sign; a zero value would stop the motion, so it starts at 1.
        if (i == 0)
        {
            i = 1;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        for (int H = 0; H < Plataform.Length; H++)
        {
            // Resets world rotation so platforms stay flat while their parent pivot turns.
            Plataform[H].transform.eulerAngles = new Vector3(0, 0, 0);
        }
        if (Limited)
        {
            if (PendulumCenter.transform.localEulerAngles.z >= 180)
            {
                IsInPoint = true;
                // Flipping i reverses direction: with Velocity 90, i 1 and deltaTime 0.02, the
                // angle advances 1.8 degrees per frame, then goes back once it passes 180.
                i = i * -1;
            }
            if (PendulumCenter.transform.localEulerAngles.z <= 0)
            {
                IsInPoint = true;
                i = i * -1;
            }
            if (!SyncChild)
            {
                if (Sync)
                {
                    if (ChildToSyncronize.IsInPoint)
                    {
                        // Both sides are marked synchronized and their bound flags are cleared, so
                        // this handshake fires once.
                        ChildToSyncronize.Syncronized = true;
                        Syncronized = true;
                        ChildToSyncronize.IsInPoint = false;
                        IsInPoint = false;
                    }
                }
            }
            if (Syncronized || !Sync)
            {
                PendulumCenter.transform.localEulerAngles = new Vector3(0, 0, PendulumCenter.transform.localEulerAngles.z + (Velocity * i * Time.deltaTime));
            }
        }
        else
        {
            if (NumberOfArms == 1)
            {
                PendulumCenter.transform.eulerAngles = new Vector3(0, 0, PendulumCenter.transform.eulerAngles.z + (Velocity * Time.deltaTime));
            }
            else
            {
                // Runs only for j 0, turning the pivot and levelling Plataform[0].
                for (j = 0; j < 1; j++)
                {
                    PendulumCenter.transform.eulerAngles = new Vector3(0, 0, PendulumCenter.transform.eulerAngles.z + (Velocity * Time.deltaTime));
                    Plataform[j].transform.eulerAngles = new Vector3(0, 0, 0);
                }
            }
           

        }
    }
}
