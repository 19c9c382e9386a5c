/*
 * When on, Effect halves the controller's scale and the player's x and y local scale; when off, it
 * doubles them. The z scale stays unchanged.
 */
using UnityEngine;

public class SizeManipulation : Gadget
{
    public void SizeShift(bool shift)
    {
        Switch(shift);
    }

    protected override void Effect(bool on)
    {
        float factor = on ? 0.5f : 2;
        player.GetComponent<PlayerController>().scale *= factor;
        Vector3 scale = player.transform.localScale;
        player.transform.localScale = new Vector3(scale.x * factor, scale.y * factor, scale.z);
    }
}
