/*
 * Builds every asset the scenes use in code: placeholder textures and sounds, the level, cutscene
 * and character lists, and the player and camera prefabs. Make fills the static fields in one
 * pass, with Level and Character building the list entries. Character gives each character a body
 * object with Solid collision data and blank sprites. Scenes also calls Blank, Solid and Sprite
 * for level geometry, and hands out these lists and prefabs by reference, so every scene shares
 * the same objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's assets: level, character and cutscene lists, prefabs, sounds and blank placeholder art
/// </summary>
public static class Assets
{
    public static LevelList LevelList;
    public static CharacterList CharacterList;
    public static CineList CineList;
    public static GameObject PlayerPrefab;
    public static GameObject TopDownPlayerPrefab;
    public static GameObject CameraPrefab;
    public static AudioClip DeathSound;
    public static AudioClip WinSound;
    public static Texture2D Title;
    public static Texture2D Help;
    public static Texture2D Locked;

    /// <summary>
    /// Makes the assets; called before the first scene loads, so that the prefabs stay outside every scene
    /// </summary>
    public static void Make()
    {
        Title = Blank("title", 1, 1);
        Help = Blank("help", 1, 1);
        Locked = Blank("locked", 1, 1);
        // AudioClip.Create takes the length in samples and then the rate. At 44100 Hz, the
        // 22050-sample death clip lasts half a second and the win clip one second; both are mono
        // and not streamed.
        DeathSound = AudioClip.Create("death", 22050, 1, 44100, false);
        WinSound = AudioClip.Create("win", 44100, 1, 44100, false);

        LevelList = ScriptableObject.CreateInstance<LevelList>();
        // Level ids also serve as display names and match the scene names registered in Scenes.
        // Each level names a FeatureUnlock, and only 1-2 also names a CharacterUnlock: the Id of
        // the second character below.
        LevelList.Worlds = new List<WorldInfo>
        {
            new WorldInfo { DisplayName = "World 1", Levels = new List<LevelInfo> { Level("1-1", "Theater"), Level("1-2", "Sound", "ninja"), Level("1-3", "Biography"), Level("1-4", "Skip Level") } },
            new WorldInfo { DisplayName = "World 2", Levels = new List<LevelInfo> { Level("2-1", "Animation"), Level("2-2", "Speedrun"), Level("2-3", "Photorealism") } },
        };

        CineList = ScriptableObject.CreateInstance<CineList>();
        // These Ids match the scene names Cine1-1, Cine2-1 and End that Scenes registers.
        CineList.Cines = new List<CineInfo>
        {
            new CineInfo { Id = "Cine1-1", DisplayName = "Chapter 1" },
            new CineInfo { Id = "Cine2-1", DisplayName = "Chapter 2" },
            new CineInfo { Id = "End", DisplayName = "The End" },
        };

        CharacterList = ScriptableObject.CreateInstance<CharacterList>();
        // The last two numbers are MoveSpeed and JumpSpeed: 240 and 300 for the ninja against the
        // stickman's 180 and 240.
        CharacterList.Characters = new List<CharacterInfo>
        {
            Character("stickman", "Stickman", "A line drawing that learned to jump.", 180, 240),
            Character("ninja", "Ninja", "Faster, and jumps higher.", 240, 300),
        };

        PlayerPrefab = new GameObject("Player");
        PlayerPrefab.AddComponent<ColorLayerComponent>();
        // Both player prefabs get a ColorLayerComponent and a controller wired to this same
        // CharacterList.
        PlayerPrefab.AddComponent<PlatformController>().characterList = CharacterList;

        TopDownPlayerPrefab = new GameObject("Player");
        TopDownPlayerPrefab.AddComponent<ColorLayerComponent>();
        TopDownPlayerPrefab.AddComponent<TopDownController>().characterList = CharacterList;

        CameraPrefab = new GameObject("Camera");
        // A culling mask has one bit per layer, so 1 shows layer 0 only.
        CameraPrefab.AddComponent<Camera>().cullingMask = 1;
        CameraPrefab.AddComponent<UnityEngine.U2D.PixelPerfectCamera>();
    }

    public static Texture2D Blank(string name, int width, int height)
    {
        // Make and Character draw nothing into these placeholders, so only the name sets one apart
        // from another.
        return new Texture2D(width, height) { name = name };
    }

    /// <summary>
    /// Collision data: full pixels, and light ones on the given row, where bodies stand
    /// </summary>
    public static Texture2D Solid(string name, int width, int height, int lightRow = -1)
    {
        var texture = Blank(name, width, height);
        for (var x = 0; x < width; x++)
        {
            for (var y = 0; y < height; y++)
            {
                // Row lightRow turns grey 0.25 and every other pixel white; the default of -1
                // matches no row. For example, Solid("floor", 480, 16, 15) is white except its top
                // row, because rows count from the bottom.
                var value = y == lightRow ? 0.25f : 1;
                texture.SetPixel(x, y, new Color(value, value, value));
            }
        }

        return texture;
    }

    public static Sprite Sprite(Texture2D texture)
    {
        // The pivot is at the centre at one pixel per unit, so a 16 by 16 texture gives a sprite
        // 16 units across, centred on its object's position.
        return UnityEngine.Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1);
    }

    private static LevelInfo Level(string id, string feature, string character = null)
    {
        return new LevelInfo { Id = id, DisplayName = id, FeatureUnlock = feature, CharacterUnlock = character };
    }

    private static CharacterInfo Character(string id, string name, string biography, float moveSpeed, float jumpSpeed)
    {
        var sprite = Sprite(Blank(id, 16, 16));
        var body = new GameObject(id);
        body.AddComponent<SpriteRenderer>().sprite = sprite;
        var collision = body.AddComponent<CollisionComponent>();
        // This texture is fully solid, with no light row, and the selection's CollisionSprite
        // reuses it.
        collision.CollisionTexture = Solid(id + "-collision", 16, 16);
        collision.Layer = "Player";
        collision.BoundingBoxes = new List<CollisionComponent.BBData>();
        var selection = body.AddComponent<SpriteSelection>();
        selection.MainSprite = sprite.texture;
        selection.MainColors = Blank(id + "-colors", 16, 16);
        selection.AnimationSprite = Blank(id + "-walk", 16, 16);
        selection.AnimationColors = Blank(id + "-walk-colors", 16, 16);
        selection.CollisionSprite = collision.CollisionTexture;
        selection.PhotorealismSprite = Blank(id + "-photo", 16, 16);
        selection.AnimationPhororealismSprite = Blank(id + "-photo-walk", 16, 16);
        return new CharacterInfo { Id = id, DisplayName = name, Biography = biography, CharacterPrefab = body, Sprite = sprite, MoveSpeed = moveSpeed, JumpSpeed = jumpSpeed, JumpDuration = 0.25f };
    }
}
