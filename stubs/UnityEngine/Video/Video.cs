// Stand-in for Unity's UnityEngine.Video module and the MovieTexture type (no Unity here): a player holds its clip
// and its playing state; no frames are decoded. Video files under Resources load as VideoClips.
using System.Runtime.CompilerServices;

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        [ModuleInitializer]
        internal static void Register() { Resources.MediaMakers[".mp4"] = () => new VideoClip(); }
    }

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
