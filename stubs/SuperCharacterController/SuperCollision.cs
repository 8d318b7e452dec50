// Stand-in for the Super Character Controller asset (third-party, not in this repository): the two
// types that the SuperCollision struct in src/SuperCollision.cs holds; nothing collides.
using UnityEngine;

public class SuperCollisionType : MonoBehaviour { }

public class CollisionSphere { }
