/*
 * A first-person camera that turns keyboard input into view and projection matrices, with a helper
 * for mouse-drag rotation. The constructor stores lens settings and pose. UpdateMatrix is then
 * called each frame with elapsed time: arrows rotate the look direction, WASD move, R resets, and
 * Home/End scale an extra matrix. View joins a look-at from position and direction with that
 * matrix. arcBall diffs the mouse against its previous poll, so it must be called once per frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace CameraLib
{
    public class Camera
    {
        private float Fov;
        private float aspectRatio;
        private float neer;
        private float far;
        /// <summary>
        /// Holds the larger window side; an 800x600 window gives 800.
        /// </summary>
        private float radius;

        /// <summary>
        /// Read at construction, so the first arcBall delta is measured from the mouse position at
        /// that moment.
        /// </summary>
        private MouseState prevMS = Mouse.GetState();
        private MouseState currMS;
        private Vector3 moveMS;

        private Matrix pitchMatrix = Matrix.Identity;
        private Matrix tureMatrix = Matrix.Identity;

        private Vector3 mPosi;
        private Vector3 mTarget;
        private Vector3 mUp;

        public Vector3 mposi
        {
            get { return mPosi; }
        }
        public Vector3 mtarget
        {
            get { return mTarget; }
        }
        public Vector3 mup
        {
            get { return mUp; }
        }

        /// <summary>
        /// Starts as identity and builds up the Home/End scales and cameraTransform matrices, which
        /// View applies after the look-at.
        /// </summary>
        private Matrix view = Matrix.Identity;
        private Matrix projection;

        public Matrix View
        {
            get
            {
                // mTarget is stored as a direction relative to the position, not a world point, so
                // the look-at point is the position plus that direction; view holds the zoom on top.
                return Matrix.CreateLookAt(mPosi, mTarget + mPosi, mUp) * view;
            }
        }
        public Matrix Projection
        {
            get
            {
                // Rebuilt on every read, so new lens values take effect at once.
                return projection = Matrix.CreatePerspectiveFieldOfView(Fov, aspectRatio, neer, far);
            }
        }

        public Camera(float fov, float ar, float neer, float far, Vector3 pos, Vector3 targ, Vector3 up, Rectangle window)
        {
            Fov = fov;
            aspectRatio = ar;
            this.neer = neer;
            this.far = far;
            mPosi = pos;
            mTarget = targ;
            mUp = up;

            // 获取window的宽高最大值
            radius = window.Width >= window.Height ? window.Width : window.Height;
            UpdateMatrix(0);
        }

        public void UpdateMatrix(float time)
        {
            // key
            KeyboardState kb = Keyboard.GetState();
            // With time 16, a held arrow turns 0.08 radians per call.
            const float ANGELSPEED = 0.005f;

            float pitchtemp = 0; // 俯仰角
            float turetemp = 0;  // 偏航角

            if (kb.IsKeyDown(Keys.Up)) pitchtemp += time * ANGELSPEED;
            if (kb.IsKeyDown(Keys.Down)) pitchtemp -= time * ANGELSPEED;
            if (kb.IsKeyDown(Keys.Left)) turetemp += time * ANGELSPEED;
            if (kb.IsKeyDown(Keys.Right)) turetemp -= time * ANGELSPEED;

            // 右向量 = 上向量Up和目标向量叉乘
            Vector3 targetRight = Vector3.Normalize(Vector3.Cross(Vector3.Up, mTarget));

            // 调整后的上向量 = 右向量和上向量Up的叉乘
            Vector3 adjusted_up = Vector3.Cross(targetRight, Vector3.Up);

            // 俯仰角
            Matrix pitchMatrix = Matrix.CreateFromAxisAngle(targetRight, pitchtemp);
            // 偏航角
            Matrix turnMatrix = Matrix.CreateFromAxisAngle(Vector3.Up, turetemp);

            // 俯仰矩阵 * 偏航矩阵
            Vector3 rotatedTarget = Vector3.TransformNormal(mTarget, pitchMatrix * turnMatrix);

            // adjusted_up is the horizontal forward direction, so the rotation is kept only while
            // the new direction still points forward horizontally, which stops pitch from passing
            // straight up or down.
            if (Vector3.Dot(rotatedTarget, adjusted_up) > 0.001f)
            {
                mTarget = Vector3.Normalize(rotatedTarget);
            }

            // key
            if (kb.IsKeyDown(Keys.W)) mPosi += mTarget * time * 0.1f;
            if (kb.IsKeyDown(Keys.S)) mPosi -= mTarget * time * 0.1f;
            // For direction (0,0,-1) the right axis is (-1,0,0), so A moves toward -X.
            if (kb.IsKeyDown(Keys.A)) mPosi += targetRight * time * 0.1f;
            if (kb.IsKeyDown(Keys.D)) mPosi -= targetRight * time * 0.1f;

            if (kb.IsKeyDown(Keys.R))
            {
                // View scaling and mUp are left as they are.
                mPosi = new Vector3(0, 0, 50);
                mTarget = new Vector3(0, 0, 1);
            }

            if (kb.IsKeyDown(Keys.Home))
            {
                // Scales compound while the key is held, giving 10, then 100, and so on.
                view *= Matrix.CreateScale(10);
            }

            if (kb.IsKeyDown(Keys.End))
            {
                // A negative factor also mirrors all three axes.
                view *= Matrix.CreateScale(-10);
            }
        }
        void cameraTransform(Matrix matrix)
        {
            view *= matrix;
        }
        Matrix arcBall()
        {
            Matrix mouseMatrix = Matrix.Identity;

            // mouse
            currMS = Mouse.GetState();
            moveMS = Vector3.Zero;
            if (currMS.LeftButton == ButtonState.Pressed)
            {
                moveMS.X = prevMS.X - currMS.X;
                moveMS.Y = prevMS.Y - currMS.Y;
                // A 40-pixel drag gives one radian of yaw or pitch.
                Matrix.CreateFromYawPitchRoll(moveMS.X / 40, moveMS.Y / 40, 0, out mouseMatrix);
            }

            // Updated even with the button up, so a new drag starts without a jump.
            prevMS = currMS;

            return mouseMatrix;
        }
    }
}
