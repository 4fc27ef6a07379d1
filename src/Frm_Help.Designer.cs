namespace ChatServer
{
    partial class Frm_Help
    {
        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lab_Help = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lab_Help
            // 
            this.lab_Help.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_Help.Name = "lab_Help";
            this.lab_Help.Padding = new System.Windows.Forms.Padding(10);
            this.lab_Help.TabIndex = 0;
            this.lab_Help.Text = "1. 在“端口号”中填写监听端口（默认1986），客户端连接时使用同一端口。\r\n" +
                "2. 如果本机是拨号上网，请勾选“拨号上网”。\r\n" +
                "3. 点击“启动服务”开始监听，客户端即可登陆、群聊、私聊和传送文件。\r\n" +
                "4. 点击“终止服务”停止监听，之后可再次启动。\r\n" +
                "5. 关闭或最小化窗口时，服务端隐藏在系统托盘；右键托盘图标：\r\n" +
                "   “打开服务端”显示窗口，“帮助”显示本说明，“退出”彻底退出服务端。";
            // 
            // Frm_Help
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 150);
            this.Controls.Add(this.lab_Help);
            this.MaximizeBox = false;
            this.Name = "Frm_Help";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "帮助";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lab_Help;
    }
}
