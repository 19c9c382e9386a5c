/*
 * While inactive, each fixed step records the player's position. While active, each step moves the
 * player to the newest record and drops it, so the player retraces the path backwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeWatch : Gadget
{
    private List<Vector3> positions = new List<Vector3>();

    public void TimeShift(bool shift)
    {
        Switch(shift);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!active)
        {
            positions.Add(player.transform.position);
            // This keeps about three seconds of positions: with a 0.02 s step, the 151st entry
            // pushes out the oldest, leaving 150.
            if (positions.Count * Time.fixedDeltaTime > 3)
            {
                positions.RemoveAt(0);
            }
        }
        else if (positions.Count > 0)
        {
            player.transform.position = positions[positions.Count - 1];
            positions.RemoveAt(positions.Count - 1);
        }
    }
}
