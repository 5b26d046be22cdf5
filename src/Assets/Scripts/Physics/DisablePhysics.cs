using UnityEngine;

/// <summary>
/// Disables physics component on collision
/// </summary>
public class DisablePhysics : MonoBehaviour
{
    /// <summary>
    /// Disables the first CollisionComponent on this object or its children, not the colliding one.
    /// </summary>
    private void PhysicsTrigger(CollisionComponent collision)
    {
        this.GetComponentInChildren<CollisionComponent>().enabled = false;
    }
}
