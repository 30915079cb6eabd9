// Stands in for the service host's assembly publicfunc: the log writer, the reader of the
// service's XML settings and the client of the upstream update server.
using System;
using System.IO;
using System.Xml;
using iTradeDefine;

namespace publicfunc
{
    /// <summary>
    /// 日志：每条追加一行到给定的日志文件（自动创建目录，写失败不抛出）
    /// </summary>
    public class LogBinary
    {
        public static void WriteLog(int iType, string szTag, string szMsg, string szFile)
        {
            WriteLog(iType, 0, szTag, szMsg, szFile);
        }

        public static void WriteLog(int iType, int iCode, string szTag, string szMsg, string szFile)
        {
            try
            {
                string dir = Path.GetDirectoryName(szFile);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.AppendAllText(szFile, string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}\t{4}\n",
                    DateTime.Now, iType, iCode, szTag, szMsg));
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// XML 配置：读取 root/section/key 元素的文本
    /// </summary>
    public class XmlConfig
    {
        private XmlDocument m_doc = new XmlDocument();

        public void LoadXML(string szPath)
        {
            using (FileStream fs = new FileStream(szPath, FileMode.Open, FileAccess.Read))
            {
                m_doc.Load(fs);
            }
        }

        /// <summary>
        /// 返回元素文本，元素不存在时返回空串
        /// </summary>
        public string ReadXMLString(string szRoot, string szSection, string szKey)
        {
            XmlNode node = m_doc.SelectSingleNode(szRoot + "/" + szSection + "/" + szKey);
            return node == null ? "" : node.InnerText.Trim();
        }
    }

    /// <summary>
    /// 上级升级服务的客户端（只在 isrun 为 1 时使用）。上级服务不在本项目中：
    /// 这里只记下地址与模块编号，启动时报告它们，不连接任何服务。
    /// </summary>
    public class CommonUpdateServer
    {
        private string m_szAddress;
        private string m_szModuleId;
        private ESrvMessageHandler m_handler;

        public CommonUpdateServer(string szAddress, string szModuleId, ESrvMessageHandler handler)
        {
            m_szAddress = szAddress;
            m_szModuleId = szModuleId;
            m_handler = handler;
        }

        public int Start(ref string os_msg)
        {
            os_msg = string.Format("升级服务 {0}，模块编号 {1}", m_szAddress, m_szModuleId);
            if (m_handler != null)
            {
                m_handler(ERROR_ESRV.OK, os_msg, "");
            }
            return 0;
        }

        public void ExecUpdateFbmTimeOut()
        {
        }

        public void ThreadUpdateServer()
        {
        }

        public void Stop()
        {
        }
    }
}
