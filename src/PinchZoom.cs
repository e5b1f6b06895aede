using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-finger pinch scales this object between 1 and 2; scrolling and masking on the panel are
/// turned off while zoomed.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    public GameObject m_panelRect;
    float m_pos;
    float m_y;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //multiple Touch detection
        if (Input.touchCount == 2)
        {
            // Store both touches.  
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.  
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.  
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.  
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            m_panelRect.GetComponent<ScrollRect>().enabled = false;
            m_panelRect.GetComponent<Mask>().enabled = false;
            m_panelRect.GetComponent<Image>().enabled = false;

            // Fingers closing give a positive difference and shrink the scale. Example: distance
            // falls by 40 px at deltaTime 0.02, so scale drops by 0.4.
            m_pos = (deltaMagnitudeDiff * 0.5f) * Time.deltaTime;
            this.gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - m_pos, gameObject.transform.localScale.y - m_pos, 1);
            // Clamp keeps both axes within 1 to 2, so the view never shrinks below its normal
            // size.
            Vector3 localScale = new Vector3(Mathf.Clamp(this.gameObject.transform.localScale.x, 1, 2), Mathf.Clamp(this.gameObject.transform.localScale.y, 1, 2), 1);
            this.gameObject.transform.localScale = localScale;
            // Scroll, mask and image are restored only once the scale is exactly back at 1.
            if (this.gameObject.transform.localScale == Vector3.one)
            {
                m_panelRect.GetComponent<ScrollRect>().enabled = true;
                m_panelRect.GetComponent<Mask>().enabled = true;
                m_panelRect.GetComponent<Image>().enabled = true;
            }
        }
    }
}
