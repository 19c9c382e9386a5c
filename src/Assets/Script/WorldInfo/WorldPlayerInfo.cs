/*
 * Serializable data for the two player variants, dan and mec: animators and body colours, HUD
 * sprite and ammo colour, and stat sets.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct PlayerAssets
{
    public PlayerStock dan;
    public PlayerStock mec;
}

[System.Serializable]
public struct PlayerStock
{
    public RuntimeAnimatorController player;
    public RuntimeAnimatorController gun;
    public Color head;
    public Color chest;
    public Color legs;
}
[System.Serializable]
public struct PlayerUIAssets
{
    public Color healthFull;
    public PlayerHud dan;
    public PlayerHud mec;
}
[System.Serializable]
public struct PlayerHud
{
    public Sprite hud;
    public Color ammoCol;
}
/// <summary>
/// Shop sets current by placing each field between min and max according to the upgrade level.
/// </summary>
[System.Serializable]
public struct PlayerStats
{
    public PlayerAbilities min;
    public PlayerAbilities max;
    public PlayerAbilities current;
}
[System.Serializable]
public struct PlayerAbilities
{
    public float fireRate;
    public float reload;
    public int power;
    public float agility;
    public float recharge;
    public int health;
}
