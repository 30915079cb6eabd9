// Stands in for the service host's contract assembly entryclient: what EntryServer ("client.rem")
// offers to clients.
using iTradeDefine;

namespace entryclient
{
    /// <summary>
    /// 客户端服务
    /// </summary>
    public interface IEntryInterfaceClient
    {
        object AttachClient(IClient iClient);
        bool GetESrvModule(string szModuleid, ref TAG_MODULE_ITEM otModule);
    }
}
