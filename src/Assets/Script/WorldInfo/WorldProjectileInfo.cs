/*
 * Serializable bundles of sprites, colours, sounds and numbers for player shots, EMP visuals and
 * enemy projectile types.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct ShootAssets
{
    public Sprite center;
    public Sprite rim;
    /// <summary>
    /// The shot tint differs between the two player variants.
    /// </summary>
    public Color danFire;
    public Color mecFire;
    public AudioClip fire;
    public AudioClip hit;
}
[System.Serializable]
public struct EmpAssets
{
    public Sprite icon;
    public Color col;
}
[System.Serializable]
public struct EnemyAmmoStat
{
    public Sprite Rim;
    public Sprite Center;
    public RuntimeAnimatorController ammoAnim;
    public AudioClip fireSound;
    public AudioClip hitSound;
    public int power;
    public int speed;
    public bool isTarget;
    public bool isTrail;
}
