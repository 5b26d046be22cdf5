/// <summary>
/// Stores per-level progression states
/// </summary>
public struct LevelProgressionState
{
    /// <summary>
    /// Current state of the level
    /// </summary>
    public LevelState State;
}
