// Stand-in for XNA 3.1's game loop (Microsoft.Xna.Framework, .Content). Game.Run shows a plain WinForms
// window and calls Update then Draw on a ~60 Hz timer until Exit; there is no graphics device, and Content gives blank textures.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game
    {
        internal readonly Form form = new Form();
        internal GraphicsDeviceManager graphics;
        // 15 ms, not 16: Mono's WinForms timer rounds 16 up to about 30 ms, so 15 is what gives ~60 frames a second.
        private readonly Timer timer = new Timer { Interval = 15 };
        private readonly GameTime gameTime = new GameTime();
        private bool running, exiting, inFrame, mouseVisible, cursorHidden;
        private Exception failure;

        public Game()
        {
            // XNA's default back buffer is 800x600 in a window the user cannot resize.
            form.ClientSize = new Size(800, 600);
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.MaximizeBox = false;
            form.KeyPreview = true;
            form.Shown += delegate { ApplyCursor(); };
            form.FormClosed += delegate { exiting = true; timer.Stop(); };
            timer.Tick += OnTick;
            Window = new GameWindow(form);
            Content = new ContentManager();
            Keyboard.Watch(form);
            Mouse.Watch(form);
        }

        public GameWindow Window { get; private set; }

        public ContentManager Content { get; private set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphics == null ? null : graphics.GraphicsDevice; }
        }

        /// <summary>Shows or hides the system cursor; hidden by default, as in XNA.</summary>
        public bool IsMouseVisible
        {
            get { return mouseVisible; }
            set { mouseVisible = value; if (running) ApplyCursor(); }
        }

        /// <summary>
        /// Initializes, then shows the window and runs frames until Exit or the window closes.
        /// Returns at once (after UnloadContent) if Exit was called during Initialize or LoadContent.
        /// An exception from Update or Draw ends the loop and is thrown again here.
        /// </summary>
        public void Run()
        {
            if (graphics == null)
            {
                throw new InvalidOperationException("No GraphicsDeviceManager was created for this Game.");
            }
            // As in XNA, the window is up before Initialize and LoadContent run.
            form.Show();
            Initialize();
            if (!exiting)
            {
                running = true;
                timer.Start();
                Application.Run(form);
                running = false;
            }
            else
            {
                form.Close();
            }
            timer.Stop();
            UnloadContent();
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>Ends the loop after the current frame: no Update or Draw runs after this call.</summary>
        public void Exit()
        {
            if (exiting)
            {
                return;
            }
            exiting = true;
            timer.Stop();
            if (running)
            {
                form.BeginInvoke(new MethodInvoker(form.Close));
            }
        }

        protected virtual void Initialize()
        {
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
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        private void OnTick(object sender, EventArgs e)
        {
            // A modal dialog shown from Update keeps the timer ticking: a frame never starts inside another.
            if (exiting || inFrame)
            {
                return;
            }
            inFrame = true;
            try
            {
                Update(gameTime);
                if (!exiting)
                {
                    Draw(gameTime);
                }
            }
            catch (Exception ex)
            {
                failure = ex;
                Exit();
            }
            finally
            {
                inFrame = false;
            }
        }

        private void ApplyCursor()
        {
            if (mouseVisible == cursorHidden)
            {
                cursorHidden = !mouseVisible;
                if (cursorHidden)
                {
                    Cursor.Hide();
                }
                else
                {
                    Cursor.Show();
                }
            }
        }
    }

    /// <summary>The game's window; Handle is the WinForms form's handle.</summary>
    public class GameWindow
    {
        private readonly Form form;

        internal GameWindow(Form form)
        {
            this.form = form;
        }

        public IntPtr Handle
        {
            get { return form.Handle; }
        }
    }

    /// <summary>Passed to Update and Draw; the program reads nothing from it.</summary>
    public class GameTime
    {
    }

    public class GraphicsDeviceManager
    {
        private readonly Form form;

        public GraphicsDeviceManager(Game game)
        {
            if (game == null)
            {
                throw new ArgumentNullException("game");
            }
            if (game.graphics != null)
            {
                throw new ArgumentException("This Game already has a GraphicsDeviceManager.");
            }
            form = game.form;
            GraphicsDevice = new GraphicsDevice(form);
            game.graphics = this;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }

        /// <summary>The window's client width; setting it resizes the window at once.</summary>
        public int PreferredBackBufferWidth
        {
            get { return form.ClientSize.Width; }
            set { form.ClientSize = new Size(value, form.ClientSize.Height); }
        }

        /// <summary>The window's client height; setting it resizes the window at once.</summary>
        public int PreferredBackBufferHeight
        {
            get { return form.ClientSize.Height; }
            set { form.ClientSize = new Size(form.ClientSize.Width, value); }
        }
    }

    public enum PlayerIndex
    {
        One
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        internal ContentManager()
        {
        }

        /// <summary>
        /// Gives a blank placeholder for a Texture2D asset (the art is missing here), the same object
        /// for the same name. Other asset types are not supported.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                if (typeof(T) != typeof(Texture2D))
                {
                    throw new NotSupportedException("Only Texture2D assets can be loaded: " + assetName);
                }
                asset = new Texture2D();
                loaded.Add(assetName, asset);
            }
            return (T)asset;
        }
    }
}

// Namespaces the program imports without using any of their types: a using directive needs the
// namespace to exist, so each holds one internal placeholder type.
namespace Microsoft.Xna.Framework.Audio { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.GamerServices { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.Media { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.Net { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.Storage { internal static class Placeholder { } }
