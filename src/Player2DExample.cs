/*
 * Moves the object across the screen plane from joystick input each frame, turning its local up
 * toward the travel direction; zero input leaves it still and unturned.
 */
using UnityEngine;

public class Player2DExample : MonoBehaviour
{
    public float moveSpeed = 8f;
    public Joystick joystick;

    void Update()
    {
        Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;

        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
            transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        }
    }
}
