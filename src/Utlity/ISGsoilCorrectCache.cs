/*
 * Lookup contract: soil specific gravity correction by value and hydrometer type.
 */
namespace Utlity
{
    /// <summary>
    /// 土粒比重校正值（密度计法）
    /// </summary>
    public interface ISGsoilCorrectCache
    {
        decimal? GetSGsoilCorrect(decimal sg, DensimeterType type);
    }
}
