/*
 * Each frame, this sets the camera's vertical field of view from a fixed table keyed on the
 * camera's aspect ratio. A camera whose object is named "TopMiddleCamera" gets narrow values
 * between 7 and 11, and any other camera gets wide values between 60 and 90. Within each table,
 * the value never rises as the aspect grows. An aspect that falls outside every listed band leaves
 * the field of view as it was. Because this runs in Update, a window resize takes effect on the
 * next frame, and any other change to fieldOfView at a matching aspect is overwritten every frame.
 */
using UnityEngine;

public class AspectRatioHandler : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Component.name is the name of the owning GameObject, so this tests the object's name,
        // not a camera property. The object must carry a Camera, since every branch reads it.
        if(this.gameObject.GetComponent<Camera>().name == "TopMiddleCamera")
        {
            // The bands are narrow inclusive windows with gaps between them. For example, an
            // aspect of 1.0 gives 11, while 1.15 or 1.45 matches no band and leaves the field of
            // view unchanged.
            if (this.gameObject.GetComponent<Camera>().aspect >= 0.9f && this.gameObject.GetComponent<Camera>().aspect <= 1.1f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 11;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.19f && this.gameObject.GetComponent<Camera>().aspect <= 1.21f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 9.5f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.24f && this.gameObject.GetComponent<Camera>().aspect <= 1.26f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 9f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.32f && this.gameObject.GetComponent<Camera>().aspect <= 1.34f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 8.5f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.36f && this.gameObject.GetComponent<Camera>().aspect <= 1.38f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 8f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.49f && this.gameObject.GetComponent<Camera>().aspect <= 1.51f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 8f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.59f && this.gameObject.GetComponent<Camera>().aspect <= 1.61f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 8f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.65f && this.gameObject.GetComponent<Camera>().aspect <= 1.67f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 7f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.76f && this.gameObject.GetComponent<Camera>().aspect <= 1.78f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 7f;
            }
        }
        else
        {
            // This uses the same bands as the top-middle table but with wide angles: an aspect of
            // 1.0 gives 90, and 1920x1080 (≈1.778) gives 60.
            if (this.gameObject.GetComponent<Camera>().aspect >= 0.9f && this.gameObject.GetComponent<Camera>().aspect <= 1.1f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 90;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.19f && this.gameObject.GetComponent<Camera>().aspect <= 1.21f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 80f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.24f && this.gameObject.GetComponent<Camera>().aspect <= 1.26f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 78f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.32f && this.gameObject.GetComponent<Camera>().aspect <= 1.34f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 75f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.36f && this.gameObject.GetComponent<Camera>().aspect <= 1.38f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 70f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.49f && this.gameObject.GetComponent<Camera>().aspect <= 1.51f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 70f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.59f && this.gameObject.GetComponent<Camera>().aspect <= 1.61f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 65f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.65f && this.gameObject.GetComponent<Camera>().aspect <= 1.67f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 60f;
            }
            else if (this.gameObject.GetComponent<Camera>().aspect >= 1.76f && this.gameObject.GetComponent<Camera>().aspect <= 1.78f)
            {
                this.gameObject.GetComponent<Camera>().fieldOfView = 60f;
            }
        }
    }
}
