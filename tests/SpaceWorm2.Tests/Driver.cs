using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

// the stand-in's controllers, storage folder and trial flag are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpaceWorm2.Tests
{
    /// <summary>
    /// Drives the real Game1 on the stand-in: frame by frame, with controllers pressed and released
    /// as a thumb would, and a storage folder of its own.
    /// </summary>
    sealed class Driver : IDisposable
    {
        public readonly Game1 Game = new Game1();
        /// <summary>
        /// Each Driver gets its own temporary folder, and Dispose deletes it with everything in it.
        /// </summary>
        public readonly string Folder = Directory.CreateTempSubdirectory("nicetry-test").FullName;

        public Driver(bool trial = true)
        {
            // These are static, so each new Driver overwrites what the test before it set.
            StorageDevice.Folder = Folder;
            Guide.IsTrialMode = trial;
            // Both controllers start connected and idle.
            Plug(PlayerIndex.One);
            Plug(PlayerIndex.Two);
        }

        public static void Plug(PlayerIndex pad)
        {
            // A constructed GamePadState is connected, and with zero sticks and triggers and no
            // button it is idle.
            GamePad.SetState(pad, new GamePadState(new Vector2(), new Vector2(), 0, 0));
        }

        public static void Unplug(PlayerIndex pad)
        {
            // The default GamePadState is not connected, which the game takes as an unplugged
            // controller.
            GamePad.SetState(pad, new GamePadState());
        }

        public void Tick(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Game.Tick();
        }

        /// <summary>Ticks until done() holds, at most the given frames; says whether it held.</summary>
        public bool TickUntil(Func<bool> done, int frames)
        {
            // done is checked before each frame, so a condition that already holds costs no frame,
            // and it is checked once more after the last frame.
            for (int i = 0; i < frames && !done(); i++)
                Game.Tick();
            return done();
        }

        /// <summary>Holds a controller state for some frames, then lets go for one frame.</summary>
        public void Hold(PlayerIndex pad, GamePadState state, int frames)
        {
            GamePad.SetState(pad, state);
            Tick(frames);
            // The released frame keeps two presses in a row apart, so a Press takes frames + 1
            // ticks.
            Plug(pad);
            Tick();
        }

        public void Press(PlayerIndex pad, Buttons buttons, int frames = 1)
        {
            Hold(pad, new GamePadState(new Vector2(), new Vector2(), 0, 0, buttons), frames);
        }

        /// <summary>The splash, Start on controller one, and the storage device: the main menu.</summary>
        public void ToMenu()
        {
            // 410 frames get past the splash, and the 40 frames after Start let the storage device
            // arrive.
            Tick(410);
            Press(PlayerIndex.One, Buttons.Start);
            Tick(40);
        }

        /// <summary>Controller two joins with Start, the highlight goes down to the entry, A picks it.</summary>
        public void PickWithTwo(int entry)
        {
            // Controller two must join first, or Down skips the two-player entries.
            Press(PlayerIndex.Two, Buttons.Start);
            for (int i = 0; i < entry; i++)
                Press(PlayerIndex.One, Buttons.DPadDown);
            Press(PlayerIndex.One, Buttons.A);
        }

        /// <summary>The names of what the last frame drew: content names, "new WxH" and texts.</summary>
        public List<string> Drawn
        {
            get { return Game.GraphicsDevice.DrawList.Select(d => d.Name).ToList(); }
        }

        public string Title
        {
            get { return Game.Window.Title; }
        }

        // Game1's private fields: only to arrange a state no input reaches soon, or read what nothing shows
        public T Get<T>(string field)
        {
            // A wrong field name gives null from GetField and then a NullReferenceException here;
            // a wrong T gives an InvalidCastException.
            return (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        }

        public PlayerData[] Players
        {
            get { return Get<PlayerData[]>("players"); }
        }

        public Terrain[] Terrain
        {
            get { return Get<Terrain[]>("terrain"); }
        }

        /// <summary>Player one's worm lives on: a wide cave around its column, and blinking against skulls.</summary>
        public void Shield()
        {
            for (int x = 1; x <= 30; x++)
                for (int y = 0; y < 24; y++)
                    Terrain[0].feld[x, y] = 5;
            Players[0].blinken_countdown = 100000;
        }

        /// <summary>Puts a goodie on every field of the worm's column for one frame: the worm takes one.</summary>
        public void Eat(int goodie)
        {
            for (int y = 0; y < 24; y++)
                Terrain[0].goodie[16, y] = goodie;
            Tick();
            // The goodies are cleared after one frame so they don't stay on the field.
            for (int y = 0; y < 24; y++)
                Terrain[0].goodie[16, y] = 0;
        }

        public string ListPath(string file)
        {
            // nicetry is the container the game opens inside the storage folder.
            return Path.Combine(Folder, "nicetry", file);
        }

        public HighScoreData List(string file)
        {
            using (FileStream stream = File.OpenRead(ListPath(file)))
                return (HighScoreData)new XmlSerializer(typeof(HighScoreData)).Deserialize(stream);
        }

        /// <summary>What the action prints on the console.</summary>
        public static string Printed(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so an action that throws doesn't leave the console
                // redirected.
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        public void Dispose()
        {
            // StorageDevice.Folder still names this deleted folder until the next Driver sets it.
            Directory.Delete(Folder, true);
        }
    }
}
