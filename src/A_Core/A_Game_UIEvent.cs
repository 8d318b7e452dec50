/*
 * A serializable UnityEvent with no arguments, so callbacks can be stored on components.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using System.Runtime.CompilerServices;
using static UnityEngine.UI.Image;


namespace A_Core
{
    [Serializable]
    public class A_Game_UIEvent : UnityEvent { }
}
