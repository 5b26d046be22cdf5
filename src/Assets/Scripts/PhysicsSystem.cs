/*
 * Runs a per-frame, pixel-level 2D collision pass over registered CollisionComponent objects,
 * driven by the layer table set in the inspector. Register sorts components into per-layer source
 * lists, a dynamic candidate list and a grid of static buckets. Update then walks each configured
 * source layer in list order. For each component it applies the requested move, jump and gravity
 * pixel by pixel until a blocking hit, then queries grounding, death and trigger hits. Collision
 * queries narrow candidates by colour, texture rectangle and channel bounding box before comparing
 * single pixels; results go out as PhysicsTrigger and PhysicsDie messages, and requests are
 * cleared at frame end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static PhysicsSystem;

public class PhysicsSystem : MonoBehaviour
{
    /// <summary>
    /// Outcome of a configured collision. Block stops horizontal and vertical steps.
    /// BlockAllowFromBelow stops horizontal and downward steps but not upward ones. Grounding marks
    /// standing contact. Die and Trigger are sent as messages after each layer's pass.
    /// </summary>
    [System.Serializable]
    public enum Action
    {
        Block,
        BlockAllowFromBelow,
        Die,
        Grounding,
        Trigger
    }

    /// <summary>
    /// Bit flags: 0x01, 0x02 and 0x04 pick the red, green or blue byte of a pixel; 0x08 accepts
    /// byte values 1 to 127 and 0x10 accepts 128 to 255. The composite members pair one colour with
    /// one or both value ranges, so Red matches any nonzero red and RedLight only red from 1 to
    /// 127.
    /// </summary>
    [System.Serializable]
    public enum Channel
    {
        [System.Obsolete] ChannelRed = 0x01,
        [System.Obsolete] ChannelGreen = 0x02,
        [System.Obsolete] ChannelBlue = 0x04,
        [System.Obsolete] ValueLight = 0x08,
        [System.Obsolete] ValueFull = 0x10,
        [System.Obsolete] ValueAny = ValueLight | ValueFull,
        Red = 0x01 | 0x08 | 0x10,
        RedLight = 0x01 | 0x08,
        RedFull = 0x01 | 0x10,
        Green = 0x02 | 0x08 | 0x10,
        GreenLight = 0x02 | 0x08,
        GreenFull = 0x02 | 0x10,
        Blue = 0x04 | 0x08 | 0x10,
        BlueLight = 0x04 | 0x08,
        BlueFull = 0x04 | 0x10
    }

    /// <summary>
    /// One row of the inspector table: components on SourceLayer are processed as movers, and each
    /// destination entry lists which channel pairs against which layer give which Action. An empty
    /// Configurations list lets that layer move freely and keeps its static elements out of the
    /// per-frame source list.
    /// </summary>
    [System.Serializable]
    public class SourceLayerConfiguration
    {
        public string SourceLayer;
        public List<DestinationLayerConfiguration> Configurations;
    }
    [System.Serializable]
    public class DestinationLayerConfiguration
    {
        public string DestinationLayer;
        public List<CollisionConfiguration> CollisionConfiguration;
    }
    /// <summary>
    /// A hit needs one world pixel where the source sprite's pixel matches SourceChannel and the
    /// destination's pixel matches DestinationChannel; both channels also select the bounding boxes
    /// used to skip pixel scans.
    /// </summary>
    [System.Serializable]
    public class CollisionConfiguration
    {
        public Channel SourceChannel;
        public Channel DestinationChannel;
        public Action Action;
    }

    /// <summary>
    /// Update processes source layers in this list's order, and duplicate SourceLayer names make
    /// InitIfNeeded throw from ToDictionary.
    /// </summary>
    public List<SourceLayerConfiguration> configuration;

    private Dictionary<string, SourceLayerConfiguration> _configurationDictionary;
    /// <summary>
    /// Components handled as movers in Update, keyed by layer; static elements appear here only
    /// when their layer has configurations.
    /// </summary>
    private Dictionary<string, HashSet<CollisionComponent>> collidables;
    /// <summary>
    /// Non-static components keyed by layer, all searched as collision candidates whatever their
    /// position.
    /// </summary>
    private Dictionary<string, HashSet<CollisionComponent>> dynamicCollidables;
    /// <summary>
    /// A component whose position leaves this rectangle is reported through PhysicsDie with itself
    /// as the other party and is not moved that frame.
    /// </summary>
    public Rect worldBounds = new Rect(-25000f, -25000f, 50000f, 50000f);
    /// <summary>
    /// Edge length of a static grid cell in world units; cell indices come from truncating position
    /// divided by this.
    /// </summary>
    public int BucketSize = 512;
    /// <summary>
    /// Margin used when registering static elements; lookups only find every overlap while
    /// collision textures are no wider or taller than this.
    /// </summary>
    public int MaxSpriteSize = 320;

    /// <summary>
    /// Grid cell, then layer, then static components. Each static element is stored in every cell
    /// within MaxSpriteSize of its position, so a query only needs the cell of its probe position.
    /// </summary>
    private Dictionary<Vector2Int, Dictionary<string, HashSet<CollisionComponent>>> staticBuckets = new Dictionary<Vector2Int, Dictionary<string, HashSet<CollisionComponent>>>();


    private IGravity gravity;

    /// <summary>
    /// Gravity comes from an IGravity component on the same GameObject; IsUpwardGravity and the
    /// gravity step in Update depend on it.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60;
        InitIfNeeded();
        gravity = GetComponent<IGravity>();
    }

    /// <summary>
    /// Builds one empty set per configured source layer, so indexing with a layer that is not in
    /// configuration throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, HashSet<CollisionComponent>> CreateCollidableBucket() => configuration.ToDictionary(c => c.SourceLayer, c => new HashSet<CollisionComponent>());

    /// <summary>
    /// Lazy setup so Register works even if it runs before this object's Awake; the null check on
    /// collidables makes repeated calls do nothing.
    /// </summary>
    private void InitIfNeeded()
    {
        if (collidables != null) return;

        _configurationDictionary = configuration.ToDictionary(c => c.SourceLayer, c => c);
        collidables = CreateCollidableBucket();
        dynamicCollidables = CreateCollidableBucket();
    }

    /// <summary>
    /// Static components whose layer has no outgoing configurations are never moved or tested as
    /// sources, so they are only bucketed. Bucket cells come from the position at registration
    /// time.
    /// </summary>
    public void Register(CollisionComponent component)
    {
        InitIfNeeded();

        if (!component.staticElement || _configurationDictionary[component.Layer].Configurations.Any())
        {
            collidables[component.Layer].Add(component);
        }

        if (component.staticElement)
        {
            // For a static element, each covering cell gets its per-layer sets created on first
            // use.
            var buckets = GetBuckets(component);
            foreach (var bucket in buckets)
            {
                if (!staticBuckets.TryGetValue(bucket, out Dictionary<string, HashSet<CollisionComponent>> staticBucket))
                {
                    staticBucket = CreateCollidableBucket();
                    staticBuckets[bucket] = staticBucket;
                }

                staticBucket[component.Layer].Add(component);
            }
        }
        else
        {
            dynamicCollidables[component.Layer].Add(component);
        }
    }

    /// <summary>
    /// Recomputes the static cells from the current position, so it matches registration only if a
    /// static element has not moved since. Removing from sets that lack the component changes
    /// nothing.
    /// </summary>
    public void Unregister(CollisionComponent component)
    {
        collidables[component.Layer].Remove(component);
        dynamicCollidables[component.Layer].Remove(component);

        if (component.staticElement)
        {
            var buckets = GetBuckets(component);
            foreach (var bucket in buckets)
            {
                staticBuckets[bucket][component.Layer].Remove(component);
            }
        }
    }

    /// <summary>
    /// The cast truncates toward zero: x = 700 with BucketSize 512 gives 1, and x = -100 gives 0.
    /// GetBuckets uses the same truncation, so indices agree.
    /// </summary>
    private Vector2Int GetMainBucket(Vector3 position) => new Vector2Int((int)(position.x / BucketSize), (int)(position.y / BucketSize));

    /// <summary>
    /// Yields every cell touched by the square of half-width MaxSpriteSize around the position.
    /// Example: x = 1000, MaxSpriteSize 320, BucketSize 512 gives xMin (int)(680/512) = 1 and xMax
    /// (int)(1320/512) = 2, so columns 1 and 2.
    /// </summary>
    private IEnumerable<Vector2Int> GetBuckets(CollisionComponent component)
    {
        var position = component.GetPosition();
        var xMin = (int)((position.x - MaxSpriteSize) / BucketSize);
        var xMax = (int)((position.x + MaxSpriteSize) / BucketSize);
        var yMin = (int)((position.y - MaxSpriteSize) / BucketSize);
        var yMax = (int)((position.y + MaxSpriteSize) / BucketSize);

        for (var x = xMin; x <= xMax; x++)
        {
            for (var y = yMin; y <= yMax; y++)
            {
                yield return new Vector2Int(x, y);
            }
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// True when the gravity vector for this component points up, meaning positive y.
    /// </summary>
    public bool IsUpwardGravity(CollisionComponent component) => gravity.GetGravity(component).y > 0;

    void Update()
    {
        // Flags are cleared for every source before any layer moves, so a flag set by a later
        // layer's pass, such as Grounding on another component, lasts to the end of the frame.
        foreach (var component in collidables.Values.SelectMany(v => v))
        {
            ResetFlags(component);
        }

        foreach (var layerConfig in configuration)
        {
            // Deaths and triggers are gathered per layer and sent only after every component of
            // that layer has moved.
            var deaths = new List<KeyValuePair<CollisionComponent, CollisionComponent>>();
            var triggers = new List<KeyValuePair<CollisionComponent, CollisionComponent>>();

            foreach (var component in collidables[layerConfig.SourceLayer])
            {
                if (!worldBounds.Contains(component.GetPosition()))
                {
                    deaths.Add(new KeyValuePair<CollisionComponent, CollisionComponent>(component, component));
                    continue;
                }

                // Captured before any movement so the frame's whole displacement can be applied to
                // riders afterwards.
                var oldPosition = component.GetPosition();

                if (component.RequestedMove != Vector3.zero)
                {
                    // Only the horizontal requested move raises Blocked; jump and gravity steps
                    // stop without setting it.
                    MoveMaximum(component, component.RequestedMove, layerConfig, true);
                }

                if (component.RequestedJump != Vector3.zero)
                {
                    MoveMaximum(component, component.RequestedJump, layerConfig, false);
                }

                // Gravity is skipped in frames with a jump request; its step is the IGravity
                // vector scaled by the component's Gravity factor and the frame time.
                if (component.RequestedJump == Vector3.zero && component.HasGravity)
                {
                    MoveMaximum(component, gravity.GetGravity(component) * component.Gravity * Time.deltaTime, layerConfig, false);
                }

                // grounded holds components that rested on this one in an earlier
                // ResolveGrounding. They are shifted by the same delta, with no collision checks,
                // and the collection is cleared until grounding is found again.
                if (component.grounded.Any())
                {
                    Debug.Log("Grounded");
                    var delta = component.GetPosition() - oldPosition;
                    foreach (var collision in component.grounded)
                    {
                        collision.transform.position += delta;
                    }
                    component.grounded.Clear();
                }

                // Grounding is probed at the final position, after movement and carrying.
                ResolveGrounding(component, layerConfig);

                // ResolveDeaths and ResolveTriggers are lazy, so AddRange runs the queries here
                // against the position after the move.
                deaths.AddRange(ResolveDeaths(component, layerConfig).Select(collision => new KeyValuePair<CollisionComponent, CollisionComponent>(component, collision)));
                triggers.AddRange(ResolveTriggers(component, layerConfig).Select(collision => new KeyValuePair<CollisionComponent, CollisionComponent>(component, collision)));
            }

            foreach (var trigger in triggers)
            {
                // DontRequireReceiver lets the message go out even when no script handles it; all
                // triggers of the layer are sent before its deaths.
                trigger.Key.SendMessageUpwards("PhysicsTrigger", trigger.Value, SendMessageOptions.DontRequireReceiver);
            }

            foreach (var death in deaths)
            {
                death.Key.SendMessageUpwards("PhysicsDie", death.Value, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Requests are cleared for every source at the end, so a move or jump must be requested
        // again each frame.
        foreach (var component in collidables.Values.SelectMany(v => v))
        {
            ResetRequests(component);
        }
    }

    private void ResetFlags(CollisionComponent component)
    {
        component.Blocked = false;
        component.Grounded = false;
        component.Grounding = false;
    }

    private void ResetRequests(CollisionComponent component)
    {
        component.RequestedJump = Vector3.zero;
        component.RequestedMove = Vector3.zero;
    }

    /// <summary>
    /// Moves the component as far as it can along requestedMove by testing whole-pixel positions, X
    /// first at the starting row, then Y from the reached column. Example: start (10.4, 5), move
    /// (3.2, 0) gives endX 13 and deltaX 3, so 11, 12 and 13 are probed. If 13 blocks, done_x is 2
    /// and the component moves to 12.4; otherwise it moves the full 3.2 to 13.6.
    /// </summary>
    private void MoveMaximum(CollisionComponent component, Vector3 requestedMove, SourceLayerConfiguration sourceLayerConfiguration, bool setBlockedFlag)
    {
        // This shortcut ignores the z part of the request, while the sub-pixel shortcut below adds
        // it.
        if (!sourceLayerConfiguration.Configurations.Any())
        {
            // no collision configured; just move
            component.transform.position += new Vector3(requestedMove.x, requestedMove.y);
            return;
        }

        var startPosition = component.GetPosition();
        // Positions are truncated to whole pixels, and the probes below use these integers rather
        // than the fractional position.
        var startX = (int)startPosition.x;
        var startY = (int)startPosition.y;
        var endX = (int)(startPosition.x + requestedMove.x);
        var endY = (int)(startPosition.y + requestedMove.y);

        if (startX == endX && startY == endY)
        {
            // no discrete position change; just move
            component.transform.position += requestedMove;
            return;
        }

        var deltaX = endX - startX;
        var deltaY = endY - startY;
        var done_x = 0;
        var done_y = 0;

        // found max X move
        if (deltaX > 0)
        {
            // Steps one pixel at a time and stops before the first position with a Block or
            // BlockAllowFromBelow hit, leaving done_x as the clear distance.
            for (; done_x != deltaX; done_x++)
            {
                if (HasCollision(component, new Vector3(startX + done_x + 1, startY), sourceLayerConfiguration, Action.Block) || HasCollision(component, new Vector3(startX + done_x + 1, startY), sourceLayerConfiguration, Action.BlockAllowFromBelow))
                {
                    if (setBlockedFlag)
                    {
                        component.Blocked = true;
                    }
                    break;
                }
            }
        }
        if (deltaX < 0)
        {
            for (; done_x != deltaX; done_x--)
            {
                if (HasCollision(component, new Vector3(startX + done_x - 1, startY), sourceLayerConfiguration, Action.Block) || HasCollision(component, new Vector3(startX + done_x - 1, startY), sourceLayerConfiguration, Action.BlockAllowFromBelow))
                {
                    if (setBlockedFlag)
                    {
                        component.Blocked = true;
                    }
                    break;
                }
            }
        }

        // found max Y move
        if (deltaY < 0)
        {
            // Vertical probes use startX + done_x, so they test the column reached by the
            // horizontal step.
            for (; done_y != deltaY; done_y--)
            {
                if (HasCollision(component, new Vector3(startX + done_x, startY + done_y - 1), sourceLayerConfiguration, Action.Block) || HasCollision(component, new Vector3(startX + done_x, startY + done_y - 1), sourceLayerConfiguration, Action.BlockAllowFromBelow))
                {
                    if (setBlockedFlag)
                    {
                        component.Blocked = true;
                    }
                    break;
                }
            }
        }
        if (deltaY > 0)
        {
            for (; done_y != deltaY; done_y++)
            {
                // Only Block stops upward steps, letting a component rise through
                // BlockAllowFromBelow shapes while still landing on them when moving down.
                if (HasCollision(component, new Vector3(startX + done_x, startY + done_y + 1), sourceLayerConfiguration, Action.Block))
                {
                    if (setBlockedFlag)
                    {
                        component.Blocked = true;
                    }
                    break;
                }
            }
        }

        // set new (maximal) position
        component.transform.position += new Vector3(done_x == deltaX ? requestedMove.x : done_x, done_y == deltaY ? requestedMove.y : done_y);
    }


    /// <summary>
    /// True if at least one component gives the action with this component's texture placed at
    /// position; Any stops the lazy scan at the first hit.
    /// </summary>
    private bool HasCollision(CollisionComponent component, Vector3 position, SourceLayerConfiguration sourceLayerConfiguration, Action action)
    {
        return GetCollisions(component, position, sourceLayerConfiguration, action).Any();
    }

    /// <summary>
    /// Lazily yields destination components whose pixels meet this component's for the given
    /// action, with its texture placed at position. Candidates are every dynamic component on the
    /// destination layer plus the static ones in the probe's cell. They are filtered by shared
    /// CurrentColors bits, texture rectangle overlap and channel bounding box overlap, and finally
    /// by a pixel scan of the overlap.
    /// </summary>
    private IEnumerable<CollisionComponent> GetCollisions(CollisionComponent component, Vector3 position, SourceLayerConfiguration sourceLayerConfiguration, Action action)
    {
        if (!sourceLayerConfiguration.Configurations.Any())
        {
            yield break;
        }

        var componentStartX = (int)position.x;
        var componentStartY = (int)position.y;
        var componentEndX = componentStartX + component.CollisionTexture.width;
        var componentEndY = componentStartY + component.CollisionTexture.height;

        // Ends early when no destination entry uses this action, skipping the candidate scans.
        if (!sourceLayerConfiguration.Configurations.Any(dest => dest.CollisionConfiguration.Any(c => c.Action == action)))
        {
            yield break;
        }

        var componentColors = component.CurrentColors;

        foreach (var destConfig in sourceLayerConfiguration.Configurations)
        {
            var configs = destConfig.CollisionConfiguration.Where(c => c.Action == action).ToList();
            if (!configs.Any())
            {
                continue;
            }

            IEnumerable<CollisionComponent> collisionComponentsSource = dynamicCollidables[destConfig.DestinationLayer].AsEnumerable();
            // Only the probe position's own cell is read. Static elements were registered in all
            // cells within MaxSpriteSize, which covers any element whose texture can overlap the
            // probe.
            if (staticBuckets.TryGetValue(GetMainBucket(position), out Dictionary<string, HashSet<CollisionComponent>> bucket))
            {
                collisionComponentsSource = collisionComponentsSource.Concat(bucket[destConfig.DestinationLayer]);
            }
            // Candidates that share no CurrentColors bits with this component are skipped before
            // any geometry is checked.
            foreach (var other in collisionComponentsSource.Where(c => (c.CurrentColors & componentColors) != 0))
            {
                var otherPosition = other.GetPosition();
                var otherStartX = (int)otherPosition.x;
                var otherStartY = (int)otherPosition.y;
                var otherEndX = otherStartX + other.CollisionTexture.width;
                var otherEndY = otherStartY + other.CollisionTexture.height;

                if (otherEndX <= componentStartX || otherStartX >= componentEndX || otherEndY <= componentStartY || otherStartY >= componentEndY)
                {
                    // bounding boxes don't overlap
                    continue;
                }

                foreach (var config in configs)
                {
                    // The channel bounding boxes are in texture coordinates, so each is offset by
                    // its texture's integer origin to get world pixels.
                    var componentBox = component.GetBoundingBox(config.SourceChannel);
                    var otherBox = other.GetBoundingBox(config.DestinationChannel);

                    // compute bounding collision box
                    var componentCollideStartX = componentStartX + componentBox.x;
                    var componentCollideStartY = componentStartY + componentBox.y;
                    var componentCollideEndX = componentCollideStartX + componentBox.width;
                    var componentCollideEndY = componentCollideStartY + componentBox.height;
                    var otherCollideStartX = otherStartX + otherBox.x;
                    var otherCollideStartY = otherStartY + otherBox.y;
                    var otherCollideEndX = otherCollideStartX + otherBox.width;
                    var otherCollideEndY = otherCollideStartY + otherBox.height;

                    // check if collision boxes overlap
                    if (otherCollideEndX <= componentCollideStartX || otherCollideStartX >= componentCollideEndX || otherCollideEndY <= componentCollideStartY || otherCollideStartY >= componentCollideEndY)
                    {
                        // collision boxes don't overlap
                        continue;
                    }

                    // compute collision zone
                    var collisionZoneStartX = System.Math.Max(componentCollideStartX, otherCollideStartX);
                    // Example: this box spans x 10 to 20 and the other 15 to 30, so the zone
                    // starts at 15 and is 5 wide.
                    var collisionZoneStartY = System.Math.Max(componentCollideStartY, otherCollideStartY);
                    var collisionZoneSize = new Vector2Int(System.Math.Min(componentCollideEndX, otherCollideEndX) - collisionZoneStartX, System.Math.Min(componentCollideEndY, otherCollideEndY) - collisionZoneStartY);

                    // Offsets are relative to each texture's origin, not to its channel box, so
                    // the pixel scan reads the same world pixel in both textures.
                    var otherOffset = new Vector2Int(collisionZoneStartX - otherStartX, collisionZoneStartY - otherStartY);
                    var componentOffset = new Vector2Int(collisionZoneStartX - componentStartX, collisionZoneStartY - componentStartY);
                    if (HasCollision(component, componentOffset, other, otherOffset, collisionZoneSize, config))
                    {
                        yield return other;
                        // One matching configuration is enough; break stops testing further
                        // configurations for this candidate.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the overlap column by column and returns at the first world pixel where the source
    /// pixel matches SourceChannel and the destination pixel matches DestinationChannel; an empty
    /// zone returns false.
    /// </summary>
    private bool HasCollision(CollisionComponent sourceComponent, Vector2Int sourceOffset, CollisionComponent destinationComponent, Vector2Int destinationOffset, Vector2Int collisionZoneSize, CollisionConfiguration config)
    {
        for (var dx = 0; dx < collisionZoneSize.x; dx++)
        {
            for (var dy = 0; dy < collisionZoneSize.y; dy++)
            {
                var sourcePixel = sourceComponent.GetPixel(sourceOffset.x + dx, sourceOffset.y + dy);
                var destinationPixel = destinationComponent.GetPixel(destinationOffset.x + dx, destinationOffset.y + dy);

                if (HasChannel(sourcePixel, config.SourceChannel) && HasChannel(destinationPixel, config.DestinationChannel))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A zero byte never matches. Example with RedLight: r = 100 matches through the 0x08 range and
    /// r = 200 fails; Red sets both ranges, so any nonzero red matches.
    /// </summary>
    private bool HasChannel(Color32 color, Channel channel)
    {
        var v = GetColorChannel(color, channel);
        if (v == 0)
        {
            return false;
        }

        if ((channel & Channel.ValueLight) != 0 && v < 128)
        {
            // match dark pixels
            return true;
        }

        if ((channel & Channel.ValueFull) != 0 && v >= 128)
        {
            // match light pixels
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads only the first colour bit present, in red, green, blue order; a channel with no colour
    /// bit yields 0, which HasChannel treats as no match.
    /// </summary>
    private byte GetColorChannel(Color32 color, Channel channel)
    {
        if ((channel & Channel.ChannelRed) != 0)
        {
            return color.r;
        }

        if ((channel & Channel.ChannelGreen) != 0)
        {
            return color.g;
        }

        if ((channel & Channel.ChannelBlue) != 0)
        {
            return color.b;
        }

        return 0;
    }

    /// <summary>
    /// Each Grounding hit sets Grounding on the other and Grounded on this component. A non-static
    /// other also records this component, so Update carries it when that other moves.
    /// </summary>
    private void ResolveGrounding(CollisionComponent component, SourceLayerConfiguration sourceLayerConfiguration)
    {
        foreach (var collidedWith in GetCollisions(component, component.GetPosition(), sourceLayerConfiguration, Action.Grounding))
        {
            collidedWith.Grounding = true;
            component.Grounded = true;

            if (!collidedWith.staticElement)
            {
                collidedWith.grounded.Add(component);
            }
        }
    }

    /// <summary>
    /// Lazy; the query runs when Update calls AddRange.
    /// </summary>
    private IEnumerable<CollisionComponent> ResolveDeaths(CollisionComponent component, SourceLayerConfiguration sourceLayerConfiguration)
    {
        return GetCollisions(component, component.GetPosition(), sourceLayerConfiguration, Action.Die);
    }

    private IEnumerable<CollisionComponent> ResolveTriggers(CollisionComponent component, SourceLayerConfiguration sourceLayerConfiguration)
    {
        return GetCollisions(component, component.GetPosition(), sourceLayerConfiguration, Action.Trigger);
    }
}
