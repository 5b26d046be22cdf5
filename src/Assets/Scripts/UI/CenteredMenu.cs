/*
 * Centers whatever a derived menu draws, by wrapping DrawGUI in a full-screen area with flexible
 * space on all four sides.
 */
using UnityEngine;

/// <summary>
/// Abstract base class for centered GUI menus
/// </summary>
public abstract class CenteredMenu : MonoBehaviour
{
    /// <summary>
    /// Implementations must keep their own GUILayout Begin and End calls balanced inside the
    /// surrounding area.
    /// </summary>
    protected abstract void DrawGUI();

    private void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();

        this.DrawGUI();

        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
}
