/*
 * Stores a preset of compass point-of-interest settings as an asset, so several points can share
 * one configuration. SetData pushes the preset onto a CompassProPOI by assigning each Base-section
 * field to the POI member of the same name. The Special-section fields are not part of that copy,
 * so they are read only by code that takes them straight from this asset.
 */
using UnityEngine;
using CompassNavigatorPro;

namespace A_Game
{
    [CreateAssetMenu (fileName = "WP", menuName = "GAME Scriptable Objects/New Waypoint", order = 1)]
    public class SO_Waypoints : ScriptableObject
    {
        [Header("Base")]
        public string title;
        public bool itsEnemy = false;
        public TITLE_VISIBILITY titleVisibility;
        public bool isVisible;
        public bool hideWhenVisited = false;

        public bool canBeVisited = true;

        /// <summary>
        /// SetData copies this flag as well, so applying the preset also sets the POI's visited
        /// state.
        /// </summary>
        public bool isVisited;

        public string visitedText;
        public AudioClip visitedAudioClip;

        public float radius;
        public bool showAltTextNonVisited = true;
        public Sprite iconNonVisited;
        public Color iconNonVisitedColor = Color.white;
        public Sprite iconVisited;
        public Color iconVisitedColor = Color.white;

        public bool showPlayModeGizmo = false;
        public bool clampPosition = false;

        public AudioClip beaconAudioClip;


        public bool dontDestroyOnLoad;
        public bool heartbeatEnabled;
        public AudioClip heartbeatAudioClip;
        public float heartbeatDistance = 20f;
        /// <summary>
        /// The default curve runs linearly from 0.25 at 0 to 3 at 1.
        /// </summary>
        public AnimationCurve heartbeatInterval = AnimationCurve.Linear(0f, 0.25f, 1f, 3f);


        [Header("Special")]
        public bool _specialVisibleDistance = true;
        /// <summary>
        /// Both distance ranges limit only the inspector sliders: up to 5000 for visibility and up
        /// to 300 for visiting.
        /// </summary>
        [Range(0, 5000)]
        public float _thisVisibleDistance = 500;
        [Range(0, 300)]
        public float _thisVisitedDistance = 10;
        public bool _unlimitedVisibleDistance;


        /// <summary>
        /// Overwrites every listed POI member on each call, so any runtime change to these members
        /// on the POI is replaced by the asset's values. That includes its visited state, which is
        /// reset to isVisited.
        /// </summary>
        public void SetData(CompassProPOI POI)
        {
            POI.title = title;
            POI.itsEnemy = itsEnemy;
            POI.titleVisibility = titleVisibility;
            POI.isVisible = isVisible;
            POI.hideWhenVisited = hideWhenVisited;
            POI.canBeVisited = canBeVisited;

            POI.isVisited= isVisited;

            POI.visitedText= visitedText;
            POI.visitedAudioClip= visitedAudioClip;

            POI.radius= radius;
            POI.showAltTextNonVisited= showAltTextNonVisited;
            POI.iconNonVisited= iconNonVisited;
            POI.iconNonVisitedColor= iconNonVisitedColor;
            POI.iconVisited= iconVisited;
            POI.iconVisitedColor= iconVisitedColor;
            POI.showPlayModeGizmo= showPlayModeGizmo;
            POI.clampPosition= clampPosition;
            POI.beaconAudioClip= beaconAudioClip;
            POI.dontDestroyOnLoad= dontDestroyOnLoad;
            POI.heartbeatEnabled= heartbeatEnabled;
            POI.heartbeatAudioClip= heartbeatAudioClip;
            POI.heartbeatDistance= heartbeatDistance;
            POI.heartbeatInterval = heartbeatInterval;


        }
    }
}
