/*
 * Wraps one CEntry for a host: Load builds it from a config path and file, Start and Stop drive it
 * and do nothing before Load.
 */
using System;
using System.Reflection;

using iTradeDefine;
using entry;

public class LoadService
{
    CEntry m_entry = null;

    public LoadService()
	{
	}

    public static string GetVersion()
    {
        AssemblyName _x = Assembly.GetExecutingAssembly().GetName();
        return string.Format("{0}.{1}.{2}.{3}", _x.Version.Major, _x.Version.Minor, _x.Version.Build, _x.Version.Revision);
    }

    public void Load(string iszConfigPath, string iszConfig, ESrvMessageHandler iMsgHandler)
    {
        // Later Load calls keep the first CEntry and its config, but still report the version.
        if (m_entry == null)
        {
            m_entry = new CEntry(iszConfigPath + "\\" + iszConfig, iMsgHandler);
        }
        if (iMsgHandler != null)
        {
            iMsgHandler(ERROR_ESRV.VERSION, GetVersion(), "");
        }
    }
    public void Start()
    {
        string os_msg = "";
        if (m_entry != null && !m_entry.IsRunning())
        {
            m_entry.Start(ref os_msg);
        }
    }
    public void Stop()
    {
        if (m_entry != null)
        {
            m_entry.Stop();
        }
    }

}
