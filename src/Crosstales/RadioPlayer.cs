// The game's own half of RadioPlayer (the stock half stands in stubs/Crosstales/): whether it plays
// (_playing, read by A_Radio, A_VehicleMain and A_GameCore.StopAllRadios), and re-tuning, which
// stops the player and plays again after a delay (1 s unless the caller gives one; A_Radio gives
// 0.3 s); _restarted is true meanwhile, when A_Radio shows "Searching...".
// RestartŔadio keeps the letter U+0154 that its callers spell.
using System.Collections;
using UnityEngine;

namespace Crosstales.Radio
{
    public partial class RadioPlayer
    {
        public bool _playing;
        public bool _restarted;
        int restartTicket;

        partial void GAME_PlaybackStarted() { _playing = true; }

        // A Stop from outside while re-tuning cancels the pending restart.
        partial void GAME_PlaybackStopped()
        {
            _playing = false;
            if (_restarted) { _restarted = false; restartTicket++; }
        }

        public void RestartŔadio(float delay = 1f)
        {
            Stop();
            _restarted = true;
            StartCoroutine(RestartAfter(delay, ++restartTicket));
        }

        IEnumerator RestartAfter(float delay, int ticket)
        {
            yield return new WaitForSeconds(delay);
            if (ticket != restartTicket || !_restarted) yield break;
            _restarted = false;
            Play();
        }
    }
}
