/*
 * Moves a platform vertically between its starting height and the height of its child "Top". While
 * the player is inside its trigger and presses up or down, it starts a trip in that direction and
 * keeps it going, even after the player leaves, until it passes a bound, where it is snapped to
 * that bound and stopped.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
    public float speed;
    [System.NonSerialized]
    public float high;
    [System.NonSerialized]
    public float low;
    private float direction;
    bool present;
    bool move;
    PlayerController player;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        low = transform.position.y;
        high = transform.Find("Top").position.y;
    }

    void Update()
    {
        if (present || move)
        {
            // Input is ignored during a trip, so the direction cannot change mid-ride.
            if (player.direction.y != 0 && !move)
            {
                Level(player.direction.y, true, transform.position.y);
            }
            if(transform.position.y > high)
            {
                Level(0, false, high);
            }
            else if (transform.position.y < low){
                Level(0, false, low);
            }

            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed * direction);
        }
    }

    void Level(float dir, bool isMove, float limit)
    {
        transform.position = new Vector2(transform.position.x, limit);
        move = isMove;
        direction = dir;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        present = col.CompareTag("Player") ? true : present;
    }
    void OnTriggerExit2D(Collider2D col)
    {
        present = col.CompareTag("Player") ? false : present;
    }
}
