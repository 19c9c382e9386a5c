/*
 * Serializable pickup data: each kind's type, value, spawn weight, pop colours, animation and
 * sound, plus the per-world ammo look.
 */
using UnityEngine;

[System.Serializable]
public struct PickUpAssets
{
    public PickupType type;
    public int value;
    /// <summary>
    /// A relative weight: PickUps.GetRange picks a kind with a chance of this weight over the sum
    /// of all weights.
    /// </summary>
    public int likelyhood;
    public Color[] popCols;
    public RuntimeAnimatorController anim;
    public AudioClip sound;
}

[System.Serializable]
public struct PickUpItems
{
    public PickUpAssets silver;
    public PickUpAssets gold;
    public PickUpAssets emerald;
    public PickUpAssets ruby;
    public PickUpAssets diamond;
    public PickUpAssets health;
    public PickUpAssets ammo;
    public AmmoAssets[] worldAmmo;
}
[System.Serializable]
public struct AmmoAssets
{
    public RuntimeAnimatorController ammoAnim;
    public Color[] popCols;
}
