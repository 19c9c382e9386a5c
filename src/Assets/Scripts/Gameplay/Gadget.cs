/*
 * Base for toggled gadgets. Switch acts only on a real change, and turning on needs PUI.feul;
 * turning off always works, and FixedUpdate forces it once feul is false. Effect runs after active
 * and PUI.gadActive are updated.
 */
using UnityEngine;

public abstract class Gadget : MonoBehaviour
{
    protected PlayerUI PUI;
    protected Player player;
    protected bool active;

    protected void Start()
    {
        PUI = FindObjectOfType<PlayerUI>();
        player = FindObjectOfType<Player>();
    }

    protected virtual void FixedUpdate()
    {
        if (active && !PUI.feul)
        {
            Switch(false);
        }
    }

    protected void Switch(bool on)
    {
        if (on != active && (PUI.feul || !on))
        {
            active = on;
            PUI.gadActive = on;
            Effect(on);
        }
    }

    protected virtual void Effect(bool on) { }
}
