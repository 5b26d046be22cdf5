/*
 * Finishes a level once enough distinct color channels reach it within one frame. PhysicsTrigger
 * adds each colliding object's colors, masked by the parent color layer, either to this counter or
 * to MainCounter. Update then counts the channels, starts the transition when the count meets
 * RequiredColorCount, and clears the set. The transition coroutine marks the level completed,
 * unlocks any feature or character, shows those unlocks through DrawGUI, waits, and then loads the
 * next build index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages level completion state and transitions
/// </summary>
public class LevelEnd : CenteredMenu
{
    /// <summary>
    /// Counts distinct channels from 0 to 3. With Red|Green triggered and a requirement of 3, the
    /// count is 2 and the level does not end.
    /// </summary>
    public int RequiredColorCount = 3;
    public AudioClip sound;
    public AudioSource source;
    public CharacterList characterList;
    public LevelList levelList;
    private LevelInfo levelInfo;

    public Colors TriggeredColors;
    private bool drawUnlockCharacter, drawUnlockFeature;

    /// <summary>
    /// When MainCounter is set, this object only forwards colors, and that counter does the
    /// counting.
    /// </summary>
    public LevelEnd MainCounter; //For use with multi-counters
    private ColorLayerComponent color;

    private void PhysicsTrigger(CollisionComponent collision)
    {
        var colors = collision.CurrentColors;

        if (this.color != null)
        {
            // Only channels shared with the parent layer count. A collision carrying All on a Red
            // layer adds only Red.
            colors &= this.color.CurrentColors;
        }

        if (this.MainCounter == null)
        {
            this.TriggeredColors |= colors;
        }
        else
        {
            this.MainCounter.TriggeredColors |= colors;
        }
    }

    private void Awake()
    {
        Progression.UnlockLevel(SceneManager.GetActiveScene().name);
        this.levelInfo = this.levelList.GetLevelInfo(SceneManager.GetActiveScene().name);
        this.color = this.GetComponentInParent<ColorLayerComponent>();
    }

    private void Update()
    {
        var count = 0;
        if ((this.TriggeredColors & Colors.Red) != 0)
        {
            ++count;
        }

        if ((this.TriggeredColors & Colors.Green) != 0)
        {
            ++count;
        }

        if ((this.TriggeredColors & Colors.Blue) != 0)
        {
            ++count;
        }

        if (count >= this.RequiredColorCount)
        {
            this.StartCoroutine(this.PlayTransition());
        }

        // The set is cleared every frame, so all the required colors must arrive between two
        // consecutive Updates.
        this.TriggeredColors = 0;
    }

    protected override void DrawGUI()
    {
        var style = new GUIStyle(GUI.skin.label);
        style.normal.textColor = Color.green;
        style.fontSize = 50;
        if (this.drawUnlockCharacter)
        {
            GUILayout.Label($"New character unlocked: {this.characterList.Characters.Find(c => c.Id == this.levelInfo.CharacterUnlock).DisplayName}!");
        }

        if (this.drawUnlockFeature)
        {
            GUILayout.Label($"New feature unlocked: {this.levelInfo.FeatureUnlock}!");
        }
    }

    private IEnumerator PlayTransition()
    {
        Progression.CompleteLevel(SceneManager.GetActiveScene().name);
        GameObject.Find("PhysicsManager").SetActive(false);
        this.source.PlayOneShot(this.sound);

        // The unlock flags are set only when the matching Progression unlock call returns true.
        if (!string.IsNullOrEmpty(this.levelInfo.FeatureUnlock) && Progression.UnlockFeature(this.levelInfo.FeatureUnlock))
        {
            this.drawUnlockFeature = true;
        }

        if (!string.IsNullOrEmpty(this.levelInfo.CharacterUnlock) && Progression.UnlockCharacter(this.levelInfo.CharacterUnlock))
        {
            this.drawUnlockCharacter = true;
        }

        // Leaves an extra three seconds to read the unlock messages. Real-time waits are not
        // affected by Time.timeScale.
        if (this.drawUnlockCharacter || this.drawUnlockFeature)
        {
            yield return new WaitForSecondsRealtime(3.0f);
        }

        yield return new WaitForSecondsRealtime(this.sound.length);
        while (this.source.isPlaying)
        {
            yield return null;
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
