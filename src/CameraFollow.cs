/*
 * Each frame after movement, eases the camera toward the player by Time.deltaTime*6 of the
 * remaining distance.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform player; 

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    
    void LateUpdate()
    {
        transform.position = Vector2.Lerp(transform.position,player.position,Time.deltaTime*6);
    }
}
