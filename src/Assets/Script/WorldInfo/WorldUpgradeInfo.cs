/*
 * Serializable progress and per-world look data. Upgrades is saved and loaded by Save, WorldSprite
 * lists menu icons per world, and GadIndex gives each world's gadget colour.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ShopItemTypes{ None, Ammo, Agility, Health, Emp, HealthRefill}

[System.Serializable]
public struct Upgrades
{
    public int money;
    public int emps;
    public int fireRate;
    public int reload;
    public int power;
    public int agility;
    public int recharge;
    public int health;
}

[System.Serializable]
public struct WorldSprite
{
    public Sprite[] icons;
}

[System.Serializable]
public struct GadIndex
{
    public Color col;
    public bool isGad;
}
