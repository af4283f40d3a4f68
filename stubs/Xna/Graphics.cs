// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Graphics. Nothing is drawn: SpriteBatch only keeps
// Begin/Draw/End in order, Clear does nothing, and a Texture2D is a blank placeholder.
using System;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        private readonly byte r, g, b, a;

        /// <summary>An opaque color; each part is clamped to 0..255.</summary>
        public Color(int r, int g, int b)
            : this(Clamp(r), Clamp(g), Clamp(b), 255)
        {
        }

        private Color(byte r, byte g, byte b, byte a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color BlanchedAlmond { get { return new Color(255, 235, 205); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color Silver { get { return new Color(192, 192, 192); } }
        public static Color White { get { return new Color(255, 255, 255); } }

        private static byte Clamp(int value)
        {
            return (byte)Math.Max(0, Math.Min(255, value));
        }
    }

    /// <summary>Stands for the game window's device; its viewport is the window's client area.</summary>
    public class GraphicsDevice
    {
        private readonly Form form;

        internal GraphicsDevice(Form form)
        {
            this.form = form;
        }

        public Viewport Viewport
        {
            get { return new Viewport(form.ClientSize.Width, form.ClientSize.Height); }
        }

        /// <summary>Draws nothing.</summary>
        public void Clear(Color color)
        {
        }
    }

    public struct Viewport
    {
        private readonly int width, height;

        internal Viewport(int width, int height)
        {
            this.width = width; this.height = height;
        }

        public int Width { get { return width; } }

        public int Height { get { return height; } }
    }

    /// <summary>A blank placeholder: the art is missing here.</summary>
    public class Texture2D
    {
        internal Texture2D()
        {
        }

        /// <summary>A blank placeholder for an image file that exists; a missing file throws.</summary>
        public static Texture2D FromFile(GraphicsDevice graphicsDevice, string filename)
        {
            if (!System.IO.File.Exists(filename))
            {
                throw new System.IO.FileNotFoundException(filename);
            }
            return new Texture2D();
        }
    }

    /// <summary>Draws nothing, but like XNA refuses Draw outside Begin/End and unpaired Begin or End.</summary>
    public class SpriteBatch
    {
        private bool begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException("graphicsDevice");
            }
        }

        public void Begin()
        {
            if (begun)
            {
                throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            }
            begun = true;
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            Begin();
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            CheckBegun();
        }

        public void End()
        {
            if (!begun)
            {
                throw new InvalidOperationException("Begin must be called before End.");
            }
            begun = false;
        }

        internal void CheckBegun()
        {
            if (!begun)
            {
                throw new InvalidOperationException("Begin must be called before drawing.");
            }
        }
    }

    public enum SpriteBlendMode
    {
        AlphaBlend
    }

    public enum SpriteSortMode
    {
        Texture
    }

    public enum SaveStateMode
    {
        None
    }
}
