/*
 * A cutscene camera path: PlayPath moves the selected camera through the points, from the first to
 * the last, over the given seconds, then tells its A_CutScenePathSetting that the path has ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class CPC_CameraPath : MonoBehaviour
    {
        public List<Transform> points = new List<Transform>();
        public Camera selectedCamera;
        [HideInInspector] public A_CutScenePathSetting _meSetting;

        public void PlayPath(float _time)
        {
            StopAllCoroutines();
            StartCoroutine(FollowPath(_time));
        }

        IEnumerator FollowPath(float _time)
        {
            float _t = 0f;
            while (_t < _time)
            {
                _t += Time.deltaTime;
                SetCamera(Mathf.Clamp01(_t / _time));
                yield return null;
            }
            if (_meSetting != null) _meSetting.StopCutScene();
        }

        void SetCamera(float _part)
        {
            if (selectedCamera == null || points.Count == 0) return;
            float _pos = _part * (points.Count - 1);
            int _i = Mathf.Min(Mathf.FloorToInt(_pos), points.Count - 1);
            int _next = Mathf.Min(_i + 1, points.Count - 1);
            selectedCamera.transform.position = Vector3.Lerp(points[_i].position, points[_next].position, _pos - _i);
            selectedCamera.transform.rotation = Quaternion.Slerp(points[_i].rotation, points[_next].rotation, _pos - _i);
        }
    }
}
