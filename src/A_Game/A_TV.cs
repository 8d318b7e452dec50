/*
 * Switches a television between on and off from an interact button. Play alternates between
 * StartPlay and StopPlay. Each of these swaps which screen renderer is shown, sets _interact._on,
 * starts or stops the VideoPlayer, and arms or disarms a trigger collider whose exit switches the
 * set off.
 */
using UnityEngine;
using UnityEngine.Video;

namespace A_Game
{
    public class A_TV : MonoBehaviour
    {
        [Header("Runtime")]
        public bool _playing;
        public string _curPlaying;

        [Header("Setup")]
        public A_Interact _interact;

        public VideoPlayer _player;

        public Renderer _tvScreenActive;
        public Material _mat_tvScreenActive;

        public Renderer _tvScreenDisable;
        public Material _mat_tvScreenDisable;

        public Collider _triggerStopTV;

        // Start is called before the first frame update
        void Start()
        {
            // Starts in the off state without the turn-off sound, since only Play plays that.
            StopPlay();
        }

        // Interact Button
        public void Play()
        {
            if (_playing == false)
            {
                StartPlay();
                return;
            }

            // TURN OFF
            if (_playing)
            {
                StopPlay();
                _interact.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.turnOff);
                return;
            }
        }

        // -------------------------------------------------- FUNCTION
        void StartPlay()
        {
            _interact._on = true;

            // ---------- activ TV
            _tvScreenDisable.gameObject.SetActive(false);
            _tvScreenDisable.material = _mat_tvScreenDisable;
            _tvScreenActive.gameObject.SetActive(true);
            _tvScreenActive.material = _mat_tvScreenActive;
            _interact.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.turnOn);

            // ---------- Play Video
            _playing = true;
            _player.Play();
            // Holds the assigned clip's name while playing. StopPlay resets it to an empty string.
            _curPlaying = _player.clip.name;
            // Armed only while playing. StopPlay and OnTriggerExit disarm it.
            _triggerStopTV.enabled = true;
        }
        void StopPlay()
        {
            _interact._on = false;

            // --------- off TV
            _tvScreenDisable.gameObject.SetActive(true);
            _tvScreenDisable.material = _mat_tvScreenDisable;
            _tvScreenActive.gameObject.SetActive(false);
            _tvScreenActive.material = _mat_tvScreenActive;

            // --------- Stop Video
            _playing = false;
            _player.Stop();
            _curPlaying = "";
            _triggerStopTV.enabled = false;
        }

        private void OnTriggerExit(Collider other)
        {
            // Any collider leaving the trigger turns the set off, with no tag check and no sound.
            if (_playing)
            {
                StopPlay();
            }

            _triggerStopTV.enabled = false;
        }
    }
}
