/*
 * Fades a full-screen panel to change scenes. Start fades in from opaque. Menu and SetLevel fade
 * out from clear and load the stored scene once alpha passes 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    private string scene;
    private float alpha;
    private Image pnl;
    private Save save;
    private int direction;
    float rate = 3f;


    void Start() {
        save = FindObjectOfType<Save>();
        pnl = GetComponent<Image>();
        Level(string.Empty, -1, 1);
    }

    void Update() {

        // Uses unscaled time, so the fade still runs when Time.timeScale is 0.
        if (alpha >= 0 && alpha <= 1) {

            alpha += Time.unscaledDeltaTime * direction * rate;
            pnl.color = new Color(pnl.color.r, pnl.color.g, pnl.color.b, alpha);
        }
        else if (alpha >= 1) {
            alpha = 1;
            SceneManager.LoadScene(scene);
        }
    }

    public void Menu() {
        Level("MainMenu", 1, 0f);
    }

    public void SetWorld(int world) {
        save.world = world;
        save.SaveData();
    }

    public void SetLevel (int level) {
        // Builds names such as World2Level3 from save.world.
        Level("World" + save.world.ToString() + "Level" + level.ToString(), 1, 0);
    }

    private void Level (string name, int dir, float a) {
        scene = name;
        direction = dir;
        alpha = a;
    }
}
