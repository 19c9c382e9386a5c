/*
 * Runs a thrown EMP that flies sideways in the direction the player faces. Twice a second it swaps
 * between the red and blue sprite and beeps, and after a random number of beeps it releases a
 * field tinted with the last flash colour, then destroys itself.
 */
using UnityEngine;

public class EMP : MonoBehaviour
{
    public EmpAssets red;
    public EmpAssets blue;
    public GameObject feild;
    public AudioClip beep;
    public AudioClip pop;
    float timer;
    int count;
    int limit;
    bool isbeep;

    void Start()
    {
        // Random.Range on ints excludes the maximum, so speed is 4 to 11 and the beep limit is 3
        // to 7.
        int velo = Random.Range(4, 12);
        limit = Random.Range(3, 8);
        // A negative x scale on the player means it faces left, so the throw goes left.
        if(FindObjectOfType<PlayerController>().transform.localScale.x < 0)
        {
            velo = -velo;
        }
        GetComponent<Rigidbody2D>().velocity = new Vector2(velo, GetComponent<Rigidbody2D>().velocity.y);
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, velo * 2, 1);
        GetComponent<AudioSource>().clip = beep;
    }

    void FixedUpdate()
    {
        // Doubling deltaTime makes timer reach 1 every half second.
        timer += Time.deltaTime * 2;

        if(timer >= 1)
        {
            isbeep = !isbeep;
            EmpAssets[] assets = new EmpAssets[2] { red, blue };
            GetComponent<SpriteRenderer>().sprite = assets[isbeep ? 1 : 0].icon;
            Color col = assets[isbeep ? 1 : 0].col;
            timer = 0;
            GetComponent<AudioSource>().Play();
            count++;
            if(count >= limit)
            {
                // The colour is set on the referenced field object before Instantiate, so the new
                // copy takes that colour.
                feild.GetComponent<SpriteRenderer>().color = col;
                FindObjectOfType<Save>().Pop(transform, col, pop);
                Instantiate(feild, transform.position, new Quaternion(0, 0, 0, 0));
                Destroy(gameObject);
            }
        }
    }
}
