namespace ChatServer
{
    partial class Form1
    {
        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.bt_Stop = new System.Windows.Forms.Button();
            this.bt_Start = new System.Windows.Forms.Button();
            this.textBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lab_Num = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lab_State = new System.Windows.Forms.Label();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBox_Bohao = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_Stop
            // 
            this.bt_Stop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bt_Stop.BackgroundImage")));
            this.bt_Stop.ForeColor = System.Drawing.Color.Black;
            this.bt_Stop.Location = new System.Drawing.Point(283, 32);
            this.bt_Stop.Name = "bt_Stop";
            this.bt_Stop.Size = new System.Drawing.Size(75, 23);
            this.bt_Stop.TabIndex = 0;
            this.bt_Stop.Tag = "终止socket";
            this.bt_Stop.Text = "终止服务";
            this.bt_Stop.UseVisualStyleBackColor = true;
            this.bt_Stop.Click += new System.EventHandler(this.bt_Stop_Click);
            // 
            // bt_Start
            // 
            this.bt_Start.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bt_Start.BackgroundImage")));
            this.bt_Start.ForeColor = System.Drawing.Color.Black;
            this.bt_Start.Location = new System.Drawing.Point(202, 32);
            this.bt_Start.Name = "bt_Start";
            this.bt_Start.Size = new System.Drawing.Size(75, 23);
            this.bt_Start.TabIndex = 1;
            this.bt_Start.Tag = "启动socket";
            this.bt_Start.Text = "启动服务";
            this.bt_Start.UseVisualStyleBackColor = true;
            this.bt_Start.Click += new System.EventHandler(this.bt_Start_Click);
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.Color.LightGray;
            this.textBox.Location = new System.Drawing.Point(84, 34);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(100, 21);
            this.textBox.TabIndex = 2;
            this.textBox.Text = "1986";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.Location = new System.Drawing.Point(23, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "端口号:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
            this.label3.Location = new System.Drawing.Point(246, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "当前在线总人数:";
            // 
            // lab_Num
            // 
            this.lab_Num.AutoSize = true;
            this.lab_Num.ForeColor = System.Drawing.Color.Black;
            this.lab_Num.Image = ((System.Drawing.Image)(resources.GetObject("lab_Num.Image")));
            this.lab_Num.Location = new System.Drawing.Point(347, 87);
            this.lab_Num.Name = "lab_Num";
            this.lab_Num.Size = new System.Drawing.Size(11, 12);
            this.lab_Num.TabIndex = 7;
            this.lab_Num.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new System.Drawing.Point(23, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "当前状态:";
            // 
            // lab_State
            // 
            this.lab_State.AutoSize = true;
            this.lab_State.ForeColor = System.Drawing.Color.Black;
            this.lab_State.Image = ((System.Drawing.Image)(resources.GetObject("lab_State.Image")));
            this.lab_State.Location = new System.Drawing.Point(82, 87);
            this.lab_State.Name = "lab_State";
            this.lab_State.Size = new System.Drawing.Size(41, 12);
            this.lab_State.TabIndex = 9;
            this.lab_State.Text = "无连接";
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.contextMenuStrip1;
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "服务端";
            this.trayIcon.Visible = true;
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_Open,
            this.ToolStripMenuItem_Help,
            this.toolStripSeparator1,
            this.ToolStripMenuItem_Exit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(131, 76);
            // 
            // ToolStripMenuItem_Open
            // 
            this.ToolStripMenuItem_Open.Name = "ToolStripMenuItem_Open";
            this.ToolStripMenuItem_Open.Size = new System.Drawing.Size(130, 22);
            this.ToolStripMenuItem_Open.Text = "打开服务端";
            this.ToolStripMenuItem_Open.Click += new System.EventHandler(this.ToolStripMenuItem_Open_Click);
            // 
            // ToolStripMenuItem_Help
            // 
            this.ToolStripMenuItem_Help.Name = "ToolStripMenuItem_Help";
            this.ToolStripMenuItem_Help.Size = new System.Drawing.Size(130, 22);
            this.ToolStripMenuItem_Help.Text = "帮助";
            this.ToolStripMenuItem_Help.Click += new System.EventHandler(this.ToolStripMenuItem_Help_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(127, 6);
            // 
            // ToolStripMenuItem_Exit
            // 
            this.ToolStripMenuItem_Exit.Name = "ToolStripMenuItem_Exit";
            this.ToolStripMenuItem_Exit.Size = new System.Drawing.Size(130, 22);
            this.ToolStripMenuItem_Exit.Text = "退出";
            this.ToolStripMenuItem_Exit.Click += new System.EventHandler(this.ToolStripMenuItem_Exit_Click);
            // 
            // checkBox_Bohao
            // 
            this.checkBox_Bohao.AutoSize = true;
            this.checkBox_Bohao.BackColor = System.Drawing.Color.DarkGray;
            this.checkBox_Bohao.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBox_Bohao.BackgroundImage")));
            this.checkBox_Bohao.ForeColor = System.Drawing.Color.Black;
            this.checkBox_Bohao.Location = new System.Drawing.Point(84, 12);
            this.checkBox_Bohao.Name = "checkBox_Bohao";
            this.checkBox_Bohao.Size = new System.Drawing.Size(72, 16);
            this.checkBox_Bohao.TabIndex = 10;
            this.checkBox_Bohao.Tag = "如果本机是拨号上网请选这里";
            this.checkBox_Bohao.Text = "拨号上网";
            this.checkBox_Bohao.UseVisualStyleBackColor = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(392, 108);
            this.Controls.Add(this.checkBox_Bohao);
            this.Controls.Add(this.lab_State);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lab_Num);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.bt_Start);
            this.Controls.Add(this.bt_Stop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MiniChat Beta1.0 server";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bt_Stop;
        private System.Windows.Forms.Button bt_Start;
        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label lab_Num;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lab_State;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Open;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Help;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Exit;
        private System.Windows.Forms.CheckBox checkBox_Bohao;
        internal static CustomUIControls.TaskbarNotifier taskbarNotifier;
    }
}
