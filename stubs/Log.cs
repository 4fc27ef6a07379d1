// Stand-in for the third-party logging class the program calls (Log, eloglevel, elogheaderlevel):
// no registry serves it. It writes one log file, named from the given name, in the given folder.

using System;
using System.IO;
using System.Text;

namespace ChatServer
{
    public enum eloglevel
    {
        info,
        error
    }

    public enum elogheaderlevel
    {
        Level_1
    }

    public static class Log
    {
        private static readonly object sync = new object();
        private static string file;
        private static eloglevel least = eloglevel.info;

        public static void UseSensibleDefaults(string name, string folder, eloglevel level)
        {
            file = Path.Combine(folder, name + ".log");
            least = level;
        }

        public static void LogHeader(string text, elogheaderlevel level)
        {
            string line = new string('=', 60);
            Write(line + Environment.NewLine + text + "  " + DateTime.Now + Environment.NewLine + line);
        }

        public static void LogThis(string text, eloglevel level)
        {
            if (level >= least)
                Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + text);
        }

        private static void Write(string text)
        {
            if (file == null)
                return;
            lock (sync)
                File.AppendAllText(file, text + Environment.NewLine, Encoding.UTF8);
        }
    }
}
