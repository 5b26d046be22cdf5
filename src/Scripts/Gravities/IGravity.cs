/*
 * Base component whose subclasses return a gravity vector for a collision.
 */
using UnityEngine;
public abstract class IGravity : MonoBehaviour
{
    public abstract Vector3 GetGravity(CollisionComponent component);
}
