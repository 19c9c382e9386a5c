/*
 * Enemy health starts at the Strength value, and each Weapon trigger subtracts the player's
 * current power. A Strength worth 10 against power 4 goes 10, 6, 2, -2, so the third hit pops,
 * drops pick-ups and destroys the enemy. The health > 0 check skips hits after that. EnemyUnlock
 * marks the Save entry whose bot name matches, with "(Clone)" removed.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public Strength strength;
    public string caption;
    private int health;
    Player player;
    Save save;

    void Start()
    {
        player = FindObjectOfType<Player>();
        save = FindObjectOfType<Save>();
        health = (int)strength;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (health > 0 && col.CompareTag("Weapon"))
        {
            health -= player.stats.current.power;

            if (health <= 0)
            {
                save.Pop(transform, GetComponent<SpriteRenderer>().color, null);
                save.PickUps(transform, 4);
                Destroy(gameObject);
            }
        }
    }

    public void EnemyUnlock()
    {
        Bots[] bots = FindObjectOfType<InfoEnemy>().bots;
        for (int i = 0; i < bots.Length; i++)
        {
            if (name.Replace("(Clone)", "") == bots[i].Enemies.name)
            {
                save.enemyIndex[i] = true;
            }
        }
    }
}
