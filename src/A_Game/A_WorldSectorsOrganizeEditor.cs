/*
 * Empty component marked to run in edit mode; it declares no members or behaviour.
 */
using UnityEngine;

namespace A_Game
{
    [ExecuteInEditMode]
    public class A_WorldSectorsOrganizeEditor : MonoBehaviour
    {
    }
}
