/*
 * Licensing form: it shows the ID passed in on request, toggles a help panel, and writes a
 * non-empty entered code to autosys5.ini in PriviRa.RunPath. Every close of the form, including
 * the one after saving, sets PriviRa.dongleVerified to false.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace GARVEVAN
{
    public partial class ProduceID : Form
    {
        private string ID;

        public ProduceID(string sID)
        {
            InitializeComponent();
            this.ID = sID;
        }
        private void ShowAdd_Click(object sender, EventArgs e)
        {
            if (this.AddView.Visible)
            {
                this.AddView.Visible = false;
            }
            else
            {
                this.AddView.Visible = true;
            }
        }
        private void ReactiveCode_Click(object sender, EventArgs e)
        {
            this.CodeTxt.Text = ID;
        }
        private void ProduceID_FormClosed(object sender, FormClosedEventArgs e)
        {
            PriviRa.dongleVerified = false;
        }
        private void Finsh_Click(object sender, EventArgs e)
        {
            // An empty box writes nothing and leaves the form open.
            if (this.RegisterTxt.Text != "")
            {
                // A StreamWriter given only a path replaces any existing file rather than
                // appending to it.
                System.IO.StreamWriter w = new System.IO.StreamWriter(PriviRa.RunPath + "\\autosys5.ini");
                w.WriteLine(this.RegisterTxt.Text);
                w.Close();
                MessageBox.Show("输入成功", "注册码读取完毕", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Close raises FormClosed, so dongleVerified is cleared on this path too.
                this.Close();
            }
        }
    }
}
