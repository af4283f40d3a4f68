namespace GARVEVAN
{
    partial class ProduceID
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox CodeTxt;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox RegisterTxt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Show;
        private System.Windows.Forms.Button Finsh;
        private System.Windows.Forms.Button ShowAdd;
        private System.Windows.Forms.Panel AddView;
        private System.Windows.Forms.TextBox label2;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.CodeTxt = new System.Windows.Forms.TextBox();
            this.Title = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RegisterTxt = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Show = new System.Windows.Forms.Button();
            this.Finsh = new System.Windows.Forms.Button();
            this.ShowAdd = new System.Windows.Forms.Button();
            this.AddView = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.AddView.SuspendLayout();
            this.SuspendLayout();
            // 
            // CodeTxt
            // 
            this.CodeTxt.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.CodeTxt.ForeColor = System.Drawing.SystemColors.InfoText;
            this.CodeTxt.Location = new System.Drawing.Point(6, 12);
            this.CodeTxt.Multiline = true;
            this.CodeTxt.Name = "CodeTxt";
            this.CodeTxt.Size = new System.Drawing.Size(454, 85);
            this.CodeTxt.TabIndex = 1;
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Title.ForeColor = System.Drawing.Color.OldLace;
            this.Title.Location = new System.Drawing.Point(148, 9);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(223, 39);
            this.Title.TabIndex = 4;
            this.Title.Text = "新子自动点歌";
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(12, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(471, 2);
            this.label1.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CodeTxt);
            this.groupBox1.Location = new System.Drawing.Point(17, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(466, 100);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "以下代码 已复制到剪贴板 关闭本窗口后 最迟请在五分钟内下载 逾期收费 如非必要请";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RegisterTxt);
            this.groupBox2.Location = new System.Drawing.Point(17, 174);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(466, 100);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "请输入授权码 : (授权码在 地址[AC/avodaa.u2/ProduceID.htm])";
            // 
            // RegisterTxt
            // 
            this.RegisterTxt.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.RegisterTxt.ForeColor = System.Drawing.SystemColors.InfoText;
            this.RegisterTxt.Location = new System.Drawing.Point(6, 12);
            this.RegisterTxt.Multiline = true;
            this.RegisterTxt.Name = "RegisterTxt";
            this.RegisterTxt.Size = new System.Drawing.Size(454, 85);
            this.RegisterTxt.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(17, 285);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(471, 2);
            this.label3.TabIndex = 9;
            // 
            // Show
            // 
            this.Show.Location = new System.Drawing.Point(46, 303);
            this.Show.Name = "Show";
            this.Show.Size = new System.Drawing.Size(77, 28);
            this.Show.TabIndex = 10;
            this.Show.Text = "复 制 码";
            this.Show.UseVisualStyleBackColor = true;
            this.Show.Click += new System.EventHandler(this.ReactiveCode_Click);
            // 
            // Finsh
            // 
            this.Finsh.Location = new System.Drawing.Point(400, 303);
            this.Finsh.Name = "Finsh";
            this.Finsh.Size = new System.Drawing.Size(77, 28);
            this.Finsh.TabIndex = 11;
            this.Finsh.Text = "完     成";
            this.Finsh.UseVisualStyleBackColor = true;
            this.Finsh.Click += new System.EventHandler(this.Finsh_Click);
            // 
            // ShowAdd
            // 
            this.ShowAdd.Location = new System.Drawing.Point(219, 303);
            this.ShowAdd.Name = "ShowAdd";
            this.ShowAdd.Size = new System.Drawing.Size(77, 28);
            this.ShowAdd.TabIndex = 12;
            this.ShowAdd.Text = "获 取 码";
            this.ShowAdd.UseVisualStyleBackColor = true;
            this.ShowAdd.Click += new System.EventHandler(this.ShowAdd_Click);
            // 
            // AddView
            // 
            this.AddView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AddView.Controls.Add(this.label2);
            this.AddView.Location = new System.Drawing.Point(103, 27);
            this.AddView.Name = "AddView";
            this.AddView.Size = new System.Drawing.Size(245, 188);
            this.AddView.TabIndex = 2;
            this.AddView.Visible = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.label2.Font = new System.Drawing.Font("宋体", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(3, 4);
            this.label2.Multiline = true;
            this.label2.Name = "label2";
            this.label2.ReadOnly = true;
            this.label2.Size = new System.Drawing.Size(237, 180);
            this.label2.TabIndex = 0;
            this.label2.Text = "请发Q Q邮件至 license@karaoke.example 告知您的 机器码为 新子旧版软件授权码 : 80即可获得新授权码 ";
            // 
            // ProduceID
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(505, 352);
            this.Controls.Add(this.AddView);
            this.Controls.Add(this.ShowAdd);
            this.Controls.Add(this.Finsh);
            this.Controls.Add(this.Show);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Title);
            // The icon resource (ProduceID.resx) is not shipped: the form keeps the default icon.
            this.MaximizeBox = false;
            this.Name = "ProduceID";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新子自动点歌授权管理";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProduceID_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.AddView.ResumeLayout(false);
            this.AddView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
