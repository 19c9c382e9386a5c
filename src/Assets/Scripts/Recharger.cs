/*
 * Runs a charging pad that refills gadget fuel while the player stands on it. Charging happens
 * each physics step by the player's recharge stat, and only when the gadget is enabled, not active
 * and not already full. The Animator's Charge flag shows when charging is really happening.
 */
using UnityEngine;

public class Recharger : MonoBehaviour
{
    Save save;
    PlayerUI PUI;
    Player player;
    bool isCharge;

    private void Start()
    {
        save = FindObjectOfType<Save>();
        PUI = FindObjectOfType<PlayerUI>();
        player = FindObjectOfType<Player>();
        // Pad and glow take the current world's gadget colour.
        GetComponent<SpriteRenderer>().color = save.gad[save.world].col;
        transform.Find("Glow").GetComponent<SpriteRenderer>().color = save.gad[save.world].col;
    }

    private void FixedUpdate()
    {
        if (!PUI.gadActive && isCharge && PUI.gadEnabled && !PUI.feulMaxed)
        {
            PUI.GadCharge(player.stats.current.recharge);
            GetComponent<Animator>().SetBool("Charge", isCharge);
        }
        else
        {
            GetComponent<Animator>().SetBool("Charge", false);
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.CompareTag("Player"))
        {
            // The animation speed tracks the recharge stat, so faster charging plays faster.
            GetComponent<Animator>().speed = player.stats.current.recharge;
            isCharge = true;
        }
    }
    /// <summary>
    /// The stay callback sets the flag on every contact step, and leaving clears it, which stops
    /// the charge on the next FixedUpdate.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.collider.CompareTag("Player"))
        {
            isCharge = false;
        }
    }
}
