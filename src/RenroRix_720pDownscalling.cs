/*
 * Lowers the render resolution by sending the main camera into a 720p or 900p render texture,
 * while activating a matching canvas and a second camera; turning it off makes the main camera
 * draw straight to the screen again. Start instantiates both canvases once and, if Show_UI is set,
 * wires two scene toggles that each turn their own mode on or off. runP holds a readable label of
 * the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenroRix_720pDownscalling : MonoBehaviour {

    [Header("Runtime")]
    bool DownscaleRun;
    public bool Show_UI;
    public GameObject Runtime_DS_Canvas720p;
    public GameObject Runtime_DS_Canvas900p;
    public GameObject Runtime_DS_CanvasAuto;
    public string runP; 


    [Header("SetUp")]
    public Camera MAIN_CAMERA;
    public Camera FAKE_CAMERA;

    [Header("Prefabs")]
    public RenderTexture RT720p;
    public GameObject DownScaleCanvas720p;
    public RenderTexture RT900p;
    public GameObject DownScaleCanvas900p;

    Toggle Check720p;
    Toggle Check900p;

    void Start () {
        runP = "FHD 1080p";
        // Both the instantiation and the toggle wiring depend only on the 720p field being
        // unassigned, so an assigned 720p canvas also skips the 900p instantiate and the toggle
        // setup.
        if (Runtime_DS_Canvas720p == null) {
            Runtime_DS_Canvas720p = Instantiate(DownScaleCanvas720p);
            Runtime_DS_Canvas900p = Instantiate(DownScaleCanvas900p);

            if (Show_UI) {
                // The toggles are found by their exact object names, so renaming them in the scene
                // breaks this lookup.
                Check720p = GameObject.Find("Toggle (DownScale UI 720p)").GetComponent<Toggle>();
                Check720p.isOn = DownscaleRun;
                Check720p.onValueChanged.AddListener(delegate {
                    DownscaleChange720(Check720p, 720);
                });

                Check900p = GameObject.Find("Toggle (DownScale UI 900p)").GetComponent<Toggle>();
                Check900p.isOn = DownscaleRun;
                Check900p.onValueChanged.AddListener(delegate {
                    DownscaleChange900(Check900p, 900);
                });
            }
        }
    }

    void DownscaleChange720(Toggle change, int var){
        // Setting the other toggle's isOn also invokes that toggle's listener. Which action runs
        // here is chosen from the new value of the toggle.
        if (change.isOn && Check900p.isOn) {
            Check900p.isOn = false;
        }
        if (!change.isOn) {
            DownscaleOff(var);
        } else {
            DownscaleOn(var);
        }
    }

    void DownscaleChange900(Toggle change, int var) {
        if (change.isOn && Check720p.isOn) {
            Check720p.isOn = false;
        }
        if (!change.isOn) {
            DownscaleOff(var);
        } else {
            DownscaleOn(var);
        }
    }

    /// <summary>
    /// Both modes share FAKE_CAMERA, and each branch deactivates the other canvas so that only one
    /// downscale canvas is active. A value other than 720 or 900 changes nothing but still returns
    /// true.
    /// </summary>
    bool DownscaleOn(int var){
        if (var == 720) {
            
            Runtime_DS_Canvas720p.SetActive(true);
            FAKE_CAMERA.gameObject.SetActive(true);
            // Once targetTexture is set, the main camera renders into RT720p instead of to the
            // screen.
            MAIN_CAMERA.targetTexture = RT720p;
            DownscaleRun = true;

            Runtime_DS_Canvas900p.SetActive(false);
            runP = "FHD 1080p forced to HD 720p";
        }
        if (var == 900) {

            Runtime_DS_Canvas900p.SetActive(true);
            FAKE_CAMERA.gameObject.SetActive(true);
            MAIN_CAMERA.targetTexture = RT900p;
            DownscaleRun = true;

            Runtime_DS_Canvas720p.SetActive(false);
            runP = "FHD 1080p forced to HD+ 900p";
        }
        return true;
    }

    /// <summary>
    /// Either value performs the same reset, and runP is set back to the default label even for
    /// other values.
    /// </summary>
    bool DownscaleOff(int var){
        if (var == 720) {
            
            Runtime_DS_Canvas720p.SetActive(false);
            FAKE_CAMERA.gameObject.SetActive(false);
            MAIN_CAMERA.targetTexture = null;
            DownscaleRun = false;

            Runtime_DS_Canvas900p.SetActive(false);
        }
        if (var == 900) {
            
            Runtime_DS_Canvas900p.SetActive(false);
            FAKE_CAMERA.gameObject.SetActive(false);
            MAIN_CAMERA.targetTexture = null;
            DownscaleRun = false;

            Runtime_DS_Canvas720p.SetActive(false);
        }
        runP = "FHD 1080p";
        return true;
    }
}
