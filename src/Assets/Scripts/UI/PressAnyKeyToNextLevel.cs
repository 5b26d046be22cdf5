/*
 * Unlocks the current scene when it loads, then waits for any key. If TheaterMenu's static flag is
 * set, it clears the flag and loads Menu. Otherwise it loads the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Triggers transition to next level on key press
/// </summary>
public class PressAnyKeyToNextLevel : MonoBehaviour
{
    private void Awake()
    {
        Progression.UnlockLevel(SceneManager.GetActiveScene().name);
    }

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            // The flag is set when a cutscene is launched from the theater, so playback returns to
            // the menu instead of moving on.
            if (TheaterMenu.SorryForThisButCheckBackToMainMenu)
            {
                TheaterMenu.SorryForThisButCheckBackToMainMenu = false;
                SceneManager.LoadScene("Menu");
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
    }
}
