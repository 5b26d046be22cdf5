/*
 * Runs a level where the player's color changes on a timer. Awake spawns the player and a
 * full-screen camera, then applies the first entry of colorChanges, which must not be empty.
 * Update keeps the camera on the player, checks for loss, and advances through colorChanges in a
 * loop, each entry lasting its duration. When the player's collision component is no longer
 * active, it plays a sound and reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

public class AutoChangeColor : MonoBehaviour
{
    public GameObject spawnedPlayer;
    public GameObject spawnedCamera;

    private GameObject mainPlayer;
    private GameObject mainCamera;
    [System.Serializable]
    public struct ColorChange
    {
        public Colors color;
        public float duration;
    }

    private CollisionComponent mainPlayerCollision;
    private ColorLayerComponent mainPlayerColors;
    public AudioClip sound;
    public AudioSource source;
    public Vector3 cameraOffset;
    public bool restrictVisibleColors = false;

    public List<ColorChange> colorChanges;
    private float nextChange = 0;
    private int currentIndex = 0;

    void Awake()
    {
        // Player is spawned under this object so its collision and color components can be looked
        // up from it.
        mainPlayer = Instantiate(spawnedPlayer, transform, false);
        mainPlayerCollision = mainPlayer.GetComponentInChildren<CollisionComponent>();
        mainPlayerColors = mainPlayer.GetComponent<ColorLayerComponent>();

        mainCamera = InstantiateCamera(Colors.All, Colors.All, new Rect(0, 0, 1, 1));
        currentIndex = 0;
        nextChange = Time.time + colorChanges[0].duration;
        ChangeToColor(colorChanges[0].color);
    }

    GameObject InstantiateCamera(Colors buttonColor, Colors visibleColors, Rect viewport)
    {
        var cam = Instantiate(spawnedCamera, transform);
        var comp = cam.GetComponent<PixelPerfectCamera>();
        comp.SetViewport(viewport);
        cam.layer = buttonColor.ToLayerId();
        // Adds the visible colors' layers to the camera prefab's existing culling mask rather than
        // replacing it.
        cam.GetComponent<Camera>().cullingMask |= visibleColors.ToCullingMask();
        cam.transform.localPosition = new Vector3(0, 0, -5);
        return cam;
    }

    // Update is called once per frame
    void Update()
    {
        // World position is set after the local z of -5 given at creation, so the offset decides
        // the camera's depth.
        mainCamera.transform.position = mainPlayerCollision.transform.position + cameraOffset;
        CheckLost();

        if(Time.time >= nextChange)
        {
            currentIndex += 1;
            // Wraps to the first entry; with [Red 2s, Blue 3s] the player is Red, then Blue after
            // 2s, then Red again 3s later.
            if(currentIndex >= colorChanges.Count)
            {
                currentIndex = 0;
            }
            ChangeToColor(colorChanges[currentIndex].color);
            nextChange = Time.time + colorChanges[currentIndex].duration;
        }
    }

    void CheckLost()
    {
        if(mainPlayerCollision.isActiveAndEnabled)
        {
            return;
        }

        StartCoroutine(StartTransition());
        // Stopping physics and disabling this component keeps the loss from firing again; the
        // coroutine still runs.
        GameObject.Find("PhysicsManager").SetActive(false);
        this.enabled = false;
    }

    private IEnumerator StartTransition()
    {
        source.PlayOneShot(sound);
        // Waits the clip length in unscaled time, then until the source stops, before reloading
        // the scene by build index.
        yield return new WaitForSecondsRealtime(sound.length);
        while (source.isPlaying)
            yield return null;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void ChangeToColor(Colors color)
    {
        // Requesting the color already shown switches the player to all colors, so repeated
        // entries alternate between that color and All.
        if(mainPlayerColors.CurrentColors == color)
        {
            mainPlayerColors.CurrentColors = Colors.All;
            if(restrictVisibleColors)
                mainCamera.GetComponent<Camera>().cullingMask |= Colors.All.ToCullingMask();
            return;
        }

        mainPlayerColors.CurrentColors = color;
        if(restrictVisibleColors)
        {
            var mainCameraCamera = mainCamera.GetComponent<Camera>();
            // Clears every color layer from the mask before adding the chosen one, leaving only
            // that color visible.
            mainCameraCamera.cullingMask &= ~Colors.All.ToCullingMask();
            mainCameraCamera.cullingMask |= color.ToCullingMask();
        }
    }
}
