/*
 * Male is 0, so an uninitialized A_Sex field reads as Male.
 */
using UnityEngine;
using A_Core;
using A_Game;

namespace A_Game
{
    public enum A_Sex  {Male,Female}
}
