/*
 * Moves three stars around their parent's local origin. Each slides along x between its own bounds
 * and drifts slowly along y, and its vertical drift reverses as it crosses the middle, keeping it
 * swaying above and below y = 0.
 */
using UnityEngine;

public class StarsDamage : MonoBehaviour
{
    public GameObject Center;
    public GameObject[] Stars;
    public int DirectionA;
    public int DirectionB;
    public int DirectionC;

    public int AltA;
    public int AltB;
    public int AltC;
    // Start is called before the first frame update
    void Start()
    {
        DirectionA = 1;
        DirectionB = 1;
        DirectionC = 1;

        AltA = 1;
        AltB = 1;
        AltC = 1;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed timestep, so the speed per second does not
    /// depend on the frame rate.
    /// </summary>
    void FixedUpdate()
    {
        // Each step changes x by 2 × deltaTime and y by deltaTime / 5, one tenth as much; with a
        // 0.02 s step that is 0.04 and 0.004.
        Stars[0].transform.localPosition = new Vector3(Stars[0].transform.localPosition.x + (Time.deltaTime * 2f * DirectionA), Stars[0].transform.localPosition.y + Time.deltaTime/5 * AltA, Stars[0].transform.localPosition.z);
        Stars[1].transform.localPosition = new Vector3(Stars[1].transform.localPosition.x + (Time.deltaTime * 2f * DirectionB), Stars[1].transform.localPosition.y + Time.deltaTime / 5 * AltB, Stars[1].transform.localPosition.z);
        Stars[2].transform.localPosition = new Vector3(Stars[2].transform.localPosition.x + (Time.deltaTime * 2f * DirectionC), Stars[2].transform.localPosition.y + Time.deltaTime / 5 * AltC, Stars[2].transform.localPosition.z);

        // The half-widths differ per star, 0.5, 0.55 and 0.45, so the three fall out of step; a
        // star can pass a bound by up to one step before turning.
        if (Stars[0].transform.localPosition.x >= 0.5f)
        {
            DirectionA = -1;
        }
        if (Stars[0].transform.localPosition.x <= -0.5f)
        {
            DirectionA = +1;
        }
        
        if (Stars[1].transform.localPosition.x >= 0.55f)
        {
            DirectionB = -1;
        }
        if (Stars[1].transform.localPosition.x <= -0.55f)
        {
            DirectionB = +1;
        }
        
        if (Stars[2].transform.localPosition.x >= 0.45f)
        {
            DirectionC = -1;
        }
        if (Stars[2].transform.localPosition.x <= -0.45f)
        {
            DirectionC = +1;
        }

        // Within 0.02 of x = 0, a star above y = 0 is sent down and one below it is sent up, so
        // the sign of y flips each time the star passes the middle.
        if (Stars[0].transform.localPosition.x >= -0.02f && Stars[0].transform.localPosition.x <= 0.02f && Stars[0].transform.localPosition.y > 0)
        {
            AltA = -1;
        }
        if (Stars[0].transform.localPosition.x >= -0.02f && Stars[0].transform.localPosition.x <= 0.02f && Stars[0].transform.localPosition.y < 0)
        {
            AltA = +1;
        }
        
        if (Stars[1].transform.localPosition.x >= -0.02f && Stars[1].transform.localPosition.x <= 0.02f && Stars[1].transform.localPosition.y > 0)
        {
            AltB = -1;
        }
        if (Stars[1].transform.localPosition.x >= -0.02f && Stars[1].transform.localPosition.x <= 0.02f && Stars[1].transform.localPosition.y < 0)
        {
            AltB = +1;
        }

        if (Stars[2].transform.localPosition.x >= -0.02f && Stars[2].transform.localPosition.x <= 0.02f && Stars[2].transform.localPosition.y > 0)
        {
            AltC = -1;
        }
        if (Stars[2].transform.localPosition.x >= -0.02f && Stars[2].transform.localPosition.x <= 0.02f && Stars[2].transform.localPosition.y < 0)
        {
            AltC = +1;
        }
    }
}
