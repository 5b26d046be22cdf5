/*
 * Returns one fixed gravity vector, ignoring the component passed in.
 */
using UnityEngine;

public class SimpleGravity : IGravity
{
    public Vector3 gravity;

    public override Vector3 GetGravity(CollisionComponent component)
    {
        return gravity;
    }
}
