/*
 * Plays the scene's effects and music through static calls that all go through Instance, the
 * SoundManager that awoke last, so one must have awoken first. An effect value picks an
 * AudioSource by its position, and a music value picks one of two sources that the state plays,
 * pauses, unpauses or stops.
 */
using UnityEngine;

namespace SingleSceneTemplate
{
    /// <summary>
    /// the scene's sound effects and music
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;

        public enum FX { ButtonClick, GlassBreak, Alert, Fire }
        public enum Music { MainMenu, GamePlay }
        public enum MusicState { Play, Pause, UnPause, Stop }

        public AudioSource buttonClick;
        public AudioSource glassBreak;
        public AudioSource alert;
        public AudioSource fire;
        public AudioSource mainMenuMusic;
        public AudioSource gamePlayMusic;

        void Awake()
        {
            Instance = this;
        }

        AudioSource FXSource(FX fx)
        {
            // The array order must follow the FX enum: Fire is 3, the fourth entry, fire.
            return new[] { buttonClick, glassBreak, alert, fire }[(int)fx];
        }

        public static void PlayFX(FX fx)
        {
            Instance.FXSource(fx).Play();
        }

        public static void StopFX(FX fx)
        {
            Instance.FXSource(fx).Stop();
        }

        public static void SetMusic(Music music, MusicState state)
        {
            // Any value other than MainMenu selects gamePlayMusic.
            AudioSource source = music == Music.MainMenu ? Instance.mainMenuMusic : Instance.gamePlayMusic;
            switch (state)
            {
                case MusicState.Play:
                    source.Play();
                    break;
                case MusicState.Pause:
                    source.Pause();
                    break;
                case MusicState.UnPause:
                    source.UnPause();
                    break;
                case MusicState.Stop:
                    source.Stop();
                    break;
            }
        }
    }
}
