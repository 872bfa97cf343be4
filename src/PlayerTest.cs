/*
 * Moves a 2D rigidbody with the keyboard axes at speedH and speedV units per second.
 */
using UnityEngine;

public class PlayerTest : MonoBehaviour
{
    Rigidbody2D rigidbody2;
    public float speedH;
    public float speedV = 1;
    void Start()
    {
        rigidbody2 = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        var h = Input.GetAxisRaw("Horizontal");
        var v = Input.GetAxisRaw("Vertical");
        var tar = Vector2.right * h * speedH
            + Vector2.up * v * speedV;
        // Example: speedH 2 at 60 frames per second moves about 0.033 units per frame.
        tar *= Time.deltaTime;
        rigidbody2.MovePosition((Vector2)transform.position + tar);
    }
}
