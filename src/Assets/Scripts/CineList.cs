/*
 * Editor-created asset holding an ordered list of cinematics, each with an Id and display name.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/CineList", order = 1)]
public class CineList : ScriptableObject
{
    public List<CineInfo> Cines;
}

[System.Serializable]
public class CineInfo
{
    public string DisplayName;
    public string Id;
}
