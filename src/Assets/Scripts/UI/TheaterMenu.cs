/*
 * Lists cutscenes for replay. Locked ones show "???", and completed ones get green text. Launching
 * one sets the static flag before loading the scene, which makes the key handlers and WinMenu go
 * to Menu and clear the flag. Enabling this menu hides previousMenu, and Back restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Theater mode menu
/// </summary>
public class TheaterMenu : CenteredMenu
{
    /// <summary>
    /// Static, so it survives scene loads. It is set only by this menu, and it is cleared by
    /// PressAnyKeyToMain, PressAnyKeyToNextLevel and WinMenu.
    /// </summary>
    public static bool SorryForThisButCheckBackToMainMenu = false;

    /// <summary>
    /// Previous menu
    /// </summary>
    public MonoBehaviour previousMenu;

    /// <summary>
    /// List of cutscenes
    /// </summary>
    public CineList cines;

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
        foreach (var cine in this.cines.Cines)
        {
            if (Progression.IsLevelLocked(cine.Id))
            {
                GUILayout.Label("???");
                continue;
            }

            if (GUILayout.Button(cine.DisplayName, Progression.IsLevelCompleted(cine.Id) ? style : GUI.skin.button))
            {
                SorryForThisButCheckBackToMainMenu = true;
                SceneManager.LoadScene(cine.Id);
            }
        }

        GUILayout.EndVertical();
        if (GUILayout.Button("Back"))
        {
            this.enabled = false;
        }
    }
}
