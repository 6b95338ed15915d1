/*
 * Returns a fixed set of three talk lines for a numeric talk ID, building the array anew on every
 * call.
 */
using UnityEngine;

/// <summary>
/// Lines a freed hostage says in its talk balloon. Prisioner sets TalkCharID; BallonTalk shows the
/// lines of GetTalk one by one.
/// </summary>
public class CharTalkA : MonoBehaviour
{
    /// <summary>
    /// Only 1 to 4 choose their own lines; 0 (the field's default when unset), negatives and any
    /// larger value fall to the default set.
    /// </summary>
    public int TalkCharID;

    /// <summary>
    /// Each call returns a fresh three-element array, so a caller can change it without affecting
    /// later calls.
    /// </summary>
    public string[] GetTalk()
    {
        switch (TalkCharID)
        {
            case 1:
                return new string[] {
                    "You found me! I thought nobody would come.",
                    "The monsters took the others further on.",
                    "Please hurry, they need you too." };
            case 2:
                return new string[] {
                    "Free at last, thank you!",
                    "Watch your step ahead, the ground hides traps.",
                    "I will run home now." };
            case 3:
                return new string[] {
                    "Thank you, brave one.",
                    "Break the evil totems you see on your way.",
                    "They give the monsters their strength." };
            case 4:
                return new string[] {
                    "At last someone came!",
                    "Some doors here are locked.",
                    "Look for keys, they open them." };
            // For example, TalkCharID 7 lands here and gets the plain thanks.
            default:
                return new string[] {
                    "Thank you for setting me free!",
                    "I will find my way home from here.",
                    "Good luck on your journey." };
        }
    }
}
