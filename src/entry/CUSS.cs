/*
 * Collects a snapshot of host performance counters (available memory, processor time, process and
 * thread counts) and hands it, grouped into a Memory section and a CPU section, to a uss.USSXml
 * writer built on the caller's stream. As a MarshalByRefObject implementing uss.IUSS, CUSS can be
 * called through .NET Remoting. Each section is a USSInformation holding USSItem entries whose
 * value is the counter's NextValue as a string. Status and control methods return fixed values.
 */
using System;
using System.Runtime.Remoting ;
using System.Diagnostics;
using System.IO ;
using System.Security;
using publicfunc;
using iTradeDefine;

namespace entry
{
	public class CUSS :MarshalByRefObject,uss.IUSS
	{
    	public CUSS()
		{
		}

		/// <summary>
		/// A null lease tells .NET Remoting the object has no lifetime limit, so remote clients'
		/// references are not dropped when a default lease expires.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;                          

		}
        /************************************************************************/
        /* 获取USS Xml信息 */
        /************************************************************************/
        public bool GetUSSXml(ref FileStream os_stream, ref string os_msg)
        {
            PerformanceCounter pc = null;
            uss.USSInformation ussInfo = null;
            uss.USSItem ussItem = null;
            // The writer gets the caller's stream first; each section is then added with
            // AddUSSItem, and End is called once after the last section.
            uss.USSXml ussData = new uss.USSXml(os_stream, "EntryServer1.0");

            ussInfo = new uss.USSInformation();
            ussInfo.m_szName = "Memory";
            pc = new PerformanceCounter("Memory", "Available KBytes");
            ussItem = new uss.USSItem();
            ussItem.m_szItem = "MemoryAvailableKB";
            ussItem.m_szShowName = "剩余可用内存(KB)";
            ussItem.m_szValue = pc.NextValue().ToString();
            ussItem.m_szMemo = "Memory Available (KBytes)";
            ussItem.m_szUnit = "KBytes";
            ussInfo.m_arr.Add(ussItem);
            // The MB reading is a separate counter sample, so it need not equal the KB value
            // divided by 1024.
            pc = new PerformanceCounter("Memory", "Available MBytes");
            ussItem = new uss.USSItem();
            ussItem.m_szItem = "MemoryAvailableMB";
            ussItem.m_szShowName = "剩余可用内存(MB)";
            ussItem.m_szValue = pc.NextValue().ToString();
            ussItem.m_szMemo = "Memory Available (MBytes)";
            ussItem.m_szUnit = "MBytes";
            ussInfo.m_arr.Add(ussItem);
            ussData.AddUSSItem(ussInfo);

            ussInfo = new uss.USSInformation();
            ussInfo.m_szName = "CPU";
            pc = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            // Processor time is a rate counter whose first NextValue returns 0, so this call only
            // primes it; the one-second sleep gives the second call an interval to measure, which
            // makes each GetUSSXml call take at least a second.
            pc.NextValue();
            System.Threading.Thread.Sleep(1000);
            ussItem = new uss.USSItem();
            ussItem.m_szItem = "ProcessorTime";
            ussItem.m_szShowName = "CPU使用率(%)";
            ussItem.m_szValue = pc.NextValue().ToString();
            ussItem.m_szMemo = "Processor Time (%)";
            ussItem.m_szUnit = "%";
            ussInfo.m_arr.Add(ussItem);
            pc = new PerformanceCounter("System", "Processes");
            ussItem = new uss.USSItem();
            ussItem.m_szItem = "Processes";
            ussItem.m_szShowName = "进程数";
            ussItem.m_szValue = pc.NextValue().ToString();
            ussItem.m_szMemo = "进程数";
            ussItem.m_szUnit = "个";
            ussInfo.m_arr.Add(ussItem);
            pc = new PerformanceCounter("System", "Threads");
            ussItem = new uss.USSItem();
            ussItem.m_szItem = "Threads";
            ussItem.m_szShowName = "线程数";
            ussItem.m_szValue = pc.NextValue().ToString();
            ussItem.m_szMemo = "线程数";
            ussItem.m_szUnit = "个";
            ussInfo.m_arr.Add(ussItem);
            ussData.AddUSSItem(ussInfo);

            ussData.End();

            pc.Dispose();
            os_msg = "abcde";

            return true;
        }

        public int GetServiceStatus()
        {
            return 0;
        }

        /************************************************************************/
        /* 服务启动，暂停，继续，停止                                                                     */
        /************************************************************************/
        public bool USSControl(int nType)
        {
            return true;
        }
	}//end of class CUSS
}//end of namespace entry
