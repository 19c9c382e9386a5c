/*
 * Fires one player shot: it takes its sprites and colour from the current world's ShootAssets
 * entry and the chosen player, moves along the player's facing or vertical aim, shakes the camera,
 * and removes itself when it touches a tagged object. Start reads save.world, save.player and the
 * player's scale and direction, so Save, PlayerController and PlayerCam must already be in the
 * scene when the shot spawns.
 */
using UnityEngine;

public class Shooting : MonoBehaviour {

    public float speed;
    private PlayerController player;
    public ShootAssets[] shootAssets;
    private Save save;
    private Color fireCol;
    private string[] contacts = new string[] { "Ground", "Enemy", "EnemyFire" };

    private void Start() {
        save = FindObjectOfType<Save>();
        player = FindObjectOfType<PlayerController>();
        // save.player indexes this two-entry array, so only 0 (danFire) and 1 (mecFire) are valid.
        Color[] playerCol = new Color[] { shootAssets[save.world].danFire, shootAssets[save.world].mecFire };
        fireCol = playerCol[save.player];

        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = shootAssets[save.world].center;
        GetComponent<SpriteRenderer>().sprite = shootAssets[save.world].rim;
        GetComponent<SpriteRenderer>().color = fireCol;
        GetComponent<TrailRenderer>().startColor = new Color(fireCol.r,fireCol.g,fireCol.b,0.5f);
        GetComponent<TrailRenderer>().endColor = new Color(fireCol.r, fireCol.g, fireCol.b,0);
        save.Pop(transform, fireCol, shootAssets[save.world].fire);
        float shakeForce = 0.3f;
        // Dividing by player.scale gives the facing sign; e.g. localScale.x of -2 with scale 2
        // gives -1. The y part multiplies that sign by direction.y.
        Vector2 contTransform = new Vector2((player.transform.localScale.x / player.scale), ((player.transform.localScale.y / player.scale) * player.direction.y));

        // Any vertical aim takes priority, so the shot never moves diagonally.
        if (player.direction.y != 0) {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, contTransform.y * speed);
        }
        else {
            GetComponent<Rigidbody2D>().velocity = new Vector2(contTransform.x * speed, 0);
        }
        // A negative contTransform.x mirrors the sprite so it faces left.
        transform.localScale = new Vector2(transform.localScale.x * contTransform.x,transform.localScale.y);
        transform.eulerAngles = new Vector3(0, 0, 0);

        StartCoroutine(FindObjectOfType<PlayerCam>().Shake(shakeForce * contTransform.x, shakeForce * contTransform.y, false));
    }

    private void OnTriggerEnter2D(Collider2D col) {

        // Only the listed tags trigger the hit effect and destruction; other colliders are passed
        // through.
        for (int i = 0; i < contacts.Length; i++) {
            if (col.CompareTag(contacts[i])) {
                save.Pop(transform, fireCol, shootAssets[save.world].hit);
                Destroy(gameObject);
            }
        }
    }
}
