/*
 * Each effect call negates both gravity scale and vertical scale, so switching twice restores the
 * player.
 */
using UnityEngine;

public class AntiGravity : Gadget
{
    public void GavitySwitch()
    {
        Switch(!active);
    }

    protected override void Effect(bool on)
    {
        player.GetComponent<Rigidbody2D>().gravityScale *= -1;
        Vector3 scale = player.transform.localScale;
        player.transform.localScale = new Vector3(scale.x, -scale.y, scale.z);
    }
}
