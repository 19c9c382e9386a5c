/*
 * Grows a field's scale by 25 per second while its alpha falls by 2 per second, floored at 0. It
 * is fully clear after 0.5 s and destroyed once scale reaches 18, about 0.72 s in.
 */
using UnityEngine;

public class EmpField : MonoBehaviour
{
    float sizeGrowth;
    float trans;
    SpriteRenderer SR;

    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        trans = 1;
    }

    void FixedUpdate()
    {
        sizeGrowth += Time.deltaTime * 25;
        trans -= Time.deltaTime * 2;
        if(trans <= 0)
        {
            trans = 0;
        }
        SR.color = new Color(SR.color.r, SR.color.g, SR.color.b, trans);
        transform.localScale = new Vector3(sizeGrowth, sizeGrowth, transform.localScale.z);

        if(sizeGrowth >= 18)
        {
            Destroy(gameObject);
        }
    }
}
