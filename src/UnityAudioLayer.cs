using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Plays the game's sounds and music through the engine. A cue is a SoundEffect value and a
    /// track a MusicClip value; each has a clip named after it. Cues take turns over a ring of
    /// sources at volume_fx * SOUND_VOLUME_MODIFIER * volume, with the pitch offset added to 1.
    /// Positional cues are panned by their distance left or right of the listener.
    /// </summary>
    public class UnityAudioLayer : MonoBehaviour
    {
        public static float SOUND_VOLUME_MODIFIER = 0.89f;
        public static float MUSIC_VOLUME_MODIFIER = 0.8f;
        public const int NUM_SOURCES = 16;
        /// <summary>A cue this far left or right of the listener is panned fully to that side.</summary>
        public const float PAN_DISTANCE = 600f;

        public float volume_fx = 1f;
        public bool music_enabled = true;
        public AudioClip[] sound_clips;
        public AudioClip[] music_clips;
        public AudioSource[] sources;
        public AudioSource music;
        public int music_track = -1;
        int next_source;
        Vector2 listener;
        float sfx_level = 1f;
        float music_level;
        float music_max = 1f;

        /// <summary>Makes a silent placeholder clip for every cue and track, and the sources.</summary>
        public void InitAudio()
        {
            sound_clips = new AudioClip[(int)SoundEffect.NUM_SOUNDEFFECTS];
            for (int i = 0; i < sound_clips.Length; i++)
            {
                sound_clips[i] = AudioClip.Create(((SoundEffect)i).ToString(), 4410, 1, 44100, false);
            }
            music_clips = new AudioClip[(int)MusicClip.NUM_MUSIC_CLIPS];
            for (int i = 0; i < music_clips.Length; i++)
            {
                music_clips[i] = AudioClip.Create(((MusicClip)i).ToString(), 44100, 2, 44100, true);
            }
            sources = new AudioSource[NUM_SOURCES];
            for (int i = 0; i < NUM_SOURCES; i++)
            {
                sources[i] = gameObject.AddComponent<AudioSource>();
            }
            music = gameObject.AddComponent<AudioSource>();
            music.loop = true;
        }

        public void PlayCue(int cue, float volume = 1f, float pitch = 0f)
        {
            Play(cue, volume, pitch, 0f);
        }

        public void PlayCuePos(int cue, Vector2 pos, float volume, float pitch)
        {
            Play(cue, volume, pitch, Mathf.Clamp((pos.x - listener.x) / PAN_DISTANCE, -1f, 1f));
        }

        void Play(int cue, float volume, float pitch, float pan)
        {
            if (sfx_level <= 0f)
            {
                return;
            }
            AudioSource s = sources[next_source];
            next_source = (next_source + 1) % NUM_SOURCES;
            s.clip = sound_clips[cue];
            s.volume = sfx_level * volume;
            s.pitch = 1f + pitch;
            s.panStereo = pan;
            s.Play();
        }

        /// <summary>The listener follows the game camera's centre.</summary>
        public void UpdateCamera(Vector2 center)
        {
            listener = center;
        }

        /// <summary>Takes the sound-effect level from volume_fx and SOUND_VOLUME_MODIFIER.</summary>
        public void InitVolumeLevels()
        {
            sfx_level = volume_fx * SOUND_VOLUME_MODIFIER;
        }

        /// <summary>Takes the music level from music_enabled and MUSIC_VOLUME_MODIFIER; off stops the music.</summary>
        public void InitMusicVolume()
        {
            music_max = music_enabled ? MUSIC_VOLUME_MODIFIER : 0f;
            music.volume = music_max * music_level;
            if (!music_enabled)
            {
                music.Stop();
            }
        }

        /// <summary>v is the game's fade and ramp, 0..1, applied under the option level.</summary>
        public void AdjustMusicVolume(float v)
        {
            music_level = v;
            music.volume = music_max * music_level;
        }

        /// <summary>
        /// Starts a track, unless it is already the one playing and force is false. With music off
        /// the track is only remembered, for PlayCurrentTrack.
        /// </summary>
        public void PlayMusic(int track, bool force)
        {
            if (track == music_track && music.isPlaying && !force)
            {
                return;
            }
            music_track = track;
            if (music_enabled)
            {
                PlayCurrentTrack();
            }
        }

        public void PlayCurrentTrack()
        {
            if (music_track < 0)
            {
                return;
            }
            music.clip = music_clips[music_track];
            music.volume = music_max * music_level;
            music.Play();
        }
    }
}
