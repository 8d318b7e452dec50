/*
 * Fades a CanvasGroup's alpha between 0 and 1 over frames. Show and Hide only set the speed, the
 * mode flags and _run; Update then steps the alpha each frame and stops once it reaches 0 or 1.
 * With auto-unhide set, reaching either end starts the opposite fade, so the panel keeps pulsing.
 * Slow motion sets the global time scale to 0.6 while fading in and restores 1 at full alpha.
 */
using UnityEngine;

public class A_CanvasAlpha : MonoBehaviour {

    public CanvasGroup _this;

    public bool ShowOnStart;
    public bool _run;
    public bool _show;

    float _speed = 1f;

    bool _autoUnhide;
    float _autoUnhideSpeed = 1f;

    bool _slowMotion;

    void Start() {
        // Alpha is forced to 0 here so that ShowOnStart always fades in from fully hidden.
        _this.alpha = 0f;

        if (ShowOnStart) {
            Show();
        }
    }

    // Update is called once per frame
    void Update() {
        if (!_run) {
            return;
        }
        
        if (_show) {
            if (_slowMotion) {
                Time.timeScale = 0.6f;
            }
            // Alpha changes by deltaTime × _speed each frame, so at speed 1 a full fade takes
            // about one second of scaled time. Because deltaTime is scaled, slow motion also
            // stretches the fade: at a time scale of 0.6 it takes about 1.67 real seconds.
            _this.alpha += 1f * (Time.deltaTime * _speed);
            if (_this.alpha >= 1f) {
                _run = false;
                if (_slowMotion) {
                    _slowMotion = false;
                    Time.timeScale = 1f;
                }
                if (_autoUnhide) {
                    Hide(_autoUnhideSpeed);
                }
            }
        }
        // This is a separate check rather than an else, so when the fade-in branch has just called
        // Hide, the first fade-out step runs in the same frame.
        if (!_show) {
            _this.alpha -= 1f * (Time.deltaTime * _speed);
            if (_this.alpha <= 0f) {
                _run = false;
                if (_autoUnhide) {
                    Show(_autoUnhideSpeed);
                }
            }
        }
    }

    // Use this function to show the stats for this object
    public void Show(float _s = 1f, bool _aU = false, float _aUSpeed = 0f, bool _sM = false) {

        // No need to run the animation, if fully displayed
        if (_this.alpha >= 1f) {
            // If the panel is already fully shown, no fade starts and the new arguments are
            // ignored; a pending auto-unhide hides it at the previous speed instead.
            _run = false;
            if (_autoUnhide) {
                Hide(_speed);
            }
            return;
        }

        _speed = _s;
        _autoUnhide = _aU;
        // A zero or negative auto speed falls back to the fade speed _s.
        _autoUnhideSpeed = _aUSpeed > 0f ? _aUSpeed : _s;
        _slowMotion = _sM;

        _run = true;
        _show = true;
    }

    // Use this function to hide the stats for this object
    public void Hide(float _s = 1f, bool _aU = false, float _aUSpeed = 0f) {

        if (_slowMotion) {
            _slowMotion = false;
            Time.timeScale = 1f;
        }

        // No need to run the animation if stats are already hidden
        if (_this.alpha <= 0f) {
            _run = false;
            if (_autoUnhide) {
                Show(_speed);
            }
            return;
        }
        
        _speed = _s;
        _autoUnhide = _aU;
        _autoUnhideSpeed = _aUSpeed > 0f ? _aUSpeed : _s;

        _run = true;
        _show = false;
    }

    // Easy function to call if you don't know which of the two it will be
    public void ShowOrHide(bool _show, float _s = 1f, bool _aU = false) {
        if (_show) {
            // Only the speed and the auto-unhide flag are passed, so the auto speed follows _s and
            // slow motion is never requested from here.
            Show(_s, _aU);
        }
        if (!_show) {
            Hide(_s, _aU);
        }
    }
}
