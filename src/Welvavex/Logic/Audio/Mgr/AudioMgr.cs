/*
 * Plays one background music track at a time on a single persistent AudioSource. Start creates the
 * MusicObj GameObject carrying that source and registers a fixed track list, loading each clip
 * from Resources under Audio/. Play stops the current track, then applies loop, volume and clip
 * from the registered entry; Stop clears them again. Start must run before playback, since nothing
 * is registered and Source stays null until then.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Audio;
using Welvavex.Base.Res;
using Welvavex.Base.Res.Imple;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Audio.Mgr
{
    /// <summary>
    /// 音效管理
    /// </summary>
    public class AudioMgr : IAudio
    {
        /// <summary>
        /// Checked only by Play; when true, Play returns before stopping the current track.
        /// </summary>
        public static bool CLOSE_AUDIO = false;
        /// <summary>
        /// Applied as the source's mute flag, so disabling music silences it without stopping it.
        /// </summary>
        bool enable = true;                 // 是否开启音效
        bool loop;
        string sound = string.Empty;        // 当前播放音效
        float volume = 0.6f;                // 当前播放音量
        GameObject sndObj;

        /// <summary>
        /// A name maps to null when its clip failed to load, and IsRegister still reports such
        /// names as registered.
        /// </summary>
        Dictionary<string, AudioClip> clipDic = new Dictionary<string, AudioClip>();            // 待播放的音频片段
        List<string> musics = new List<string>();
        
        static AudioMgr instance;
        
        private AudioMgr()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
        }

        public void Start()
        {
            // Created once and reused. DontDestroyOnLoad keeps it, and the playing track, across
            // scene changes, and the current enable value is applied as mute.
            if (null == sndObj)
            {
                sndObj = new GameObject();
                sndObj.name = "MusicObj";
                sndObj.AddComponent<AudioSource>().mute = !enable;
                GameObject.DontDestroyOnLoad(sndObj);
            }

            // Runs on every Start, so repeated Start calls reload the clip table from scratch.
            RegisterMusic();
        }

        public void RegisterMusic()
        {
            // Both tables are cleared first, so the duplicate check in Register does not reject
            // the fixed names on a second call.
            musics.Clear();
            clipDic.Clear();

            musics.Add("bgm_home");
            musics.Add("bgm_battle");

            foreach (string music in musics)
            {
                Register(music);
            }
        }

        /// <summary>
        /// 停止背景声音
        /// </summary>
        public void Shutdown()
        {
            Clear();
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            Stop();

            musics.Clear();
            clipDic.Clear();
        }

        public void Update()
        {
        }

        public bool Enable
        {
            get { return enable; }
            set
            {
                // Setting the same value does nothing. Otherwise the new value reaches the source
                // only if it already exists; Start applies the stored value when it creates the
                // source.
                if (value == enable)
                {
                    return;
                }
                enable = value;
                if (Source != null)
                {
                    Source.mute = !enable;
                }
            }
        }

        public AudioSource Source
        {
            get { 
                // Null until Start creates MusicObj; Stop checks for this before touching the
                // source.
                if(sndObj != null)
                    return sndObj.GetComponent<AudioSource>();
                return null;
            }
        }

        public bool IsPlaying
        {
            get { return Source.isPlaying; }
        }

        public string PlayingSound
        {
            get { return sound; }
        }

        public bool IsRegister(string name)
        {
            // Null or empty names count as unregistered.
            if (name == null || name == string.Empty)
            {
                return false;
            }
            return clipDic.ContainsKey(name);
        }

        public void Register(string name)
        {
            
                if (IsRegister(name))
                {
                    Logger.LogWarning("duplicate sound register: " + name);
                    return;
                }

                    // The name is added before loading, so a missing clip still leaves it
                    // registered with null; Play then logs and skips it.
                    clipDic.Add(name, null);
                AudioClip clip = clipDic[name];
                if (null == clip)
                {
                    // The as cast also yields null if the asset at Audio/<name> is not an
                    // AudioClip.
                    clip = Resources.Load("Audio/" + name) as AudioClip;
                    if (null != clip)
                    {
                        clipDic[name] = clip;
                    }
                }
        }

        public void UnRegister(string name)
        {
            // Stops playback first when the name is the current track.
            if (sound == name)
            {
                Stop();
            }
            if (IsRegister(name))
            {
                clipDic.Remove(name);
            }
        }

        /// <summary>
        /// 播放音效，每次只能播放一个
        /// </summary>
        public void Play(string name, float volume = 0.6f, bool loop = true)
        {
            if (CLOSE_AUDIO)
            {
                return;
            }

            // The current track stops even when the requested name turns out to be unregistered.
            Stop();

            if (!IsRegister(name))
            {
                Logger.LogWarning("not registered audio: " + name);
                return;
            }
            // State is stored before the clip is checked, so after a failed play PlayingSound
            // still reports this name.
            sound = name;
            this.volume = volume;
            this.loop = loop;
            AudioClip clip = GetNewClip(name);
            PlayClip(name, clip);
        }

        public void Stop()
        {
            if (Source == null)
            {
                return;
            }
            // Resets sound, loop and volume; Play sets them again before the next playback.
            Source.Stop();
            Source.clip = null;
            sound = string.Empty;
            loop = false;
            volume = 0;
        }

        AudioClip GetNewClip(string name)
        {
            if (!IsRegister(name))
            {
                Logger.LogWarning("unregistered audio: " + name);
                return null;
            }

            // A registered name with a null clip means its load in Register failed.
            if (clipDic[name] == null)
            {
                Logger.LogWarning("audio clip is null: " + name);
                
                return null;
            }
            return clipDic[name];
        }

        void PlayClip(string name, AudioClip clip)
        {
            if (clip == null)
            {
                Logger.LogError("clip is null: " + name);
                return;
            }
            // A clip not ready to play is logged and this request is dropped, with no retry.
            if (!clip.isReadyToPlay)
            {
                Logger.LogError("clip is not ready to play: " + name);
                return;
            }

            // Loop and volume come from the fields Play has just set.
            Source.loop = loop;
            Source.volume = volume;
            Source.clip = clip;
            Source.Play();
        }
        /// <summary>
        /// The constructor is private, so this is the only way to get the manager; it is built on
        /// the first call.
        /// </summary>
        public static AudioMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new AudioMgr();
            }
            return instance;
        }
    }
}  
