/*
 * At start, looks up the PlayerController on this object and the first Camera among its children.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public PlayerController playerController;
    public Camera camera;

    private void Start()
    {
        playerController = GetComponent<PlayerController>();
        camera = GetComponentInChildren<Camera>();
    }

    private void Update()
    {
        
    }
}
