/*
 * Morph hands its flag to Switch, and Effect passes tools and that flag to PUI.Tools.
 */
using UnityEngine;

public class Morphing : Gadget
{
    public ToolAssets[] tools;

    public void Morph(bool morph)
    {
        Switch(morph);
    }

    protected override void Effect(bool on)
    {
        PUI.Tools(tools, on);
    }
}
