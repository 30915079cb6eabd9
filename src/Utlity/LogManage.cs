using System;
using System.IO;

namespace Utlity
{
    /// <summary>
    /// 错误日志：追加写入程序目录下的 log\Error.log
    /// </summary>
    public class LogManage
    {
        private static readonly LogManage instance = new LogManage();

        public static LogManage GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Called from catch blocks, so a failure to write the log is swallowed.
        /// </summary>
        public void WriteError(string message)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                Directory.CreateDirectory(dir);
                lock (instance)
                {
                    File.AppendAllText(Path.Combine(dir, "Error.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
