/*
 * Drags a 2D rigidbody with the pointer. While a touch or the left mouse button is held, the
 * object follows the pointer in world space from its grab offset, and its height stays within 0.1
 * units of where it started.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    Camera main;
    Rigidbody2D rigidbody2;
    Vector2 yRange;
    public float MoveEdgeDis;
    bool keyDown;
    Vector2 keyPosOffset;
    void Start()
    {
        yRange.x = transform.position.y - 0.1f;
        yRange.y = transform.position.y + 0.1f;
        main = Camera.main;
        rigidbody2 = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        /// 获取输入的移动值
        Vector3? movement = null;
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            movement = touch.position;
        }
        // The mouse position overrides a touch when both are present.
        if (Input.GetKey(KeyCode.Mouse0))
        {
            movement = Input.mousePosition;
        }
        if (movement != null)
        {
            movement = main.ScreenToWorldPoint(movement.Value);

            // The offset is captured on the first held frame so the object does not jump to the
            // pointer. Example: an object at x 2 grabbed at x 0 and then dragged to x 1 ends at x
            // 3.
            if (!keyDown)
            {
                keyDown = true;
                keyPosOffset.x = transform.position.x - movement.Value.x;
                keyPosOffset.y = transform.position.y - movement.Value.y;
            }

            var pos = transform.position;
            var x = movement.Value.x + keyPosOffset.x;
            var y = movement.Value.y + keyPosOffset.y;
            y = Mathf.Clamp(y, yRange.x, yRange.y);
            pos.x = x;
            pos.y = y;
            rigidbody2.MovePosition(pos);
        }else
        {
            keyDown = false;
        }
    }
}
