/*
 * Two nullable lookups keyed by water temperature: water density and correction coefficient.
 */
namespace Utlity
{
    /// <summary>
    /// 不同水温时水的密度及水温修正系数
    /// </summary>
    public interface ISGwMapCache
    {
        decimal? GetSGwMap(decimal t);

        decimal? GetCoefCorrect(decimal t);
    }
}
