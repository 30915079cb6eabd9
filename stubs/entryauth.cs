// Stands in for the service host's contract assembly entryauth: the authorisation service
// ("auth.rem") and what attaches to it.
namespace entryauth
{
    /// <summary>
    /// 授权对象
    /// </summary>
    public interface IAuth
    {
    }

    /// <summary>
    /// 授权服务
    /// </summary>
    public interface IEntryAuth
    {
        bool AttachAuth(IAuth auth);
    }
}
