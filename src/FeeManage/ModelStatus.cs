using System.Runtime.CompilerServices;

namespace Entry.FeeManage
{
    /// <summary>
    /// 项目/参数修改状态，用于传递给Service判断此操作要调用的方法
    /// </summary>
    public enum ModelStatus
    {
        UnChanged, // 未改变状态
        Add, // 添加状态
        Modify, // 修改状态
        Delete, // 删除状态
        /// <summary>
        /// Null is 4, yet default(ModelStatus) is UnChanged, because UnChanged is 0.
        /// </summary>
        Null // 空状态，默认初始状态
    }
}
