using UnityEngine;

/// <summary>
/// Handles pause menu state management
/// </summary>
public class PauseMenuEnabler : MonoBehaviour
{
    /// <summary>
    /// Main game pause reference
    /// </summary>
    public MonoBehaviour gamePause;

    private bool wasPaused = false;

    /// <summary>
    /// Leaving the scene from the pause menu destroys this while paused, so the time scale is
    /// restored here.
    /// </summary>
    private void OnDestroy()
    {
        // if the pause was activated and the menu destroyed, unpause
        if (this.wasPaused)
        {
            Time.timeScale = Options.Data.Speedrun ? 5 : 1;
        }
    }

    private void OnEnable()
    {
        // OnEnable also runs at startup; wasPaused keeps that call from touching the time scale.
        if (this.wasPaused)
        {
            this.gamePause.enabled = true;
            Time.timeScale = Options.Data.Speedrun ? 5 : 1;
            this.wasPaused = false;
        }
    }

    private void OnDisable()
    {
    }

    private void Update()
    {
        if (Input.GetButtonDown("Pause"))
        {
            this.GetComponent<PauseMenu>().enabled = true;
            this.gamePause.enabled = false;
            // Zero freezes scaled time; Speedrun later resumes at 5 instead of 1.
            Time.timeScale = 0.0f;
            this.wasPaused = true;
            this.enabled = false;
        }
    }
}
