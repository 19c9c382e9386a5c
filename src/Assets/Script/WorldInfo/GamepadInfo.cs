/*
 * Declares settings enums and the serializable input structs that Save stores inside Controllers
 * and writes out through JsonUtility.
 */
using UnityEngine;
using System;

/// <summary>
/// These enums carry explicit numbers, which a value takes when cast to int. The higher FireRate
/// tiers have smaller numbers.
/// </summary>
public enum WalkSpeed{ Slow = 3, Medium = 5, Fast = 8, Turbo = 30 }
public enum Range{ Short = 10, Near = 15, Medium = 20, Far = 25 }  
public enum FireRate{ Low = 10, Medium = 9, High = 8, Insane = 6} 
public enum Strength{ Weak = 8, Medium = 12, Strong = 16, Durable = 20, Beast = 24}
public enum AmmoColor{ White, Red, Purple, Blue, Cyan, Green, Yellow, Orange }
public enum KeyCombo{ WASD, IJKL, Arrows }
public enum PickupType{ Money, Health, Ammo}
/// <summary>
/// Order matters: UIShift casts menu indices 0 to 2 straight into this type.
/// </summary>
public enum ControllerType{ Touchpad, Keyboard, Gamepad }
public enum Weapon{ Zapper, MiniBlaster, LaserBall, Missile, LaserBullet, FireBall, Lightning, MegaBlaster }
/// <summary>
/// contType picks which binding set is live; PlayerUI reads the gadget key from keyboard or gamepad
/// depending on it.
/// </summary>
[System.Serializable]
public struct Controllers
{
    public ControllerType contType;
    public TouchVal touchpad;
    public KeyboardKeys keyboard;
    public GameboardKeys gamepad;
}
[System.Serializable]
public struct ToolAssets
{
    public RuntimeAnimatorController anim;
    public Color glow;
}
[System.Serializable]
public struct TouchpadAssets
{
    public string name;
    public Color col;
}
[System.Serializable]
public struct TouchVal{
    public float alpha; 
    public int color; 
    public float size;
}
[System.Serializable]
public struct KeyboardKeys{
    public KeyCombo keyCombo;
    public KeyCode up;
    public KeyCode down;
    public KeyCode left;
    public KeyCode right;
    public KeyCode gadget;
    public KeyCode jump;
    public KeyCode fire;
    public KeyCode player;
}
[System.Serializable]
public struct GameboardKeys{
    public KeyCode gadget;
    public KeyCode jump;
    public KeyCode fire;
    public KeyCode player;
}
