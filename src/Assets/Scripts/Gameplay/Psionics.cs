/*
 * PsionicSpawn passes the negation of active to Switch. Effect then either instantiates psionic at
 * the player's position and rotation as a child of the player, or destroys that spawned copy.
 */
using UnityEngine;

public class Psionics : Gadget
{
    public GameObject psionic;
    private GameObject spawned;

    public void PsionicSpawn()
    {
        Switch(!active);
    }

    protected override void Effect(bool on)
    {
        if (on)
        {
            spawned = Instantiate(psionic, player.transform.position, player.transform.rotation);
            spawned.transform.SetParent(player.transform);
        }
        else
        {
            Destroy(spawned);
        }
    }
}
