/*
 * Runs the server's Main once on a thread of its own and drives its window from outside: private
 * fields and PerformClick are reached by reflection, and every read or click is passed to the
 * window's thread with Invoke or BeginInvoke. Message boxes are found among the open forms and
 * answered, and waiting is done by polling. Client speaks the server's protocol on loopback port
 * 1986, where each message comes back behind a four-byte length. Shutdown exits through the tray
 * menu after all tests, which run one at a time against this single instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssemblyFixture(typeof(ChatServer.Tests.Shutdown))]

namespace ChatServer.Tests
{
    /// <summary>The program started once, as Program.Main starts it, on a thread of its own.</summary>
    static class App
    {
        /// <summary>
        /// Kept for Exit, which joins it to see that Main has returned.
        /// </summary>
        static Thread ui;
        /// <summary>
        /// Static initializers run in textual order, so Kept is still null while Launch runs, and
        /// Launch must not use it.
        /// </summary>
        public static readonly Form1 Form = Launch();
        public static string StateAtStart;
        /// <summary>
        /// Each Client adds itself here so that it stays referenced; a client no longer referenced
        /// could be collected and its socket finalized, which would drop the connection.
        /// </summary>
        public static readonly List<Client> Kept = new List<Client>();

        static Form1 Launch()
        {
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Windows Forms needs an STA thread, and a background thread keeps a window that never
            // closes from holding the test process open.
            ui = new Thread(() => main.Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form1 form = null;
            Wait(() => (form = Application.OpenForms.OfType<Form1>().FirstOrDefault()) != null && form.Visible);
            // Read once, before any test changes the labels.
            StateAtStart = (string)form.Invoke(new Func<string>(() => form.Controls["lab_State"].Text + " " + form.lab_Num.Text));
            return form;
        }

        /// <summary>退出, answered 是, as a user ends the program.</summary>
        public static void Exit()
        {
            // The exit item opens a confirmation box, so its click cannot finish and Click returns
            // false until Yes is given; Join then waits up to 5 s for Main to return.
            Assert.False(Click("ToolStripMenuItem_Exit"));
            Assert.Equal("服务器退出将会导致当前所有用户失去连接，您确定退出？", Box(DialogResult.Yes));
            Assert.True(ui.Join(5000));
        }

        public static T Get<T>(Control owner, string name)
        {
            // A missing field makes GetField return null, and GetValue then throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static T Ui<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        /// <summary>Clicks a button or a menu item; false while a message box that it opened is still up.</summary>
        public static bool Click(string name)
        {
            object item = Get<object>(Form, name);
            // PerformClick is looked up on the runtime type, so both buttons and menu items work;
            // when the click opens a modal box, the queued call does not finish until that box
            // closes, so the 3 s wait returns false.
            IAsyncResult done = Form.BeginInvoke(new Action(() => item.GetType().GetMethod("PerformClick").Invoke(item, null)));
            return done.AsyncWaitHandle.WaitOne(3000);
        }

        /// <summary>启动服务, unless it runs already.</summary>
        public static void Started()
        {
            if (Ui(() => Get<Button>(Form, "bt_Start").Enabled))
                Assert.True(Click("bt_Start"));
        }

        /// <summary>The text of the message box that is up, which it then answers.</summary>
        public static string Box(DialogResult answer)
        {
            Form box = null;
            Wait(() => (box = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null);
            string text = Get<string>(box, "msgbox_text");
            // Setting DialogResult on the box's own thread closes it, which lets a click blocked
            // behind it return.
            box.Invoke(new Action(() => box.DialogResult = answer));
            return text;
        }

        /// <summary>终止服务, then a pause for the listening thread, which looks every 100 ms, to end.</summary>
        public static void Stop()
        {
            Assert.True(Click("bt_Stop"));
            Thread.Sleep(300);
        }

        public static void Wait(Func<bool> done)
        {
            // Up to 100 polls 50 ms apart, about 5 s; the last check means a condition met during
            // the final sleep still passes.
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(50);
            Assert.True(done());
        }

        public static long Rows(string content)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ChatServer.Properties.Settings.Default.ChatDB))
            using (NpgsqlCommand cmd = new NpgsqlCommand("select count(*) from chat where content = @content", conn))
            {
                conn.Open();
                cmd.Parameters.AddWithValue("content", content);
                // count(*) gives bigint, which is read as long.
                return (long)cmd.ExecuteScalar();
            }
        }
    }

    public sealed class Shutdown : IDisposable
    {
        public void Dispose()
        {
            App.Exit();
        }
    }

    /// <summary>A chat client on loopback; it stays connected until Close.</summary>
    class Client
    {
        /// <summary>
        /// A read for a message that never comes throws SocketException after 5 s instead of
        /// hanging the run.
        /// </summary>
        readonly Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 5000 };

        public Client()
        {
            // Connect throws SocketException when nothing listens, which the tests use to show the
            // service is stopped.
            socket.Connect("127.0.0.1", 1986);
            App.Kept.Add(this);
        }

        public void Send(string text)
        {
            socket.Send(Encoding.Default.GetBytes(text));
        }

        public void Close()
        {
            socket.Close();
        }

        public string Read()
        {
            // The length is decoded in the machine's byte order: prefix bytes 05 00 00 00 give 5
            // on a little-endian machine.
            int length = BitConverter.ToInt32(Take(4), 0);
            return Encoding.Default.GetString(Take(length));
        }

        byte[] Take(int count)
        {
            byte[] data = new byte[count];
            // Receive may return fewer bytes than asked, so the loop goes on from got; 0 means the
            // server closed the connection.
            for (int got = 0; got < count; )
            {
                int n = socket.Receive(data, got, count - got, SocketFlags.None);
                Assert.True(n > 0, "connection closed");
                got += n;
            }
            return data;
        }

        /// <summary>CONN|name: reads the JOIN and the LIST that answer it, and the JOIN that each of online gets.</summary>
        public static Client Login(string name, params Client[] online)
        {
            Client client = new Client();
            client.Send("CONN|" + name + "|");
            // Each client in online must have read every earlier message, because the JOIN is
            // taken as its next one.
            foreach (Client other in online)
                Assert.Equal("JOIN|" + name + "|", other.Read());
            Assert.Equal("JOIN|" + name + "|", client.Read());
            Assert.StartsWith("LIST|", client.Read());
            return client;
        }
    }
}
