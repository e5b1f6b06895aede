/*
 * Destroys its object once delay seconds, counted down with frame time, have passed.
 */
using UnityEngine;

public class WFX_Demo_DeleteAfterDelay : MonoBehaviour
{
    public float delay = 1f;

    void Update()
    {
        delay -= Time.deltaTime;
        if (delay < 0)
            GameObject.Destroy(this.gameObject);
    }

}
