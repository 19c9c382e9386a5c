/*
 * Makes the camera follow the Player with SmoothDamp, 2.5 units above it, clamped inside the
 * minCamPos to maxCamPos box. Shake is a coroutine that jitters only the child transform for about
 * 0.15 s. For damage it rotates the child randomly and tints the controller's items pink;
 * otherwise it offsets the child's position. Both paths reset the child afterward, so the follow
 * logic on the parent is never disturbed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCam : MonoBehaviour
{
    Vector2 Velocity;
    float SmoothTime = 0.1f;
    public Vector2 minCamPos, maxCamPos;
    public Transform followObj;
    PlayerController playercont;
    Transform camChild;

    private void Start()
    {
        followObj = FindObjectOfType<Player>().transform;
        // Snaps to the player at start so the camera does not glide in from its scene position.
        transform.position = new Vector3(followObj.position.x, followObj.position.y + 2.5f, transform.position.z);
        camChild = transform.GetChild(0);
        playercont = FindObjectOfType<PlayerController>();
    }

    //x is in degrees
    public IEnumerator Shake(float x, float y, bool isdamage){
        float elapsed = 0f;
        while (elapsed < 0.15f){

            if(isdamage){
                // x is multiplied again every frame, so the swing compounds and mostly shrinks: 10
                // × 0.5 × -0.4 gives -2 on the second frame.
                x *= Random.Range(-1f, 1f);
                camChild.transform.eulerAngles = new Vector3(0f, 0f, x);
                for(int i = 0; i < playercont.items.Length; i ++){
                    playercont.items[i].color = new Color(1f, 0.8f, 0.8f);
                }
            }else{
                x *= Random.Range(0.1f, 1f);
                y *= Random.Range(0.1f, 1f);    
                camChild.transform.localPosition = new Vector3(x, y, 0f);
            }

            elapsed += Time.deltaTime;

            yield return null;
        }

        if(isdamage){
            for(int i = 0; i < playercont.items.Length; i ++){
                playercont.items[i].color = new Color(1f , 1f, 1f);
            }
        }

        // Both the damage and plain shake end with the child back at zero offset and rotation.
        camChild.transform.localPosition = new Vector3(0f, 0f, 0f);
        camChild.transform.eulerAngles = new Vector3(0f, 0f, 0f);
    }

    void FixedUpdate()
    {
        // The Velocity components carry SmoothDamp's state between steps, with a 0.1 s smoothing
        // time.
        float posX = Mathf.SmoothDamp(transform.position.x, followObj.position.x, ref Velocity.x, SmoothTime);
        float posY = Mathf.SmoothDamp(transform.position.y, followObj.position.y + 2.5f, ref Velocity.y, SmoothTime);
        transform.position = new Vector3(posX, posY, transform.position.z);

        // The z value is clamped to itself, so only x and y are bounded.
        transform.position = new Vector3(
            Mathf.Clamp(transform.position.x, minCamPos.x, maxCamPos.x),
            Mathf.Clamp(transform.position.y, minCamPos.y, maxCamPos.y),
           Mathf.Clamp(transform.position.z, transform.position.z, transform.position.z));
    }
}
