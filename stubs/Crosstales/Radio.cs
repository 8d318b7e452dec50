// Stand-in for the Crosstales Radio asset (third-party, not in this repository): stations are kept
// by the manager and handed out in turn; the player keeps its station, plays on its AudioSource
// between Play and Stop and streams nothing, so no record is ever received. The game's own members
// of RadioPlayer are the other half in src/Crosstales/RadioPlayer.cs.
using System;
using System.Collections.Generic;
using UnityEngine;
using Crosstales.Radio.Model;

namespace Crosstales.Radio.Model
{
    [Serializable]
    public class RecordInfo
    {
        public string Title = "", Artist = "";
    }

    [Serializable]
    public class RadioStation
    {
        public string Name = "", Url = "";
        public List<RecordInfo> PlayedRecords = new List<RecordInfo>();
    }
}

namespace Crosstales.Radio
{
    public partial class RadioPlayer : MonoBehaviour
    {
        [SerializeField] RadioStation station = new RadioStation();
        AudioSource source;
        readonly RecordInfo noRecord = new RecordInfo();

        public RadioStation Station
        {
            get { return station; }
            set { station = value ?? new RadioStation(); }
        }

        public RadioStation CurrentStation
        {
            get { return Station; }
            set { Station = value; }
        }

        public RecordInfo RecordInfo
        {
            get { return station.PlayedRecords.Count > 0 ? station.PlayedRecords[station.PlayedRecords.Count - 1] : noRecord; }
        }

        public AudioSource Source
        {
            get
            {
                if (source == null) source = GetComponent<AudioSource>();
                if (source == null) source = gameObject.AddComponent<AudioSource>();
                return source;
            }
        }

        public bool isPlaying { get; private set; }

        // Hooks for the game's half (src/Crosstales/RadioPlayer.cs).
        partial void GAME_PlaybackStarted();
        partial void GAME_PlaybackStopped();

        public void Play()
        {
            isPlaying = true;
            Source.Play();
            GAME_PlaybackStarted();
        }

        public void Stop()
        {
            isPlaying = false;
            Source.Stop();
            GAME_PlaybackStopped();
        }
    }

    public class RadioManager : MonoBehaviour
    {
        public List<RadioStation> Stations = new List<RadioStation>();
        int index = -1;

        public RadioStation NextStation(bool random = false)
        {
            if (Stations.Count == 0) return null;
            index = random ? UnityEngine.Random.Range(0, Stations.Count) : (index + 1) % Stations.Count;
            return Stations[index];
        }

        public RadioStation PreviousStation(bool random = false)
        {
            if (Stations.Count == 0) return null;
            index = random ? UnityEngine.Random.Range(0, Stations.Count) : (index - 1 + Stations.Count) % Stations.Count;
            return Stations[index];
        }
    }
}
