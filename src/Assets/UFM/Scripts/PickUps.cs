/*
 * A spawned pickup that rolls its kind from weighted chances, jumps up and drifts sideways for a
 * short random time. On touching the player it applies money, ammo or health and then bursts.
 * Touching Death or EnemyFire bursts it with no effect.
 */
using UnityEngine;

public class PickUps : MonoBehaviour
{
    private Player player;
    private Save save;
    private float speed;
    private float timer;
    private float maxTime;
    private Rigidbody2D rb;

    public PickUpAssets pickup;
    public PickUpItems pickUps;
    private PickUpAssets[] asset;

    void Start()
    {
        player = FindObjectOfType<Player>();
        save = FindObjectOfType<Save>();
        rb = GetComponent<Rigidbody2D>();

        speed = Random.Range(-10F, 10F);
        maxTime = Random.Range(0.5F, 1.5F);
        rb.velocity = new Vector2(rb.velocity.x, 15);
        
        // The ammo entry takes the current world's animation and colours before the kind is
        // rolled.
        pickUps.ammo.anim = pickUps.worldAmmo[save.world].ammoAnim;
        pickUps.ammo.popCols = pickUps.worldAmmo[save.world].popCols;

        // GetRange returns an index into this order.
        asset = new PickUpAssets[7]{pickUps.silver, pickUps.gold, pickUps.emerald, pickUps.ruby, pickUps.diamond, pickUps.health, pickUps.ammo};

        pickup = asset[GetRange()];

        GetComponent<Animator>().runtimeAnimatorController = pickup.anim;
    }

    void FixedUpdate()
    {
        // Horizontal speed is forced only until maxTime; after that, physics alone governs x
        // velocity.
        if(timer < maxTime)
        {
            timer += Time.deltaTime;
            rb.velocity = new Vector2(speed, rb.velocity.y);
        }
        else if(timer >= maxTime)
        {
            speed = 0; timer = maxTime;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            if(pickup.type == PickupType.Money)
            {
                save.upgrades.money += pickup.value;
                // Money is written to disk as soon as it is collected.
                save.SaveData();
            }
            else if(pickup.type == PickupType.Ammo)
            {
                player.Ammo(pickup.value);
            }
            else if(pickup.type == PickupType.Health)
            {
                player.Health(pickup.value);
            }
            Pop();
        }
        else if(col.CompareTag("Death")|| col.CompareTag("EnemyFire"))
        {
            Pop();
        }
    }

    private void Pop()
    {
        // One pop per colour, all at this position; only the first plays the sound.
        PopAssets[] pops = new PopAssets[pickup.popCols.Length];
        for (int i = 0; i < pickup.popCols.Length; i++)
        {
            pops[i].col = pickup.popCols[i];
            pops[i].tran = transform;
        }
        save.PopMultiple(pops, pickup.sound);
        Destroy(gameObject);
    }
    private int GetRange()
    {
        int chance = 0;
        // range holds running totals of the weights. For weights 5, 3 and 2 it is 0, 5, 8, 10, and
        // a roll of 6 falls in [5, 8), giving index 1. If every weight is zero, Random.Range(0, 0)
        // returns 0, no slot matches, and index 0 is returned.
        int[] range = new int[asset.Length + 1];
        int total = 0;
        range[0] = 0;
        for (int i = 0; i < asset.Length; i++)
        {
            range[i + 1] = asset[i].likelyhood + total;
            total += asset[i].likelyhood;
        }

        int rand = Random.Range(0, total);
        for (int i = 0; i < asset.Length; i++)
        {
            if(rand >= range[i] && rand < range[i + 1])
            {
                chance = i;
            }
        }
        
        return chance;
    }
}
