// Stands in for the service host's contract assembly iTradeDefine: the message callback, the
// message codes and the records that EntryServer keeps and hands to its modules and clients.
using System;
using entrymodule;

namespace iTradeDefine
{
    /// <summary>
    /// 服务消息回调（代码小于0为错误）
    /// </summary>
    public delegate void ESrvMessageHandler(int code, string msg, string detail);

    /// <summary>
    /// 客户端消息通知
    /// </summary>
    public delegate void MessageDelivered(string msg);

    /// <summary>
    /// 服务消息代码
    /// </summary>
    public class ERROR_ESRV
    {
        public const int OK = 0;
        public const int VERSION = 1;
        public const int START_OK = 2;
        public const int STOP_OK = 3;
        public const int ATTACH_OK = 4;
        public const int UNATTACH_OK = 5;
        public const int ERR_CONFIG_FILE = -1;
        public const int ERR_MARSHAL_SRV = -2;

        public static string GetErrorMessage(int code)
        {
            switch (code)
            {
                case OK: return "成功";
                case VERSION: return "版本";
                case START_OK: return "服务启动成功";
                case STOP_OK: return "服务停止成功";
                case ATTACH_OK: return "模块注册成功";
                case UNATTACH_OK: return "模块注销成功";
                case ERR_CONFIG_FILE: return "配置文件错误";
                case ERR_MARSHAL_SRV: return "远程服务对象注册失败";
                default: return "未知代码 " + code;
            }
        }
    }

    /// <summary>
    /// 服务参数
    /// </summary>
    public class TAG_SERVICE_PARAM
    {
        public int iLimitConn;
    }

    /// <summary>
    /// 客户端（接收服务消息）
    /// </summary>
    public interface IClient
    {
    }

    /// <summary>
    /// 已注册的客户端
    /// </summary>
    public class TAG_ATTACHCLIENT
    {
        public object key;
        public IClient iClient;
        public bool m_bTest;
    }

    /// <summary>
    /// 模块注册信息
    /// </summary>
    [Serializable]
    public class TAG_ATTACHMODULE
    {
        public int n_port;
        public string s_address;
        public string s_module_id;
        public string s_module_name;
        public string s_uri;
    }

    /// <summary>
    /// 已注册的模块
    /// </summary>
    [Serializable]
    public class TAG_MODULE_ITEM
    {
        public object key;
        public IEntryModule iModule;
        public int n_port;
        public string s_address;
        public string s_module_id;
        public string s_module_name;
        public string s_uri;
    }

    /// <summary>
    /// 模块功能调用参数（null 为存活检测）
    /// </summary>
    [Serializable]
    public class iTFParam
    {
    }
}
