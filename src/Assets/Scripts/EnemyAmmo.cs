/*
 * An enemy projectile that sets itself up once in Awake: weapon picks a stat entry, AC picks a
 * colour, and the velocity either aims at the player's position at that moment or runs
 * horizontally by direction. It then pops with the fire sound. Touching the Player deals power
 * damage; touching the Player, Ground or a Weapon pops with the hit sound and destroys the shot.
 */
using UnityEngine;

public class EnemyAmmo : MonoBehaviour
{
    public EnemyAmmoStat[] stats;
    public Color[] colors;
    public int power;
    public AmmoColor AC;
    public Weapon weapon;
    public int direction;
    EnemyAmmoStat stat;
    Player player;
    Save save;

    void Awake()
    {
        player = FindObjectOfType<Player>();
        save = FindObjectOfType<Save>();
        stat = stats[(int)weapon];
        // power is overwritten by the weapon's stat.
        power = stat.power;

        GetComponent<SpriteRenderer>().sprite = stat.Rim;
        GetComponent<SpriteRenderer>().color = colors[(int)AC];
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = stat.Center;
        GetComponent<Animator>().runtimeAnimatorController = stat.ammoAnim;
        GetComponent<TrailRenderer>().enabled = stat.isTrail;

        if (stat.isTarget)
        {
            // With the player 3 right and 4 up and speed 13, this gives (0.6, 0.8) * 13 = (7.8,
            // 10.4).
            Vector2 aim = player.transform.position - transform.position;
            GetComponent<Rigidbody2D>().velocity = aim.normalized * stat.speed;
        }
        else
        {
            // direction scales the speed: -1 moves left, and 0 leaves the shot still.
            GetComponent<Rigidbody2D>().velocity = new Vector2(direction * stat.speed, 0);
        }
        save.Pop(transform, colors[(int)AC], stat.fireSound);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            player.Health(-power);
        }
        if (col.CompareTag("Player") || col.CompareTag("Ground") || col.CompareTag("Weapon"))
        {
            save.Pop(transform, colors[(int)AC], stat.hitSound);
            Destroy(gameObject);
        }
    }
}
