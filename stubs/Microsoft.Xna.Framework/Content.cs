// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework.Content:
// loads <RootDirectory>/<name>.png (Texture2D), .wav (SoundEffect, Song) or .spritefont (SpriteFont)
// from beside the program. Only the headers are read: a texture's size, a sound's length.
using System;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }
    }

    public class ContentManager
    {
        internal ContentManager()
        {
        }

        public string RootDirectory { get; set; } = "";

        public T Load<T>(string assetName)
        {
            string extension = typeof(T) == typeof(Texture2D) ? ".png" : typeof(T) == typeof(SpriteFont) ? ".spritefont" : ".wav";
            string file = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName + extension);
            if (!File.Exists(file))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found: " + file);
            byte[] data = File.ReadAllBytes(file);
            object asset;
            if (typeof(T) == typeof(Texture2D))
                asset = new Texture2D(assetName, BigEndian(data, 16), BigEndian(data, 20)); // PNG IHDR width, height
            else if (typeof(T) == typeof(SpriteFont))
                asset = new SpriteFont();
            else if (typeof(T) == typeof(Song))
                asset = new Song();
            else // WAV: data chunk size / byte rate
                asset = new SoundEffect(TimeSpan.FromSeconds((double)BitConverter.ToInt32(data, 40) / BitConverter.ToInt32(data, 28)));
            return (T)asset;
        }

        static int BigEndian(byte[] data, int offset)
        {
            return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
        }
    }
}
