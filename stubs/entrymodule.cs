// Stands in for the service host's contract assembly entrymodule: what a module offers and what
// EntryServer ("EntryServer.rem") offers to modules.
using iTradeDefine;

namespace entrymodule
{
    /// <summary>
    /// 模块（FunctionExecute(null) 为存活检测）
    /// </summary>
    public interface IEntryModule
    {
        int FunctionExecute(iTFParam param);
    }

    /// <summary>
    /// 模块注册服务
    /// </summary>
    public interface IEntryModuleAddition
    {
        object AttachModule(IEntryModule iModule, TAG_ATTACHMODULE tModule);
        bool UnAttachModule(object iKey);
        bool FindModule(string module_id, ref TAG_MODULE_ITEM o_tag);
    }
}
