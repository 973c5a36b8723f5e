/*
 * Plays short sound effects, each on its own AudioSource, with at most one playing per name at a
 * time. Clips load through IResFact from Audio/SE/ on first use and stay held as AssetRefs in
 * clipAssetDic until UnRegister releases them. Each Play creates a SoundEntity, a persistent
 * GameObject carrying the source, and records it in sndDic. Update destroys entities whose source
 * has stopped, so it must run every frame to reclaim finished sounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.Res.Imple;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Audio.Mgr
{
    /// <summary>
    /// 音效管理
    /// </summary>
    class SoundMgr
    {
        /// <summary>
        /// Checked first in Play; unlike Enable, it leaves sounds already playing untouched.
        /// </summary>
        public static bool CLOSE_SOUND = false;
        static SoundMgr instance;

        bool enable = true;     // 是否开启音效
        
        Dictionary<string, SoundEntity> sndDic = new Dictionary<string, SoundEntity>();        // 播放的音效
        /// <summary>
        /// Holds loaded asset references by name; an entry exists only when the load returned
        /// non-null.
        /// </summary>
        Dictionary<string, AssetRef> clipAssetDic = new Dictionary<string, AssetRef>();    // 待加载的音效集合

        List<string> sounds = new List<string>();                                               // 待删除音效列表

        private SoundMgr() { }

        public bool Enable
        {
            get { return enable; }
            set
            {
                if (value == enable)
                {
                    return;
                }

                enable = value;

                // Applied to every live entity, so playing sounds mute or unmute at once. New
                // entities are only created while enabled, so they start unmuted.
                foreach (SoundEntity ent in sndDic.Values)
                {
                    ent.Enable = value;
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Start()
        {
            RegisterSounds();
        }

        private void RegisterSounds()
        {
            if (0 < sounds.Count)
            {
                Logger.LogMsg(" Load Data already! ");
                return;
            }
        }


        /// <summary>
        /// 停止所有音效，释放所有音效资源
        /// </summary>
        public void Shutdown()
        {
            Clear();
        }

        /// <summary>
        /// 清除所有音效
        /// </summary>
        public void Clear()
        {
            // 停止所有音效并释放内存资源
            foreach (SoundEntity ent in sndDic.Values)
            {
                // Releasing destroys each entity's GameObject before the table is emptied.
                ent.Release();
            }

            sndDic.Clear();

            for (int i = 0, n = sounds.Count; i < n; i++)
            {
                UnRegister(sounds[i]);
            }
        }

        public void Update()
        {
            UpdatePlayingSound();
        }

        public bool IsRegister(string name)
        {
            if (name == null || name == string.Empty)
            {
                return false;
            }
            return clipAssetDic.ContainsKey(name);
        }

        public void Register(string name)
        {
            // Null or empty names are ignored without a warning.
            if (null == name || name.Equals(String.Empty)) return;

            if (IsRegister(name))
            {
                Logger.LogWarning("duplicate sound register: " + name);
                return;
            }

            // A null result leaves the name unregistered, and Play then logs it and gives up.
            AssetRef aAssetRef = IResFact.Inst().LoadAssetImmediately("Audio/SE/" + name, true);

            if (null == aAssetRef) return;

            clipAssetDic.Add(name, aAssetRef);
        }

        public void UnRegister(string name)
        {
            if (!IsRegister(name))
            {
                return;
            }
            // The playing entity is destroyed before its asset is released, so no source still
            // holds the clip.
            Stop(name);
            clipAssetDic[name].Release();
            clipAssetDic.Remove(name);
        }

        public void Play(string name, float volume = 1, bool loop = false)
        {
            if (CLOSE_SOUND)
            {
                return;
            }

            if (!enable)
            {
                return;
            }

            // A name already playing is left alone, so calling Play every frame for one effect
            // plays it once until it ends.
            if (IsSoundPlaying(name))
            {
                return;
            }

            // Clears a stopped entity that Update has not removed yet, so the Add below cannot hit
            // a duplicate key.
            Stop(name);

            // Unknown names are registered on demand, so Play works without a prior Register.
            if (!IsRegister(name))
            {
                Register(name);
                if (!IsRegister(name))
                {
                    Logger.LogWarning("not registered audio: " + name);
                    return;
                }
            }
            // The entity is recorded before the clip is checked. If PlayClip bails out, the source
            // never plays and the next Update removes the entity.
            SoundEntity ent = new SoundEntity(name, volume, loop);
            sndDic.Add(name, ent);

            AudioClip clip = this.GetClip(name);

            ent.PlayClip(clip);
        }

        bool IsSoundPlaying(string name)
        {
            if (!sndDic.ContainsKey(name))
            {
                return false;
            }
            if (sndDic[name].IsPlaying)
            {
                return true;
            }
            return false;
        }

        public void Stop(string name)
        {
            // Stopping destroys the entity rather than pausing it; unknown names are ignored.
            if (!sndDic.ContainsKey(name))
            {
                return;
            }
            sndDic[name].Release();

            sndDic.Remove(name);
        }

        public void StopAll()
        {
            foreach (SoundEntity snd in sndDic.Values)
            {
                snd.Release();
            }
            sndDic.Clear();
        }

        void UpdatePlayingSound()
        {
            // Finished names are collected first and removed after the loop, since a Dictionary
            // cannot change while its keys are enumerated.
            List<string> removeKeyList = new List<string>();
            foreach (String name in sndDic.Keys)
            {
                SoundEntity ent = sndDic[name];
                if (!ent.IsPlaying)
                {
                    removeKeyList.Add(name);
                }
            }
            foreach (string name in removeKeyList)
            {
                sndDic[name].Release();
                sndDic.Remove(name);
            }
        }

        AudioClip GetClip(string name)
        {
            if (!IsRegister(name))
            {
                Logger.LogWarning("unregistered audio: " + name);
                return null;
            }

            if (clipAssetDic[name] == null)
            {
                Logger.LogWarning("audio clip is null: " + name);
                return null;
            }

            // The as cast yields null if the asset is not an AudioClip, which PlayClip then logs.
            return clipAssetDic[name].Asset as AudioClip;
        }

        #region SoundEntity内部类

        /// <summary>
        /// 音效实体
        /// 同时只能播放同一种（名称）的音效一次
        /// 播放完毕后需要释放资源
        /// 音频资源在logics层加载，通过AudioClip类型参数传进来
        /// </summary>
        class SoundEntity
        {
            public string name;
            public float volume;
            public bool loop;

            /// <summary>
            /// Created per entity and kept across scene loads, so only Release frees it.
            /// </summary>
            public GameObject go;

            public SoundEntity(string name, float volume, bool loop)
            {
                this.name = name;
                this.volume = volume;
                this.loop = loop;

                go = new GameObject();
                go.name = "snd_ent_" + name;

                go.AddComponent<AudioSource>();

                GameObject.DontDestroyOnLoad(go);
            }

            public AudioSource Source
            {
                get {

                    // Unity's null check also treats an already destroyed GameObject as null.
                    if (null == go)
                    {
                        Logger.LogWarning(" sound go miss!! ");
                        return null;
                    }
                    return go.GetComponent<AudioSource>(); 
                }
            }

            public bool IsPlaying
            {
                get { return Source.isPlaying; }

            }

            public void Release()
            {
                Source.Stop();

                Source.clip = null;

                // Destroy takes effect at the end of the frame; the name is cleared so the entity
                // no longer identifies its sound.
                GameObject.Destroy(go);
                name = string.Empty;
            }

            public void PlayClip(AudioClip clip)
            {
                if (clip == null)
                {
                    Logger.LogWarning("clip is null: " + name);
                    return;
                }
                if (!clip.isReadyToPlay)
                {
                    Logger.LogWarning("clip is not ready to play: " + name);
                    return;
                }

                if (null == go)
                {
                    Logger.LogWarning(" sound go miss!! ");
                    return;
                }


                Source.loop = loop;
                Source.volume = volume;
                Source.clip = clip;
                Source.Play();
            }
            public bool Enable
            {
                // Maps enabled to the source's mute flag, inverted.
                get { return !Source.mute; }
                set { Source.mute = !value; }
            }
        }

        #endregion

        public void StopBattleSE()
        {
            // Keys must match exactly, so only effects played under these names, extension
            // included, are stopped.
            GetInstance().Stop("SE_attack_arrow.ogg");
            GetInstance().Stop("SE_attack_magic.ogg");
            GetInstance().Stop("SE_attack_sword.ogg");
            GetInstance().Stop("SE_tower.ogg");
        }

        public static SoundMgr GetInstance()
        {
            // The constructor is private; the singleton is built on the first call.
            if (instance == null)
            {
                instance = new SoundMgr();
            }
            return instance;
        }
    }
}
