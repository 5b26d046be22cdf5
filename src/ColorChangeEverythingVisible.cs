/*
 * Spawns one player and one full-screen camera under this object, and keeps the camera on the
 * player every frame. The Red, Green and Blue buttons switch the player's own color set, while the
 * camera keeps showing every color layer. When the player's CollisionComponent stops being active
 * and enabled, it plays a sound, deactivates the PhysicsManager object, stops updating and reloads
 * the current scene after the sound ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

class ColorChangeEverythingVisible : MonoBehaviour
{
    public GameObject spawnedPlayer;
    public GameObject spawnedCamera;

    private GameObject mainPlayer;
    private GameObject mainCamera;

    private CollisionComponent mainPlayerCollision;
    private ColorLayerComponent mainPlayerColors;
    public AudioClip sound;
    public AudioSource source;
    public Vector3 cameraOffset;

    void Awake()
    {
        mainPlayer = Instantiate(spawnedPlayer, transform, false);
        mainPlayerCollision = mainPlayer.GetComponentInChildren<CollisionComponent>();
        mainPlayerColors = mainPlayer.GetComponent<ColorLayerComponent>();

        // Full-screen viewport with all color layers added to the prefab's mask, and that mask is
        // never changed afterwards.
        mainCamera = InstantiateCamera(Colors.All, Colors.All, new Rect(0, 0, 1, 1));
    }

    GameObject InstantiateCamera(Colors buttonColor, Colors visibleColors, Rect viewport)
    {
        var cam = Instantiate(spawnedCamera, transform);
        var comp = cam.GetComponent<PixelPerfectCamera>();
        comp.SetViewport(viewport);
        cam.layer = buttonColor.ToLayerId();
        cam.GetComponent<Camera>().cullingMask |= visibleColors.ToCullingMask();
        cam.transform.localPosition = new Vector3(0, 0, -5);
        return cam;
    }

    // Update is called once per frame
    void Update()
    {
        mainCamera.transform.position = mainPlayerCollision.transform.position + cameraOffset;
        CheckColorSplit(Colors.Red);
        CheckColorSplit(Colors.Green);
        CheckColorSplit(Colors.Blue);
        CheckLost();
    }

    void CheckLost()
    {
        if(mainPlayerCollision.isActiveAndEnabled)
        {
            return;
        }

        StartCoroutine(StartTransition());
        // Deactivating the manager after starting the coroutine halts the physics, while this
        // component only stops its own Update.
        GameObject.Find("PhysicsManager").SetActive(false);
        this.enabled = false;
    }

    private IEnumerator StartTransition()
    {
        source.PlayOneShot(sound);
        // Waits for the clip's length in real time, then waits frame by frame in case the source
        // is still playing.
        yield return new WaitForSecondsRealtime(sound.length);
        while (source.isPlaying)
            yield return null;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void CheckColorSplit(Colors color)
    {
        // The input button name is the enum member's name, such as "Blue".
        if(Input.GetButtonDown(color.ToString()))
        {
            if(mainPlayerColors.CurrentColors == color)
            {
                // Pressing the active color again returns to all colors; any other color button
                // replaces the current one.
                mainPlayerColors.CurrentColors = Colors.All;
                return;
            }

            mainPlayerColors.CurrentColors = color;
        }
    }
}
