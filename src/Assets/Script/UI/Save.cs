/*
 * Holds session settings and progress, saves them as JSON under the persistent data path and loads
 * them again in Awake. It also spawns effect prefabs for other scripts. Before each Instantiate it
 * changes fields on the prefab itself, so each clone carries the colour, sprite or sound set for
 * it, and later spawns start from those changed values.
 */
using UnityEngine;
using System;
using System.IO;

public class Save : MonoBehaviour
{
    public int player;
    public int world;
    public int botNum;
    public bool music;
    public bool sound;
    public float speed;
    public Upgrades upgrades;
    public Controllers controllers;
    public bool[] enemyIndex;
    public GadIndex[] gad;

    public GameObject pop;
    public GameObject debris;
    public GameObject pickUp;
    

    void Awake()
    {
        LoadData();
    }
    
    public void PopMultiple(PopAssets[] pops, AudioClip sound)
    {
        for (int i = 0; i < pops.Length; i++)
        {
            // Only the first pop gets the sound, so a burst plays it once.
            if(i == 0) {Pop(pops[i].tran, pops[i].col, sound);} else {Pop(pops[i].tran, pops[i].col, null);}    
        }
    }

    public void Pop(Transform tran, Color col, AudioClip sound)
    {
        var x = pop.GetComponent<ParticleSystem>().main;
        x.startColor = col;

        pop.GetComponent<AudioSource>().clip = sound;
        
        Instantiate(pop, tran.position, tran.rotation);
    }

    public void Debris(DebrisAssets[] debrisItems, Color col)
    {
        for (int i = 0; i < debrisItems.Length; i++)
        {
            debris.GetComponent<SpriteRenderer>().color = col;
            debris.GetComponent<SpriteRenderer>().sprite = debrisItems[i].icon;
            debris.transform.localScale = debrisItems[i].tran.lossyScale;
            
            Instantiate(debris, debrisItems[i].tran.position, debrisItems[i].tran.rotation);
        }
    }

    public void PickUps(Transform tran, int length)
    {
        for (int i = 0; i < length; i++)
        {
            Instantiate(pickUp, tran.position, new Quaternion(0, 0 , 0, 0));    
        }
    }

    public void SaveData()
    {
        PlayerData data = new PlayerData();
        data.world = world;
        data.botNum = botNum;
        data.sound = sound;
        data.music = music;
        data.controllers = controllers;
        data.upgrades = upgrades;

        // The saved enemy list is always a new all-false array of botNum length.
        data.enemyIndex = new bool[data.botNum];

        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));
    }

    public void LoadData()
    {
        // With no file, every field keeps its editor value.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat")) 
	    {            
            PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));

            // When an InfoEnemy exists, its bot count replaces botNum. Otherwise the current
            // botNum stays, because the saved value is not read back.
            if(FindObjectOfType<InfoEnemy>())
            {
                botNum  =  FindObjectOfType<InfoEnemy>().bots.Length;
                data.botNum = FindObjectOfType<InfoEnemy>().bots.Length;
            }

            world = data.world;
            music = data.music;
            sound = data.sound;
            controllers = data.controllers;
            upgrades = data.upgrades;
            // Enemy flags are reset to false on every load.
            enemyIndex = new bool[botNum];
        }
    }
}

[Serializable]
class PlayerData
{
    public int world;
    public int botNum;
    public Upgrades upgrades;
    public Controllers controllers;
    public bool music;
    public bool sound;
    public bool[] enemyIndex;
}
