/*
 * Starts and stops the saws in the array S in mirrored pairs. While EnableSaw is on, FixedUpdate
 * restarts one pair every MaxTimeDelay seconds. While it is off, each moving saw that reports
 * IsOnWayPoint is stopped and its collider disabled. StopSaws counts stops against the number of
 * saws moving at a round's first stop and sets AllDisable when all have stopped, which ends the
 * checks until InitiateSaws clears it.
 */
using UnityEngine;

public class HASawManager : MonoBehaviour
{
    public Saw[] S;
    public int i;
    public bool EnableSaw;
    public int NDisable;
    public int MaxNDisable;
    public bool AllDisable;
    public float MaxTimeDelay;
    public float TimeDelay;

    void Start()
    {
        // This loop's local i hides the field i, so startup does not touch the pair index.
        for(int i = 0; i < S.Length; i++)
        {
            if (S[i].IsOnWayPoint)
            {
                StopSaws(S[i]);
            }
        }
    }

    void Update()
    {
        
    }

    public void InitiateSaws(Saw S)
    {
        S.DontMove = false;
        S.gameObject.GetComponent<CircleCollider2D>().enabled = true;
        AllDisable = false;
    }

    public void StopSaws(Saw Sa)
    {
        // On a round's first stop, MaxNDisable counts the saws still moving, including Sa. For
        // example, with 4 moving, the fourth stop brings NDisable to 4, sets AllDisable and resets
        // both counters.
        if(NDisable == 0)
        {
            for (int i = 0; i < S.Length; i++)
            {
                if (S[i].DontMove == false)
                {
                    MaxNDisable += 1;
                }
            }
        }
        Sa.DontMove = true;
        Sa.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        NDisable += 1;
        if(NDisable >= MaxNDisable)
        {
            AllDisable = true;
            MaxNDisable = 0;
            NDisable = 0;
        }
    }

    void FixedUpdate()
    {
        if (EnableSaw)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so TimeDelay counts
            // physics time.
            TimeDelay = TimeDelay + Time.deltaTime;
            if (TimeDelay > MaxTimeDelay)
            {
                InitiateSaws(S[i]);
                // With 6 saws: i = 0 starts S[0] and S[5], then S[1] and S[4], then S[2] and S[3],
                // and i wraps to 0. With an odd length the middle saw is not started here.
                InitiateSaws(S[(S.Length - i) - 1]);
                i++;
                TimeDelay = 0;
                if (i == S.Length / 2)
                {
                    i = 0;
                }
            }
        }
        if (!EnableSaw && AllDisable == false)
        {
            for (int i = 0; i < S.Length; i++)
            {
                if (S[i].IsOnWayPoint && S[i].DontMove == false)
                {
                    StopSaws(S[i]);
                }
            }
        }
    }
}
