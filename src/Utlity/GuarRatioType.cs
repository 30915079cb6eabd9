/*
 * AutoRepr maps these to 0.90, 0.95 and 0.99; None gives null.
 */
namespace Utlity
{
    /// <summary>
    /// 保证率：无、90%、95%、99%
    /// </summary>
    public enum GuarRatioType
    {
        None = 0,
        Ninety,
        NinetyFive,
        NinetyNine
    }
}
