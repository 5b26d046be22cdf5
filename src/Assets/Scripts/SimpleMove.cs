/*
 * Requests a constant per-second velocity from the collision component each frame.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour
{
    public Vector3 Move;
    public CollisionComponent collision;

    void Start()
    {
        
    }

    void Update()
    {
        collision.RequestedMove = Move * Time.deltaTime;
    }
}
