using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 9 to 21: physics, controllers, colours, triggers, level ends, movers, pause and sprites
/// </summary>
public class LevelTests
{
    [Fact]
    public void Physics_PlayerFallsStandsOnTheGroundAndIsStoppedByTheWall()
    {
        Player.Level("1-1");
        var player = Player.Body();
        Player.Play("wait 20");
        Assert.True(player.Grounded);
        // Twenty frames are enough to land, and the ground holds the body at y 15.
        Assert.Equal(15, player.GetPosition().y, 1);

        Player.Play("axis Horizontal 1", "wait 60");
        Assert.True(player.Blocked);
        Assert.Equal(104, player.GetPosition().x, 1);

        Player.Level("1-4");
        Player.Play("axis Horizontal -1", "wait 15", "axis Horizontal 0", "axis Vertical -1", "wait 7", "axis Horizontal 1", "axis Vertical 0", "axis Horizontal 0");
        Assert.Equal(15, Player.Body().GetPosition().y, 1);
        Assert.Equal(-10, Player.Body().GetPosition().x, 1);
    }

    [Fact]
    public void Physics_OneWayPlatformIsJumpedThroughFromBelowAndStoodOn()
    {
        Player.Level("1-1");
        var player = Player.Body();
        Player.Play("axis Horizontal 1", "wait 30", "press Jump", "wait 50", "axis Horizontal 0");
        Assert.InRange(player.GetPosition().x, 200, 248);

        Player.Play("press Jump", "wait 40");
        Assert.Equal(48, player.GetPosition().y, 1);
        Assert.False(player.Grounded);
    }

    [Fact]
    public void PlatformController_JumpsOnlyWhenGroundedForTheCharactersDuration()
    {
        Player.Level("1-1");
        var player = Player.Body();
        Player.Play("press Jump", "wait 10");
        Assert.Equal(15, player.GetPosition().y, 1);

        // Max pulls the sequence one element at a time, so each y is read right after its own
        // frame; the jump must peak between 70 and 80 and be back at 15 within 40 frames.
        var top = Enumerable.Range(0, 40).Select(i => Game.Play(i == 0 ? "press Jump" : "wait 1")).Max(_ => player.GetPosition().y);
        Assert.InRange(top, 70, 80);
        Assert.Equal(15, player.GetPosition().y, 1);
    }

    [Fact]
    public void TopDownController_MovesOnBothAxesWithoutGravity()
    {
        Player.Level("1-4");
        var player = Player.Body();
        Player.Play("wait 30");
        Assert.Equal(40, player.GetPosition().y, 1);

        // With no gravity the body held y 40; 9 frames of up input raise it by 30, to 70.
        Player.Play("axis Vertical 1", "axis Horizontal -1", "wait 9");
        Assert.Equal(70, player.GetPosition().y, 1);
        Assert.Equal(5, player.GetPosition().x, 1);
    }

    [Fact]
    public void EverythingVisible_SwitchesColourFollowsThePlayerAndRestartsOnDeath()
    {
        Player.Level("2-3");
        var colors = GameObject.Find("Game").GetComponentInChildren<ColorLayerComponent>();
        Player.Play("press Red");
        Assert.Equal(Colors.Red, colors.CurrentColors);
        // Pressing the active colour again returns to all colours.
        Player.Play("press Red");
        Assert.Equal(Colors.All, colors.CurrentColors);

        var player = Player.Body();
        Player.Play("axis Horizontal 1", "wait 43", "axis Horizontal 0");
        Assert.Equal(player.transform.position.x, GameObject.Find("Camera(Clone)").transform.position.x);

        // Within 60 more frames the player dies; 30 frames later a new body has replaced the
        // disabled one.
        Assert.Contains("sound: death", Player.Play("wait 60"));
        Assert.False(player.enabled);
        Player.Play("wait 30");
        Assert.NotSame(player, Player.Body());
    }

    [Fact]
    public void ColorVisible_CameraShowsOnlyTheChosenColourAndSpikesRestartTheLevel()
    {
        Player.Level("1-2");
        var camera = GameObject.Find("Camera(Clone)").GetComponent<Camera>();
        Player.Play("press Green");
        // Bit 1, the layer 0 bit, stays in the mask whichever colour is chosen.
        Assert.Equal(1 | Colors.Green.ToCullingMask(), camera.cullingMask);
        Player.Play("press Green");
        Assert.Equal(1 | Colors.All.ToCullingMask(), camera.cullingMask);

        var player = Player.Body();
        Assert.Contains("sound: death", Player.Play("axis Horizontal 1", "wait 30"));
        Assert.False(player.enabled);
        Player.Play("axis Horizontal 0", "wait 30");
        Assert.NotSame(player, Player.Body());
    }

    [Fact]
    public void AutoChangeColor_FollowsTheLoopedListAndRestrictsTheCamera()
    {
        Player.Level("1-4");
        var colors = GameObject.Find("Game").GetComponentInChildren<ColorLayerComponent>();
        var camera = GameObject.Find("Camera(Clone)").GetComponent<Camera>();
        Assert.Equal(Colors.Red, colors.CurrentColors);
        Assert.Equal(1 | Colors.Red.ToCullingMask(), camera.cullingMask);

        // The looped list goes from red to green within 65 frames, then back to red within 120
        // more.
        Player.Play("wait 65");
        Assert.Equal(Colors.Green, colors.CurrentColors);
        Assert.Equal(1 | Colors.Green.ToCullingMask(), camera.cullingMask);
        Player.Play("wait 120");
        Assert.Equal(Colors.Red, colors.CurrentColors);
    }

    [Fact]
    public void Split_CopiesTakeTheirColourAndTheLevelEndsOnlyWhenEveryColourReachesItsEnd()
    {
        var screen = Player.Level("1-3");
        // Each copy gets a quarter viewport, given as (x, y, width, height).
        Assert.Contains("camera (0, 0, 0.5, 0.5)", screen);
        Assert.Contains("camera (0.5, 0, 0.5, 0.5)", screen);
        Assert.Contains("camera (0, 0.5, 0.5, 0.5)", screen);
        Assert.Contains("camera (0.5, 0.5, 0.5, 0.5)", screen);

        Player.Play("wait 20", "press Red", "axis Horizontal 1", "wait 125");
        var players = GameObject.Find("Game").GetComponentsInChildren<ColorLayerComponent>();
        // Red splits off into its own copy while the other keeps green and blue; with only red at
        // its end, the level stays incomplete.
        Assert.Equal(new[] { Colors.Green | Colors.Blue, Colors.Red }, players.Select(p => p.CurrentColors));
        Assert.False(Progression.IsLevelCompleted("1-3"));

        Player.Level("1-3");
        // Splitting off blue as well gives each colour its own copy, and once every copy reaches
        // its end the level is completed.
        Player.Play("wait 20", "press Red", "press Blue", "axis Horizontal 1", "wait 125");
        Assert.True(Progression.IsLevelCompleted("1-3"));
    }

    [Fact]
    public void Split_RestartsOnceEveryPlayerIsDead()
    {
        Player.Level("1-3");
        Player.Play("wait 20", "press Blue", "axis Horizontal -1");
        var players = GameObject.Find("Game").GetComponentsInChildren<CollisionComponent>();
        // The first copy dies without the death sound; the sound plays only when the last copy
        // dies.
        Assert.DoesNotContain("sound: death", Player.Play("wait 60"));
        Assert.False(players[0].enabled);
        Assert.True(players[1].enabled);
        Assert.Contains("sound: death", Player.Play("wait 60"));
    }

    [Fact]
    public void ColorLayers_SetTheLayersOfTheBodiesAndSoWhichCamerasShowThem()
    {
        Player.Level("1-3");
        var screen = Player.Play("wait 20", "press Red");
        var players = GameObject.Find("Game").GetComponentsInChildren<CollisionComponent>();
        Assert.Equal(new[] { (Colors.Green | Colors.Blue).ToLayerId(), Colors.Red.ToLayerId() }, players.Select(p => p.gameObject.layer));

        // Element 0 is the text before the first camera, so elements 1 and 2 are the first two
        // views.
        var cameras = screen.Split("camera (");
        Assert.Contains("green end", cameras[1]);
        Assert.DoesNotContain("red end", cameras[1]);
        Assert.Contains("red end", cameras[2]);
        Assert.DoesNotContain("green end", cameras[2]);
    }

    [Fact]
    public void Triggers_ShowHideDisableMultiplyAndSetColours()
    {
        Player.Level("2-1");
        Assert.Null(GameObject.Find("bridge"));
        Player.Play("axis Horizontal 1", "wait 40");
        Assert.NotNull(GameObject.Find("bridge"));
        Assert.Null(GameObject.Find("wall"));
        Assert.False(Player.Body("switch").enabled);

        Player.Level("2-2");
        Player.Play("wait 60");
        // The trigger multiplies gravity, here giving 0.5.
        Assert.Equal(0.5f, Player.Body().Gravity);
        Assert.False(Player.Body("zone").enabled);

        Player.Level("1-4");
        Player.Play("axis Horizontal 1", "wait 40");
        Assert.Equal(Colors.Red, GameObject.Find("gate").GetComponent<ColorLayerComponent>().CurrentColors);
        Assert.Equal(Colors.Red.ToLayerId(), GameObject.Find("gate").layer);
    }

    [Fact]
    public void LevelEnd_CompletesUnlocksAnnouncesThenLoadsTheNextScene()
    {
        Player.Level("1-1");
        var screen = Player.Play("axis Horizontal 1", "wait 30", "press Jump", "wait 110");
        Assert.Contains("sound: win", screen);
        Assert.Contains("label: New feature unlocked: Theater!", screen);
        Assert.True(Progression.IsLevelCompleted("1-1"));
        Assert.True(Progression.IsFeatureUnlocked("Theater"));
        // The next scene loads within 250 more frames.
        Assert.Contains("== 1-2 (scene 3)", Player.Play("wait 250"));
    }

    [Fact]
    public void Movers_MoveTurnBackAndFall()
    {
        Player.Level("1-2");
        var platform = Player.Body("platform");
        Player.Play("wait 100");
        var x = platform.GetPosition().x;
        Player.Play("wait 10");
        // After turning back, the platform moves left one unit per frame.
        Assert.Equal(x - 10, platform.GetPosition().x, 1);

        Player.Level("2-2");
        Player.Play("wait 60");
        // Starting from x 64 at one unit per frame, 60 frames give 124.
        Assert.Equal(64 + 60, Player.Body("platform").GetPosition().x, 1);

        Player.Level("2-3");
        var door = Player.Body("door");
        Player.Play("wait 30");
        Assert.Equal(16 + 24, door.GetPosition().y, 1);
        Player.Play("wait 60");
        // Once raised, the door stays between 40 and 43.
        Assert.InRange(door.GetPosition().y, 16 + 24, 16 + 27);

        var fallable = Player.Body("fallable");
        Player.Play("axis Horizontal 1", "wait 43", "axis Horizontal 0", "wait 20");
        // The fallable holds at y 8 for 20 frames after being reached, then drops.
        Assert.Equal(8, fallable.GetPosition().y, 1);
        Player.Play("wait 20");
        Assert.True(fallable.GetPosition().y < 8);
    }

    [Fact]
    public void Pause_StopsTheGameAndResumesAtTheOptionsSpeed()
    {
        Player.Level("1-1", "Speedrun", "Skip Level");
        Assert.Contains("label: Pause\nbutton: Resume", Player.Play("press Pause"));
        // Pause sets the time scale to 0, and resuming restores the options speed: 1, or 5 with
        // Speedrun.
        Assert.Equal(0, Time.timeScale);
        Player.Play("press Pause");
        Assert.Equal(1, Time.timeScale);

        Player.Play("press Pause", "click Options", "click Speedrun", "click Ok");
        Assert.Equal(0, Time.timeScale);
        Player.Play("click Resume");
        Assert.Equal(5, Time.timeScale);
        Assert.Contains("== 1-2 (scene 3)", Player.Play("press Pause", "click Skip Level"));
    }

    [Fact]
    public void SpriteSelection_FollowsColoursPaletteAnimationAndPhotorealism()
    {
        var screen = Player.Level("1-1", "Animation", "Photorealism");
        Assert.Contains(": stickman\n", screen);
        // Player.Start sets Options.Data.Green to yellow, hence the yellow palette.
        Assert.Contains(": stickman, colours yellow\n", Player.Play("press Green"));

        Player.Play("press Green", "press Pause", "click Options", "click Animation", "click Photorealism", "click Ok", "click Resume");
        // ToList runs all 40 frames and keeps every screen, as the two sprites may show on
        // different frames.
        var screens = Enumerable.Range(0, 40).Select(_ => Game.Play("wait 1")).ToList();
        Assert.Contains(screens, s => s.Contains(": stickman-photo\n"));
        Assert.Contains(screens, s => s.Contains(": stickman-photo-walk\n"));
    }
}
