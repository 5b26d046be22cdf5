using UnityEngine;

/// <summary>
/// Sets color on collision
/// </summary>
public class SetColor : MonoBehaviour
{
    /// <summary>
    /// Color value to be set
    /// </summary>
    public Colors colors;

    /// <summary>
    /// Component to be modified
    /// </summary>
    public ColorLayerComponent component;

    private void PhysicsTrigger(CollisionComponent collision)
    {
        // Replaces the target layer's channels outright instead of combining them with its current
        // mask.
        this.component.CurrentColors = this.colors;
    }
}
