/*
 * Asset that lists the selectable characters, each pairing an Id and display text with the prefab,
 * sprite and movement tuning the controllers read when spawning one.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/CharacterList", order = 1)]
public class CharacterList : ScriptableObject
{
    public List<CharacterInfo> Characters;
}

[System.Serializable]
public class CharacterInfo
{
    public string Id;
    public string DisplayName;
    public string Biography;
    public GameObject CharacterPrefab;
    public Sprite Sprite;
    public float MoveSpeed = 20;
    public float JumpSpeed = 512;
    public float JumpDuration = 0.5f;
    public float Gravity = 1;
}
