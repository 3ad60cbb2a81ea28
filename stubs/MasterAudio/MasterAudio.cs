// Stand-in for Dark Tonic's MasterAudio plug-in: no audio device here, it records what plays.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static readonly List<string> played = new List<string>();
        public static string currentPlaylist = string.Empty;

        static MasterAudio()
        {
            EngineLoop.ResetHooks += () =>
            {
                played.Clear();
                currentPlaylist = string.Empty;
            };
        }

        /// <summary>
        /// Ignores volumePercentage and always returns true, unlike MasterAudio, which returns
        /// false when nothing plays.
        /// </summary>
        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f)
        {
            played.Add(sType);
            return true;
        }

        public static void StartPlaylist(string playlistName)
        {
            currentPlaylist = playlistName;
        }

        public static void StopPlaylist()
        {
            currentPlaylist = string.Empty;
        }
    }
}
