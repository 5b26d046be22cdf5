/*
 * Character picker drawn as one column per character in the list. While this menu is enabled, it
 * hides previousMenu, and Back restores it through OnDisable. Locked characters show only
 * placeholders. Clicking the picture or the name of an unlocked character stores its Id as
 * CurrentCharacter by writing Options.Data back.
 */
using UnityEngine;

/// <summary>
/// Character selection screen
/// </summary>
public class CharacterSelection : CenteredMenu
{
    /// <summary>
    /// Available characters
    /// </summary>
    public CharacterList characters;

    /// <summary>
    /// Locked texture
    /// </summary>
    public Texture2D locked;

    /// <summary>
    /// Previous menu
    /// </summary>
    public MonoBehaviour previousMenu;

    /// <summary>
    /// Disabling the previous menu stops it from drawing under this one.
    /// </summary>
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
        GUILayout.BeginHorizontal();
        // Read once per draw and assigned back only when a button is clicked.
        var options = Options.Data;
        foreach (var character in this.characters.Characters)
        {
            GUILayout.BeginVertical();
            if (!Progression.IsCharacterUnlocked(character.Id))
            {
                GUILayout.Label(this.locked);
                GUILayout.Label("???");
                GUILayout.Label("???");
            }
            else
            {
                var style = new GUIStyle(GUI.skin.button);
                // The current character is marked with green button text.
                if (options.CurrentCharacter == character.Id)
                {
                    style.normal.textColor = Color.green;
                }

                if (GUILayout.Button(character.Sprite.texture, style))
                {
                    options.CurrentCharacter = character.Id;
                    Options.Data = options;
                }

                if (GUILayout.Button(character.DisplayName, style))
                {
                    options.CurrentCharacter = character.Id;
                    Options.Data = options;
                }

                // Biographies stay hidden until the Biography feature is unlocked.
                if (Progression.IsFeatureUnlocked("Biography"))
                {
                    GUILayout.Label(character.Biography);
                }
                else
                {
                    GUILayout.Label("???");
                }
            }

            GUILayout.EndVertical();
        }

        GUILayout.EndHorizontal();

        if (GUILayout.Button("Back"))
        {
            // Disabling this menu triggers OnDisable, which brings back the previous menu.
            this.enabled = false;
        }
    }
}
