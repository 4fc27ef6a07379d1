/*
 * Entry point: creates the log folder under the startup directory if absent, sets up info-level
 * logging there and writes a header and start entry, then runs the server form on this STA thread.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Net.Sockets;

#endregion

namespace ChatServer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //日志目录
            string logDir = Application.StartupPath + "\\log";
            if (!System.IO.Directory.Exists(logDir))
                System.IO.Directory.CreateDirectory(logDir);
            //记录日志文件
            Log.UseSensibleDefaults("MiniChatServer", logDir, eloglevel.info);
            Log.LogHeader("开始记录日志文件", elogheaderlevel.Level_1);
            Log.LogThis(@"程序启动", eloglevel.info);
            
            //启动窗体
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the form's message loop ends.
            Application.Run(new Form1());
        }
    }
}
