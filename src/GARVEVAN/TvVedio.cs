using System.Windows.Forms;

namespace GARVEVAN
{
    /// <summary>
    /// TV-out window on the second screen: a ticker strip (panel1 with label1, moved by
    /// PriviRa.ScrollTvLabel) over the video surface (panel2).
    /// </summary>
    public partial class TvVedio : Form
    {
        public TvVedio()
        {
            InitializeComponent();
        }
    }
}
