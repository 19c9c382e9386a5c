/*
 * While active, each physics step fixes the player's upward velocity at force, keeping horizontal
 * velocity.
 */
using UnityEngine;

public class JetPack : Gadget
{
    public float force;

    public void Fly(bool fly)
    {
        Switch(fly);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (active)
        {
            Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
            rb.velocity = new Vector2(rb.velocity.x, force);
        }
    }
}
