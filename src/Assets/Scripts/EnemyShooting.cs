/*
 * Runs an enemy gun that, while the player is tagged "Player" and within range, turns to face the
 * player, aims Gun at them and fires a copy of the Ammo object every fireRate seconds. Range is
 * cast to a whole distance and FireRate is divided by 10 into seconds, so a value of 15 fires
 * every 1.5 s. Out of range, the gun levels out and the timer pauses.
 */
using UnityEngine;

public class EnemyShooting : MonoBehaviour
{
    PlayerController player;
    public Transform Gun;
    public Transform FirePoint;
    Vector2 reletivePos;
    public GameObject Ammo;
    public Weapon weapon;
    public AmmoColor AmmoColor;
    public Range range;
    public FireRate rate;
    float fireRate;
    float fireTime;
    public bool inRange;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        fireRate = (float)rate / 10;
    }

    private void FixedUpdate()
    {
        // This is the vector from the enemy to the player, which sets both facing and aim angle.
        reletivePos = player.transform.position - transform.position;

        inRange = player.tag == "Player" && Vector2.Distance(player.transform.position, transform.position) <= (int)range;

        if (inRange)
        {
            if (reletivePos.x < 0)
            {
                // When the player is to the left, the x scale flips to -1 and 180 is added to the
                // angle. For example (-1, 1) gives 135 + 180 = 315, so the mirrored gun still
                // points at the player.
                Direction(-1, 180, reletivePos.y, reletivePos.x);
            }
            else
            {
                Direction(1, 0, reletivePos.y, reletivePos.x);
            }

            fireTime += Time.deltaTime;

            if (fireTime >= fireRate)
            {
                GetComponent<EnemyHealth>().EnemyUnlock();
                // These fields are written to the Ammo object before Instantiate so the new shot
                // inherits them; direction is the current facing, 1 or -1.
                Ammo.GetComponent<EnemyAmmo>().AC = AmmoColor;
                Ammo.GetComponent<EnemyAmmo>().weapon = weapon;
                Ammo.GetComponent<EnemyAmmo>().direction = (int)transform.localScale.x;
                Instantiate(Ammo, FirePoint.position, FirePoint.rotation);
                fireTime = 0;
            }
        }
        else
        {
            // Keeps the current facing; Atan2(0, 0) is 0, so the gun returns to level.
            Direction((int)transform.localScale.x, 0, 0, 0);
        }
        
    }

    private void Direction(int dir, int rot, float y, float x)
    {
        float angle = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
        Gun.rotation = Quaternion.Euler(new Vector3(0, 0, angle + rot));
        transform.localScale = new Vector2(dir, transform.localScale.y);
    }
}
