/*
 * Spins the object every frame by rotation degrees per second in the chosen space, and skips
 * frames while its mesh renderer is not visible to any camera.
 */
using UnityEngine;

public class RenroRix_Rotate : MonoBehaviour
{
    public Vector3 rotation;
    public Space space = Space.Self;
    MeshRenderer _renderer;

    void Awake()
    {
        _renderer = gameObject.GetComponent<MeshRenderer>();
    }

    void Update()
    {
        if (!_renderer.isVisible) { return; }
        transform.Rotate(rotation * Time.deltaTime, space);
    }
}
