/*
 * Picks the texture and recolor settings for this object's renderer and pushes them as a fresh
 * MaterialPropertyBlock every frame, including in the editor. The order of checks is: debug
 * collision view first, then photorealism, then the animation frame, then recoloring from the
 * parent ColorLayerComponent. Recoloring packs the palette colors of the active channels into a
 * four-slot vector array with a count beside it. Options.Data and DebugOptions are read again on
 * each call, so option changes show up on the next frame.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Sprite selection component for color manipulation
/// </summary>
[ExecuteInEditMode]
public class SpriteSelection : MonoBehaviour
{
    /// <summary>
    /// Primary sprite texture
    /// </summary>
    public Texture2D MainSprite;

    /// <summary>
    /// Color reference for main sprite
    /// </summary>
    public Texture2D MainColors;

    /// <summary>
    /// Animation frame sprite texture
    /// </summary>
    public Texture2D AnimationSprite;

    /// <summary>
    /// Color reference for animation sprite
    /// </summary>
    public Texture2D AnimationColors;

    /// <summary>
    /// Collision detection sprite texture
    /// </summary>
    public Texture2D CollisionSprite;

    /// <summary>
    /// Photorealistic version of main sprite
    /// </summary>
    public Texture2D PhotorealismSprite;

    /// <summary>
    /// Photorealistic version of animation sprite
    /// </summary>
    public Texture2D AnimationPhororealismSprite;

    /// <summary>
    /// Duration between animation frame switches
    /// </summary>
    public float AnimationDuration = 0.5f;

    /// <summary>
    /// Resolved once in Awake. When it is null, the sprite is drawn without recoloring.
    /// </summary>
    private ColorLayerComponent colorLayerComponent;

    private void Awake()
    {
        this.colorLayerComponent = this.GetComponentInParent<ColorLayerComponent>();
    }

    private MaterialPropertyBlock CreateMaterialPropertyBlock()
    {
        // The collision debug view overrides every other option.
        if (DebugOptions.ShowCollisions && this.CollisionSprite != null)
        {
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            block.SetTexture("_MainTex", this.CollisionSprite);
            block.SetInt("colorCount", 0);
            return block;
        }

        Texture2D sprite = this.MainSprite;
        Texture2D animationSprite = this.AnimationSprite;
        Texture2D colors = this.MainColors;

        // Photorealism also swaps the animation frame for its photorealistic one. If that one is
        // null, animation stops, while MainColors still stays the color reference.
        if (Options.Data.Photorealism && this.PhotorealismSprite != null)
        {
            sprite = this.PhotorealismSprite;
            animationSprite = this.AnimationPhororealismSprite;
        }

        // manage animation
        if (Options.Data.Animation && animationSprite != null && (int)(Time.time / this.AnimationDuration) % 2 == 1)
        {
            sprite = animationSprite;

            if (this.AnimationColors != null)
            {
                colors = this.AnimationColors;
            }
        }

        // Having all three channels active means nothing is filtered, so the plain sprite is sent
        // with colorCount 0.
        if (colors == null || this.colorLayerComponent == null || (this.colorLayerComponent.CurrentColors & Colors.All) == Colors.All)
        {
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            block.SetTexture("_MainTex", sprite);
            block.SetInt("colorCount", 0);
            return block;
        }

        MaterialPropertyBlock properties = new MaterialPropertyBlock();
        properties.SetTexture("_MainTex", sprite);
        properties.SetTexture("_rewrite", colors);

        Colors currentColors = this.colorLayerComponent.CurrentColors;
        // Channels are packed in red, green, blue order without gaps. For example, Red|Blue gives
        // [Red, Blue] and a colorCount of 2.
        var colorArray = new System.Collections.Generic.List<Color>();

        if ((currentColors & Colors.Red) != 0)
        {
            colorArray.Add(Options.Data.Red);
        }

        if ((currentColors & Colors.Green) != 0)
        {
            colorArray.Add(Options.Data.Green);
        }

        if ((currentColors & Colors.Blue) != 0)
        {
            colorArray.Add(Options.Data.Blue);
        }

        // The array is kept at a fixed length of four, and the unused slots stay zero. Only the
        // first colorCount entries carry meaning.
        var result = new Vector4[4];
        for (int i = 0; i < colorArray.Count; i++)
        {
            result[i] = colorArray[i];
        }

        properties.SetVectorArray("_colorArray", result.ToList());
        properties.SetInt("colorCount", colorArray.Count);

        return properties;
    }

    private void Update()
    {
        var renderer = this.GetComponent<Renderer>();
        renderer.SetPropertyBlock(this.CreateMaterialPropertyBlock());
    }
}
