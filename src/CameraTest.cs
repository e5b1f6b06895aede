using UnityEngine;

public class CameraTest : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // The aspect fit runs only on the camera with this exact name.
        if (GetComponent<Camera>().name == "TopMiddleCamera")
        {
            float targetaspect = 16.0f / 9.0f; // designer's target aspect ratio
            float windowaspect = (float)Screen.width / Screen.height;

            // current viewport height should be scaled by this amount
            float scaleheight = windowaspect / targetaspect;

            // obtain camera component so we can modify its viewport
            Camera cam = GetComponent<Camera>();
            print(cam.name);

            // if scaled height is less than current height, add letterbox
            if (scaleheight < 1.0f)
            {
                Rect rect = cam.rect;

                rect.width = 1.0f;
                rect.height = scaleheight;
                rect.x = 0;
                rect.y = (1.0f - scaleheight) / 2.0f;

                cam.rect = rect;
            }
            else // add pillarbox
            {
                // On a 21:9 screen scaleheight is about 1.31, so the width becomes about 0.76 of
                // the screen and is centred horizontally.
                float scalewidth = 1.0f / scaleheight;

                Rect rect = cam.rect;

                rect.width = scalewidth;
                rect.height = 1.0f;
                rect.x = (1.0f - scalewidth) / 2.0f;
                rect.y = 0;

                cam.rect = rect;
            }
        }
    }

    public void WheelFocusOut()
    {
        if (CameraScript.cameraScriptObj.m_canvasArray != null)
            if (CameraScript.cameraScriptObj.m_newRouletteWheel != null)
                CameraScript.cameraScriptObj.ActivateObject();
    }
}
