using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Two-finger pinch changes the orthographic size of Camera. A perspective camera is left
/// unchanged.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    public GameObject Camera;
    public Camera myCamera;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    public Animator _anim;
    bool isRunning;
    bool isClick = true;
    public GameObject TransBg;
    void Update()
    {

        // Zoom is disabled while TransBg is active in the hierarchy.
        if (TransBg.activeInHierarchy)
        {
            isClick = false;
        }
        else
        {
            isClick = true;
        }
        if (isClick)
        {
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

                // If the camera is orthographic...
                if (Camera.GetComponent<Camera>().orthographic)
                {

                    print("OrthoZoomSpeed" + orthoZoomSpeed + "deletaMagnitue"+ deltaMagnitudeDiff+"Size"+ Camera.GetComponent<Camera>().orthographicSize);
                    // ... change the orthographic size based on the change in distance between the touches.
                     Camera.GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

                    // Keep the orthographic size between 3 and 5.
                    if (Camera.GetComponent<Camera>().orthographicSize >= 3f)
                    {
                        Camera.GetComponent<Camera>().orthographicSize = Mathf.Min(Camera.GetComponent<Camera>().orthographicSize, 5f);
                    }
                    else
                    {
                        Camera.GetComponent<Camera>().orthographicSize = Mathf.Max(Camera.GetComponent<Camera>().orthographicSize, 3f);

                    }
                }
            }
        }
    

    }

    IEnumerator WaitForEndAnimation()
    {
        yield return new WaitForSeconds(1);

        isRunning = false;

    }

    void FixedUpdate()
    {

    }
}
