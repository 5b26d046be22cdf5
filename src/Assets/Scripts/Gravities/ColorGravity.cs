/*
 * Gravity source that picks one of four vectors by a collision component's current colors, so
 * objects fall differently depending on their color.
 */
using UnityEngine;

public class ColorGravity : IGravity
{
    public Vector3 red;
    public Vector3 green;
    public Vector3 blue;
    public Vector3 multi;

    public override Vector3 GetGravity(CollisionComponent component)
    {
        // Only the single colors Red, Green and Blue get their own vector; any other value,
        // including combinations, falls to multi.
        switch(component.CurrentColors)
        {
            case Colors.Red:
                return red;
            case Colors.Green:
                return green;
            case Colors.Blue:
                return blue;
            default:
                return multi;
        }
    }
}
