/*
 * While on, the player is drawn at alpha 0.3 and untagged, which stops EnemyMovement from chasing.
 */
using UnityEngine;

public class Invisibility : Gadget
{
    public void Invisiblity()
    {
        Switch(!active);
    }

    protected override void Effect(bool on)
    {
        SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, on ? 0.3f : 1);
        player.tag = on ? "Untagged" : "Player";
    }
}
