/*
 * Root menu. Its buttons either load scenes directly or enable sibling menu components on the same
 * GameObject, and those menus disable this one while they are open. The Theater entry appears only
 * after its feature is unlocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu implementation
/// </summary>
public class MainMenu : CenteredMenu
{
    /// <summary>
    /// Help image displayed in menu
    /// </summary>
    public Texture2D helpImage;

    /// <summary>
    /// Game title texture
    /// </summary>
    public Texture2D title;

    protected override void DrawGUI()
    {
        // game title image here
        GUILayout.Label(this.title);

        if (GUILayout.Button("Start"))
        {
            // Start always begins from this fixed scene name, whatever the saved progression.
            SceneManager.LoadScene("Cine1-1");
        }

        if (GUILayout.Button("Level Selection"))
        {
            // A LevelMenu component is needed on this GameObject. Its OnEnable then disables its
            // previousMenu.
            this.GetComponent<LevelMenu>().enabled = true;
        }

        if (Progression.IsFeatureUnlocked("Theater"))
        {
            if (GUILayout.Button("Theater"))
            {
                this.GetComponent<TheaterMenu>().enabled = true;
            }
        }
        else
        {
            GUILayout.Label("???");
        }

        if (GUILayout.Button("Options"))
        {
            this.GetComponent<OptionsMenu>().enabled = true;
        }

        if (GUILayout.Button("Character Selection"))
        {
            this.GetComponent<CharacterSelection>().enabled = true;
        }

        if (GUILayout.Button("Exit game"))
        {
            Application.Quit();
        }

        // The help image is drawn below all the buttons.
        GUILayout.Box(this.helpImage);
    }
}
