/*
 * Destroys its own GameObject when the close handler is called.
 */
using UnityEngine;

public class KERHistoryDetailsClose : MonoBehaviour
{
    public void CloseButtonClick()
    {
        Destroy(gameObject);
    }
}
