/*
 * Enabling this panel selects the main betting scheme and event system; disabling it empties the
 * cart.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DerbyFirstUIScript : MonoBehaviour
{
    void OnEnable()
    {
        DerbyMainScript.CurrentScheme = BettingScheme.MainScheme;
        VirtualKeybourdScript.current = EventSystem.current;
    }
    void OnDisable()
    {
        DerbyTableScript.ClearCart();
    }
}
