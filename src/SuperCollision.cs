/*
 * A struct recording one contact's type, object, point and normal; assignment copies it, and
 * gameObject starts null.
 */
using UnityEngine;
using A_Core;

public struct SuperCollision
{
    public SuperCollisionType superCollisionType;
    public GameObject gameObject;
    public CollisionSphere collisionSphere;
    public Vector3 point;
    public Vector3 normal;
}
