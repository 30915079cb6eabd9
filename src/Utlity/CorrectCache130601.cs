/*
 * Returns the water viscosity ratio ηT/η20 for a water temperature by exact dictionary lookup in
 * one static table, with no interpolation.
 */
using System.Collections.Generic;

namespace Utlity
{
    /// <summary>
    /// 垂直渗透系数的水温修正：把水温 T 时的渗透系数换算到 20 ℃
    /// </summary>
    public class CorrectCache130601
    {
        /// <summary>
        /// 水的动力粘滞系数比 ηT/η20（水温 5～35 ℃），土工试验方法标准附表
        /// </summary>
        private static readonly Dictionary<decimal, decimal> TWaterCorrect = new Dictionary<decimal, decimal>
        {
            { 5.0m, 1.501m }, { 5.5m, 1.478m }, { 6.0m, 1.455m }, { 6.5m, 1.435m },
            { 7.0m, 1.414m }, { 7.5m, 1.393m }, { 8.0m, 1.373m }, { 8.5m, 1.353m },
            { 9.0m, 1.334m }, { 9.5m, 1.315m }, { 10.0m, 1.297m }, { 10.5m, 1.279m },
            { 11.0m, 1.261m }, { 11.5m, 1.243m }, { 12.0m, 1.227m }, { 12.5m, 1.211m },
            { 13.0m, 1.194m }, { 13.5m, 1.176m }, { 14.0m, 1.163m }, { 14.5m, 1.148m },
            { 15.0m, 1.133m }, { 15.5m, 1.119m }, { 16.0m, 1.104m }, { 16.5m, 1.090m },
            { 17.0m, 1.077m }, { 17.5m, 1.066m }, { 18.0m, 1.050m }, { 18.5m, 1.038m },
            { 19.0m, 1.025m }, { 19.5m, 1.012m }, { 20.0m, 1.000m }, { 20.5m, 0.988m },
            { 21.0m, 0.976m }, { 21.5m, 0.964m }, { 22.0m, 0.953m }, { 22.5m, 0.943m },
            { 23.0m, 0.932m }, { 24.0m, 0.910m }, { 25.0m, 0.890m }, { 26.0m, 0.870m },
            { 27.0m, 0.850m }, { 28.0m, 0.833m }, { 29.0m, 0.815m }, { 30.0m, 0.798m },
            { 31.0m, 0.781m }, { 32.0m, 0.765m }, { 33.0m, 0.750m }, { 34.0m, 0.735m },
            { 35.0m, 0.720m },
        };

        /// <summary>
        /// 水温 t 的修正系数 ηT/η20；表中没有的水温返回 null
        /// </summary>
        public decimal? GetTWaterCorrect(decimal t)
        {
            decimal value;
            // The key must be on the grid: 0.5 ℃ steps from 5.0 to 23.0, then whole degrees to
            // 35.0. So 15.0 gives 1.133 and 20.0 gives 1.000, while 15.2 or 23.5 gives null.
            if (TWaterCorrect.TryGetValue(t, out value))
            {
                return value;
            }
            // Null means the temperature is off the grid or outside 5 to 35 ℃, and it is not a
            // ratio of 1.
            return null;
        }
    }
}
