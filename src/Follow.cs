/*
 * Each LateUpdate moves this object toward the target plus the offset taken in Start, by at most
 * smoothing units per second, so it trails the target at that fixed offset.
 */
using UnityEngine;

public class Follow : MonoBehaviour {

    public Transform target;
    public float smoothing = 5f;
    Vector3 offset;
    public GameObject menu;
    private bool startFollowing = true;
    void Start()
    {
        offset = transform.position - target.position;
    }

    void LateUpdate()
    {
        if(startFollowing == true)
        {
            Vector3 newPosition = target.position + offset;

            transform.position = Vector3.MoveTowards(transform.position, newPosition, smoothing * Time.deltaTime);
        }
    }
}
