/*
 * Runs a checkpoint that the player activates by touching and that later brings the player back to
 * it. Touching one clears isCheck on every CheckPoint in the scene and sets it on this one, and
 * FixedUpdate eases the SpawnPoint child marker toward its shown or hidden pose from that flag.
 * Respawn puts the player into a held state through Shifting: collider off, static body, swapped
 * animator controllers and the tag "Untagged", which makes EnemyShooting treat the player as out
 * of range. After maxTime the player glides to the spawn point and Shifting runs again to restore
 * the controllers captured in Start.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public RuntimeAnimatorController dan;
    public RuntimeAnimatorController mec;
    /// <summary>
    /// Controllers for the current world, read in Start and put back when the held state ends;
    /// Start must run before Respawn overwrites those entries with dan and mec.
    /// </summary>
    RuntimeAnimatorController danInit;
    RuntimeAnimatorController mecInit;
    public float maxTime;
    Player player;
    PlayerController playerCont;
    Transform spawnPoint;
    /// <summary>
    /// True from Respawn until the player reaches the spawn point.
    /// </summary>
    private bool shift;
    private Save save;
    private float timer;
    public AudioClip transcend;
    public AudioClip boop;
    public AudioClip explode;
    public AudioClip pop;
    public bool isCheck;

    void Start()
    {
        player = FindObjectOfType<Player>();
        playerCont = player.GetComponent<PlayerController>();
        spawnPoint = transform.Find("SpawnPoint");
        save = FindObjectOfType<Save>();
        danInit = player.players[save.world].dan.player;
        mecInit = player.players[save.world].mec.player;
        spawnPoint.GetComponent<SpriteRenderer>().color = save.gad[save.world].col;
        spawnPoint.GetChild(0).GetComponent<SpriteRenderer>().color = save.gad[save.world].col;
    }

    public void Respawn()
    {
        // Passes half of the current health, truncated by the int cast, so 7 gives 3.
        player.Health((int)(player.stats.current.health * 0.5f));
        Shifting(true, RigidbodyType2D.Static, save.gad[save.world].col, "Untagged", dan, mec); 
    }

    void FixedUpdate()
    {
        if (isCheck)
        {
            // A Lerp factor of 0.1 per fixed step covers a tenth of the remaining gap each time,
            // so the marker approaches its target without landing on it exactly.
            spawnPoint.localPosition = Vector2.Lerp(spawnPoint.localPosition, new Vector2(0f, 2.5f), 0.1f);
            spawnPoint.localScale = Vector2.Lerp(spawnPoint.localScale, new Vector2(1, 1), 0.1f);
        }
        else
        {
            spawnPoint.localPosition = Vector2.Lerp(spawnPoint.localPosition, new Vector2(0f, 0f), 0.1f);
            spawnPoint.localScale = Vector2.Lerp(spawnPoint.localScale, new Vector2(0, 0), 0.1f);
        }

        if (shift)
        {
            timer += Time.deltaTime;
            if (timer >= maxTime)
            {
                // Only starts after the maxTime delay, then closes 5% of the remaining distance
                // per step.
                player.transform.position = Vector2.Lerp(player.transform.position, spawnPoint.position, 0.05f);

                // The 0.3 threshold ends the glide; Shifting(false, ...) clears shift, and
                // resetting timer makes the next respawn wait maxTime again.
                if (Vector2.Distance(player.transform.position, spawnPoint.position) <= 0.3f)
                {
                    Shifting(false, RigidbodyType2D.Dynamic, new Color(1f, 1f, 1f, 1f), "Player", danInit, mecInit);
                    GetComponent<AudioSource>().clip = transcend;
                    GetComponent<AudioSource>().Play();
                    timer = 0;
                }
            }
        }    
    }

    /// <summary>
    /// Serves both entering the held state (isShift true) and leaving it, so collider, body type,
    /// stationary and shift always change together.
    /// </summary>
    void Shifting(bool isShift, RigidbodyType2D rbType, Color col, string tag, RuntimeAnimatorController danAnim, RuntimeAnimatorController mecAnim)
    {
        shift = isShift;
        player.GetComponent<CapsuleCollider2D>().enabled = !isShift;
        player.GetComponent<Rigidbody2D>().bodyType = rbType;
        playerCont.stationary = isShift;
        player.players[save.world].dan.player = danAnim;
        player.players[save.world].mec.player = mecAnim;
        player.GetComponent<SpriteRenderer>().color = col;
        // The pop effect plays only while PlayerUI reports gadEnabled as false.
        if (!FindObjectOfType<PlayerUI>().gadEnabled)
        {
            save.Pop(player.transform, save.gad[save.world].col, null);
        }
        FindObjectOfType<Pause>().CharacterSelect(save.player); 
        player.tag = tag;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // The !isCheck test stops an already active checkpoint from replaying its sound on every
        // touch.
        if (col.collider.CompareTag("Player") && !isCheck)
        {
            player.checkpoint = this;
            // Clearing every checkpoint, this one included, before setting this one leaves exactly
            // one active.
            CheckPoint[] checks = FindObjectsOfType<CheckPoint>();
            for (int i = 0; i < checks.Length; i++)
            {
                checks[i].isCheck = false;
            }
            GetComponent<AudioSource>().clip = boop;
            GetComponent<AudioSource>().Play();
            isCheck = true;
        }
    }
}
