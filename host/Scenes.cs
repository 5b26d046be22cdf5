/*
 * Builds each scene's objects in code. Register names the builders in build order, and each
 * builder creates its level's physics manager, bodies, colour controller and ends through the
 * shared helpers. Body places every collidable object, and Ground, Platform, Trigger and LevelEnd
 * set its layer and collision texture. Physics supplies the layer rules that those layer names are
 * matched against. The builders read the Assets fields, so Assets.Make must run before any scene
 * is built.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PhysicsAction = PhysicsSystem.Action;

/// <summary>
/// The scenes in build order, each built from the game's classes
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is the gravity most levels use; Level1_3 negates it for blue, giving (0, 240).
    /// </summary>
    private static readonly Vector3 Down = new Vector3(0, -240);

    /// <summary>
    /// Registration order is the build index: Menu is 0, which Game.Start loads, and End is 10.
    /// Both cutscenes share the Cine builder, so they differ only in name.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Cine1-1", Cine);
        Engine.AddScene("1-1", Level1_1);
        Engine.AddScene("1-2", Level1_2);
        Engine.AddScene("1-3", Level1_3);
        Engine.AddScene("1-4", Level1_4);
        Engine.AddScene("Cine2-1", Cine);
        Engine.AddScene("2-1", Level2_1);
        Engine.AddScene("2-2", Level2_2);
        Engine.AddScene("2-3", Level2_3);
        Engine.AddScene("End", End);
    }

    /// <summary>
    /// Every menu sits on one object, and all but MainMenu start disabled. Each submenu keeps
    /// MainMenu as its previousMenu.
    /// </summary>
    private static void Menu()
    {
        var menu = new GameObject("Menu");
        var main = menu.AddComponent<MainMenu>();
        main.title = Assets.Title;
        main.helpImage = Assets.Help;
        var levels = menu.AddComponent<LevelMenu>();
        levels.previousMenu = main;
        levels.levels = Assets.LevelList;
        levels.enabled = false;
        var theater = menu.AddComponent<TheaterMenu>();
        theater.previousMenu = main;
        theater.cines = Assets.CineList;
        theater.enabled = false;
        Submenus(menu, main);
    }

    private static void Cine()
    {
        // A cutscene holds nothing but this one component.
        new GameObject("Cutscene").AddComponent<PressAnyKeyToNextLevel>();
    }

    private static void End()
    {
        var end = new GameObject("End");
        end.AddComponent<WinMenu>();
        end.AddComponent<PressAnyKeyToMain>();
    }

    /// <summary>
    /// A wall to jump over and a one-way platform
    /// </summary>
    private static void Level1_1()
    {
        Physics().AddComponent<SimpleGravity>().gravity = Down;
        Ground("floor", 0, 0, 480, 16);
        Ground("wall", 120, 16, 8, 32);
        // The one-way platform sits 24 units above the floor's top at y 16. Its texture has no
        // light row, and OneWay is only configured for BlockAllowFromBelow, not Grounding.
        Body("one-way", "OneWay", 200, 40, Assets.Solid("one-way", 64, 8));
        Controller<ColorChangeEverythingVisible>(16, 40);
        LevelEnd("end", 420, 16);
    }

    /// <summary>
    /// A platform going back and forth between two walls over spikes
    /// </summary>
    private static void Level1_2()
    {
        Physics().AddComponent<SimpleGravity>().gravity = Down;
        Ground("floor", 0, 0, 480, 16);
        // The spikes run from x 72 to 200, between the inner faces of the walls at 64 to 72 and
        // 200 to 208, so the floor between the walls is all spikes.
        Body("spikes", "Spikes", 72, 16, Assets.Solid("spikes", 128, 4));
        Ground("left wall", 64, 16, 8, 40);
        Ground("right wall", 200, 16, 8, 40);
        // The move component is given the platform's own CollisionComponent. The platform starts
        // at x 80 and moves 60 along x.
        var move = Platform("platform", 80, 24, 32).AddComponent<ReversableMove>();
        move.Move = new Vector3(60, 0);
        move.collision = move.GetComponent<CollisionComponent>();
        Controller<ColorChangeColorVisible>(88, 60);
        LevelEnd("end", 420, 16);
    }

    /// <summary>
    /// Split players; blue falls upwards; one end for each colour
    /// </summary>
    private static void Level1_3()
    {
        // Red, green and multi fall down while blue falls up, which is why this level has a
        // ceiling.
        var gravity = Physics().AddComponent<ColorGravity>();
        gravity.red = Down;
        gravity.green = Down;
        gravity.blue = -Down;
        gravity.multi = Down;
        Ground("floor", 0, 0, 480, 16);
        // The ceiling's light row 0 is its bottom row, the face on which a body falling upwards
        // stands.
        Body("ceiling", "Ground", 0, 160, Assets.Solid("ceiling", 480, 16, 0));
        Controller<SplitController>(32, 40);
        // This end has no body or collision. It only serves as the MainCounter that the three
        // coloured ends below report to.
        var end = LevelEnd(new GameObject("end"));
        ColorEnd("red end", 400, 16, Colors.Red, end);
        ColorEnd("green end", 412, 16, Colors.Green, end);
        ColorEnd("blue end", 400, 144, Colors.Blue, end);
    }

    /// <summary>
    /// Top-down, the colour changing by itself; a pad that turns the gate red
    /// </summary>
    private static void Level1_4()
    {
        Physics().AddComponent<SimpleGravity>().gravity = Down;
        Ground("floor", 0, 0, 480, 16);
        // The gate rises from y 16 to 576, the top of the world bounds set in Physics. Its
        // ColorLayerComponent is the one the pad's SetColor turns red.
        var gate = Ground("gate", 200, 16, 8, 560).AddComponent<ColorLayerComponent>();
        var pad = Trigger("pad", 120, 40).AddComponent<SetColor>();
        pad.colors = Colors.Red;
        pad.component = gate;
        var controller = Controller<AutoChangeColor>(32, 40);
        // This must come after Controller, which has already set spawnedPlayer to the platform
        // prefab by reflection; this line swaps in the top-down one.
        controller.spawnedPlayer = Assets.TopDownPlayerPrefab;
        controller.restrictVisibleColors = true;
        // Three changes, red, green and blue, each with a duration of 1.
        controller.colorChanges = new[] { Colors.Red, Colors.Green, Colors.Blue }.Select(c => new AutoChangeColor.ColorChange { color = c, duration = 1 }).ToList();
        LevelEnd("end", 420, 40).RequiredColorCount = 1;
    }

    /// <summary>
    /// A switch that makes a bridge appear and a wall go
    /// </summary>
    private static void Level2_1()
    {
        Physics().AddComponent<SimpleGravity>().gravity = Down;
        Ground("floor", 0, 0, 192, 16);
        Ground("far floor", 288, 0, 192, 16);
        // The bridge fills the gap from x 192 to 288 between the two floors. It starts inactive
        // until the switch activates it and deactivates the wall on the far floor.
        var bridge = Ground("bridge", 192, 0, 96, 16);
        bridge.SetActive(false);
        var wall = Ground("wall", 320, 16, 16, 96);
        var button = Trigger("switch", 120, 16);
        button.AddComponent<ActivateObject>().objectToActivate = bridge;
        button.AddComponent<DeactivateObject>().objectToDeactivate = wall;
        button.AddComponent<DisablePhysics>();
        Controller<ColorChangeEverythingVisible>(32, 40);
        LevelEnd("end", 420, 16);
    }

    /// <summary>
    /// A zone that halves gravity once, and a platform moving on across a pit
    /// </summary>
    private static void Level2_2()
    {
        Physics().AddComponent<SimpleGravity>().gravity = Down;
        Ground("floor", 0, 0, 64, 16);
        Ground("far floor", 320, 0, 160, 16);
        // The platform is 8 tall at y 8, so its top at 16 is flush with the floors. It starts at
        // the near floor's edge, x 64, and moves 60 along x.
        var move = Platform("platform", 64, 8, 64).AddComponent<SimpleMove>();
        move.Move = new Vector3(60, 0);
        move.collision = move.GetComponent<CollisionComponent>();
        // The zone lies directly below the spawn at (88, 64).
        var zone = Trigger("zone", 88, 40);
        zone.AddComponent<MultiplyGravity>().gravityMultiplier = 0.5f;
        zone.AddComponent<DisablePhysics>();
        Controller<ColorChangeEverythingVisible>(88, 64);
        LevelEnd("end", 420, 16);
    }

    /// <summary>
    /// A platform that falls when stood on, and a door going up and down
    /// </summary>
    private static void Level2_3()
    {
        Physics().AddComponent<SimpleGravity>().gravity = Down;
        Ground("floor", 0, 0, 160, 16);
        Ground("far floor", 208, 0, 272, 16);
        // The platform spans x 160 to 208, exactly the gap between the floors, with its top flush
        // at 16.
        var fallable = Platform("fallable", 160, 8, 48).AddComponent<Fallable>();
        fallable.collision = fallable.GetComponent<CollisionComponent>();
        // The door is a non-static Moving body, 16 by 32, whose light row 31 is its top. It moves
        // 48 up over a Duration of 1.
        var door = Body("door", "Moving", 320, 16, Assets.Solid("door", 16, 32, 31), false).AddComponent<MoveDurationAndReverse>();
        door.Move = new Vector3(0, 48);
        door.Duration = 1;
        door.collision = door.GetComponent<CollisionComponent>();
        Controller<ColorChangeEverythingVisible>(32, 40);
        LevelEnd("end", 420, 16);
    }

    /// <summary>
    /// The physics manager, with the collisions between layers
    /// </summary>
    private static GameObject Physics()
    {
        var manager = new GameObject("PhysicsManager") { tag = "GameController" };
        var physics = manager.AddComponent<PhysicsSystem>();
        // The bounds run from x -256 to 768 and y -64 to 576, around level content that spans x 0
        // to 480.
        physics.worldBounds = new Rect(-256, -64, 1024, 640);
        // Only Player and Moving are blocked. End and Trigger fire on the player, while Ground,
        // OneWay and Spikes appear as sources with empty destination lists.
        physics.configuration = new List<PhysicsSystem.SourceLayerConfiguration>
        {
            Source("Player", To("Ground", PhysicsAction.Block, PhysicsAction.Grounding), To("OneWay", PhysicsAction.BlockAllowFromBelow), To("Spikes", PhysicsAction.Die), To("Moving", PhysicsAction.Block, PhysicsAction.Grounding)),
            Source("Moving", To("Ground", PhysicsAction.Block)),
            Source("End", To("Player", PhysicsAction.Trigger)),
            Source("Trigger", To("Player", PhysicsAction.Trigger)),
            Source("Ground"),
            Source("OneWay"),
            Source("Spikes"),
        };
        return manager;
    }

    private static PhysicsSystem.SourceLayerConfiguration Source(string layer, params PhysicsSystem.DestinationLayerConfiguration[] destinations)
    {
        return new PhysicsSystem.SourceLayerConfiguration { SourceLayer = layer, Configurations = destinations.ToList() };
    }

    /// <summary>
    /// Actions read on the full red channel, but Grounding, read on the other's light pixels
    /// </summary>
    private static PhysicsSystem.DestinationLayerConfiguration To(string layer, params PhysicsAction[] actions)
    {
        // For example, To("Ground", Block, Grounding) yields two entries: Block, read RedFull on
        // both sides, and Grounding, read RedFull against the ground's RedLight row.
        return new PhysicsSystem.DestinationLayerConfiguration
        {
            DestinationLayer = layer,
            CollisionConfiguration = actions.Select(a => new PhysicsSystem.CollisionConfiguration
            {
                SourceChannel = PhysicsSystem.Channel.RedFull,
                DestinationChannel = a == PhysicsAction.Grounding ? PhysicsSystem.Channel.RedLight : PhysicsSystem.Channel.RedFull,
                Action = a,
            }).ToList(),
        };
    }

    private static GameObject Body(string name, string layer, int x, int y, Texture2D texture, bool isStatic = true)
    {
        var body = new GameObject(name);
        // Callers give the bottom-left corner, and the centred sprite pivot needs the centre. For
        // example, Ground("wall", 120, 16, 8, 32) lands at (124, 32).
        body.transform.localPosition = new Vector3(x + texture.width / 2f, y + texture.height / 2f);
        body.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(texture);
        var collision = body.AddComponent<CollisionComponent>();
        collision.CollisionTexture = texture;
        collision.Layer = layer;
        collision.staticElement = isStatic;
        // No level body has gravity; only Platform and the door pass isStatic false.
        collision.HasGravity = false;
        collision.BoundingBoxes = new List<CollisionComponent.BBData>();
        return body;
    }

    private static GameObject Ground(string name, int x, int y, int width, int height)
    {
        // A light row of height - 1 makes the top row the surface that gives Grounding.
        return Body(name, "Ground", x, y, Assets.Solid(name, width, height, height - 1));
    }

    private static GameObject Platform(string name, int x, int y, int width)
    {
        // Platforms are always 8 tall, with their top row 7 light, on the Moving layer that Ground
        // blocks.
        return Body(name, "Moving", x, y, Assets.Solid(name, width, 8, 7), false);
    }

    private static GameObject Trigger(string name, int x, int y)
    {
        return Body(name, "Trigger", x, y, Assets.Solid(name, 16, 16));
    }

    private static GameObject Spawn(int x, int y)
    {
        var game = new GameObject("Game");
        game.transform.localPosition = new Vector3(x, y);
        return game;
    }

    /// <summary>
    /// The colour controller at the spawn point, its fields set by name as Unity's loader sets them,
    /// and the pause object that stops it
    /// </summary>
    private static T Controller<T>(int x, int y) where T : MonoBehaviour, new()
    {
        var game = Spawn(x, y);
        var controller = game.AddComponent<T>();
        // Type.GetField returns null when T has no public field of that name, and SetValue then
        // throws. Every T must therefore declare public fields spawnedPlayer, spawnedCamera, sound
        // and source.
        typeof(T).GetField("spawnedPlayer").SetValue(controller, Assets.PlayerPrefab);
        typeof(T).GetField("spawnedCamera").SetValue(controller, Assets.CameraPrefab);
        typeof(T).GetField("sound").SetValue(controller, Assets.DeathSound);
        typeof(T).GetField("source").SetValue(controller, game.AddComponent<AudioSource>());
        // The pause object gets this controller as the gamePause it stops.
        Pause(controller);
        return controller;
    }

    private static LevelEnd LevelEnd(string name, int x, int y)
    {
        // Each level end is a 16 by 16 solid block on the End layer, which fires on the player.
        return LevelEnd(Body(name, "End", x, y, Assets.Solid(name, 16, 16)));
    }

    private static LevelEnd LevelEnd(GameObject gameObject)
    {
        var end = gameObject.AddComponent<LevelEnd>();
        end.levelList = Assets.LevelList;
        end.characterList = Assets.CharacterList;
        end.sound = Assets.WinSound;
        end.source = gameObject.AddComponent<AudioSource>();
        return end;
    }

    private static void ColorEnd(string name, int x, int y, Colors colors, LevelEnd mainCounter)
    {
        var end = LevelEnd(name, x, y);
        end.MainCounter = mainCounter;
        // A colour end takes its colours from a ColorLayerComponent, unlike the plain ends.
        end.gameObject.AddComponent<ColorLayerComponent>().CurrentColors = colors;
    }

    private static void Pause(MonoBehaviour controller)
    {
        var pause = new GameObject("Pause");
        pause.AddComponent<PauseMenuEnabler>().gamePause = controller;
        var menu = pause.AddComponent<PauseMenu>();
        // The pause menu starts disabled, and its submenus return to it.
        menu.enabled = false;
        Submenus(pause, menu);
    }

    /// <summary>
    /// Options and character selection, disabled until the previous menu opens them
    /// </summary>
    private static void Submenus(GameObject menu, MonoBehaviour previous)
    {
        // Menu and Pause both call this, so the options and character selection return to
        // whichever menu added them.
        var options = menu.AddComponent<OptionsMenu>();
        options.previousMenu = previous;
        options.enabled = false;
        var characters = menu.AddComponent<CharacterSelection>();
        characters.characters = Assets.CharacterList;
        characters.locked = Assets.Locked;
        characters.previousMenu = previous;
        characters.enabled = false;
    }
}
