using UnityEngine;

/// <summary>
/// Activates GameObject on collision
/// </summary>
public class ActivateObject : MonoBehaviour
{
    /// <summary>
    /// Target GameObject to activate
    /// </summary>
    public GameObject objectToActivate;

    /// <summary>
    /// Called by name on a collision; the collision argument is ignored.
    /// </summary>
    private void PhysicsTrigger(CollisionComponent collision)
    {
        this.objectToActivate.SetActive(true);
    }
}
