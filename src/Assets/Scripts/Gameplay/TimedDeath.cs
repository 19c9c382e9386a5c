/*
 * Destroys its object once the fixed-step time summed here reaches MaxTime seconds.
 */
using UnityEngine;

public class TimedDeath : MonoBehaviour {

    float time;
    public float MaxTime;
    private Save save;

    private void FixedUpdate() {
        time += Time.deltaTime;
        if (time >= MaxTime) {
            Destroy(gameObject);
        }
    }
}
