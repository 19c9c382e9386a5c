/*
 * Runs a breakable console with one life point per hit sprite. While undamaged it flickers through
 * random console sprites; each hit from the player's weapon or enemy fire lowers life and shows
 * hit[life]. At zero it spawns explosions at random nearby points, drops pickups and turns off its
 * collider.
 */
using UnityEngine;

public class Consol : MonoBehaviour
{

    public Sprite[] console;
    public Sprite[] hit;
    public PopAssets[] explodes;
    public float rate;
    public AudioClip boom;
    private float timer;
    private int life;
    Player player;
    Save save;

    void Start()
    {
        player = FindObjectOfType<Player>();
        life = hit.Length;
        save = FindObjectOfType<Save>();
    }

    void FixedUpdate()
    {
        // The flicker runs only while life is still full, so the first hit freezes it.
        if (life == hit.Length)
        {
            timer += Time.deltaTime;
            if (timer >= rate)
            {
                GetComponent<SpriteRenderer>().sprite = console[Random.Range(0, console.Length)];
                timer = 0;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (life > 0)
        {
            if(col.CompareTag("Weapon"))
            {
                // Player weapons deal the player's current power; enemy shots deal the
                // projectile's own power.
                Damage(player.stats.current.power);
            }
            else if(col.CompareTag("EnemyFire"))
            {
                Damage(col.GetComponent<EnemyAmmo>().power);
            }
        }
    }

    void Damage(int dmg)
    {
        life -= dmg;

        if(life <= 0)
        {
            // Clamping to 0 keeps hit[life] in range when damage overshoots, so hit[0] is the
            // destroyed look.
            life = 0;

            for(int i = 0; i < explodes.Length; i++)
            {
                // Each explosion gets a new empty object as its position, offset by 0 to 1 unit
                // right and up.
                GameObject inst = new GameObject();
                inst.transform.position = new Vector2(transform.position.x + Random.Range(0f, 1f), transform.position.y + Random.Range(0f, 1f));
                explodes[i].tran = inst.transform;
            }

            save.PopMultiple(explodes, boom);
            save.PickUps(transform, 4);

            // With the collider off, nothing more can hit the wreck.
            GetComponent<BoxCollider2D>().enabled = false;
        }

        GetComponent<SpriteRenderer>().sprite = hit[life];
    }
}
