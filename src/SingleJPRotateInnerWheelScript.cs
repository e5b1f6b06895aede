/*
 * Spins the object about Z at 150 degrees per second (3 × 50), independent of frame rate.
 */
using UnityEngine;

public class SingleJPRotateInnerWheelScript : MonoBehaviour
{
    private int speed = 50;
    
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, -3) * (Time.deltaTime * speed));
    }
}
