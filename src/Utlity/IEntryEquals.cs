namespace Utlity
{
    /// <summary>
    /// 标记接口：实现此接口的对象在 BaseEntry.MyEquals 中按属性逐个比较
    /// </summary>
    public interface IEntryEquals
    {
    }
}
