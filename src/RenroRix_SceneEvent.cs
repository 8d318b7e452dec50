/*
 * Declares a component whose Start and Update callbacks hold no statements, so it does nothing.
 */
using UnityEngine;

public class RenroRix_SceneEvent : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
