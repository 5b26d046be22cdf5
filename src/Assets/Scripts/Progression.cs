/*
 * Keeps the player's unlocked levels, characters and features in one static ProgressionData,
 * loaded from a JSON file under Application.persistentDataPath on first use of the class. Load
 * starts from a default where only the stickman character is unlocked and overwrites it with saved
 * fields when the file exists. Each unlock or level change that alters data, and each assignment
 * to Data, writes the whole object back to disk. DebugOptions.UnlockEverything makes the queries
 * report things unlocked without touching the saved data.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Progression
{
    private static ProgressionData data;

    static Progression()
    {
        Load();
    }

    /// <summary>
    /// Assigning replaces the whole progression and saves at once; edits made directly on the
    /// returned object reach disk only with a later save.
    /// </summary>
    public static ProgressionData Data
    {
        get => data;
        set
        {
            data = value;
            Save();
        }
    }

    private static string SavePath => Path.Combine(Application.persistentDataPath, "progression.save");

    private static ProgressionData CreateInitialProgression()
    {
        var data = new ProgressionData();
        data.UnlockedCharacters.Add("stickman");
        return data;
    }

    private static void Load()
    {
        var path = SavePath;
        data = CreateInitialProgression();
        if (File.Exists(path))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(path), data);
        }
    }

    private static void Save()
    {
        var path = SavePath;
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    public static bool CompleteLevel(string level) => SetLevelState(level, LevelState.Completed);

    public static bool UnlockLevel(string level) => SetLevelState(level, LevelState.Unlocked);

    /// <summary>
    /// Level states only rise in LevelState's numeric order. If the stored state is already at or
    /// past the requested one, nothing changes, false is returned and no file is written. An
    /// unknown level starts from a new LevelProgressionState.
    /// </summary>
    private static bool SetLevelState(string level, LevelState state)
    {
        if (!data.Levels.TryGetValue(level, out var levelData))
        {
            levelData = new LevelProgressionState();
        }

        if (levelData.State >= state)
        {
            return false;
        }

        levelData.State = state;
        // Writing the entry back stores a newly created record.
        data.Levels[level] = levelData;

        Save();
        return true;
    }

    public static LevelState GetLevelState(string level)
    {
        // Missing levels count as Locked; UnlockEverything lifts only Locked to Unlocked, so a
        // completed level still reports Completed.
        var state = data.Levels.TryGetValue(level, out var levelData) ? levelData.State : LevelState.Locked;
        if (state == LevelState.Locked && DebugOptions.UnlockEverything)
        {
            return LevelState.Unlocked;
        }
        return state;
    }

    public static bool IsLevelUnlocked(string level) => DebugOptions.UnlockEverything || GetLevelState(level) != LevelState.Locked;
    public static bool IsLevelLocked(string level) => !DebugOptions.UnlockEverything && GetLevelState(level) == LevelState.Locked;
    public static bool IsLevelCompleted(string level) => GetLevelState(level) == LevelState.Completed;

    public static bool IsFeatureUnlocked(string feature) => DebugOptions.UnlockEverything || data.UnlockedFeatures.Contains(feature);
    public static bool IsCharacterUnlocked(string character) => DebugOptions.UnlockEverything || data.UnlockedCharacters.Contains(character);

    public static bool UnlockFeature(string feature)
    {
        // HashSet.Add returns false for a duplicate, which skips the save.
        if (!data.UnlockedFeatures.Add(feature))
        {
            return false;
        }
        Save();
        return true;
    }
    public static bool UnlockCharacter(string character)
    {
        if (!data.UnlockedCharacters.Add(character))
        {
            return false;
        }
        Save();
        return true;
    }
}

/// <summary>
/// Shape written to the save file; each field starts as an empty collection that Load fills.
/// </summary>
public class ProgressionData
{
    public Dictionary<string, LevelProgressionState> Levels = new Dictionary<string, LevelProgressionState>();
    public HashSet<string> UnlockedCharacters = new HashSet<string>();
    public HashSet<string> UnlockedFeatures = new HashSet<string>();
}
