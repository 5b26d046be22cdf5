/*
 * Level picker that lists each world's name with a row of its levels. Locked levels show "???".
 * Unlocked ones are buttons that load the scene named by the level Id, and completed levels get
 * green text. Enabling this menu hides previousMenu, and Back brings it back through OnDisable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level selection menu
/// </summary>
public class LevelMenu : CenteredMenu
{
    /// <summary>
    /// Previous menu
    /// </summary>
    public MonoBehaviour previousMenu;

    /// <summary>
    /// World list
    /// </summary>
    public LevelList levels;

    private void OnEnable()
    {
        this.previousMenu.enabled = false;
    }

    private void OnDisable()
    {
        this.previousMenu.enabled = true;
    }

    protected override void DrawGUI()
    {
        var style = new GUIStyle(GUI.skin.button);
        style.normal.textColor = Color.green;
        GUILayout.BeginVertical();
        foreach (var world in this.levels.Worlds)
        {
            GUILayout.Label(world.DisplayName);
            GUILayout.BeginHorizontal();
            foreach (var level in world.Levels)
            {
                // A locked level skips the button, so it cannot be loaded from here.
                if (Progression.IsLevelLocked(level.Id))
                {
                    GUILayout.Label("???");
                    continue;
                }

                // The style alone marks completion. Completed and uncompleted levels load the same
                // way.
                if (GUILayout.Button(level.DisplayName, Progression.IsLevelCompleted(level.Id) ? style : GUI.skin.button))
                {
                    SceneManager.LoadScene(level.Id);
                }
            }

            GUILayout.EndHorizontal();
        }

        GUILayout.EndVertical();
        if (GUILayout.Button("Back"))
        {
            this.enabled = false;
        }
    }
}
