using UnityEngine;

/// <summary>
/// Deactivates GameObject on collision
/// </summary>
public class DeactivateObject : MonoBehaviour
{
    /// <summary>
    /// Target GameObject to deactivate
    /// </summary>
    public GameObject objectToDeactivate;

    /// <summary>
    /// Called by name on a collision; the collision argument is ignored.
    /// </summary>
    private void PhysicsTrigger(CollisionComponent collision)
    {
        this.objectToDeactivate.SetActive(false);
    }
}
