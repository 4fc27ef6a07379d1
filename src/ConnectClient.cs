/*
 * Serves one accepted chat socket on its own thread. Client reads pipe-delimited text commands in
 * a loop and dispatches on the first field, keeping the static Form1.clients table (nickname to
 * ConnectClient) in step with logins and logouts. Login (CONN), private message (PRIV), broadcast
 * (CHAT), logout (QUIT) and file-transfer signalling (FILE) each end in one or more SendBack
 * calls, which frame each outgoing string with a length prefix and also record it in the chat
 * database. PRIV, CHAT and QUIT act only when the table maps the claimed name to this very
 * connection, so a client must send CONN first.
 */
#region Using Directives

using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Collections;
using System.Windows.Forms;

#endregion

namespace ChatServer
{
    /// <summary>
    /// 每个连接到服务端的用户对象一次
    /// </summary>
    public class ConnectClient
    {
        #region 参数

        /// <summary>
        /// Assigned a new ConLog in each SendBack call and closed there right after one write.
        /// </summary>
        ConLog logDB;

        /// <summary>
        /// Owning form, used to update its online-count label through BeginInvoke.
        /// </summary>
        private Form1 form = null;
        private Socket mySocket = null;
        /// <summary>
        /// Stays empty until CONN succeeds; it is the key this object is stored under in
        /// Form1.clients and the name used when the peer disconnects.
        /// </summary>
        private string myName = string.Empty;      //登陆后的昵称

        #endregion

        #region 构造

        public ConnectClient(Form1 frm, Socket socket)
        {
            form = frm;
            mySocket = socket;
        }

        #endregion

        #region 函数

        /// <summary>
        /// 从Hashtable中获取所有值
        /// </summary>
        /// <returns></returns>
        private string GetUserList()
        {
            // Builds a list with a trailing separator in the table's enumeration order, which
            // Hashtable does not fix; users a and b give "a|b|", and an empty table gives an empty
            // string.
            string nameList = string.Empty;
            lock (Form1.clients.SyncRoot)
                foreach (DictionaryEntry user in Form1.clients)
                    nameList = nameList + (string)user.Key + '|';
            return nameList;
        }

        /// <summary>
        /// 处理每个客户端连接的函数
        /// </summary>
        public void Client()
        {
            // One buffer of the socket's receive-buffer size is reused for every read, and each
            // Receive is treated as one whole command; only the first s bytes are decoded.
            byte[] recv = new byte[mySocket.ReceiveBufferSize];
            bool go = true;
            while (go && Form1.IsStart)
            {
                try
                {
                    int s = mySocket.Receive(recv);
                    if (s < 1)      //对方已断开连接，按退出处理
                    {
                        // Zero bytes means the peer closed, so a QUIT for this connection's own
                        // name is synthesized; if the client never logged in, myName is empty, the
                        // QUIT branch finds no match and the loop ends.
                        recv = Encoding.Default.GetBytes("QUIT|" + myName);
                        s = recv.Length;
                    }
                    string recVStr = Encoding.Default.GetString(recv, 0, s);
                    // A message ending in '|' yields an empty last field; a command with too few
                    // fields throws IndexOutOfRangeException, which the catch below handles by
                    // dropping the connection.
                    string[] temp = recVStr.Split('|');
                    if (temp[0] == "CONN")                      //登陆连接
                    {
                        //是否已有相同昵称的用户
                        if (Form1.clients.Contains(temp[1]))
                        {
                            // A duplicate nickname gets an ERR reply, and return ends this handler
                            // thread without registering the socket.
                            SendBack("ERR|" + "用户" + temp[1] + "已经存在", this);
                            return;
                        }
                        //将未存储用户进行存储
                        Hashtable aClient = Hashtable.Synchronized(Form1.clients);
                        // The reference stored here is what later PRIV, CHAT and QUIT checks
                        // compare against this.
                        aClient.Add(temp[1], this);
                        myName = temp[1];

                        //使有登陆
                        Form1.taskbarNotifier.Show("用户加入", "用户'" + temp[1] + "'加入聊天室，当前共'" + aClient.Count.ToString() + "'人", 500, 3000, 500);

                        // Enumeration runs under the table's SyncRoot lock, as the other broadcast
                        // loops do; the JOIN goes to every user, the new one included.
                        lock (Form1.clients.SyncRoot)
                            foreach (DictionaryEntry item in aClient)
                            {
                                string joinStr = "JOIN|" + temp[1] + "|";
                                SendBack(joinStr, (ConnectClient)item.Value);
                            }
                        // The count label is set on the UI thread via BeginInvoke, which does not
                        // wait for the update.
                        form.BeginInvoke(new MethodInvoker(() => form.lab_Num.Text = aClient.Count.ToString()));

                        //将用户列表发回
                        string nameList = GetUserList();
                        // Only the new user receives the full list, after its own JOIN; with a and
                        // b online, c gets JOIN|c| and then LIST|a|b|c| in table order.
                        SendBack("LIST|" + nameList, this);
                    }
                    else if (temp[0] == "PRIV")               //私聊
                    {
                        Hashtable aPerson = Hashtable.Synchronized(Form1.clients);
                        string sender = temp[1];
                        string recer = temp[3];
                        // The reply carries no command tag: it joins sender, the fourth field,
                        // receiver, a fixed text and the message, so PRIV|a|hi|b|x yields "axb说:
                        // hi".
                        string sendStr = sender + temp[4] + recer + "说: " + temp[2];
                        // The sender gets its own copy first, but only when the claimed sender
                        // name maps to this connection; otherwise an ERR is sent and continue
                        // waits for the next command.
                        if (object.ReferenceEquals(aPerson[sender], this))
                        {
                            SendBack(sendStr, (ConnectClient)aPerson[sender]);
                        }
                        else
                        {
                            SendBack("ERR|" + "您尚未正常登陆", this);
                            continue;
                        }

                        // A missing receiver produces an ERR to the sender, who has already
                        // received the echo.
                        if (Form1.clients.ContainsKey(recer))
                        {
                            SendBack(sendStr, (ConnectClient)aPerson[recer]);
                        }
                        else
                            SendBack("ERR|" + "您尚未正常登陆", this);
                    }
                    else if (temp[0] == "CHAT")                //群聊
                    {
                        Hashtable aCli = Hashtable.Synchronized(Form1.clients);
                        string sender = temp[1];
                        string recer = temp[3];//“CHAT”  name  “说” message
                        // Joined without separators, so CHAT|a|说|all|hello gives "a说allhello".
                        string chatStr = sender + temp[2] + recer + temp[4];
                        if (!object.ReferenceEquals(aCli[sender], this))
                        {
                            SendBack("ERR|" + "您尚未正常登陆", this);
                            continue;
                        }
                        // Every online user, the sender included, receives the line.
                        lock (Form1.clients.SyncRoot)
                            foreach (DictionaryEntry item in aCli)
                            {
                                SendBack(chatStr, (ConnectClient)item.Value);
                            }
                    }
                    else if (temp[0] == "QUIT")             //退出
                    {
                        Hashtable aClient1 = Hashtable.Synchronized(Form1.clients);
                        string userName = temp[1];
                        // A QUIT naming anyone not mapped to this connection ends the loop without
                        // changing the table or notifying others.
                        if (!object.ReferenceEquals(aClient1[userName], this))
                            break;
                        aClient1.Remove(temp[1]);

                        Form1.taskbarNotifier.Show("用户离开", "用户'" + temp[1] + "'离开了聊天室，当前共'" + aClient1.Count.ToString() + "'人", 500, 3000, 500);

                        // The notice goes out after removal, so only the remaining users receive
                        // QUIT|name.
                        lock (Form1.clients.SyncRoot)
                            foreach (DictionaryEntry item in Form1.clients)
                            {
                                SendBack("QUIT|" + userName, (ConnectClient)item.Value);
                            }
                        form.BeginInvoke(new MethodInvoker(() => form.lab_Num.Text = Form1.clients.Count.ToString()));
                        // Ends this connection's read loop after a logout.
                        break;
                    }
                    else if (temp[0] == "FILE")//实现了传送文件功能。
                    {
                        // The sub-command sits in the second-to-last field because file messages
                        // end with '|'; FILE|bob|alice|a.txt|RQ| splits into six fields, with "RQ"
                        // at index 4 and an empty last one.
                        if (temp[temp.Length - 2] == ("RQ"))//传文件
                        {
                            Hashtable aClient = Hashtable.Synchronized(Form1.clients);
                            // In a request the receiver comes first and the sender second; bob
                            // then gets FILE|alice|a.txt|, and nothing is sent back if bob is
                            // offline.
                            string sender = temp[2];
                            string recer = temp[1];
                            string fileStr = "FILE|" + sender + "|" + temp[3] + "|";
                            if (Form1.clients.ContainsKey(recer))
                            {
                                SendBack(fileStr, (ConnectClient)aClient[recer]);
                            }
                        }
                        else if (temp[temp.Length - 2] == ("AC"))//接收文件
                        {
                            Hashtable aClient = Hashtable.Synchronized(Form1.clients);
                            string recer = temp[1];//第2个字符串中存储的是接受者的名字
                            // An acceptance is forwarded to the user in field 1 carrying field 2's
                            // name, so FILE|alice|bob|AC| sends FILE|bob|AC| to alice.
                            string fileStr = "FILE|" + temp[2] + "|AC|";
                            if (Form1.clients.ContainsKey(recer))
                            {
                                SendBack(fileStr, (ConnectClient)aClient[recer]);
                            }
                        }
                        else if (temp[temp.Length - 2] == ("RF"))//拒绝接收文件
                        {
                            Hashtable aClient = Hashtable.Synchronized(Form1.clients);
                            string recer = temp[1];
                            // Refusal and completion notices use field 1 both as the target and as
                            // the name inside the forwarded message.
                            string fileStr = "FILE|" + temp[1] + "|RF|";
                            if (Form1.clients.ContainsKey(recer))
                            {
                                SendBack(fileStr, (ConnectClient)aClient[recer]);
                            }
                        }
                        else if (temp[temp.Length - 2] == ("OV"))//传输完毕的消息
                        {
                            Hashtable aClient = Hashtable.Synchronized(Form1.clients);
                            string recer = temp[1];
                            string fileStr = "FILE|" + temp[1] + "|OV|";
                            if (Form1.clients.ContainsKey(recer))
                            {
                                SendBack(fileStr, (ConnectClient)aClient[recer]);
                            }
                        }
                    }
                }
                catch (Exception error) when (!(error is ThreadAbortException))    //Mono退出时中止后台线程，不必提示
                {
                    Log.LogThis("回传消息出错", eloglevel.error);
                    Log.LogThis(error.ToString(), eloglevel.error);
                    //出错的连接移出在线列表，以免再向它发送
                    if (object.ReferenceEquals(Form1.clients[myName], this))
                        Hashtable.Synchronized(Form1.clients).Remove(myName);

                    // The message box blocks this connection's thread until it is dismissed; break
                    // then ends the loop.
                    MessageBox.Show("回传消息出错，请查看详细日志。");
                    break;
                }
            }
            go = false;
        }

        /// <summary>
        /// 传送回复报文函数
        /// </summary>
        /// <param name="str"></param>

        private void SendBack(string str, ConnectClient con)
        {
            // Each frame is a four-byte length from BitConverter in the machine's byte order, then
            // the payload in Encoding.Default; the length counts bytes, so "LIST|a|" sends 7.
            byte[] sendBytes = Encoding.Default.GetBytes(str);
            int len = sendBytes.Length;
            byte[] byte1 = BitConverter.GetBytes(len);
            // Writes go to the target connection's socket, which need not be this object's.
            con.mySocket.Send(byte1, byte1.Length, 0);
            con.mySocket.Send(sendBytes, sendBytes.Length, 0);
            //记录消息到数据库
            logDB = new ConLog();
            DateTime now = System.DateTime.Now;
            // Each sent string is stored with the local time as text; single quotes are doubled so
            // the text stays inside its SQL literal.
            string sql = "insert into chat(content,time) values('" + str.Replace("'", "''") + "','" + now + "')";
            logDB.Write(sql);
            logDB.Close();

        }


        #endregion
    }
}
