using UnityEngine;

/// <summary>
/// Lever in a door's room; a MetalDoor names it as LeverLinked. It has no behaviour of its own.
/// </summary>
public class Lever : MonoBehaviour
{
}
