/// <summary>
/// Defines possible level states in progression
/// </summary>
public enum LevelState
{
    /// <summary>
    /// Locked comes first, so it is 0 and the default value.
    /// </summary>
    Locked,
    Unlocked,
    Completed,
}
