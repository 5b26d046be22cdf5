/*
 * Gives an object pixel-level collision data read from a texture, and registers it with the
 * scene's PhysicsSystem while it is enabled. The sprite's flip flags are shared state: a requested
 * move sets flipX, and upward gravity and death toggle flipY. GetPixel and GetBoundingBox mirror
 * their coordinates by those same flags, so the collision shape follows the drawn sprite. Awake
 * must run before OnEnable and the lookups, because it caches the pixels, the physics system, the
 * sprite and the per-channel box table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DisplayWithoutEdit : PropertyAttribute
{
    public DisplayWithoutEdit()
    {
    }
}

public class CollisionComponent : MonoBehaviour
{
    [DisplayWithoutEdit]
    public List<CollisionComponent> grounded = new List<CollisionComponent>();
    // Texture containing collision data
    public Texture2D CollisionTexture;

    private SpriteRenderer sprite;

    public bool staticElement = false;
    [System.Serializable]
    public struct BBData
    {
        public PhysicsSystem.Channel Channel;
        public RectInt BB;
    }

    public List<BBData> BoundingBoxes;

    private Dictionary<PhysicsSystem.Channel, RectInt> _BoundingBoxes;

    private ColorLayerComponent colorLayerComponent;

    private Color32[] CollisionData;

    public bool HasGravity = true;
    public float Gravity = 1;

    public bool RemainGrounded;

    public string Layer;

    [DisplayWithoutEdit]
    private Vector3 _RequestedMove;
    [DisplayWithoutEdit]
    public Vector3 RequestedJump;
    [DisplayWithoutEdit]
    public bool Grounded;
    [DisplayWithoutEdit]
    public bool Grounding;
    [DisplayWithoutEdit]
    public bool Blocked;

    public Vector3 RequestedMove
    {
        get
        {
            return _RequestedMove;
        }
        set
        {
            _RequestedMove = value;
            // A zero x keeps the previous facing, so stopping does not turn the sprite around.
            if (value.x != 0)
                sprite.flipX = value.x < 0;
        }
    }


    private PhysicsSystem physicsSystem;
    void Awake()
    {
        CollisionData = CollisionTexture.GetPixels32();
        colorLayerComponent = GetComponentInParent<ColorLayerComponent>();
        // First throws if no object tagged GameController carries a PhysicsSystem.
        physicsSystem = GameObject.FindGameObjectsWithTag("GameController").Select(go=>go.GetComponent<PhysicsSystem>()).First(c=>c!=null);
        sprite = GetComponent<SpriteRenderer>();

        // ToDictionary throws if two entries share a channel.
        _BoundingBoxes = BoundingBoxes.ToDictionary(kvp => kvp.Channel, kvp => kvp.BB);
    }

    void Start()
    {
        if(physicsSystem.IsUpwardGravity(this)&&HasGravity)
        {
            sprite.flipY = !sprite.flipY;
        }
    }

    public RectInt GetBoundingBox(PhysicsSystem.Channel channel)
    {
        if(!_BoundingBoxes.TryGetValue(channel, out var rect))
        {
            // A channel with no entry uses the whole texture as its box.
            return new RectInt(0, 0, CollisionTexture.width, CollisionTexture.height);
        }
        if (sprite.flipX)
            rect.x = CollisionTexture.width - rect.x - rect.width;
        if (sprite.flipY)
            rect.y = CollisionTexture.height - rect.y - rect.height;
        return rect;
    }

    public Color32 GetPixel(int x, int y)
    {
        x = sprite.flipX ? CollisionTexture.width - x - 1 : x;
        y = sprite.flipY ? CollisionTexture.height - y - 1 : y;
        // Row-major lookup. A flipped axis reads from the far edge, so with width 16 and flipX
        // set, x 0 reads column 15.
        return CollisionData[x + y * CollisionTexture.width];
    }

    public Vector3 GetPosition()
    {
        return sprite.bounds.min;
    }

    /// <summary>
    /// Objects with no ColorLayerComponent above them count as every color.
    /// </summary>
    public Colors CurrentColors => colorLayerComponent ? colorLayerComponent.CurrentColors : Colors.All;

    private void OnEnable()
    {
        physicsSystem.Register(this);
        gameObject.layer = CurrentColors.ToLayerId();
    }

    private void OnDisable()
    {
        physicsSystem.Unregister(this);
    }

    bool dead = false;
    private void PhysicsDie(CollisionComponent collision)
    {
        if (!dead)
        {
            if(!DebugOptions.GodMode || Layer != "Player")
            {
                sprite.flipY = !sprite.flipY;
                // Disabling unregisters the object from physics and makes isActiveAndEnabled
                // false, which the level controllers treat as a lost player. The dead flag blocks
                // a second flip.
                this.enabled = false;
                dead = true;
            }
        }
    }
}
