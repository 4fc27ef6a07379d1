/*
 * Opens one PostgreSQL connection from the ChatDB setting when constructed. Write runs each SQL
 * text it is given on that connection as a command that returns no rows, and Close ends the
 * connection.
 */
#region Using Directives

using Npgsql;

#endregion

namespace ChatServer
{
    /// <summary>
    /// 把消息记录到聊天数据库
    /// </summary>
    public class ConLog
    {
        private NpgsqlConnection conn;

        public ConLog()
        {
            conn = new NpgsqlConnection(Properties.Settings.Default.ChatDB);
            conn.Open();
        }

        /// <summary>
        /// 执行一条SQL语句
        /// </summary>
        public void Write(string sql)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
                cmd.ExecuteNonQuery();
        }

        public void Close()
        {
            conn.Close();
        }
    }
}
