/*
 * Runs a repeating, timed supply drop near the player. StartTicTac resets the state and starts the
 * TicTac coroutine. TicTac waits a random delay, checks whether the player's situation allows a
 * drop, and then either calls CreateSupplyDrop or waits again. CreateSupplyDrop sends the airplane
 * diagonally toward a point above the player. Update moves the plane, spawns the drop on arrival,
 * sends the plane on and hides it at its second target. Once the spawned drop object is gone,
 * whether TicTacToAutoRemove or other code destroyed it, Update stops all coroutines and starts
 * the next cycle.
 */
using System.Collections;
using UnityEngine;

namespace A_Game
{
    public class A_SupplyDropEvent : MonoBehaviour
    {
        [Header("Setup")]
        public GameObject AIRPLANE;
        public AudioSource AIRPLANE_AS;

        public GameObject SUPPLY_DROP_PREFAB;
        public float _airplaneSpeed = 20;
        /// <summary>
        /// Offset on both X and Z. The plane starts this far behind the player on each axis, and
        /// after the drop it flies the same distance further on.
        /// </summary>
        public float AirplaneDistanceFromPlayer = 250;
        /// <summary>
        /// Flight height above the player's Y at creation time. The drop spawns this far below the
        /// plane, which puts it back at that Y.
        /// </summary>
        public float Vyska = 120;

        /// <summary>
        /// When true, TicTac waits within the GAME_SETUP minute range. When false, it waits
        /// WaitFrom..WaitTo, which are seconds.
        /// </summary>
        public bool useWaitTimeFromSetup = true;
        [Range(1f, 100f)]
        public float WaitFrom = 60;
        [Range(1f, 100f)]
        public float WaitTo = 120;

        [Header("Runtime")]
        public bool _active;
        /// <summary>
        /// False while the plane heads for the point above the player. True once the drop has
        /// spawned and the plane is flying out.
        /// </summary>
        public bool _droped;
        public Vector3 _airplaneTarget;
        public GameObject _activeSupplyDrop;
        /// <summary>
        /// Inspector switch. Update clears it and starts a flight at once, even while idle, because
        /// it is checked before the _active test.
        /// </summary>
        public bool _DEVdropNow;

        /// <summary>
        /// Set true only when TicTacToAutoRemove destroyed the drop. StartTicTac passes it to
        /// TicTac, which then uses the fixed 60-120 second wait.
        /// </summary>
        bool _autoRemoved;

        // Use this for initialization
        void Start()
        {
            _active = false;
            _droped = false;

            AIRPLANE_AS.Stop();
            AIRPLANE.SetActive(false);
            StartTicTac();
        }

        // Update is called once per frame
        void Update()
        {
            if (_DEVdropNow)
            {
                _DEVdropNow = false;
                CreateSupplyDrop();
            }

            // ------------------------------------------------
            // --- nothing will apply in this code
            // ------------------------------------------------
            if (_active == false)
            {
                return;
            }

            // ------------------------------------------------
            // fly
            // ------------------------------------------------
            if (AIRPLANE.activeSelf)
            {
                // MoveTowards lands exactly on the target once the remaining distance is below one
                // frame's step. That is what lets the exact equality checks below succeed.
                AIRPLANE.transform.position = Vector3.MoveTowards(AIRPLANE.transform.position, _airplaneTarget, Time.deltaTime * _airplaneSpeed);

                // LookRotation is skipped for a zero direction, which occurs on the frame the
                // plane sits on the target.
                if (_airplaneTarget - AIRPLANE.transform.position != Vector3.zero)
                {
                    AIRPLANE.transform.rotation = Quaternion.LookRotation(_airplaneTarget - AIRPLANE.transform.position);
                }
            }

            // ------------------------------------------------
            // find target
            // ------------------------------------------------
            if (_droped == false)
            {
                if (AIRPLANE.transform.position == _airplaneTarget)
                {
                    if (_droped == false)
                    {
                        // Example: player at (100, 10, 50), distance 250, Vyska 120. The plane
                        // starts at (-150, 130, -200), reaches (100, 130, 50), and the drop
                        // appears at (100, 10, 50), parented to this object.
                        _activeSupplyDrop = Instantiate(SUPPLY_DROP_PREFAB, new Vector3(_airplaneTarget.x, _airplaneTarget.y - Vyska, _airplaneTarget.z), Quaternion.identity, transform);
                        // Continues the same diagonal. In the example the new target is (350, 130,
                        // 300), where the plane is then hidden.
                        _airplaneTarget = new Vector3(_airplaneTarget.x + AirplaneDistanceFromPlayer, _airplaneTarget.y, _airplaneTarget.z + AirplaneDistanceFromPlayer);

                        _droped = true;

                        StartCoroutine(TicTacToAutoRemove());

                        // -------------------------------------------------- TUTORIAL
                        RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.TUTORIAL.TryShowTutorial(_tutorialType.SuplyDrop);
                        // -------------------------------------------------- TUTORIAL
                    }
                }
            }
            else
            {
                if (AIRPLANE.transform.position == _airplaneTarget)
                {
                    if (_droped)
                    {
                        AIRPLANE_AS.Stop();
                        AIRPLANE.SetActive(false);
                    }
                }

                // A destroyed Unity object compares equal to null, so this also fires once
                // TicTacToAutoRemove's Destroy has taken effect. StopAllCoroutines cancels any
                // pending auto-removal before the next cycle begins.
                if (_activeSupplyDrop == null)
                {
                    StopAllCoroutines();
                    StartTicTac();
                }
            }
        }

        // -------------------------------------------------- FUNCTIONS
        void CreateSupplyDrop()
        {
            // -------------------------------------------------- NOTIFY
            RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.SupplyDrop, null, null, null, 0f, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.none, null);

            // -------------------------------------------------- POSITION
            AIRPLANE.transform.position = new Vector3(
                RenroRix_tool_vars.GetCore().GetPlayerV3Position().x - AirplaneDistanceFromPlayer,
                RenroRix_tool_vars.GetCore().GetPlayerV3Position().y + Vyska,
                RenroRix_tool_vars.GetCore().GetPlayerV3Position().z - AirplaneDistanceFromPlayer);

            // The player position is read at call time, so later movement does not change the
            // target.
            _airplaneTarget = new Vector3(
                RenroRix_tool_vars.GetCore().GetPlayerV3Position().x,
                RenroRix_tool_vars.GetCore().GetPlayerV3Position().y + Vyska,
                RenroRix_tool_vars.GetCore().GetPlayerV3Position().z);

            // -------------------------------------------------- START
            AIRPLANE.SetActive(true);
            AIRPLANE_AS.Play();

            _active = true;
        }

        /// <summary>
        /// Returns to idle (plane hidden, sound stopped, drop reference cleared) and starts the
        /// wait. Update calls StopAllCoroutines before this, so only one timer runs.
        /// </summary>
        public void StartTicTac()
        {
            _active = false;
            _droped = false;
            AIRPLANE_AS.Stop();
            _activeSupplyDrop = null;
            AIRPLANE.SetActive(false);
            StartCoroutine(TicTac(_autoRemoved));
        }
        IEnumerator TicTac(bool _speedWait)
        {
            _autoRemoved = false;
            if (_speedWait)
            {
                yield return new WaitForSeconds(Random.Range(60f, 120f));
            }
            else
            {
                if (useWaitTimeFromSetup)
                {
                    // GAME_SETUP values are minutes. For example, 10 to 20 gives a wait of
                    // 600-1200 seconds.
                    yield return new WaitForSeconds(Random.Range(RenroRix_tool_vars.GetCore().GAME_SETUP.SupplyDropFromMinutes, RenroRix_tool_vars.GetCore().GAME_SETUP.SupplyDropToMinutes) * 60);
                }
                else
                {
                    yield return new WaitForSeconds(Random.Range(WaitFrom, WaitTo));
                }
            }


            // Any one of these conditions blocks the drop: core not ready or still waiting, player
            // underground, swimming, dungeon or underwater biome, tutorial quest active, in a
            // building area, only-survive-tool mode, or inside an interior.
            bool _ok = true;
            if (RenroRix_tool_vars.GetCore().A_CORE.READY == false)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().A_CORE.READY_Waiting)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore()._PlayerInUndeground)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().PlayerStats._swimming)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().BIOME == A_Core_Logic.Biome.DUNGEON)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().BIOME == A_Core_Logic.Biome.UNDERWATER)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().QUESTS.Q_STATES.Contains(_questSystemStates.Tutorial))
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().PlayerStats.IN_BUILDING_AREA)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().PlayerStats.ONLY_SURVIVE_TOOL)
            {
                _ok = false;
            }
            if (RenroRix_tool_vars.GetCore().WEATHER.insideInterier)
            {
                _ok = false;
            }

            if (_ok)
            {
                CreateSupplyDrop();
                yield return true;
            }
            else
            {
                // Blocked: the nested TicTac(true) waits another 60-120 seconds and repeats the
                // checks until a drop can start.
                yield return TicTac(true);
            }
        }
        IEnumerator TicTacToAutoRemove()
        {
            _autoRemoved = false;
            // Same minute range as the setup wait, times 60. This is how long a drop stays before
            // it is removed.
            yield return new WaitForSeconds(Random.Range(RenroRix_tool_vars.GetCore().GAME_SETUP.SupplyDropFromMinutes, RenroRix_tool_vars.GetCore().GAME_SETUP.SupplyDropToMinutes) * 60);
            // Set before Destroy so the following StartTicTac, which Update calls once the drop is
            // null, picks the short wait.
            _autoRemoved = true;

            Destroy(_activeSupplyDrop);
        }
    }
}
