/*
 * Hosts an entry server over .NET Remoting. CEntry reads an XML config file, publishes four
 * objects under fixed URIs, and can start an update component; its Stop disconnects them again.
 * CEntryModuleAddition keeps a static registry of remote modules keyed by object URI. A background
 * thread pings every module and removes any module whose call fails. CEntryClient keeps a similar
 * static registry of clients and looks modules up through the owning CEntry's service object.
 * Status changes go to one ESrvMessageHandler delegate, which all of these share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using iTradeDefine;
using System.IO;
using System.Configuration;
using publicfunc;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using System.Threading;
using entrymodule;

namespace entry
{
    public class CEntry : MarshalByRefObject
    {
        /// <summary>
        /// Only iLimitConn is filled in, from the limitconn config value, on each Start.
        /// </summary>
        private TAG_SERVICE_PARAM m_param = new TAG_SERVICE_PARAM();
        public string m_szConfig = "";
        public CUSS uss = null;
        public CEntryAuth auth = null;
        public CEntryModuleAddition service = null;
        public CEntryClient client = null;
        public Hashtable _delegate = new Hashtable();
        private ESrvMessageHandler ESrvMessage = null;

        /// <summary>
        /// 内部变量
        /// </summary>
        private ObjRef objUSS = null;
        /// <summary>
        /// These ObjRefs, with objUSS, are set by the Marshal calls in Start and cleared in Stop;
        /// IsRunning treats the server as running only when all four are non-null.
        /// </summary>
        private ObjRef objAuth = null;
        private ObjRef objService = null;
        private ObjRef objClient = null;
        private string m_szLogAll = "";
        /// <summary>
        /// Both flags are read from the config in Start; 1 enables the behaviour and any other or
        /// unreadable value disables it.
        /// </summary>
        private int iRun = 0;
        private int iServer = 0;
        private CommonUpdateServer comm = null;

        /// <summary>
        /// Builds all four service objects right away, so the module-checking thread inside
        /// CEntryModuleAddition starts here, before Start is called.
        /// </summary>
        public CEntry(string iszConfig, ESrvMessageHandler iExtMsgHandler)
        {
            ESrvMessage += iExtMsgHandler;
            m_szConfig = iszConfig;

            auth = new CEntryAuth();
            this.uss = new CUSS();
            service = new CEntryModuleAddition(ESrvMessage);
            client = new CEntryClient(this);
            // Builds a daily log name from the date as one yyyymmdd number, e.g. month 3 and day 7
            // give a name ending in 0307.
            m_szLogAll = string.Format(".\\log\\iTrade_{0}.log", DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
        }

        /// <summary>
        /// A null lease makes the remoting runtime keep this object alive for as long as it is
        /// published, with no lease expiry.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Returns true at once if already running. Otherwise it checks the config file, reads
        /// settings, configures remoting, and marshals the four objects. If isrun is 1, it also
        /// starts the update server. On failure, os_msg or the handler receives the reason and
        /// false is returned.
        /// </summary>
        public bool Start(ref string os_msg)
        {
            if (this.IsRunning()) return true;
            // Recomputed so a restart on a later day logs to that day's file.
            m_szLogAll = string.Format(".\\log\\iTrade_{0}.log", DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);

            if (!File.Exists(m_szConfig))
            {
                os_msg = "必须的配置文件 " + m_szConfig + "不存在";
                LogBinary.WriteLog(-1, "StartException_EntryServer", "EntryServer启动失败,取得配置信息失败," + os_msg, m_szLogAll);
                this.SendUCMessage(ERROR_ESRV.ERR_CONFIG_FILE, ERROR_ESRV.GetErrorMessage(ERROR_ESRV.ERR_CONFIG_FILE), os_msg);
                return false;
            }

            XmlConfig xc = new XmlConfig();
            xc.LoadXML(m_szConfig);
            // This read is not guarded, so a non-numeric limitconn throws out of Start; isrun and
            // isserver below fall back to 0 instead.
            m_param.iLimitConn = Convert.ToInt32(xc.ReadXMLString("configuration", "ESrvModule", "limitconn"));
            try
            {
                iRun = Convert.ToInt32(xc.ReadXMLString("configuration", "ESrvModule", "isrun"));
            }
            catch
            {
                iRun = 0;
            }
            try
            {
                iServer = Convert.ToInt32(xc.ReadXMLString("configuration", "ESrvModule", "isserver"));
            }
            catch
            {
                iServer = 0;
            }


            try
            {
                object simpleAppConfig = System.Configuration.ConfigurationSettings.GetConfig("DNS");
                GenuineGlobalEventProvider.GenuineChannelsGlobalEvent += new GenuineChannelsGlobalEventHandler(GenuineChannelsEventHandler);

                // Channels come from the same file the settings were read from; any exception
                // here, including one from a repeated Start, is swallowed.
                RemotingConfiguration.Configure(m_szConfig);
            }
            catch { }

            //开始注册远程服务对象
            try
            {
                // The URIs are fixed, so remote callers must use these names; the order only
                // matters in that an exception stops the later Marshal calls.
                objService = RemotingServices.Marshal(service, "EntryServer.rem");
                objUSS = RemotingServices.Marshal(uss, "uss.rem");
                objClient = RemotingServices.Marshal(client, "client.rem");
                objAuth = RemotingServices.Marshal(auth, "auth.rem");
            }
            catch (Exception e)
            {
                LogBinary.WriteLog(-1, "StartException_EntryServer", "EntryServer启动失败,初始化对象失败," + e.Message, m_szLogAll);
                this.SendUCMessage(ERROR_ESRV.ERR_MARSHAL_SRV, ERROR_ESRV.GetErrorMessage(ERROR_ESRV.ERR_MARSHAL_SRV), e.Message);
                return false;
            }

            if (iRun == 1)
            {
                string szSend = "";
                comm = new CommonUpdateServer(xc.ReadXMLString("configuration", "ESrvModule", "address"), xc.ReadXMLString("configuration", "ESrvModule", "moduleid"), ESrvMessage);
                // A negative result from the update server undoes the marshaling via Stop, which
                // also reports STOP_OK, before Start reports failure.
                if (comm.Start(ref szSend) < 0)
                {
                    Stop();
                    return false;
                }
                // When isserver is 1, ExecUpdateFbmTimeOut runs once before the update thread is
                // started.
                if (iServer == 1)
                {
                    comm.ExecUpdateFbmTimeOut();
                }
                comm.ThreadUpdateServer();
            }

            this.SendUCMessage(ERROR_ESRV.START_OK, ERROR_ESRV.GetErrorMessage(ERROR_ESRV.START_OK), "");
            LogBinary.WriteLog(1, 0, "StartOK_EntryServer", "EntryServer启动成功", m_szLogAll);
            return true;
        }

        public bool IsRunning()
        {
            if (objService != null && objUSS != null && objClient != null && objAuth != null)
                return true;

            return false;
        }

        /// <summary>
        /// Returns false and reports "not started" when IsRunning is false. Otherwise it
        /// disconnects the published objects, stops the update server, and reports STOP_OK. If a
        /// Disconnect throws, the later disconnects and the clearing of the ObjRefs are skipped, so
        /// IsRunning still returns true.
        /// </summary>
        public bool Stop()
        {
            if (!IsRunning())
            {
                this.SendUCMessage(ERROR_ESRV.STOP_OK, "服务尚未启动", "");
                return false;
            }

            try
            {
                if (objService != null)
                {
                    RemotingServices.Disconnect(service);
                }
                if (objUSS != null)
                {
                    RemotingServices.Disconnect(uss);
                }
                if (objClient != null)
                {
                    RemotingServices.Disconnect(client);
                }
                if (objAuth != null)
                {
                    RemotingServices.Disconnect(auth);
                }

                objService = null;
                objUSS = null;
                objClient = null;
                objAuth = null;
            }
            catch { }

            try
            {
                if (comm != null)
                {
                    comm.Stop();
                }
                comm = null;
            }
            catch { }

            this.SendUCMessage(ERROR_ESRV.STOP_OK, ERROR_ESRV.GetErrorMessage(ERROR_ESRV.STOP_OK), "");
            LogBinary.WriteLog(-1, "StopOK_EntryServer", "EntryServer停止成功", m_szLogAll);

            return true;
        }

        /// <summary>
        /// Does nothing when no handler is attached; negative codes are treated as errors and get a
        /// prefix before dispatch.
        /// </summary>
        private void SendUCMessage(int iiESrv, string iszMsg, string iszMSGCatch)
        {
            if (ESrvMessage == null) return;
            if (iiESrv < 0)
                iszMsg = "[错误] " + iszMsg;
            ESrvMessage(iiESrv, iszMsg, iszMSGCatch);
        }

        public void GenuineChannelsEventHandler(object sender, GenuineEventArgs e)
        {
        }


    }//end of class CEntry

    /// <summary>
    /// CEntryClient对象
    /// </summary>
    public class CEntryClient : MarshalByRefObject, entryclient.IEntryInterfaceClient
    {
        /// <summary>
        /// Signature used for asynchronous module calls; EndAsyncCallbackHandler_module completes
        /// them with EndInvoke.
        /// </summary>
        public delegate int AsyncDelegateFunctionExecute(iTFParam refParam);

        /// <summary>
        /// State object passed as AsyncState so the completion callback knows which delegate to end
        /// and which module and client the call belonged to.
        /// </summary>
        private class AsyncCallBackData_module
        {
            public AsyncDelegateFunctionExecute FunctionExecute = null;
            public object moduleKey = "";
            public object clientKey = "";
        }
        /// <summary>
        /// Static, so every CEntryClient instance shares one client registry, keyed by the client's
        /// remoting URI.
        /// </summary>
        private static Hashtable _clients = new Hashtable();
        private CEntry m_entry = null;
        public event MessageDelivered etMessageDelivered;

        public CEntryClient(CEntry entry)
        {
            m_entry = entry;
        }

        /// <summary>
        /// Because the table is static, the finalizer of any instance empties the registry shared
        /// by all instances.
        /// </summary>
        ~CEntryClient()
        {
            _clients.Clear();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Returns the boxed int -1 for a null client, otherwise the client's object URI string. A
        /// second attach of the same URI replaces the earlier entry.
        /// </summary>
        public object AttachClient(IClient iClient)
        {
            TAG_ATTACHCLIENT tag = new TAG_ATTACHCLIENT();
            if (iClient == null)
            {
                return -1;
            }
            // The cast needs the client to be a MarshalByRefObject or a proxy to one; otherwise an
            // InvalidCastException is thrown.
            tag.key = System.Runtime.Remoting.RemotingServices.GetObjectUri((MarshalByRefObject)(object)iClient);
            tag.iClient = iClient;
            tag.m_bTest = true;

            lock (_clients)
            {
                _clients[tag.key] = tag;
            }
            return tag.key;
        }


        /// <summary>
        /// A string argument binds to the case-insensitive module-id overload of FindModule, so the
        /// caller gets a copy of the registered entry.
        /// </summary>
        public bool GetESrvModule(string szModuleid, ref TAG_MODULE_ITEM otModule)
        {
            bool bResult = false;
            bResult = m_entry.service.FindModule(szModuleid, ref otModule);
            return bResult;
        }

        /// <summary>
        /// Reads without taking the lock; o_tag is set to null first, so it is null whenever false
        /// is returned.
        /// </summary>
        private bool FindClient(Object clientKey, ref TAG_ATTACHCLIENT o_tag)
        {
            o_tag = null;
            if (!_clients.ContainsKey(clientKey))
            {
                return false;
            }
            o_tag = (TAG_ATTACHCLIENT)_clients[clientKey];
            return true;
        }

        /// <summary>
        /// Completion callback for an asynchronous module call. If the module key or the client key
        /// is no longer registered, it returns before EndInvoke. Exceptions raised by the remote
        /// call come out of EndInvoke and are only written to the console.
        /// </summary>
        private void EndAsyncCallbackHandler_module(IAsyncResult ar)
        {
            AsyncCallBackData_module ac = (AsyncCallBackData_module)ar.AsyncState;
            TAG_MODULE_ITEM tm = new TAG_MODULE_ITEM();
            TAG_ATTACHCLIENT tc = null;
            // moduleKey is typed object, so this binds to the key overload of FindModule rather
            // than the module-id one.
            if (!m_entry.service.FindModule(ac.moduleKey, ref tm))
            {
                return;
            }
            if (!this.FindClient(ac.clientKey, ref tc))
            {
                return;
            }
            try
            {
                ac.FunctionExecute.EndInvoke(ar);
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
                return;
            }
        }

        /// <summary>
        /// Prefixes the text and raises etMessageDelivered; subscriber exceptions are written to
        /// the console and not rethrown.
        /// </summary>
        private void SendExtMessage(string msg)
        {
            if (etMessageDelivered != null)
            {
                try
                {
                    etMessageDelivered("(EntryServer消息)" + string.Format("{0}", msg));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

    }//end of class CEntryClient

    /// <summary>
    /// CEntryAuth对象
    /// </summary>
    public class CEntryAuth : MarshalByRefObject, entryauth.IEntryAuth
    {

        public CEntryAuth()
        {
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Accepts every caller: it returns true without using or storing the argument.
        /// </summary>
        public bool AttachAuth(entryauth.IAuth auth)
        {
            return true;
        }


    }//end of CEntryAuth

    public class CEntryModuleAddition : MarshalByRefObject, entrymodule.IEntryModuleAddition
    {
        /// <summary>
        /// Static registry shared by all instances, keyed by the module's remoting URI; writes take
        /// the lock on the table itself.
        /// </summary>
        private static Hashtable _modules = new Hashtable();
        ESrvMessageHandler ESrvMessage = null;

        /// <summary>
        /// 模块定期检测线程
        /// </summary>
        Thread m_thread = null;
        /// <summary>
        /// Starts the checking thread at construction. It is a background thread, so it does not
        /// keep the process alive on exit.
        /// </summary>
        public CEntryModuleAddition(ESrvMessageHandler iMsgHandler)
        {
            ESrvMessage += iMsgHandler;
            m_thread = new Thread(new ThreadStart(ModuleChecking_proc));
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// 注册模块
        /// </summary>
        /// <param name="iModule"></param>
        /// <param name="tModule"></param>
        /// <returns></returns>
        public object AttachModule(IEntryModule iModule, TAG_ATTACHMODULE tModule)
        {
            if (iModule == null)
            {
                return -1;
            }
            TAG_MODULE_ITEM tag = new TAG_MODULE_ITEM();
            // The URI becomes the key the module gets back and later passes to UnAttachModule;
            // re-attaching the same object overwrites its entry.
            tag.key = System.Runtime.Remoting.RemotingServices.GetObjectUri((MarshalByRefObject)(object)iModule);
            tag.iModule = iModule;
            tag.n_port = tModule.n_port;
            tag.s_address = tModule.s_address;
            tag.s_module_id = tModule.s_module_id;
            tag.s_module_name = tModule.s_module_name;
            tag.s_uri = tModule.s_uri;
            tag.s_module_id = tModule.s_module_id;

            lock (_modules)
            {
                _modules[tag.key] = tag;
            }
            this.SendUCMessage(ERROR_ESRV.ATTACH_OK, ERROR_ESRV.GetErrorMessage(ERROR_ESRV.ATTACH_OK),
                string.Format("服务名称[{0}]，模块编号[{1}]，{2}:{3}/{4}",
                tModule.s_module_name, tModule.s_module_id, tModule.s_address, tModule.n_port, tModule.s_uri));
            return tag.key;
        }

        /// <summary>
        /// 取消注册模块
        /// </summary>
        /// <param name="iKey"></param>
        /// <returns></returns>
        public bool UnAttachModule(Object iKey)
        {
            try
            {
                if (_modules.ContainsKey(iKey))
                {
                    TAG_MODULE_ITEM t = (TAG_MODULE_ITEM)_modules[iKey];
                    this.SendUCMessage(ERROR_ESRV.UNATTACH_OK, ERROR_ESRV.GetErrorMessage(ERROR_ESRV.UNATTACH_OK),
                        string.Format("服务名称[{0}]，模块编号[{1}]，{2}:{3}/{4}",
                        t.s_module_name, t.s_module_id, t.s_address, t.n_port, t.s_uri));
                    lock (_modules)
                    {
                        _modules.Remove(iKey);
                    }
                }
            }
            catch { };
            return true;
        }

        /// <summary>
        /// 模块注册表的副本：远程调用会同时注册、注销模块，所以遍历读取加锁取得的副本
        /// </summary>
        private Hashtable CopyModules()
        {
            lock (_modules)
            {
                return (Hashtable)_modules.Clone();
            }
        }

        /// <summary>
        /// 从模块注册表中查找指定模块
        /// </summary>
        /// <param name="module_id">模块编码</param>
        /// <param name="o_tag">模块信息</param>
        /// <returns>查找成功返回true，否则返回false</returns>
        public bool FindModule(string module_id, ref TAG_MODULE_ITEM o_tag)
        {
            bool bresult = false;
            foreach (DictionaryEntry dit in CopyModules())
            {
                TAG_MODULE_ITEM t = (TAG_MODULE_ITEM)dit.Value;
                if (t.s_module_id.ToUpper().Equals(module_id.ToUpper()))
                {
                    o_tag = new TAG_MODULE_ITEM();
                    o_tag.iModule = t.iModule;
                    o_tag.key = t.key;
                    o_tag.n_port = t.n_port;
                    o_tag.s_address = t.s_address;
                    o_tag.s_module_id = t.s_module_id;
                    o_tag.s_module_name = t.s_module_name;
                    o_tag.s_uri = t.s_uri;
                    bresult = true;
                    break;
                }
            }
            return bresult;
        }

        /// <summary>
        /// 从模块注册表中查找指定模块
        /// </summary>
        /// <param name="moduleKey">模块Key</param>
        /// <param name="o_tag">模块信息</param>
        /// <returns>查找成功返回true，否则返回false</returns>
        public bool FindModule(Object moduleKey, ref TAG_MODULE_ITEM o_tag)
        {
            if (!_modules.ContainsKey(moduleKey))
            {
                return false;
            }
            o_tag = (TAG_MODULE_ITEM)_modules[moduleKey];
            return true;
        }

        /// <summary>
        /// 从模块注册表中查找指定模块
        /// </summary>
        /// <param name="module_id">模块编码</param>
        /// <param name="osid">注册的模块Id</param>
        /// <param name="osname">模块名称</param>
        /// <param name="osaddress">服务地址</param>
        /// <param name="oiport">服务端口</param>
        /// <param name="osuri">服务名称</param>
        /// <returns>查找成功返回true，否则返回false</returns>
        public bool FindModule(string module_id, ref string osid, ref string osname, ref string osaddress, ref int oiport, ref string osuri)
        {
            TAG_MODULE_ITEM tItem = new TAG_MODULE_ITEM();
            if (!FindModule(module_id, ref tItem))
            {
                return false;
            }
            osid = tItem.s_module_id;
            osname = tItem.s_module_name;
            osaddress = tItem.s_address;
            oiport = tItem.n_port;
            osuri = tItem.s_uri;
            return true;
        }

        private void SendUCMessage(int iiESrv, string iszMsg, string iszMSGCatch)
        {
            if (ESrvMessage == null) return;
            if (iiESrv < 0)
                iszMsg = "[错误] " + iszMsg;
            ESrvMessage(iiESrv, iszMsg, iszMSGCatch);
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void UnAttachModule()
        {
            if (_modules.Count > 0)
            {
                _modules.Clear();
            }
        }

        /// <summary>
        /// 模块定期检测函数
        /// </summary>
        private void ModuleChecking_proc()
        {
            bool bQuickCheck = false;
            while (true)
            {
                if (!bQuickCheck)
                {
                    Thread.Sleep(6000);
                }
                else
                {
                    // After a removal the next round skips the sleep, so the remaining modules are
                    // checked again at once, not six seconds later.
                    bQuickCheck = false;
                }
                foreach (DictionaryEntry dit in CopyModules())
                {

                    TAG_MODULE_ITEM t = (TAG_MODULE_ITEM)dit.Value;
                    try
                    {
                        t.iModule.FunctionExecute(null);//执行一个空函数,检测远程服务对象存活性
                    }
                    catch (Exception e)
                    {
                        //当连接不能建立时认为该模块已失效
                        this.SendUCMessage(ERROR_ESRV.OK, "模块失效",
                            string.Format("服务名称[{0}]，模块编号[{1}]，{2}:{3}/{4}，({5})",
                            t.s_module_name, t.s_module_id, t.s_address, t.n_port, t.s_uri, e.Message));
                        //注销该模块
                        UnAttachModule(t.key);
                        // The break leaves a snapshot that still holds the removed module; the
                        // next round takes a fresh copy.
                        bQuickCheck = true;
                        break;
                    }

                }//end of foreach   
            }
        }



    }//end of class CEntryModuleAddition
}
