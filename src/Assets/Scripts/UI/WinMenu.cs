/*
 * A single button that clears TheaterMenu's static flag and returns to the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Victory menu implementation
/// </summary>
public class WinMenu : CenteredMenu
{
    protected override void DrawGUI()
    {
        if (GUILayout.Button("Cool."))
        {
            TheaterMenu.SorryForThisButCheckBackToMainMenu = false;
            SceneManager.LoadScene("Menu");
        }
    }
}
