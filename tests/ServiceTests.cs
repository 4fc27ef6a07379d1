/*
 * Exercises the running server through its window and through loopback clients: starting and
 * stopping, login, group and private chat, errors for unknown senders, leaving, and relaying of
 * file requests. All tests share one server, so each first makes sure it is started and uses user
 * names of its own. Clients from earlier tests stay online, which is why counts are compared with
 * Form1.clients and not with fixed numbers.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ChatServer.Tests
{
    public class ServiceTests
    {
        static string Label(string name)
        {
            return App.Ui(() => App.Form.Controls[name].Text);
        }

        static string PopUp()
        {
            // The notifier's private title holds the heading of the last pop-up; Show sets it on
            // the notifier's thread, so callers poll it with Wait.
            return App.Get<string>(Form1.taskbarNotifier, "title");
        }

        [Fact]
        public void StartListensOnThePortOfTheBox()
        {
            App.Started();
            Assert.Equal("开始成功监听127.0.0.1", Label("lab_State"));
            Assert.False(App.Ui(() => App.Form.Controls["bt_Start"].Enabled));
            // The connection succeeding, with no exception, shows the port is listening.
            new Client();
        }

        [Fact]
        public void EmptyPortStartsNothing()
        {
            App.Stop();
            App.Ui(() => App.Form.Controls["textBox"].Text = " ");
            // The click stays blocked behind the message box about the empty port until Box
            // answers it.
            Assert.False(App.Click("bt_Start"));
            Assert.Equal("端口号不能为空", App.Box(DialogResult.OK));
            // The port is set back so later starts use 1986 again.
            App.Ui(() => App.Form.Controls["textBox"].Text = "1986");
            Assert.Equal("连接已经被终止", Label("lab_State"));
            Assert.Throws<SocketException>(() => new Client());
        }

        [Fact]
        public void StopReleasesThePortForTheNextStart()
        {
            App.Started();
            App.Stop();
            Assert.Equal("连接已经被终止", Label("lab_State"));
            Assert.Equal("0", Label("lab_Num"));
            Assert.Throws<SocketException>(() => new Client());
            Assert.True(App.Click("bt_Start"));
            Assert.Equal("开始成功监听127.0.0.1", Label("lab_State"));
            new Client();
        }

        [Fact]
        public void LoginJoinsAndListsEveryone()
        {
            App.Started();
            Client ann = Client.Login("ann");
            Client bob = new Client();
            bob.Send("CONN|bob|");
            Assert.Equal("JOIN|bob|", ann.Read());
            Assert.Equal("JOIN|bob|", bob.Read());
            string list = bob.Read();
            Assert.StartsWith("LIST|", list);
            Assert.Contains("|ann|", list);
            Assert.Contains("|bob|", list);
            // The label and the pop-up are updated on the window's thread after the messages go
            // out, so they are polled.
            App.Wait(() => Label("lab_Num") == Form1.clients.Count.ToString() && PopUp() == "用户加入");
        }

        [Fact]
        public void NameAlreadyOnlineGetsErr()
        {
            App.Started();
            Client.Login("dup");
            Client again = new Client();
            again.Send("CONN|dup|");
            Assert.Equal("ERR|用户dup已经存在", again.Read());
        }

        [Fact]
        public void GroupChatGoesToEveryoneAndIsRecorded()
        {
            App.Started();
            Client cat = Client.Login("cat");
            Client dan = Client.Login("dan", cat);
            // The Guid makes the text unique to this run, so Rows counts no rows left by earlier
            // runs.
            string text = Guid.NewGuid().ToString() + new string('长', 100);    //more than 255 bytes, read at once
            string line = "cat说大家" + text;
            // CHAT|from|verb|target|text comes back to everyone as from, verb, target and text
            // joined with nothing between them.
            cat.Send("CHAT|cat|说|大家|" + text);
            Assert.Equal(line, cat.Read());
            Assert.Equal(line, dan.Read());
            // One row per online user is expected for this line.
            App.Wait(() => App.Rows(line) == Form1.clients.Count);
        }

        [Fact]
        public void PrivateChatGoesToSenderAndReceiver()
        {
            App.Started();
            Client eve = Client.Login("eve");
            Client fay = Client.Login("fay", eve);
            // PRIV|from|text|to|verb reaches both ends as "from verb to 说: text".
            eve.Send("PRIV|eve|hi|fay|悄悄对");
            Assert.Equal("eve悄悄对fay说: hi", eve.Read());
            Assert.Equal("eve悄悄对fay说: hi", fay.Read());
        }

        [Fact]
        public void ChatOfSomeoneNotOnlineGetsErr()
        {
            App.Started();
            Client gus = Client.Login("gus");
            gus.Send("PRIV|gus|hi|nobody|对");
            Assert.Equal("gus对nobody说: hi", gus.Read());
            // The sender's own copy comes first, then the error, because nobody is online.
            Assert.Equal("ERR|您尚未正常登陆", gus.Read());

            //a connection not logged in as gus sends as gus: neither chat goes out
            Client stranger = new Client();
            stranger.Send("PRIV|gus|hi|gus|对");
            Assert.Equal("ERR|您尚未正常登陆", stranger.Read());
            stranger.Send("CHAT|gus|说|大家|hi");
            Assert.Equal("ERR|您尚未正常登陆", stranger.Read());
            gus.Send("PRIV|gus|ok|gus|对");
            // This being gus's next message shows that neither chat from the stranger reached gus.
            Assert.Equal("gus对gus说: ok", gus.Read());
        }

        [Fact]
        public void QuitLeavesTheList()
        {
            App.Started();
            Client hal = Client.Login("hal");
            Client ivy = Client.Login("ivy", hal);
            ivy.Send("QUIT|ivy");
            Assert.Equal("QUIT|ivy", hal.Read());
            // Checked without waiting, so the entry must already be gone once hal has read the
            // QUIT.
            Assert.False(Form1.clients.ContainsKey("ivy"));
            App.Wait(() => Label("lab_Num") == Form1.clients.Count.ToString() && PopUp() == "用户离开");

            //a client that closes without QUIT leaves too
            Client.Login("lee", hal).Close();
            Assert.Equal("QUIT|lee", hal.Read());
            Assert.False(Form1.clients.ContainsKey("lee"));

            //and so does one whose loop ends on an error, before its error box is answered
            Client.Login("max", hal).Send("PRIV|max");
            App.Wait(() => !Form1.clients.ContainsKey("max"));
            Assert.Equal("回传消息出错，请查看详细日志。", App.Box(DialogResult.OK));
        }

        [Fact]
        public void FileRequestsAreRelayed()
        {
            App.Started();
            Client jon = Client.Login("jon");
            Client kim = Client.Login("kim", jon);
            // The field after FILE names the receiver and the next one the sender; the receiver
            // gets the sender and the rest, as in FILE|kim|AC| for AC, and RF and OV go the same
            // way.
            jon.Send("FILE|kim|jon|a.txt|RQ|");
            Assert.Equal("FILE|jon|a.txt|", kim.Read());
            kim.Send("FILE|jon|kim|AC|");
            Assert.Equal("FILE|kim|AC|", jon.Read());
            kim.Send("FILE|jon|kim|RF|");
            Assert.Equal("FILE|jon|RF|", jon.Read());
            kim.Send("FILE|jon|kim|OV|");
            Assert.Equal("FILE|jon|OV|", jon.Read());
        }
    }
}
