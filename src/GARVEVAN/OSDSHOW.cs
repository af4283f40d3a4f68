using System;
using System.Windows.Forms;

namespace GARVEVAN
{
    /// <summary>
    /// Overlay window over the TV-out video: the title or a scrolling message (label1), the
    /// playing and next song (label2) and a status icon (pictureBox2) that goes away by itself.
    /// </summary>
    public partial class OSDSHOW : Form
    {
        /// <summary>
        /// Set with a new message in label1: it scrolls out to the left once, then the title text
        /// comes back.
        /// </summary>
        public bool OSDCS;
        /// <summary>
        /// Timer ticks (100 ms) since the icon was shown; LoadOSD sets it to 0.
        /// </summary>
        public int time;

        public OSDSHOW(int width, int height)
        {
            InitializeComponent();
            this.ClientSize = new System.Drawing.Size(width, height);
            this.timer1.Start();
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The icon stays three seconds.
            if (this.pictureBox2.Visible && ++this.time >= 30)
            {
                this.pictureBox2.Visible = false;
            }
            if (this.OSDCS)
            {
                this.label1.Left -= 5;
                if (this.label1.Right <= 0)
                {
                    this.OSDCS = false;
                    this.label1.Left = 0;
                    this.label1.Text = PriviRa.set.TitleText;
                }
            }
        }
    }
}
