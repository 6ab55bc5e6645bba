/*
 * Spins this object and its "Sprite" child in opposite directions at one random speed per object.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    private Transform child;
    private int dir;
    private float speed;

    void Start()
    {
        child = transform.Find("Sprite");
        // Integer Random.Range excludes the maximum, so speed is 30–149 degrees per second.
        speed = Random.Range(30, 150);
        dir = Random.Range(0, 2);
        if (dir == 0)
            dir = -1;
        speed *= dir;
        // Reparenting the child to this object's parent makes its rotation independent of this
        // object's.
        child.parent = transform.parent;
    }

    void Update()
    {
        child.Rotate(transform.forward * Time.deltaTime * speed);
        transform.Rotate(transform.forward * Time.deltaTime * -speed);
    }
}
