/*
 * Pushes an object once: Move slides it by MoveOffset (in its parent's space) at Speed units per
 * second, and _moveFinish tells that it has arrived; after that it moves no more.
 */
using System.Collections;
using UnityEngine;

public class RenroRix_MoveObject : MonoBehaviour
{
    public Vector3 MoveOffset;
    public float Speed = 1f;
    public bool _moveFinish;
    bool _moving;

    public void Move()
    {
        if (_moveFinish || _moving) return;
        _moving = true;
        StartCoroutine(Moving(transform.localPosition + MoveOffset));
    }

    IEnumerator Moving(Vector3 _target)
    {
        while (transform.localPosition != _target)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, _target, Speed * Time.deltaTime);
            yield return null;
        }
        _moving = false;
        _moveFinish = true;
    }
}
