/*
 * Moves the child named thumb toward the pointer while the button is held, limited to radius, and
 * re-centres it on release.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
    //摇杆半径
    public float radius = 80f;
    private Transform thumb;

    void Start()
    {
        thumb = transform.Find("thumb");
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Vector2 offset = Input.mousePosition - UICamera.currentCamera.WorldToScreenPoint(transform.position);
            // An offset of (120, 0) with radius 80 puts the thumb at (80, 0).
            thumb.localPosition = offset.magnitude > radius ? offset.normalized * radius : offset;
        }
        else
        {
            thumb.localPosition = Vector2.zero;
        }
    }
}
