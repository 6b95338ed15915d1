/// <summary>
/// Holds achievement identifiers as compile-time string constants, one named field per achievement,
/// so callers pass a field instead of repeating the raw id text. Because they are const, each value
/// is copied into calling code at compile time, and callers must be rebuilt after a value changes.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Field order carries no meaning; callers look each one up by name.
    /// </summary>
    public const string achievement_complete_level_10 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_10";
    public const string achievement_the_journey_begins = "YOUR_ACHIEVEMENT_ID_THE_JOURNEY_BEGINS";
    public const string achievement_complete_level_2 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_2";
    public const string achievement_complete_level_3 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_3";
    public const string achievement_complete_level_4 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_4";
    public const string achievement_complete_level_5 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_5";
    public const string achievement_complete_level_6 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_6";
    public const string achievement_complete_level_7 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_7";
    public const string achievement_complete_level_8 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_8";
    public const string achievement_complete_level_9 = "YOUR_ACHIEVEMENT_ID_COMPLETE_LEVEL_9";

}
