/*
 * Measures the frame rate and shows it as coloured text. Each frame, Update adds one rate sample.
 * Every frequency seconds, a coroutine averages the samples, picks a colour and clears the sums.
 * Update writes the text and colour only when they have changed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RenroRix_CameraResolutionScaler : MonoBehaviour {
    public bool updateColor = true;
    public float frequency = 0.5f;
    public int nbDecimal = 1;

    [Header ("FPS Calculate")]
    public bool SHOW;
    public Canvas ME_CANVAS;
    public Text FPSinfo;
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    
    public float sFPS;  // The Return of FPS

    Color color = Color.white;
    Color ColorCache = Color.white;


    float _fps = 60f;
    float FPSCache;
	
    void Start() {
        StartCoroutine(FPSCalculate());
    }

    void Update() {
        FPSUpdate();
    }

    void FPSUpdate() {
        // Dividing one by the unscaled deltaTime gives the unscaled rate: for example,
        // an unscaled deltaTime of 0.02 gives 50.
        accum += 1f / Time.unscaledDeltaTime;
        ++frames;
        /*/TEXT SHOW| HIDE - Used when SHOW = true */
        ME_CANVAS.gameObject.SetActive(SHOW);

        if (!SHOW) {
            if (FPSinfo.gameObject.activeSelf) {
                FPSinfo.gameObject.SetActive(false);
            }
            return;
        }
        if (!FPSinfo.gameObject.activeSelf) {
            FPSinfo.gameObject.SetActive(true);
        }
        
        
        /*/TEXT COLOR */
        if (ColorCache != color) {
            FPSinfo.color = updateColor ? color : Color.white;
            ColorCache = color;
        }
        /*/TEXT FPS */
        if (FPSCache != _fps) {
            FPSinfo.text = _fps.ToString("F0") + " FPS";
            FPSCache = _fps;
        }
    }

    IEnumerator FPSCalculate() {
		while (true) {
			// The coroutine runs before the first Update, so on this first pass frames is 0 and
			// 0/0 yields NaN until the next interval.
			_fps = accum / frames;
            /*/Add for use as a function */
            sFPS = _fps;
			// At 24 and above the colour is green, above 12 up to 24 it is yellow, and at 12 or
			// below it is red.
			color = (_fps >= 24) ? Color.green : ((_fps > 12) ? Color.yellow : Color.red);
			accum = 0.0f;
			frames = 0;
            yield return new WaitForSeconds(frequency);
		}
    }
}
