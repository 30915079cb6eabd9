// Stands in for the service host's contract assembly uss: the status service ("uss.rem") and
// the USS XML that it writes into the caller's stream.
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace uss
{
    /// <summary>
    /// 服务状态接口
    /// </summary>
    public interface IUSS
    {
        bool GetUSSXml(ref FileStream os_stream, ref string os_msg);
        int GetServiceStatus();
        bool USSControl(int nType);
    }

    /// <summary>
    /// 状态项
    /// </summary>
    public class USSItem
    {
        public string m_szItem;
        public string m_szShowName;
        public string m_szValue;
        public string m_szMemo;
        public string m_szUnit;
    }

    /// <summary>
    /// 一组状态项
    /// </summary>
    public class USSInformation
    {
        public string m_szName;
        public ArrayList m_arr;

        public USSInformation()
        {
            m_arr = new ArrayList();
        }
    }

    /// <summary>
    /// USS XML：End() 把各组状态项写入调用者的流（流保持打开）
    /// </summary>
    public class USSXml
    {
        private Stream m_stream;
        private string m_szVersion;
        private ArrayList m_infos = new ArrayList();

        public USSXml(FileStream stream, string szVersion)
        {
            m_stream = stream;
            m_szVersion = szVersion;
        }

        public void AddUSSItem(USSInformation info)
        {
            m_infos.Add(info);
        }

        public void End()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.CloseOutput = false;
            using (XmlWriter w = XmlWriter.Create(m_stream, settings))
            {
                w.WriteStartDocument();
                w.WriteStartElement("USS");
                w.WriteAttributeString("version", m_szVersion);
                foreach (USSInformation info in m_infos)
                {
                    w.WriteStartElement("Information");
                    w.WriteAttributeString("name", info.m_szName);
                    foreach (USSItem item in info.m_arr)
                    {
                        w.WriteStartElement("Item");
                        w.WriteAttributeString("item", item.m_szItem);
                        w.WriteAttributeString("showname", item.m_szShowName);
                        w.WriteAttributeString("value", item.m_szValue);
                        w.WriteAttributeString("memo", item.m_szMemo);
                        w.WriteAttributeString("unit", item.m_szUnit);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            m_stream.Flush();
        }
    }
}
