/*
 * Letterboxes or pillarboxes the attached camera so the game always shows a 16:9 view. It does
 * this by shrinking and centring the camera's viewport rect. Awake registers the last-awakened
 * instance as the static Instance, which other scripts use to read the mouse position.
 */
using UnityEngine;

namespace EduUtils.Common
{
    public class EDUCam : MonoBehaviour
    {
        public Camera attachedCamera;
        public bool levelLoadRequested;

        public static EDUCam Instance;

        public Vector3 mousePosition
        {
            // Returns Input.mousePosition in raw screen pixels, not adjusted for the shrunken
            // viewport.
            get { return getMousePosition(); }
        }
  
        // set this to the aspect ratio you want
        private float targetaspect = 16.0f / 9.0f;

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Awake()
        {
            attachedCamera = GetComponent<Camera>();
            Instance = this;
            updateAspect();
        }

        public void updateAspect()
        {
            updateAspect(Screen.width, Screen.height);
        }
        
        public void updateAspect(int sWidth, int sHeight)
        {

            // A 4:3 screen gives windowaspect 1.333 and scaleheight 0.75, so the letterbox branch
            // runs with height 0.75 and y 0.125.
            float windowaspect = (float)sWidth / (float)sHeight;
            float scaleheight = windowaspect / targetaspect;

            // if scaled height is less than current height, add letterbox
            if (scaleheight < 1.0f)
            {
                Rect rect = attachedCamera.rect;

                rect.width = 1.0f;
                rect.height = scaleheight;
                rect.x = 0;
                rect.y = (1.0f - scaleheight) / 2.0f;

                attachedCamera.rect = rect;
            }
            else // add Pillarbox
            {
                // A 21:9 screen gives scaleheight 1.3125, so the width is 0.762 and x is 0.119,
                // centring the view.
                float scalewidth = 1.0f / scaleheight;

                Rect rect = attachedCamera.rect;

                rect.width = scalewidth;
                rect.height = 1.0f;
                rect.x = (1.0f - scalewidth) / 2.0f;
                rect.y = 0;

                attachedCamera.rect = rect;
            }
        }

        private Vector3 getMousePosition()
        {
            return Input.mousePosition;
        }

        void Update()
        {
       
        }
    }
}
