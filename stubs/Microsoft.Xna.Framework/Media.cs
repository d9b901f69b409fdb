// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework.Media:
// no sound device here, so the song is not heard; the player only keeps its state.
namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState { Stopped, Playing, Paused }

    public class Song
    {
        internal Song()
        {
        }
    }

    public static class MediaPlayer
    {
        public static MediaState State { get; private set; }
        public static bool IsRepeating { get; set; }

        /// <summary>No other program plays music here.</summary>
        public static bool GameHasControl
        {
            get { return true; }
        }

        public static void Play(Song song)
        {
            State = MediaState.Playing;
        }

        public static void Stop()
        {
            State = MediaState.Stopped;
        }
    }
}
