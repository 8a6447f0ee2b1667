/*
 * Builds an off-centre perspective projection from the six frustum plane values in Start. It then
 * assigns that matrix to the main camera every LateUpdate, overriding the camera's own projection.
 * Inspector changes made after Start have no effect.
 */
using UnityEngine;

public class SetCameraSize : MonoBehaviour
{
    public float left;
    public float right;

    public float top;
    public float bottom;

    public float far;
    public float near;

    private Matrix4x4 m;

    void Start()
    {
        // Equal left and right, top and bottom, or far and near values divide by zero. For
        // example, left -1, right 1 and near 1 give A = 1 and C = 0.
        float A = ((2 * near) / (right - left));
        float B = ((2 * near) / (top - bottom));
        float C = ((right + left) / (right - left));
        float D = ((top + bottom) / (top - bottom));
        float E = -((far + near) / (far - near));
        float F = -((2 * far * near) / (far - near));
        float G = -1;

        m = new Matrix4x4();
        m[0, 0] = A;
        m[0, 1] = 0;
        m[0, 2] = C;
        m[0, 3] = 0;
        m[1, 0] = 0;
        m[1, 1] = B;
        m[1, 2] = D;
        m[1, 3] = 0;
        m[2, 0] = 0;
        m[2, 1] = 0;
        m[2, 2] = E;
        m[2, 3] = F;
        m[3, 0] = 0;
        m[3, 1] = 0;
        // A -1 in the bottom row copies -z into w for the perspective divide.
        m[3, 2] = G;
        m[3, 3] = 0;

       
    }

    void LateUpdate()
    {
        Camera.main.projectionMatrix = m;
    }
}
