/*
 * Tilts this object toward the mouse, easing its local rotation away from the starting rotation by
 * at most range degrees on each axis.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{


    Transform mTrans;
    Quaternion mStart;
    public Vector2 range = new Vector2(5f, 3f);
    Vector2 mRot = Vector2.zero;
    void Start()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    void Update()
    {
        Vector3 pos = Input.mousePosition;
        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;
        // The offset from screen centre is scaled to -1..1; for example, a cursor three quarters
        // across the screen gives 0.5.
        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);
        // The vertical offset, negated, sets pitch and the horizontal offset sets yaw, so for x =
        // 1 the yaw is 5 degrees.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }

}
