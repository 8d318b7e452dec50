/*
 * Empty Unity component with no fields or behavior of its own.
 */
using UnityEngine;


namespace TileWorld { 
    public class TileWorldAlgorithms : MonoBehaviour
    {
    }
}
