using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Triggers return to main menu on key press
/// </summary>
public class PressAnyKeyToMain : MonoBehaviour
{
    private void Awake()
    {
        Progression.UnlockLevel(SceneManager.GetActiveScene().name);
    }

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            // Clears the theater flag so a later cutscene advances normally.
            TheaterMenu.SorryForThisButCheckBackToMainMenu = false;
            SceneManager.LoadScene("Menu");
        }
    }
}
