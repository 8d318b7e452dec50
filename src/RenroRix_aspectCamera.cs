/*
 * Letterboxes or pillarboxes the camera to a 2.40 aspect ratio by shrinking its viewport rect, and
 * shows UI_Bars while this is active. Activate works as a toggle: it applies the crop when
 * inactive and calls Deactivate otherwise. Deactivate restores the original rect and widens the
 * field of view instead.
 */
using UnityEngine;

public class RenroRix_aspectCamera : MonoBehaviour {
    [Header ("Setup")]
    public bool ActiveOnStart = true;
    float _fovDefault = 60f;
    float _targetaspect = 2.40f;

    bool _active;
    [Header ("Content")]
    public GameObject UI_Bars;
    Camera _camera;
    Rect _rectDefault;

    float _windowaspect;
    float _scaleheight;

    void Start() {
        _camera = GetComponent<Camera>();
        _rectDefault = _camera.rect;
        // The aspect values are computed here as well because Deactivate uses _scaleheight, which
        // would still be 0 if Start went straight to Deactivate.
        _windowaspect = (float) Screen.width / (float) Screen.height;
        _scaleheight = _windowaspect / _targetaspect;

        if (ActiveOnStart) {
            Activate();
        } else {
            Deactivate();
        }
    }

    public void Activate() {
        if (!_active) {
            UI_Bars.SetActive(true);
            _camera.fieldOfView = _fovDefault;
            CalculateAspect();
            _active = true;

        } else if (_active) {
            Deactivate();
        }
    }

    void Deactivate() {
        UI_Bars.SetActive(false);
        // The field of view grows as the window gets narrower than 2.40. For example, at 16:9
        // scaleheight is 0.741, so the field of view is ceil(1.259 × 60) = 76.
        _camera.fieldOfView = Mathf.CeilToInt((2-_scaleheight) * _fovDefault);
        _camera.rect = _rectDefault;
        _active = false;
    }

    void CalculateAspect() {
        _windowaspect = (float) Screen.width / (float) Screen.height;
        _scaleheight = _windowaspect / _targetaspect;

        // When the window is narrower than the target, the viewport keeps full width and its
        // height is cut and centred; at 16:9 this gives a height of 0.741 and y = 0.130.
        if (_scaleheight < 1f) {
            Rect _rect = _camera.rect;
            _rect.width = 1f;
            _rect.height = _scaleheight;
            _rect.x = 0f;
            _rect.y = (1f - _scaleheight)/2f;
            _camera.rect = _rect;
        }
        else {
            // When the window is wider than the target, the viewport keeps full height and its
            // width is cut to 1/scaleheight and centred.
            float _scalewidth = 1f / _scaleheight;
            Rect _rect = _camera.rect;
            _rect.width = _scalewidth;
            _rect.height = 1f;
            _rect.x = (1f - _scalewidth)/2f;
            _rect.y = 0f;
            _camera.rect = _rect;
        }
    }
}
