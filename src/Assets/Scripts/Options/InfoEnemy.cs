/*
 * Drives the enemy info panel. BotSelect steps through bots with wraparound and fills nine text
 * lines from the selected prefab's EnemyHealth, EnemyShooting and EnemyMovement components. When
 * the bot's save.enemyIndex flag is false, those lines are masked instead. Enclosure tints the
 * portrait frame to match the case. Options switches the animator among the Enemies, Player and
 * Cont panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoEnemy : MonoBehaviour {

    public Bots[] bots;
    private int botIndex;
    private GameObject botEnclosure;
    private Save save;
    private bool canpop;
    private Animator anim;
    /// <summary>
    /// Entries 0–5 are labelled stat rows, 6 is the name, 7 the caption and 8 the position counter,
    /// which is the last child and is the one Enclosure recolours.
    /// </summary>
    private Text[] botInfo = new Text[9];
    private string[] infoText = new string[9];
    private string[] powers = new string[] { "Strength", "Fire Range", "Speed", "Fire Rate", "Weapon", "Power" };
    private string none = "????????";
    private Color shade = new Color(0.4f, 0.4f, 0.4f, 1);
    private Color solid = new Color(0.9f, 0.9f, 0.9f, 1);
    private Color fade = new Color (0, 0, 0, 0.7f);


    private void Start() {
        anim = GetComponent<Animator>();
        for (int i = 0; i < botInfo.Length; i++) {
            botInfo[i] = transform.Find("EnemiesPanel/InfoPanel/Descript").GetChild(i).GetComponent<Text>();
        }
        botEnclosure = transform.Find("EnemiesPanel/InfoPanel/ImageEnclose").gameObject;
        save = FindObjectOfType<Save>();
        BotSelect(0);
    }

    public void BotSelect(int index) {

        // index is added to the current position, so 0 redraws it and ±1 steps. For example, with
        // 5 bots, -1 from position 0 wraps to 4.
        botIndex += index;
        if (botIndex >= bots.Length) {
            botIndex = 0;
        }
        else if (botIndex < 0) {
            botIndex = bots.Length - 1;
        }

        EnemyHealth enemyHealth = bots[botIndex].Enemies.GetComponent<EnemyHealth>();
        EnemyShooting enemyShooting = bots[botIndex].Enemies.GetComponent<EnemyShooting>();
        EnemyMovement enemyMov = bots[botIndex].Enemies.GetComponent<EnemyMovement>();
        // Shown as, for example, "3 | 5", counting from 1.
        string indexCounter = (botIndex + 1).ToString() + " | " + bots.Length.ToString();
        
        
        if (save.enemyIndex[botIndex]) {
            Enclosure(solid, solid, shade);
            infoText = new string[] { enemyHealth.strength.ToString(), enemyShooting.range.ToString(), enemyMov.speed.ToString(), enemyShooting.rate.ToString(), enemyShooting.weapon.ToString(), bots[botIndex].ability, bots[botIndex].Enemies.name, enemyHealth.caption.ToString(), indexCounter};
        }
        else {

            Enclosure(fade,shade,solid);
            // Only the counter stays readable when the entry is masked.
            infoText = new string[] { none, none, none, none, none, none, none, none, indexCounter };
        }

        for (int i = 0;i < botInfo.Length; i++) {

            // Only the first six rows get a label from powers.
            if (i <= 5) {
                botInfo[i].text = powers[i] + ": " + infoText[i];
            }
            else if (i == 6) {
                botInfo[i].text = infoText[i];
            }
            else {
                botInfo[i].text = infoText[i];
            }
        }

        botEnclosure.transform.GetChild(0).GetComponent<Image>().sprite = bots[botIndex].icon;
        save.SaveData();
        // canpop is false only during the call from Start, so the selection sound plays from the
        // second selection onward.
        if (canpop) {
            GetComponent<AudioSource>().Play();
        }
        canpop = true;
    }

    /// <summary>
    /// The arguments are the portrait tint, the frame tint and the counter colour. The masked case
    /// uses translucent black for the portrait, giving a dark silhouette.
    /// </summary>
    private void Enclosure(Color botAlphaCol, Color enclosureCol, Color indexCol) {
        botEnclosure.GetComponent<Image>().color = enclosureCol;
        botEnclosure.transform.GetChild(0).GetComponent<Image>().color = botAlphaCol;
        botInfo[botInfo.Length - 1].color = indexCol;
    }

    /// <summary>
    /// pick must be one of the three bool names. All three are cleared first, so only one panel is
    /// active.
    /// </summary>
    public void Options(string pick) {
        anim.SetBool("Enemies", false);
        anim.SetBool("Player", false);
        anim.SetBool("Cont", false);
        anim.SetBool(pick, true);
    }
}
