/*
 * Runs a split-screen level with one all-color player and four quarter-screen cameras: one for all
 * colors and one each for red, blue and green. The first press of a color button clones the
 * all-color player as a player of just that color, removes that color from the original, and
 * narrows the all-color camera to the colors the original keeps. Each camera follows the player of
 * its color, or the all-color player until that one exists. When no live player is active and
 * enabled, a sound plays, physics stops and the scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

class SplitController : MonoBehaviour
{
    public GameObject spawnedPlayer;
    public GameObject spawnedCamera;

    private Dictionary<Colors, PixelPerfectCamera> cameras = new Dictionary<Colors, PixelPerfectCamera>();
    private Dictionary<Colors, CollisionComponent> players = new Dictionary<Colors, CollisionComponent>();
    private Dictionary<Colors, GameObject> playersObject = new Dictionary<Colors, GameObject>();
    public AudioClip sound;
    public AudioSource source;
    private readonly Vector3 cameraOffset = new Vector3(0, 0, -5);

    void Awake()
    {
        InstantiatePlayer(Colors.All, spawnedPlayer);
        InstantiateCamera(Colors.All, Colors.All, new Rect(0, 0, 0.5f, 0.5f));
        // Viewport origin is bottom-left, so All sits bottom-left, Red bottom-right, Blue top-left
        // and Green top-right.
        InstantiateCamera(Colors.Red, Colors.Red, new Rect(0.5f, 0, 0.5f, 0.5f));
        InstantiateCamera(Colors.Blue, Colors.Blue, new Rect(0, 0.5f, 0.5f, 0.5f));
        InstantiateCamera(Colors.Green, Colors.Green, new Rect(0.5f, 0.5f, 0.5f, 0.5f));
    }

    void InstantiatePlayer(Colors color, GameObject parentPlayer)
    {
        var player = Instantiate(parentPlayer, transform);
        player.GetComponent<ColorLayerComponent>().CurrentColors = color;
        // Only a single-color split takes the color away from the source. In Awake the source is
        // the prefab and the color is All, so the prefab is left unchanged.
        if ((color & Colors.All) != Colors.All)
        {
            var parentColorComp = parentPlayer.GetComponentInChildren<ColorLayerComponent>();
            parentColorComp.CurrentColors &= ~color;
        }
        // Overwrites any earlier entry for this color, including one whose object was destroyed.
        players[color] = player.GetComponentInChildren<CollisionComponent>();
        playersObject[color] = player;
    }

    void InstantiateCamera(Colors buttonColor, Colors visibleColors, Rect viewport)
    {
        var cam = Instantiate(spawnedCamera, transform);
        var comp = cam.GetComponent<PixelPerfectCamera>();
        comp.SetViewport(viewport);
        cam.layer = buttonColor.ToLayerId();
        cam.GetComponent<Camera>().cullingMask |= visibleColors.ToCullingMask();
        cameras[buttonColor] = comp;
        cam.transform.localPosition = cameraOffset;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (var cam in cameras)
        {
            // Unity's null check treats destroyed objects as null, so a camera whose color player
            // is gone follows the all-color player.
            if (
                (players.TryGetValue(cam.Key, out var player) && player != null)
                ||
                (players.TryGetValue(Colors.All, out player) && player != null)
               )
                cam.Value.transform.position = player.transform.position + cameraOffset;
        }
        CheckColorSplit(Colors.Red);
        CheckColorSplit(Colors.Green);
        CheckColorSplit(Colors.Blue);
        CheckLost();
    }

    void CheckLost()
    {
        // The level is lost only when every remaining player is inactive or disabled; a single
        // active one returns early.
        foreach(var p in players.Values.Where(p=>p!=null))
        {
            if(p.isActiveAndEnabled)
            {
                return;
            }
        }

        StartCoroutine(StartTransition());
        GameObject.Find("PhysicsManager").SetActive(false);
        this.enabled = false;
    }

    private IEnumerator StartTransition()
    {

        source.PlayOneShot(sound);
        yield return new WaitForSecondsRealtime(sound.length);
        while (source.isPlaying)
            yield return null;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void CheckColorSplit(Colors color)
    {
        if (Input.GetButtonDown(color.ToString()))
        {
            // Splits only when this color has no player yet or its object was destroyed, so
            // repeated presses do nothing.
            if((!players.TryGetValue(color, out var value)) || (value == null))
            {
                InstantiatePlayer(color, playersObject[Colors.All]);
                var cam = cameras[Colors.All].GetComponent<Camera>();
                // Clear, then add, so the all-color camera shows only the colors the original
                // player still holds.
                cam.cullingMask &= ~Colors.All.ToCullingMask();
                cam.cullingMask |= playersObject[Colors.All].GetComponentInChildren<ColorLayerComponent>().CurrentColors.ToCullingMask();
            }
        }
    }
}
