/*
 * Each call adds ten new copies of the prefab under Container, keeping their local layout, and
 * leaves earlier copies in place.
 */
using UnityEngine;

public class instnatiate : MonoBehaviour
{
    public GameObject prefab, Container;

    public void onUpdateItem(int index)
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject obj = Instantiate(prefab);
            obj.transform.SetParent(Container.transform, false);
        }
    }
}
