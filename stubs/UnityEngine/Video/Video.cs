// Stand-in for Unity's UnityEngine.Video module and the MovieTexture type (no Unity here): a player holds its clip
// and its playing state; no frames are decoded. Resources loads .mp4 files as VideoClips.

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object { }

    public sealed class VideoPlayer : Behaviour
    {
        bool playing;
        public VideoClip clip { get; set; }
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = clip != null; }
        public void Stop() { playing = false; }
    }
}

namespace UnityEngine
{
    public sealed class MovieTexture : Texture { }
}
