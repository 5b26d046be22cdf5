using UnityEngine;

/// <summary>
/// Modifies gravity value on collision
/// </summary>
public class MultiplyGravity : MonoBehaviour
{
    /// <summary>
    /// Gravity multiplication factor
    /// </summary>
    public float gravityMultiplier = 1.0f;

    private void PhysicsTrigger(CollisionComponent collision)
    {
        // Each call compounds: two calls with 0.5 leave a quarter of the gravity.
        collision.Gravity *= this.gravityMultiplier;
    }
}
