/*
 * Fits this camera's viewport to the screen area between two world-space markers as seen by
 * sourceCamera, recomputing it in every LateUpdate. ExecuteInEditMode makes it run in the editor
 * as well. The orthographic size follows the rect's height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;
    private Camera mCam;
    private void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null)
        {
            // Without an assigned source, the main camera is used.
            sourceCamera = Camera.main;
        }
    }
    private void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 topLeftPoint = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bottomRightPoint = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // On a 1000x500 screen, with topLeft at (100,400) and bottomRight at (600,100), the
            // rect is x 0.1, y 0.2, width 0.5 and height 0.6.
            Rect rect = new Rect(topLeftPoint.x / Screen.width, bottomRightPoint.y / Screen.height, (bottomRightPoint.x - topLeftPoint.x) / Screen.width, (topLeftPoint.y - bottomRightPoint.y) / Screen.height);
            // With fullSize 1 and a height of 0.6, the orthographic size becomes 0.6.
            float size = fullSize * rect.height;
            // Values are written only when they change.
            if (rect != mCam.rect)
            {
                mCam.rect = rect;
            }
            if (mCam.orthographicSize != size)
            {
                mCam.orthographicSize = size;
            }
        }
    }
}
