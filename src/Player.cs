/*
 * At start, looks up the PlayerController on this object and the first Camera among its children.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public A_Game.A_PlayerController playerController;
    public Camera camera;

    private void Start()
    {
        playerController = GetComponent<A_Game.A_PlayerController>();
        camera = GetComponentInChildren<Camera>();
    }

    private void Update()
    {
        
    }
}
