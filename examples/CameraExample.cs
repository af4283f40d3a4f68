using System;
using CameraLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Examples
{
    /// <summary>
    /// A game window whose Update turns and moves a camera by the keys held on it (arrows turn, W/S/A/D
    /// move, R resets) and prints the camera whenever it changes. Escape or 30 seconds end it.
    /// </summary>
    public class CameraExample : Game
    {
        private readonly GraphicsDeviceManager graphics;
        private Camera camera;
        private string last;
        private DateTime end;

        public static void Start()
        {
            new CameraExample().Run();
        }

        private CameraExample()
        {
            graphics = new GraphicsDeviceManager(this);
        }

        protected override void Initialize()
        {
            // Looking down -Z from (0, 0, 50), 45 degrees field of view, a 4:3 window.
            camera = new Camera((float)Math.PI / 4, 4f / 3, 1, 1000, new Vector3(0, 0, 50), new Vector3(0, 0, -1), Vector3.Up, new Rectangle(0, 0, 800, 600));
            Matrix p = camera.Projection;
            Console.WriteLine("projection: xscale {0:0.###} yscale {1:0.###} z {2:0.###} {3:0.###}", p.M11, p.M22, p.M33, p.M43);
            end = DateTime.Now.AddSeconds(30);
            Show();
            base.Initialize();
        }

        protected override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) || DateTime.Now > end)
            {
                Exit();
                return;
            }
            // One frame is about 16 ms.
            camera.UpdateMatrix(16);
            Show();
        }

        private void Show()
        {
            Vector3 p = camera.mposi, t = camera.mtarget;
            Matrix v = camera.View;
            string now = string.Format("position ({0:0.##}, {1:0.##}, {2:0.##}) direction ({3:0.###}, {4:0.###}, {5:0.###}) view row 3 ({6:0.##}, {7:0.##}, {8:0.##})",
                p.X, p.Y, p.Z, t.X, t.Y, t.Z, v.M41, v.M42, v.M43);
            if (now != last)
            {
                Console.WriteLine(now);
                last = now;
            }
        }
    }
}
