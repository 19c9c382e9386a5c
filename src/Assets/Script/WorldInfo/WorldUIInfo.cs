/*
 * Serializable Inspector data for info screens and the pause menu: sprites for each player
 * variant, enemy entries, pause images with on and off icon sets, and groups of rects with in and
 * out positions.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct InfoAssets
{
    public PlayerInfoAssets[] players;
    public Sprite enemies;
    public Sprite player;
    public Sprite misc;
    public Sprite back;
}
[System.Serializable]
public struct PlayerInfoAssets
{
    public Sprite dan;
    public Sprite mec;
    public Sprite ability;
}
[System.Serializable]
public struct Bots
{
    public GameObject Enemies;
    public Sprite icon;
    public string ability;
}
[System.Serializable]
public struct PauseAssets
{
    public Image music;
    public Image sound;
    public Image player;
    public Image danSelect;
    public Image mecSelect;
    /// <summary>
    /// An array of icon sets, where each entry holds one full set of pause sprites.
    /// </summary>
    public PauseIcons[] icons;
}
[System.Serializable]
public struct PauseIcons
{
    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite dan;
    public Sprite mec;
}
[System.Serializable]
public struct Pausegroup
{
    public PauseRect pauseTop;
    public PauseRect pauseBottom;
    public PauseRect playerhud;
    public PauseRect buttons;
    public PauseRect playerSelectHead;
    public PauseRect playerSelection;
}
/// <summary>
/// Pairs a rect transform with its posIn and posOut positions and a deactive flag.
/// </summary>
[System.Serializable]
public struct PauseRect
{
    public RectTransform rect;
    public float posIn;
    public float posOut;
    public bool deactive;
}
