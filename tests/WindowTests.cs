/*
 * Checks the window itself: its labels and log at start, hiding to the tray on close and showing
 * again from the tray menu, and opening the help window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ChatServer.Tests
{
    public class WindowTests
    {
        [Fact]
        public void ProgramStartsWithItsWindowAndLog()
        {
            // Captured by App before any test ran, so later tests cannot change it.
            Assert.Equal("无连接 0", App.StateAtStart);
            string log = File.ReadAllText(Path.Combine(Application.StartupPath, "log", "MiniChatServer.log"));
            Assert.Contains("开始记录日志文件", log);
            Assert.Contains("程序启动", log);
        }

        static void Send(int msg, int wParam)
        {
            MethodInfo wndProc = typeof(Form1).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            // WndProc is called directly on the window's thread with a message built here, as the
            // system would send it.
            App.Form.Invoke(new Action(() => wndProc.Invoke(App.Form, new object[] { Message.Create(App.Form.Handle, msg, (IntPtr)wParam, IntPtr.Zero) })));
        }

        [Fact]
        public void CloseHidesToTheTrayAndOpenShowsAgain()
        {
            //Mono turns the close button into WM_SYSCOMMAND SC_CLOSE, then WM_CLOSE
            Send(0x112, 0xF060);
            Send(0x10, 0);
            // Closing hides the window to the tray; it must not be disposed.
            Assert.False(App.Ui(() => App.Form.Visible || App.Form.IsDisposed));
            App.Wait(() => App.Get<string>(Form1.taskbarNotifier, "title") == "提示");
            Assert.True(App.Click("ToolStripMenuItem_Open"));
            Assert.True(App.Ui(() => App.Form.Visible));
        }

        [Fact]
        public void HelpOpensTheHelpWindow()
        {
            Assert.True(App.Click("ToolStripMenuItem_Help"));
            Form help = null;
            App.Wait(() => (help = Application.OpenForms.OfType<Frm_Help>().FirstOrDefault()) != null);
            // Closed on its own thread so that later tests start with no help window open.
            help.Invoke(new Action(help.Close));
        }
    }
}
