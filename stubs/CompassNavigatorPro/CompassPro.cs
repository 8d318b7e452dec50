// Stand-in for the Compass Navigator Pro asset (third-party, not in this repository; its enums,
// delegates and CompassProAPI are in src/CompassNavigatorPro): the compass bar and its points of
// interest keep what is set and draw nothing. The game's own members of CompassProPOI are the
// other half in src/CompassNavigatorPro/CompassProPOI.Game.cs.
using UnityEngine;

namespace CompassNavigatorPro
{
    public class CompassPro : MonoBehaviour
    {
        [Range(0, 1f)] public float alpha = 1f;
    }

    public partial class CompassProPOI : MonoBehaviour
    {
        public string title;
        public TITLE_VISIBILITY titleVisibility = TITLE_VISIBILITY.OnlyWhenVisited;
        public bool isVisible = true, hideWhenVisited, canBeVisited = true, isVisited;
        public string visitedText;
        public AudioClip visitedAudioClip;
        public float radius;
        public bool showAltTextNonVisited = true;
        public Sprite iconNonVisited, iconVisited;
        public Color iconNonVisitedColor = Color.white, iconVisitedColor = Color.white;
        public bool showPlayModeGizmo, clampPosition;
        public AudioClip beaconAudioClip;
        public bool dontDestroyOnLoad;
        public bool heartbeatEnabled;
        public AudioClip heartbeatAudioClip;
        public float heartbeatDistance = 20f;
        public AnimationCurve heartbeatInterval = AnimationCurve.Linear(0f, 0.25f, 1f, 3f);
    }
}
