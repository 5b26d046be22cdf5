/*
 * Keeps global settings: constant debug flags and an options struct persisted as JSON under the
 * persistent data path. The static constructor loads that file, or defaults if it is absent,
 * through the Data setter, which saves and then applies audio volume and time scale.
 */
using UnityEngine;
using System.IO;

public static class DebugOptions
{
    public static bool UnlockEverything => false;
    public static bool ShowCollisions => false;
    public static bool GodMode => false;
}

public static class Options
{
    private static OptionsData data;

    static Options()
    {
        Load();
    }

    public static OptionsData Data
    {
        get => data;
        // OptionsData is a struct, so editing a field of the returned value changes a copy;
        // reassign it here to save and apply.
        set
        {
            data = value;
            Save();
            data.Apply();
        }
    }

    private static string SavePath => Path.Combine(Application.persistentDataPath, "options.save");

    private static OptionsData CreateInitialOptions()
    {
        return new OptionsData()
        {
            Red = Color.red,
            Green = Color.yellow,
            Blue = Color.blue,
            All = Color.black,
            ColorScheme = ColorScheme.RYB,
            Sound = false,
            Animation = false,
            CurrentCharacter = "stickman"
        };
    }

    private static void Load()
    {
        var path = SavePath;
        var options = CreateInitialOptions();
        if (File.Exists(path))
        {
            options = JsonUtility.FromJson<OptionsData>(File.ReadAllText(path));
        }
        Data = options;
    }

    private static void Save()
    {
        var path = SavePath;
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }
}

[System.Serializable]
public struct OptionsData
{
    public Color Red;
    public Color Green;
    public Color Blue;
    public Color All;
    public ColorScheme ColorScheme;
    public bool Sound;
    public bool Animation;
    public bool Speedrun;
    public bool Photorealism;
    public string CurrentCharacter;

    public void Apply()
    {
        AudioListener.volume = Sound ? 1 : 0;
        // A zero time scale is left untouched so applying options while paused does not unpause;
        // otherwise Speedrun gives 5, else 1.
        if (Time.timeScale != 0)
        {
            Time.timeScale = Speedrun ? 5 : 1;
        }
    }
}
