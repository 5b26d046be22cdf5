using UnityEngine;

/// <summary>
/// Defines color scheme types available in the game
/// </summary>
public enum ColorScheme
{
    /// <summary>
    /// Values are implicit, so RYB is 0 and Custom is 3.
    /// </summary>
    RYB,
    RGB,
    CMY,
    Custom
}
