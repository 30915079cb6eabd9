/*
 * Lookup contract: hydrometer temperature correction by temperature and type.
 */
namespace Utlity
{
    /// <summary>
    /// 密度计温度校正值
    /// </summary>
    public interface IDTCorrectCache
    {
        decimal? GetDTCorrect(decimal t, DensimeterType type);
    }
}
