/*
 * Server main window. Start opens a TcpListener on the entered port and a local address, and a
 * background thread then polls for connections, handing each accepted socket to a new
 * ConnectClient on its own background thread. The static clients table and IsStart flag are shared
 * with those threads, and clearing IsStart stops the accept loop and each client loop at their
 * next pass. Closing or minimizing the window only hides it to the tray; exit happens through the
 * tray menu.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections;
using System.Threading;

#endregion

namespace ChatServer
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region 构造

        public Form1()
        {
            InitializeComponent();
            // Turns off the cross-thread check so controls can be touched from the listener and
            // connection threads without an InvalidOperationException.
            Control.CheckForIllegalCrossThreadCalls = false;

            //初始化控件
            string backBitmapPath = Application.StartupPath + @"\skin2.bmp";
            string closeBitmapPath = Application.StartupPath + @"\close2.bmp";
            // One shared notifier, skinned from two bitmaps in the startup folder, is used by the
            // form and by every connection thread; the rectangles place the title and content text
            // on the background image.
            taskbarNotifier = new CustomUIControls.TaskbarNotifier();
            taskbarNotifier.SetBackgroundBitmap(backBitmapPath, Color.FromArgb(255, 0, 255));
            taskbarNotifier.SetCloseBitmap(closeBitmapPath, Color.FromArgb(255, 0, 255), new Point(300, 74));
            taskbarNotifier.TitleRectangle = new Rectangle(123, 80, 176, 16);
            taskbarNotifier.ContentRectangle = new Rectangle(116, 97, 197, 22);
            taskbarNotifier.CloseClickable = true;
            taskbarNotifier.TitleClickable = false;
            taskbarNotifier.ContentClickable = false;
            taskbarNotifier.EnableSelectionRectangle = true;
            taskbarNotifier.KeepVisibleOnMousOver = true;
            taskbarNotifier.ReShowOnMouseOver = true;
        }

        #endregion

        #region 变量

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Maps nickname to ConnectClient; read and written by every connection thread.
        /// </summary>
        public static Hashtable clients = new Hashtable();   //在线用户
        /// <summary>
        /// Set true by the listener thread and false by Stop or Exit; loops check it once per pass,
        /// so a thread blocked in Receive sees the change only after its next read returns.
        /// </summary>
        internal static bool IsStart = false;
        private TcpListener tcpServer = null;
        /// <summary>
        /// Holds only the most recently accepted socket; each connection keeps its own reference in
        /// its ConnectClient.
        /// </summary>
        private Socket mySocket = null;
        #endregion

        #region 释放资源
        /// <summary>
        /// 释放设计器所使用的资源。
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
       
        #endregion

        #region 启动按钮
        //创建Socket及侦听监听端口线程
        private void bt_Start_Click(object sender, EventArgs e)
        {
            if (textBox.Text.Trim() == "")
            {
                MessageBox.Show("端口号不能为空");
                return;
            }
            try
            {
                // A non-numeric or out-of-range port throws here and is reported by the catch,
                // leaving the Start button enabled.
                int port = int.Parse(textBox.Text.Trim());
                IPAddress serverIP = GetIP();
                tcpServer = new TcpListener(serverIP, port);
                tcpServer.Start();
                lab_State.Text = "开始成功监听" +serverIP.ToString();
                Thread myThread = new Thread(new ThreadStart(SocketListen));

                myThread.IsBackground = true;
                // Start stays disabled while listening so a second listener is not created; Stop
                // re-enables it.
                bt_Start.Enabled = false;
                myThread.Start();

            }
            catch (Exception er)
            {
                Log.LogThis("启动服务出错", eloglevel.error);
                Log.LogThis(er.ToString(), eloglevel.error);

                MessageBox.Show(er.ToString());
            }
        }

        #endregion

        #region 线程函数
        //监听用户登陆线程
        private void SocketListen()
        {
            IsStart = true;
            while (IsStart)
            {
                // Pending is polled with a 100 ms sleep instead of a blocking accept, so the loop
                // sees IsStart turn false within about one interval.
                if (tcpServer.Pending())
                {
                    mySocket = tcpServer.AcceptSocket();

                    ConnectClient client = new ConnectClient(this, mySocket);

                    Thread th = new Thread(new ThreadStart(client.Client));

                    //将相应的线程隔开创建。。注意前台线程和后台线程问题
                    th.IsBackground = true;
                    // Background threads do not keep the process alive once Application.Exit ends
                    // the UI.
                    th.Start();
                }
                Thread.Sleep(100);
            }
        }

        #endregion
        #region 获取本地IP地址
        private IPAddress GetIP()
        {
            IPAddress[] localIP = Dns.GetHostAddresses(Dns.GetHostName());
            // Uses the first address of the host name, or the second when the dial-up box is
            // checked; the order comes from the DNS lookup.
            if (localIP[0] != null)
            {
                if (checkBox_Bohao.Checked == true)
                    return localIP[1];
                else
                    return localIP[0];
            }
            else
            {
                MessageBox.Show("无法获得主机IP地址", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }
        #endregion
        #region 重载窗体函数
        protected override void WndProc(ref Message m)
        {
            //Mono在SC_CLOSE之后还会发送WM_CLOSE(0x10)，同样只隐藏窗体
            if( m.Msg == 0x10 || m.Msg == 0x112 && ((int)m.WParam == 0xF060 || (int)m.WParam == 0xF020) )
            {
                // The close message and the two system commands stop here, so the window hides to
                // the tray instead of closing; all other messages go to the base handler.
                this.Hide();
                taskbarNotifier.Show("提示", "服务端被隐藏在系统托盘，右键选择退出则彻底退出", 500, 3000, 500);
            }
            else
                base.WndProc(ref m);
        }
        #endregion
        #region 停止按钮
        //停止按钮
        private void bt_Stop_Click(object sender, EventArgs e)
        {
            Form1.IsStart = false;
            // The listener is still null if Start never succeeded, and ?. then skips the call.
            tcpServer?.Stop();
            lab_Num.Text = System.Convert.ToString(0);
            lab_State.Text = "连接已经被终止";
            bt_Start.Enabled = true;            
        }

        #endregion
        #region 系统菜单操作
        private void trayIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ShowForm();
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        private void ShowForm()
        {
            // Only a hidden window is restored to normal size and shown; Activate brings it to the
            // front either way.
            if (this.Visible == false)
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.Show();
            }
            this.Activate();
        }
        private void ToolStripMenuItem_Open_Click(object sender, System.EventArgs e)
        {
            ShowForm();
        }

        private void ToolStripMenuItem_Exit_Click(object sender, System.EventArgs e)
        {
            DialogResult dr = MessageBox.Show("服务器退出将会导致当前所有用户失去连接，您确定退出？",
                "确定退出", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            // The dialog defaults to No, so pressing Enter does not exit.
            if (dr == DialogResult.Yes)
            {
                // IsStart is cleared first so the listener and connection loops stop at their next
                // check.
                Form1.IsStart = false;
                trayIcon.Visible = false;   //Mono中托盘图标仍可见时退出会挂起
                Application.Exit();
            }
        }

        private void ToolStripMenuItem_Help_Click(object sender, System.EventArgs e)
        {
            // Each click opens a new, modeless help window.
            Frm_Help frm = new Frm_Help();
            frm.Show();
        }
        #endregion
    }
}
