/*
 * Drives a collision component back and forth at a constant velocity, flipping direction every
 * Duration seconds.
 */
using UnityEngine;
public class MoveDurationAndReverse : MonoBehaviour
{
    public Vector3 Move;
    public CollisionComponent collision;

    public float Duration = 0;
    private float timeBeforeReverse = 0;
    void Start()
    {
        timeBeforeReverse = Duration;
    }

    void Update()
    {
        collision.RequestedMove = Move * Time.deltaTime;
        // With Move (2,0,0) and Duration 1.5 the object travels 3 units, then returns; a Duration
        // of 0 flips every frame.
        timeBeforeReverse -= Time.deltaTime;
        if (timeBeforeReverse <= 0)
        {
            timeBeforeReverse = Duration;
            Move = -Move;
        }
    }
}
