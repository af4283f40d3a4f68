// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Input. Keyboard and mouse are read from the game's
// WinForms window (held keys from its key events, the cursor and left button as the window sees them); no gamepad exists.
using System;
using System.Windows.Forms;
using WinKeys = System.Windows.Forms.Keys;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct MouseState
    {
        private readonly int x, y;
        private readonly ButtonState leftButton;

        internal MouseState(int x, int y, ButtonState leftButton)
        {
            this.x = x; this.y = y; this.leftButton = leftButton;
        }

        /// <summary>Cursor position in the window's client coordinates.</summary>
        public int X { get { return x; } }

        public int Y { get { return y; } }

        public ButtonState LeftButton { get { return leftButton; } }
    }

    public static class Mouse
    {
        private static Form window;

        internal static void Watch(Form form)
        {
            window = form;
        }

        /// <summary>
        /// Reads the cursor and the left button when called, so a press over a child control of the
        /// window (the video or handwriting panel) counts too. Before a Game exists: all zero, released.
        /// </summary>
        public static MouseState GetState()
        {
            if (window == null || window.IsDisposed)
            {
                return new MouseState();
            }
            System.Drawing.Point p = window.PointToClient(Cursor.Position);
            bool left = (Control.MouseButtons & MouseButtons.Left) != 0;
            return new MouseState(p.X, p.Y, left ? ButtonState.Pressed : ButtonState.Released);
        }
    }

    /// <summary>The set of keys held, as 256 bits indexed by the Keys value.</summary>
    public struct KeyboardState
    {
        private readonly ulong k0, k1, k2, k3;

        internal KeyboardState(ulong[] held)
        {
            k0 = held[0]; k1 = held[1]; k2 = held[2]; k3 = held[3];
        }

        public bool IsKeyDown(Keys key)
        {
            int i = (int)key & 255;
            ulong word = i < 64 ? k0 : i < 128 ? k1 : i < 192 ? k2 : k3;
            return ((word >> (i & 63)) & 1) != 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }

        /// <summary>Built from the held keys only, so two states with the same keys held hash the same.</summary>
        public override int GetHashCode()
        {
            unchecked
            {
                ulong h = ((k0 * 31 + k1) * 31 + k2) * 31 + k3;
                return (int)h ^ (int)(h >> 32);
            }
        }
    }

    public static class Keyboard
    {
        private static readonly ulong[] held = new ulong[4];

        internal static void Watch(Form form)
        {
            form.KeyDown += delegate(object sender, KeyEventArgs e) { Set(e.KeyCode, true); };
            form.KeyUp += delegate(object sender, KeyEventArgs e) { Set(e.KeyCode, false); };
            // Key-up events are lost while another window has the focus, so nothing stays held.
            form.Deactivate += delegate { Array.Clear(held, 0, held.Length); };
        }

        public static KeyboardState GetState()
        {
            return new KeyboardState(held);
        }

        private static void Set(WinKeys code, bool down)
        {
            // WinForms reports Shift, Ctrl and Alt without their side; XNA names only the sided keys.
            int i = code == WinKeys.ShiftKey ? (int)Keys.LeftShift
                  : code == WinKeys.ControlKey ? (int)Keys.LeftControl
                  : code == WinKeys.Menu ? (int)Keys.LeftAlt
                  : (int)code;
            if (i <= 0 || i > 255)
            {
                return;
            }
            ulong bit = 1UL << (i & 63);
            held[i >> 6] = down ? held[i >> 6] | bit : held[i >> 6] & ~bit;
        }
    }

    /// <summary>XNA key names; the values are the Windows virtual-key codes, as in System.Windows.Forms.Keys.</summary>
    public enum Keys
    {
        None = 0,
        Back = 8, Tab = 9, Enter = 13, Pause = 19, CapsLock = 20, Escape = 27, Space = 32,
        PageUp = 33, PageDown = 34, End = 35, Home = 36, Left = 37, Up = 38, Right = 39, Down = 40,
        PrintScreen = 44, Insert = 45, Delete = 46,
        D0 = 48, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftWindows = 91, RightWindows = 92, Apps = 93,
        NumPad0 = 96, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 106, Add = 107, Separator = 108, Subtract = 109, Decimal = 110, Divide = 111,
        F1 = 112, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        NumLock = 144, Scroll = 145,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
        OemSemicolon = 186, OemPlus = 187, OemComma = 188, OemMinus = 189, OemPeriod = 190, OemQuestion = 191,
        OemTilde = 192, OemOpenBrackets = 219, OemPipe = 220, OemCloseBrackets = 221, OemQuotes = 222
    }

    /// <summary>No gamepad exists here: the state is always that of a disconnected pad.</summary>
    public struct GamePadState
    {
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }
}
