// Stand-in for Microsoft XNA Framework 3.1 on the Xbox 360, namespace Microsoft.Xna.Framework.Input:
// the Xbox 360 controllers. Controllers one and two are plugged in at start; in a terminal the keyboard
// stands in for them (key map in the README), read between frames without blocking. With no terminal
// no key is read, and a test sets the controller states itself with GamePad.SetState.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    /// <summary>
    /// Unlike XNA's Buttons, there is no Back, Y, BigButton or stick-press flag.
    /// </summary>
    [Flags]
    public enum Buttons
    {
        DPadUp = 1, DPadDown = 2, DPadLeft = 4, DPadRight = 8, Start = 16, A = 32, B = 64, X = 128,
        LeftShoulder = 256, RightShoulder = 512, LeftTrigger = 1024, RightTrigger = 2048
    }

    public struct GamePadButtons
    {
        readonly Buttons pressed;

        internal GamePadButtons(Buttons pressed)
        {
            this.pressed = pressed;
        }

        internal static ButtonState State(Buttons pressed, Buttons button)
        {
            return (pressed & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }

        public ButtonState A { get { return State(pressed, Buttons.A); } }
        public ButtonState B { get { return State(pressed, Buttons.B); } }
        public ButtonState X { get { return State(pressed, Buttons.X); } }
        public ButtonState Start { get { return State(pressed, Buttons.Start); } }
        public ButtonState LeftShoulder { get { return State(pressed, Buttons.LeftShoulder); } }
        public ButtonState RightShoulder { get { return State(pressed, Buttons.RightShoulder); } }
    }

    public struct GamePadDPad
    {
        readonly Buttons pressed;

        internal GamePadDPad(Buttons pressed)
        {
            this.pressed = pressed;
        }

        public ButtonState Up { get { return GamePadButtons.State(pressed, Buttons.DPadUp); } }
        public ButtonState Down { get { return GamePadButtons.State(pressed, Buttons.DPadDown); } }
        public ButtonState Left { get { return GamePadButtons.State(pressed, Buttons.DPadLeft); } }
        public ButtonState Right { get { return GamePadButtons.State(pressed, Buttons.DPadRight); } }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; internal set; }
        public Vector2 Right { get; internal set; }
    }

    public struct GamePadTriggers
    {
        public float Left { get; internal set; }
        public float Right { get; internal set; }
    }

    /// <summary>A controller's state; new GamePadState() is an unplugged controller.</summary>
    public struct GamePadState
    {
        public GamePadState(Vector2 leftThumbStick, Vector2 rightThumbStick, float leftTrigger, float rightTrigger, params Buttons[] buttons)
        {
            Buttons pressed = 0;
            foreach (Buttons button in buttons)
                pressed |= button;
            IsConnected = true;
            Buttons = new GamePadButtons(pressed);
            DPad = new GamePadDPad(pressed);
            ThumbSticks = new GamePadThumbSticks { Left = leftThumbStick, Right = rightThumbStick };
            Triggers = new GamePadTriggers { Left = leftTrigger, Right = rightTrigger };
        }

        public bool IsConnected { get; }
        public GamePadButtons Buttons { get; }
        public GamePadDPad DPad { get; }
        public GamePadThumbSticks ThumbSticks { get; }
        public GamePadTriggers Triggers { get; }
    }

    public static class GamePad
    {
        static readonly GamePadState Idle = new GamePadState(new Vector2(), new Vector2(), 0, 0);
        static readonly GamePadState[] states = { Idle, Idle, new GamePadState(), new GamePadState() };

        // the terminal's keys: which controller, which buttons
        static readonly Dictionary<ConsoleKey, (int Pad, Buttons Buttons)> keyMap = new Dictionary<ConsoleKey, (int, Buttons)>
        {
            { ConsoleKey.UpArrow, (0, Buttons.DPadUp) }, { ConsoleKey.DownArrow, (0, Buttons.DPadDown) },
            { ConsoleKey.LeftArrow, (0, Buttons.DPadLeft) }, { ConsoleKey.RightArrow, (0, Buttons.DPadRight) },
            { ConsoleKey.Enter, (0, Buttons.Start) }, { ConsoleKey.Spacebar, (0, Buttons.A) }, { ConsoleKey.Backspace, (0, Buttons.B) },
            { ConsoleKey.X, (0, Buttons.X) }, { ConsoleKey.Q, (0, Buttons.LeftShoulder) }, { ConsoleKey.E, (0, Buttons.RightShoulder) },
            { ConsoleKey.Z, (0, Buttons.LeftTrigger | Buttons.RightTrigger) },
            { ConsoleKey.W, (1, Buttons.DPadUp) }, { ConsoleKey.S, (1, Buttons.DPadDown) },
            { ConsoleKey.A, (1, Buttons.DPadLeft) }, { ConsoleKey.D, (1, Buttons.DPadRight) },
            { ConsoleKey.Tab, (1, Buttons.Start) }, { ConsoleKey.F, (1, Buttons.A) }, { ConsoleKey.G, (1, Buttons.B) },
            { ConsoleKey.R, (1, Buttons.LeftShoulder | Buttons.RightShoulder) }, { ConsoleKey.V, (1, Buttons.LeftTrigger | Buttons.RightTrigger) },
        };
        static readonly bool[] plugged = { true, true };
        static readonly Dictionary<ConsoleKey, int> held = new Dictionary<ConsoleKey, int>(); // key, frames it still holds its buttons

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return states[(int)playerIndex];
        }

        /// <summary>What the controller reports from now on; new GamePadState() unplugs it.</summary>
        public static void SetState(PlayerIndex playerIndex, GamePadState state)
        {
            // XNA has no SetState. In a terminal, the next ReadKeyboard overwrites controllers one
            // and two, so a state set here for them lasts one frame; controllers three and four
            // keep it.
            states[(int)playerIndex] = state;
        }

        /// <summary>Reads the keys typed since the last frame into controllers one and two; true when P asks for the draw list.</summary>
        internal static bool ReadKeyboard()
        {
            if (Console.IsInputRedirected)
                return false;
            bool printDrawList = false;
            while (Console.KeyAvailable)
            {
                ConsoleKey key = Console.ReadKey(true).Key;
                if (key == ConsoleKey.P)
                    printDrawList = true;
                else if (key == ConsoleKey.F1 || key == ConsoleKey.F2)
                    plugged[key - ConsoleKey.F1] = !plugged[key - ConsoleKey.F1];
                else if (keyMap.ContainsKey(key))
                    held[key] = 6;
            }
            for (int pad = 0; pad < 2; pad++)
            {
                Buttons pressed = 0;
                foreach (ConsoleKey key in held.Keys)
                    if (keyMap[key].Pad == pad)
                        pressed |= keyMap[key].Buttons;
                Vector2 stick = new Vector2(Axis(pressed, Buttons.DPadRight, Buttons.DPadLeft), Axis(pressed, Buttons.DPadUp, Buttons.DPadDown));
                // Triggers read only 0 or 1, and the d-pad keys also push the left stick fully, so
                // Up with Left gives (-1, 1). On XNA the triggers are analog and the stick moves
                // apart from the d-pad.
                states[pad] = plugged[pad] ? new GamePadState(stick, new Vector2(), Axis(pressed, Buttons.LeftTrigger, 0), Axis(pressed, Buttons.RightTrigger, 0), pressed) : new GamePadState();
            }
            foreach (ConsoleKey key in held.Keys.ToList())
                if (--held[key] == 0)
                    held.Remove(key);
            return printDrawList;
        }

        static float Axis(Buttons pressed, Buttons plus, Buttons minus)
        {
            return ((pressed & plus) != 0 ? 1 : 0) - ((pressed & minus) != 0 ? 1 : 0);
        }
    }
}
