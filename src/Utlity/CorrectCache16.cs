/*
 * Turns rebound readings into concrete strength. Two static tables give the corrections for test
 * angle and casting face over rebound values 20 to 50, and both are read through the shared
 * Lookup, which clamps and interpolates. GetStrth then converts an already corrected rebound value
 * and a carbonation depth into strength with one of two power curves. The class applies no
 * correction itself and keeps no instance state, so the caller combines the returned corrections
 * with the reading before calling GetStrth.
 */
using System;
using System.Collections.Generic;

namespace Utlity
{
    /// <summary>
    /// 回弹法检测混凝土抗压强度：角度修正、浇筑面修正和测区强度换算（回弹法检测混凝土抗压强度技术规程）
    /// </summary>
    public class CorrectCache16
    {
        /// <summary>
        /// 非水平方向检测时的回弹值修正值（规程附录 C），行为平均回弹值 20～50，
        /// 列依次为 向上90°、向上60°、向上45°、向上30°、向下30°、向下45°、向下60°、向下90°
        /// </summary>
        private static readonly string[] ANGLES = { "向上90°", "向上60°", "向上45°", "向上30°", "向下30°", "向下45°", "向下60°", "向下90°" };
        /// <summary>
        /// Row i holds the corrections for rebound value 20 + i, so the 31 rows cover 20 to 50 in
        /// steps of 1. The columns follow the order of ANGLES, which is what lets Array.IndexOf on
        /// that array pick the column.
        /// </summary>
        private static readonly decimal[,] AngleCorrect =
        {
            { -6.0m, -5.0m, -4.0m, -3.0m, 2.5m, 3.0m, 3.5m, 4.0m },
            { -5.9m, -4.9m, -4.0m, -3.0m, 2.5m, 3.0m, 3.5m, 4.0m },
            { -5.8m, -4.8m, -3.9m, -2.9m, 2.4m, 2.9m, 3.4m, 3.9m },
            { -5.7m, -4.7m, -3.9m, -2.9m, 2.4m, 2.9m, 3.4m, 3.9m },
            { -5.6m, -4.6m, -3.8m, -2.8m, 2.3m, 2.8m, 3.3m, 3.8m },
            { -5.5m, -4.5m, -3.8m, -2.8m, 2.3m, 2.8m, 3.3m, 3.8m },
            { -5.4m, -4.4m, -3.7m, -2.7m, 2.2m, 2.7m, 3.2m, 3.7m },
            { -5.3m, -4.3m, -3.7m, -2.7m, 2.2m, 2.7m, 3.2m, 3.7m },
            { -5.2m, -4.2m, -3.6m, -2.6m, 2.1m, 2.6m, 3.1m, 3.6m },
            { -5.1m, -4.1m, -3.6m, -2.6m, 2.1m, 2.6m, 3.1m, 3.6m },
            { -5.0m, -4.0m, -3.5m, -2.5m, 2.0m, 2.5m, 3.0m, 3.5m },
            { -4.9m, -4.0m, -3.5m, -2.5m, 2.0m, 2.5m, 3.0m, 3.5m },
            { -4.8m, -3.9m, -3.4m, -2.4m, 1.9m, 2.4m, 2.9m, 3.4m },
            { -4.7m, -3.9m, -3.4m, -2.4m, 1.9m, 2.4m, 2.9m, 3.4m },
            { -4.6m, -3.8m, -3.3m, -2.3m, 1.8m, 2.3m, 2.8m, 3.3m },
            { -4.5m, -3.8m, -3.3m, -2.3m, 1.8m, 2.3m, 2.8m, 3.3m },
            { -4.4m, -3.7m, -3.2m, -2.2m, 1.7m, 2.2m, 2.7m, 3.2m },
            { -4.3m, -3.7m, -3.2m, -2.2m, 1.7m, 2.2m, 2.7m, 3.2m },
            { -4.2m, -3.6m, -3.1m, -2.1m, 1.6m, 2.1m, 2.6m, 3.1m },
            { -4.1m, -3.6m, -3.1m, -2.1m, 1.6m, 2.1m, 2.6m, 3.1m },
            { -4.0m, -3.5m, -3.0m, -2.0m, 1.5m, 2.0m, 2.5m, 3.0m },
            { -4.0m, -3.5m, -3.0m, -2.0m, 1.5m, 2.0m, 2.5m, 3.0m },
            { -3.9m, -3.4m, -2.9m, -1.9m, 1.4m, 1.9m, 2.4m, 2.9m },
            { -3.9m, -3.4m, -2.9m, -1.9m, 1.4m, 1.9m, 2.4m, 2.9m },
            { -3.8m, -3.3m, -2.8m, -1.8m, 1.3m, 1.8m, 2.3m, 2.8m },
            { -3.8m, -3.3m, -2.8m, -1.8m, 1.3m, 1.8m, 2.3m, 2.8m },
            { -3.7m, -3.2m, -2.7m, -1.7m, 1.2m, 1.7m, 2.2m, 2.7m },
            { -3.7m, -3.2m, -2.7m, -1.7m, 1.2m, 1.7m, 2.2m, 2.7m },
            { -3.6m, -3.1m, -2.6m, -1.6m, 1.1m, 1.6m, 2.1m, 2.6m },
            { -3.6m, -3.1m, -2.6m, -1.6m, 1.1m, 1.6m, 2.1m, 2.6m },
            { -3.5m, -3.0m, -2.5m, -1.5m, 1.0m, 1.5m, 2.0m, 2.5m },
        };

        /// <summary>
        /// 不同浇筑面的回弹值修正值（规程附录 D），行为回弹值 20～50，列依次为 顶面、底面
        /// </summary>
        private static readonly string[] CASTAREAS = { "顶面", "底面" };
        /// <summary>
        /// Same row layout as AngleCorrect (row i is rebound value 20 + i); column 0 is 顶面 and
        /// column 1 is 底面, matching the order of CASTAREAS.
        /// </summary>
        private static readonly decimal[,] CastAreaCorrect =
        {
            { 2.5m, -3.0m }, { 2.4m, -2.9m }, { 2.3m, -2.8m }, { 2.2m, -2.7m }, { 2.1m, -2.6m },
            { 2.0m, -2.5m }, { 1.9m, -2.4m }, { 1.8m, -2.3m }, { 1.7m, -2.2m }, { 1.6m, -2.1m },
            { 1.5m, -2.0m }, { 1.4m, -1.9m }, { 1.3m, -1.8m }, { 1.2m, -1.7m }, { 1.1m, -1.6m },
            { 1.0m, -1.5m }, { 0.9m, -1.4m }, { 0.8m, -1.3m }, { 0.7m, -1.2m }, { 0.6m, -1.1m },
            { 0.5m, -1.0m }, { 0.4m, -0.9m }, { 0.3m, -0.8m }, { 0.2m, -0.7m }, { 0.1m, -0.6m },
            { 0.0m, -0.5m }, { 0.0m, -0.4m }, { 0.0m, -0.3m }, { 0.0m, -0.2m }, { 0.0m, -0.1m },
            { 0.0m, 0.0m },
        };

        /// <summary>
        /// 角度修正值；回弹值小于 20 或大于 50 时按 20 或 50 查表，其间线性内插，修约到 0.1；角度不在表中时返回 null
        /// </summary>
        public decimal? GetAngleCorrect(decimal avgRebd, string angle)
        {
            // An angle string that is not exactly one of ANGLES, degree sign included, gives index
            // -1, which Lookup turns into null.
            return Lookup(AngleCorrect, Array.IndexOf(ANGLES, angle), avgRebd);
        }

        /// <summary>
        /// 浇筑面修正值；查表规则同角度修正；浇筑面不在表中时返回 null
        /// </summary>
        public decimal? GetRebdCorrect(decimal rebd, string castArea)
        {
            return Lookup(CastAreaCorrect, Array.IndexOf(CASTAREAS, castArea), rebd);
        }

        /// <summary>
        /// 测区混凝土强度换算值（MPa，修约到 0.1），按规程的测强曲线：
        /// 泵送混凝土 fcu = 0.034488 R^1.9400 × 10^(-0.0173 dm)，R 为 18.6～60.0（附录 B）；
        /// 其他混凝土 fcu = 0.025 R^2.0108 × 10^(-0.0358 dm)，R 为 20.0～60.0（附录 A）；
        /// 碳化深度大于 6.0 mm 时按 6.0 mm 计；回弹值超出曲线范围时返回 null
        /// </summary>
        public decimal? GetStrth(decimal rebdCorrect, decimal carbDepth, string concreteType)
        {
            // Only the exact string 泵送混凝土 selects the pumped curve; any other value, null
            // included, uses the general curve and its lower limit of 20.0.
            bool pumped = concreteType == "泵送混凝土";
            if (rebdCorrect < (pumped ? 18.6m : 20.0m) || rebdCorrect > 60.0m)
            {
                return null;
            }
            double r = (double)rebdCorrect;
            // Only the upper end is clamped, so 8.5 mm counts as 6.0 mm. Example on the general
            // curve: R = 30 and dm = 0 give 0.025 × 30^2.0108 ≈ 23.34, rounded to 23.3. With dm =
            // 2 the factor 10^(-0.0716) ≈ 0.848 brings it to 19.79, rounded to 19.8.
            double dm = (double)Math.Min(carbDepth, 6.0m);
            double fcu = pumped
                ? 0.034488 * Math.Pow(r, 1.9400) * Math.Pow(10, -0.0173 * dm)
                : 0.025 * Math.Pow(r, 2.0108) * Math.Pow(10, -0.0358 * dm);
            return DataConvert.RoundNumeric(fcu, 1);
        }

        private static decimal? Lookup(decimal[,] table, int column, decimal rebd)
        {
            if (column < 0)
            {
                return null;
            }
            // Clamps to 20..50 and shifts to a row offset. For example, 30.5 gives r = 10.5 and
            // row 10; in the 向上90° column that interpolates -5.0 + (-4.9 - -5.0) × 0.5 = -4.95,
            // which rounds away from zero to -5.0.
            decimal r = Math.Min(Math.Max(rebd, 20m), 50m) - 20m;
            int row = (int)Math.Floor(r);
            // Only a value of 50 or more lands on the last row, which has no row + 1 to
            // interpolate with, so the table entry is returned as it stands.
            if (row == table.GetLength(0) - 1)
            {
                return table[row, column];
            }
            decimal value = table[row, column] + (table[row + 1, column] - table[row, column]) * (r - row);
            return DataConvert.RoundNumeric(value, 1);
        }
    }
}
