/*
 * A breakable crate, flipped horizontally at random on Start. When a trigger tagged Weapon or
 * EnemyFire touches it, it spawns white debris, four pickups and a pop in its colour with its hit
 * sound, then destroys itself.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
    public Color color;
    public AudioClip hit;
    public DebrisAssets[] debris;
    private Save save;
    private string[] hitCol = new string[2]{"Weapon", "EnemyFire"};

    void Start()
    {
        save = FindObjectOfType<Save>();
        GetComponent<SpriteRenderer>().flipX = (Random.Range(0, 2) == 0);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        for (int i = 0; i < hitCol.Length; i++)
        {   
            if(col.CompareTag(hitCol[i]))
            {
                save.Debris(debris, new Color(1, 1, 1));

                save.PickUps(transform, 4);
                save.Pop(transform, color, hit);
                Destroy(gameObject);
            }
        }
    }
}
