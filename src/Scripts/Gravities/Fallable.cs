using UnityEngine;

public class Fallable : MonoBehaviour
{
    public float DurationBeforeFall = 0.5f;
    public float Gravity = 1;

    public CollisionComponent collision;

    private bool falled = false;
    private float willFallAt = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!falled && collision.Grounding && willFallAt == 0)
        {
            willFallAt = Time.time + DurationBeforeFall;
        }
        if(!falled && willFallAt != 0 && Time.time >= willFallAt)
        {
            collision.HasGravity = true;
            collision.Gravity *= Gravity;
            falled = true;
        }
    }
}
