/*
 * In-game pause screen that trades places with PauseMenuEnabler. Resume or the Pause button
 * disables this menu and enables the enabler, whose OnEnable restores the time scale. Options and
 * Character Selection open sibling menus on the same GameObject, and the other buttons load scenes
 * by build index or by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause menu implementation
/// </summary>
public class PauseMenu : CenteredMenu
{
    /// <summary>
    /// Pressing Pause again works like Resume.
    /// </summary>
    private void Update()
    {
        if (Input.GetButtonDown("Pause"))
        {
            this.GetComponent<PauseMenuEnabler>().enabled = true;
            this.enabled = false;
        }
    }

    protected override void DrawGUI()
    {
        GUILayout.Label("Pause");

        if (GUILayout.Button("Resume"))
        {
            this.GetComponent<PauseMenuEnabler>().enabled = true;
            this.enabled = false;
        }

        if (GUILayout.Button("Options"))
        {
            this.GetComponent<OptionsMenu>().enabled = true;
        }

        if (GUILayout.Button("Character Selection (need to restart level after)"))
        {
            this.GetComponent<CharacterSelection>().enabled = true;
        }

        if (GUILayout.Button("Restart Level"))
        {
            var active = SceneManager.GetActiveScene();
            // Reloads the current build index, which starts the level over.
            SceneManager.LoadScene(active.buildIndex);
        }

        // The short-circuit stops the button from being drawn at all until Skip Level is unlocked.
        if (Progression.IsFeatureUnlocked("Skip Level") && GUILayout.Button("Skip Level"))
        {
            var active = SceneManager.GetActiveScene();
            // Skipping loads the next build index without marking the level completed.
            SceneManager.LoadScene(active.buildIndex + 1);
        }

        if (GUILayout.Button("Back to main menu"))
        {
            SceneManager.LoadScene("Menu");
        }

        if (GUILayout.Button("Exit game"))
        {
            Application.Quit();
        }
    }
}
