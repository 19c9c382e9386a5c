/*
 * Slides a banner in and out. Notify sets the text, shows the banner and plays a clip or vibrates.
 * Update eases the banner toward y 0 while it is active and back to y 35 otherwise. With hasTimer,
 * the banner hides after maxTime unscaled seconds; without it, the banner stays until
 * NotifyRelease.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notifications : MonoBehaviour {

    public float maxTime;
    private float timer;
    private bool active;
    private bool isTimer;
    private Save save;

    RectTransform rect;

    private void Start() {
        save = FindObjectOfType<Save>();
        rect = GetComponent<RectTransform>();
    }

    private void Update() {
        if (active) {
            if (isTimer) {
                timer += Time.unscaledDeltaTime;
                if (timer >= maxTime) {
                    active = false;
                    timer = 0;
                }
            }
            // save.speed is a per-frame Lerp fraction, so the slide eases out and its pace depends
            // on frame rate.
            rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, new Vector2(0, 0), save.speed);
        }
        else {
            rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, new Vector2(0, 35), save.speed);
        }
    }

    public void Notify(string label, bool hasTimer, AudioClip clip) {
        rect.transform.GetChild(0).GetComponent<Text>().text = label;
        active = true;
        isTimer = hasTimer;
        timer = 0;
        if (save.sound) {
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
        else {
            // With sound off, the notification vibrates the device instead of playing the clip.
            Handheld.Vibrate();
        }
    }

    public void NotifyRelease() {
        active = false;
    }
}
