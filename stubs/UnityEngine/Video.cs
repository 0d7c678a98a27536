// Stand-in for UnityEngine.Video: VideoPlayer plays nothing; the host ends a video with
// ReachLoopPoint, which raises loopPointReached as the end of a clip does in Unity.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        /// <summary>For the host: the video reached its end.</summary>
        public void ReachLoopPoint() { loopPointReached?.Invoke(this); }
    }
}
