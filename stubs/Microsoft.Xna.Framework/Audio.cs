// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework.Audio:
// there is no sound device here, so nothing is heard. A sound only keeps its length (from its WAV
// header), and an instance is Playing from Play() until Stop() or Dispose(), or until that length has passed.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState { Playing, Paused, Stopped }

    public class SoundEffect
    {
        readonly TimeSpan duration;

        internal SoundEffect(TimeSpan duration)
        {
            this.duration = duration;
        }

        /// <summary>
        /// Always true here, while XNA returns false when it cannot start the sound.
        /// </summary>
        public bool Play()
        {
            return true;
        }

        public SoundEffectInstance CreateInstance()
        {
            return new SoundEffectInstance(duration);
        }
    }

    public class SoundEffectInstance : IDisposable
    {
        readonly TimeSpan duration;
        TimeSpan end = TimeSpan.MinValue;

        internal SoundEffectInstance(TimeSpan duration)
        {
            this.duration = duration;
        }

        public SoundState State
        {
            get { return Game.Now < end ? SoundState.Playing : SoundState.Stopped; }
        }

        public void Play()
        {
            end = Game.Now + duration;
        }

        public void Stop()
        {
            end = TimeSpan.MinValue;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
