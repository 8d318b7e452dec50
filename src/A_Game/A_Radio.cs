/*
 * Switches a radio on and off through an interactable object and keeps the core's list of active
 * radios and the interactable's on flag in step with the player. Play toggles playback, ReTune
 * moves to the next station, and Update mirrors the playing state while the radio is ready.
 * Leaving the trigger, disabling or destroying the object stops it.
 */
using Crosstales.Radio;
using UnityEngine;

namespace A_Game
{
    public class A_Radio : MonoBehaviour
    {
        public A_Interact       _interact;
        public RadioPlayer      _radioPlayer;
        private bool            _ready;

        private void Update()
        {
            if (!_ready)
            {
                return;
            }

            // Forced to 0 each ready frame, so the radio plays as non-positional 2D sound.
            if (_radioPlayer.Source.spatialBlend != 0)
            {
                _radioPlayer.Source.spatialBlend = 0;
            }

            // Mirrors playback into the interactable so that ReTune and RadioEnd see the current
            // state.
            _interact._on = _radioPlayer._playing;
        }

        /// <summary>
        /// Registers the player with the core once and acts as a toggle: it starts an idle radio
        /// and stops a playing one. A restart in progress leaves both branches untaken.
        /// </summary>
        public void Play()
        {
            if (!_interact.CORE._radios.Contains(_radioPlayer))
            {
                _interact.CORE._radios.Add(_radioPlayer);
            }

            _ready = true;

            if (!_radioPlayer._playing && !_radioPlayer._restarted)
            {
                // A station with an empty name gets the next station from the manager and a
                // restart with a 0.3 delay instead of a direct play.
                if (_radioPlayer.Station.Name == "")
                {
                    _interact.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.turnOn);
                    _radioPlayer.CurrentStation = _interact.CORE._radioManager.NextStation(false);
                    _radioPlayer.RestartŔadio(0.3f);
                    return;
                }

                _interact.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.turnOn);
                _radioPlayer.Play();
            }
            else
            if (_radioPlayer._playing && !_radioPlayer._restarted)
            {
                // Playing and not restarting means the player turned it off.
                _interact.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.turnOff);
                RadioEnd();
            }
        }

        /// <summary>
        /// Does nothing unless the interactable is marked on.
        /// </summary>
        public void ReTune()
        {
            if (!_interact._on)
            {
                return;
            }

            _interact.CORE.PLAYER_INTERACT.PlayAudio(_sound_family.turnOn);
            _radioPlayer.CurrentStation = _interact.CORE._radioManager.NextStation(false);
            _radioPlayer.RestartŔadio(0.3f);
        }

        /// <summary>
        /// Returns an empty string with no core or when idle, "Searching..." during a restart, and
        /// otherwise the station name, followed by the title and artist once the station has played
        /// a record.
        /// </summary>
        public string CurPlaying()
        {
            if (_interact.CORE == null)
            {
                return "";
            }

            if (!_radioPlayer._playing)
            {
                if (!_radioPlayer._restarted)
                {
                    return "";
                }
                
                return "Searching...";
            }

            string _out = _radioPlayer.Station.Name;

            if (_radioPlayer.CurrentStation.PlayedRecords.Count > 0)
            {
                _out = _out + " - " + _radioPlayer.RecordInfo.Title + " - " + _radioPlayer.RecordInfo.Artist;
            }
            else
            {
                _out = _out ?? "";
            }

            

            return _out;
        }

        private void OnTriggerExit(Collider other)
        {
            RadioEnd();
        }

        private void OnDestroy()
        {
            RadioEnd();
        }

        private void OnDisable()
        {
            RadioEnd();
        }

        /// <summary>
        /// Clears _ready first so Update stops mirroring state. It stops and unregisters only a
        /// radio that is on or restarting, so repeated calls from exit, disable and destroy do no
        /// further work.
        /// </summary>
        private void RadioEnd()
        {
            _ready = false;

            if (_interact._on || _radioPlayer._restarted)
            {
                _radioPlayer.Stop();
                _interact._on = false;

                if (_interact.CORE._radios.Contains(_radioPlayer))
                {
                    _interact.CORE._radios.Remove(_radioPlayer);
                }
            }
        }
        
    }
}
