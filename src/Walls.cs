using UnityEngine;

/// <summary>
/// Empty behaviour; it carries no logic here.
/// </summary>
public class Walls : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
   

    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
