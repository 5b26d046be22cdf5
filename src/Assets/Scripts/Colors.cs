using System;

/// <summary>
/// Flags indicating active color channels
/// </summary>
[Flags]
public enum Colors
{
    Red = 0x1,
    Green = 0x2,
    Blue = 0x4,
    /// <summary>
    /// All is 0x7; masking with it keeps only the three channel bits.
    /// </summary>
    All = Red | Green | Blue,
}
