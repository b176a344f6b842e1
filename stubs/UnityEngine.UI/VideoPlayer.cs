// Stand-in for the engine's UnityEngine.Video.VideoPlayer: accepts Play and Pause; no video is
// played.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public void Play()
        {
        }

        public void Pause()
        {
        }
    }
}
