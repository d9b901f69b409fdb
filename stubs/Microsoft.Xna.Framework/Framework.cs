// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework:
// the game loop, its window and the math types, as far as the game calls them.
// Not XNA: there is no screen here, the loop runs in a terminal (see the README).
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class GameComponentCollection : Collection<GameComponent>
    {
    }

    public class GameWindow
    {
        string title = "";

        /// <summary>Prints the new title as a line on the console.</summary>
        public string Title
        {
            get { return title; }
            set { title = value; Console.WriteLine(value); }
        }
    }

    public class Game : IDisposable
    {
        /// <summary>The stand-in's clock: one frame is 1/60 s.</summary>
        internal static TimeSpan Now;
        static readonly TimeSpan Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        internal GraphicsDeviceManager graphicsDeviceManager;
        bool started;
        bool exiting;

        public GameComponentCollection Components { get; } = new GameComponentCollection();
        public ContentManager Content { get; } = new ContentManager();
        public GameWindow Window { get; } = new GameWindow();
        public GraphicsDevice GraphicsDevice { get { return graphicsDeviceManager.GraphicsDevice; } }

        /// <summary>Steps the game 60 times a second until Exit(); the terminal's keys are the controllers.</summary>
        public void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan start = Now;
            while (!exiting)
            {
                if (GamePad.ReadKeyboard() && started)
                    GraphicsDevice.PrintDrawList();
                Tick();
                TimeSpan ahead = Now - start - clock.Elapsed;
                if (ahead > TimeSpan.Zero)
                    Thread.Sleep(ahead);
            }
            UnloadContent();
        }

        /// <summary>One frame: Update, then Draw. The first call makes the GraphicsDevice and initializes the game.</summary>
        public void Tick()
        {
            if (!started)
            {
                started = true;
                graphicsDeviceManager.GraphicsDevice = new GraphicsDevice();
                Initialize();
            }
            Now += Frame;
            // This GameTime carries no time at all, unlike XNA's, which gives elapsed and total
            // game time; the only clock here is Game.Now.
            GameTime gameTime = new GameTime();
            Update(gameTime);
            GraphicsDevice.DrawList.Clear();
            Draw(gameTime);
        }

        public void Exit()
        {
            exiting = true;
        }

        protected virtual void Initialize()
        {
            foreach (GameComponent component in Components)
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
            // Every component is updated, in list order, unlike XNA, which skips disabled
            // components and orders the rest by UpdateOrder.
            foreach (GameComponent component in Components)
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Dispose()
        {
        }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.graphicsDeviceManager = this;
        }

        public GraphicsDevice GraphicsDevice { get; internal set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }

        /// <summary>
        /// Does nothing here, unlike XNA, where it applies the preferred back buffer size and
        /// full-screen setting to the device.
        /// </summary>
        public void ApplyChanges()
        {
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Transform(Vector2 position, Matrix matrix)
        {
            return new Vector2(position.X * matrix.M11 + position.Y * matrix.M21 + matrix.M41,
                               position.X * matrix.M12 + position.Y * matrix.M22 + matrix.M42);
        }
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static Vector4 operator /(Vector4 value, float divider)
        {
            return new Vector4(value.X / divider, value.Y / divider, value.Z / divider, value.W / divider);
        }
    }

    /// <summary>Row-vector 4x4 matrix, as in XNA: a point is transformed as v * M.</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix CreateRotationZ(float radians)
        {
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            return new Matrix { M11 = cos, M12 = sin, M21 = -sin, M22 = cos, M33 = 1, M44 = 1 };
        }

        public static Matrix CreateScale(float scale)
        {
            return new Matrix { M11 = scale, M22 = scale, M33 = scale, M44 = 1 };
        }
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }

        public static float ToDegrees(float radians)
        {
            return (float)(radians * 180.0 / Math.PI);
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
