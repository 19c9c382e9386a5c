/*
 * Serializable Inspector bundles pairing a transform with a colour or an icon.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct PopAssets
{
    public Transform tran;
    public Color col;
}

[System.Serializable]
public struct DebrisAssets
{
    public Sprite icon;
    public Transform tran;
}
