namespace Welvavex.Base.Audio
{
    /// <summary>
    /// Background music: the interface the audio manager implements and IAudioFactory hands out.
    /// </summary>
    public interface IAudio
    {
        void Init();
        void Start();
        void RegisterMusic();
        void Shutdown();
        void Clear();
        void Update();
        bool Enable { get; set; }
        bool IsPlaying { get; }
        string PlayingSound { get; }
        bool IsRegister(string name);
        void Register(string name);
        void UnRegister(string name);
        void Play(string name, float volume = 0.6f, bool loop = true);
        void Stop();
    }
}
