/*
 * Asset that groups levels into worlds and finds a level's data by its Id; each level names what
 * it unlocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/LevelList", order = 1)]
public class LevelList : ScriptableObject
{
    public List<WorldInfo> Worlds;

    public LevelInfo GetLevelInfo(string name)
    {
        // Flattens all worlds' levels in list order and returns the first with a matching Id;
        // First throws if no level matches.
        return Worlds.SelectMany(w => w.Levels).First(l => l.Id == name);
    }
}

[System.Serializable]
public class WorldInfo
{
    public string DisplayName;
    public List<LevelInfo> Levels;
}

[System.Serializable]
public class LevelInfo
{
    public string Id;
    public string DisplayName;
    public string CharacterUnlock;
    public string FeatureUnlock;
}
