/*
 * Lookup contract: water viscosity coefficient by temperature t, nullable.
 */
namespace Utlity
{
    /// <summary>
    /// 水的动力粘滞系数（斯托克斯公式）
    /// </summary>
    public interface ICkvWaterCache
    {
        decimal? GetCkvWater(decimal t);
    }
}
