using Microsoft.Xna.Framework.Graphics;

namespace GARVEVAN
{
    /// <summary>
    /// Global stuff for the whole game.
    /// <para>Warning: DO NOT INITATE VALUES WILL NOT EXIST!</para>
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Current active GraphicsDevice
        /// </summary>
        public static GraphicsDevice Graphics;

        /// <summary>
        /// 当前屏幕的宽度.
        /// </summary>
        public static int ScreenWidth { get { return Graphics.Viewport.Width; } }
        /// <summary>
        /// 当前屏幕的高度.
        /// </summary>
        public static int ScreenHeight { get { return Graphics.Viewport.Height; } }
    }
}
