// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework.Graphics:
// a renderer that draws nothing. The device keeps the list of what the frame drew (a texture's content
// name, or "new WxH" for one the game made, and the text of DrawString); that list is the stand-in's screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteEffects { None, FlipHorizontally, FlipVertically }
    public enum SpriteBlendMode { None, AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate, Texture, BackToFront, FrontToBack }
    public enum SaveStateMode { None, SaveState }

    /// <summary>What one Draw or DrawString call put on the screen, and where (and which texture, for Draw).</summary>
    public record struct Drawn(string Name, Vector2 Position, Texture2D Texture = null);

    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(Vector4 color)
        {
            R = ToByte(color.X);
            G = ToByte(color.Y);
            B = ToByte(color.Z);
            A = ToByte(color.W);
        }

        Color(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
            A = 255;
        }

        static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255);
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
    }

    public struct Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class GraphicsDevice
    {
        public Viewport Viewport { get; set; }

        /// <summary>What the current frame has drawn so far, in order.</summary>
        public List<Drawn> DrawList { get; } = new List<Drawn>();

        /// <summary>
        /// Clears nothing, unlike XNA, which fills the render target with the color.
        /// </summary>
        public void Clear(Color color)
        {
        }

        /// <summary>One line for each texture or text, in the order first drawn, with how often and where first.</summary>
        public void PrintDrawList()
        {
            foreach (IGrouping<string, Drawn> drawn in DrawList.GroupBy(d => d.Name))
            {
                Vector2 first = drawn.First().Position;
                Console.WriteLine(drawn.Key + "  x" + drawn.Count() + "  at " + first.X + "," + first.Y);
            }
        }
    }

    public class Texture2D
    {
        Array data;

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
            : this("new " + width + "x" + height, width, height)
        {
        }

        internal Texture2D(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public string Name { get; }
        public int Width { get; }
        public int Height { get; }

        public void SetData<T>(T[] data) where T : struct
        {
            this.data = (T[])data.Clone();
        }

        public void GetData<T>(T[] data) where T : struct
        {
            Array.Copy(this.data, data, Math.Min(data.Length, this.data.Length));
        }
    }

    public class SpriteFont
    {
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        /// <summary>
        /// Begin and End keep no state in this stub. Blend mode, sort mode and matrix are ignored,
        /// and a Draw outside them is still recorded, where XNA throws InvalidOperationException.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
        {
        }

        public void End()
        {
        }

        /// <summary>
        /// Every Draw overload ends here with only the texture and its top-left point. Color,
        /// source rectangle, rotation, origin, scale, effects, depth and destination size are
        /// ignored, where XNA draws with them all.
        /// </summary>
        void Add(Texture2D texture, float x, float y)
        {
            if (texture == null)
                throw new ArgumentNullException("texture");
            device.DrawList.Add(new Drawn(texture.Name, new Vector2(x, y), texture));
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Add(texture, position.X, position.Y);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Add(texture, destinationRectangle.X, destinationRectangle.Y);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Add(texture, destinationRectangle.X, destinationRectangle.Y);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Add(texture, position.X, position.Y);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Add(texture, position.X, position.Y);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Add(texture, destinationRectangle.X, destinationRectangle.Y);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            device.DrawList.Add(new Drawn(text, position));
        }
    }
}
