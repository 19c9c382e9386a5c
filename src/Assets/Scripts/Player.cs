/*
 * Tracks health and ammo as counters that change gradually: Health and Ammo add to a pending
 * amount, and each FixedUpdate Reload moves the counter one unit toward it about thirty times a
 * second, then clamps it between zero and a maximum. Health at or below zero calls Death, which
 * reloads the scene or respawns at the checkpoint. Colours and animators come from arrays indexed
 * by the Save's world and player values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public PlayerAssets[] players;
    public int maxAmmo;
    public PlayerStats stats;
    public ReloadAssets health;
    public ReloadAssets ammo;
    PopAssets[] pops;
    Save save;
    public CheckPoint checkpoint;

    void Start()
    {
        save = FindObjectOfType<Save>();
        ammo.value = maxAmmo;
        health.value = stats.max.health;
    }

    void Update()
    {
        // The arrow-key adjustments below run only when the keyboard scheme is not Arrows.
        if (save.controllers.keyboard.keyCombo == KeyCombo.Arrows)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Health(10);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Health(-10);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Ammo(-5);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Ammo(5);
        }
    }

    void FixedUpdate()
    {
        if(health.value <= 0)
        {
            Death();
        }

        // Health is capped by the current stat, not the maximum one.
        health.value = Reload(health, stats.current.health);
        ammo.value = Reload(ammo, maxAmmo);
    }
    public void PlayerPop(AudioClip sound)
    {
        PlayerAssets asset = players[save.world];
        Color[] dan = new Color[3] { asset.dan.head, asset.dan.chest, asset.dan.legs };
        Color[] mec = new Color[3] { asset.mec.head, asset.mec.chest, asset.mec.legs };
        Color[][] colList = new Color [2][] { dan, mec };
        // save.player picks the colour set, 0 for dan and 1 for mec, giving one pop per body part.
        PopAssets[] pops = new PopAssets [colList[save.player].Length];
        for(int i = 0; i < colList[save.player].Length; i++)
        {
            pops[i].col = colList[save.player][i];
            pops[i].tran = transform;
        }

        if(FindObjectOfType<PlayerUI>().gadEnabled)
        {
            save.Pop(transform, save.gad[save.world].col, null);
        }
        save.PopMultiple(pops, sound);
    }

    public void Death()
    {
        // Clearing the pending change stops queued damage from draining the respawned counter;
        // from FixedUpdate health is zero here, so the increment keeps the next step from calling
        // Death again.
        health.timer = 0;
        health.adVal = 0;
        health.value++;
        if (checkpoint == null)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            checkpoint.Respawn();
        }
    }

    public void Health(int val)
    {
        health.adVal += val;
    }
    public void Ammo(int val)
    {
        ammo.adVal += val;
    }

    int Reload(ReloadAssets reload, int max)
    {
        // A negative adVal gives direction 1: with adVal -10, adVal rises by one and value drops
        // by one per tick, stopping after ten ticks. With a 0.02 s step the timer reaches 1 every
        // second call.
        if(reload.adVal != 0)
        {
            if(reload.adVal < 0)
            {
                reload.direction = 1;
            }
            else if(reload.adVal > 0)
            {
                reload.direction = -1;
            }
            else
            {
                reload.direction = 0;
            }

            reload.timer += Time.deltaTime * 30;
            if (reload.timer >= 1)
            {
                reload.adVal += reload.direction;
                reload.value += -reload.direction;
                reload.timer = 0;
            }
        }

        if (reload.value >= max)
        {
            reload.value = max;
        }
        else if(reload.value <= 0)
        {
            reload.value = 0;
        }

        return reload.value;
    }

    public void AssignPlayer()
    {
        PlayerStock[] stocks = new PlayerStock[2] { players[save.world].dan, players[save.world].mec };
        GetComponent<Animator>().runtimeAnimatorController = stocks[save.player].player;
        transform.Find("Gun").GetComponent<Animator>().runtimeAnimatorController = stocks[save.player].gun;
    }
}

/// <summary>
/// Holds a counter's value, its change still to apply, and the tick timer and step that Reload
/// uses.
/// </summary>
[System.Serializable]
public class ReloadAssets
{
    public int value;
    public float timer;
    public int adVal;
    public int direction;
}
