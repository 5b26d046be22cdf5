/*
 * Moves at constant velocity and reverses whenever the collision component reports being blocked.
 */
using UnityEngine;

public class ReversableMove : MonoBehaviour
{
    public Vector3 Move;
    public CollisionComponent collision;

    void Start()
    {
        
    }

   void Update()
    {
        if (collision.Blocked)
            Move = -Move;
        collision.RequestedMove = Move * Time.deltaTime;
    }
}
