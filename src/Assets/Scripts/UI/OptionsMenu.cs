/*
 * Edits game options in a working OptionsData taken from Options.Data when the menu opens. Ok
 * assigns it back, while Cancel just closes without assigning. The preset schemes overwrite the
 * three palette colors every frame. The Custom scheme instead shows byte fields for red, green,
 * blue and all, each with a preview swatch. Toggles appear only for features that are unlocked.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Options configuration menu
/// </summary>
public class OptionsMenu : CenteredMenu
{
    /// <summary>
    /// Editable options data
    /// </summary>
    private OptionsData data;

    /// <summary>
    /// Previous menu
    /// </summary>
    public MonoBehaviour previousMenu;

    private void OnEnable()
    {
        this.data = Options.Data;
        this.previousMenu.enabled = false;
    }

    private void OnDisable()
    {
        this.previousMenu.enabled = true;
    }

    protected override void DrawGUI()
    {
        // options
        GUILayout.Label("Options");

        GUILayout.BeginVertical();

        GUILayout.Label("Colors");
        // The grid index is cast straight to ColorScheme. This works because the enum values run 0
        // to 3 in declared order, and Enum.GetValues lists them by value. With ten columns, all
        // four choices fit on one row.
        this.data.ColorScheme = (ColorScheme)GUILayout.SelectionGrid((int)this.data.ColorScheme, Enum.GetValues(typeof(ColorScheme)).OfType<ColorScheme>().Select(c => c.ToString()).ToArray(), 10);

        GUILayout.EndVertical();

        switch (this.data.ColorScheme)
        {
            case ColorScheme.RGB:
                this.data.Red = Color.red;
                this.data.Green = Color.green;
                this.data.Blue = Color.blue;
                break;
            case ColorScheme.RYB:
                this.data.Red = Color.red;
                this.data.Green = Color.yellow;
                this.data.Blue = Color.blue;
                break;
            case ColorScheme.CMY:
                this.data.Red = Color.magenta;
                this.data.Green = Color.yellow;
                this.data.Blue = Color.cyan;
                break;
            // The Custom scheme is the only one that exposes All, and it keeps any colors the user
            // has typed.
            default:
                this.data.Red = this.PrintColor(this.data.Red);
                this.data.Green = this.PrintColor(this.data.Green);
                this.data.Blue = this.PrintColor(this.data.Blue);
                this.data.All = this.PrintColor(this.data.All);
                break;
        }

        this.data.Sound = this.PrintToggle("Sound", this.data.Sound);

        this.data.Animation = this.PrintToggle("Animation", this.data.Animation);

        this.data.Speedrun = this.PrintToggle("Speedrun", this.data.Speedrun);

        this.data.Photorealism = this.PrintToggle("Photorealism", this.data.Photorealism);

        GUILayout.BeginHorizontal();

        var okStyle = new GUIStyle(GUI.skin.button);
        okStyle.normal.textColor = Color.green;

        var cancelStyle = new GUIStyle(GUI.skin.button);
        cancelStyle.normal.textColor = Color.red;

        if (GUILayout.Button("Ok", okStyle))
        {
            // Only this branch assigns the edited data back to Options.Data.
            Options.Data = this.data;
            this.enabled = false;
        }

        if (GUILayout.Button("Cancel", cancelStyle))
        {
            this.enabled = false;
        }

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// The feature name is also the toggle label. A locked feature shows "???" and returns the
    /// value unchanged.
    /// </summary>
    private bool PrintToggle(string name, bool value)
    {
        if (Progression.IsFeatureUnlocked(name))
        {
            return GUILayout.Toggle(value, name);
        }

        GUILayout.Label("???");
        return value;
    }

    private Color32 PrintColor(Color32 color)
    {
        GUILayout.BeginHorizontal();
        color.r = this.PrintColorChannel("R", color.r);
        color.g = this.PrintColorChannel("G", color.g);
        color.b = this.PrintColorChannel("B", color.b);

        // A one-pixel texture colored with the edited value serves as the swatch background. It is
        // created and destroyed on every draw.
        var texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, color);
        texture.Apply();

        var boxStyle = new GUIStyle(GUI.skin.box);
        boxStyle.normal.background = texture;

        GUILayout.Box(string.Empty, boxStyle, GUILayout.Width(50), GUILayout.Height(20));
        Destroy(texture);
        GUILayout.EndHorizontal();
        return color;
    }

    /// <summary>
    /// Typing anything that is not a valid byte keeps the previous value. For example, "300", "abc"
    /// or an empty field all return the old channel value.
    /// </summary>
    private byte PrintColorChannel(string name, byte value)
    {
        GUILayout.Label(name);
        if (!byte.TryParse(GUILayout.TextField(value.ToString()), out var result))
        {
            return value;
        }

        return result;
    }
}
