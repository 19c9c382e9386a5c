/*
 * In each physics step the enemy walks toward the player at the WalkSpeed integer value and faces
 * that way, except when it is in shooting range or the player is untagged, as Invisibility does;
 * then its horizontal speed is zero.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public WalkSpeed speed;
    PlayerController player;
    EnemyShooting shooting;
    Rigidbody2D rb;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        shooting = GetComponent<EnemyShooting>();
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        int dir = 0;
        if (player.tag == "Player" && !shooting.inRange)
        {
            dir = (player.transform.position.x < transform.position.x) ? -1 : 1;
            transform.localScale = new Vector2(dir, transform.localScale.y);
        }
        rb.velocity = new Vector2(dir * (int)speed, rb.velocity.y);
    }
}
