/*
 * Draws the lane in the Scene view. Each child gets a wire sphere of radius 0.3, and consecutive
 * children are joined by lines in GetComponentsInChildren order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathScript : MonoBehaviour
{
    public Color pathColor = Color.red;

    public float[] currentDistance;
    List<Transform> path;

    void OnDrawGizmos()
    {
        Gizmos.color = pathColor;
        Transform[] childs = GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform child in childs)
        {
            if (child != transform)
            {
                path.Add(child);
            }
        }
        for (int i = 0; i < path.Count; i++)
        {
            Vector3 position = path[i].position;
            Gizmos.DrawWireSphere(position, 0.3f);

            if (i > 0)
            {
                Vector3 previous = path[i - 1].position;
                Gizmos.DrawLine(previous, position);
            }
        }
        // Rebuilt on every gizmo draw, sized to the waypoint count, with the last entry zeroed.
        currentDistance = new float[path.Count];
        currentDistance[path.Count - 1] = 0;
    }
}
