/*
 * Provides two dynamic penetration lookups with linear interpolation. The first is the rod-length
 * correction factor from a table indexed by rod length and heavy-cone blow count; the second is
 * the bearing capacity for each soil type from small blow-count tables. GetCoefCorrect clamps its
 * inputs and returns null only for L above 20. GetpBear returns null for an unknown soil type or a
 * count outside its table. Both round their results through DataConvert.RoundNumeric.
 */
using System;
using System.Collections.Generic;

namespace Utlity
{
    /// <summary>
    /// 动力触探：杆长修正系数和由锤击数确定的地基承载力
    /// </summary>
    public class CorrectCache15
    {
        /// <summary>
        /// 重型圆锥动力触探锤击数修正系数 α（岩土工程勘察规范附录 B 表 B.0.1），
        /// 行为杆长 L = 2, 4, …, 20 m（L ≤ 2 m 按 2 m），列为 N63.5 = 5, 10, 15, 20, 25, 30, 35, 40, ≥50
        /// </summary>
        private static readonly int[] COEF_N = { 5, 10, 15, 20, 25, 30, 35, 40, 50 };
        private static readonly decimal[,] CoefCorrect =
        {
            { 1.00m, 1.00m, 1.00m, 1.00m, 1.00m, 1.00m, 1.00m, 1.00m, 1.00m },
            { 0.96m, 0.95m, 0.93m, 0.92m, 0.90m, 0.89m, 0.87m, 0.86m, 0.84m },
            { 0.93m, 0.90m, 0.88m, 0.85m, 0.83m, 0.81m, 0.79m, 0.78m, 0.75m },
            { 0.90m, 0.86m, 0.83m, 0.80m, 0.77m, 0.75m, 0.73m, 0.71m, 0.67m },
            { 0.88m, 0.83m, 0.79m, 0.75m, 0.72m, 0.69m, 0.67m, 0.64m, 0.61m },
            { 0.85m, 0.79m, 0.75m, 0.70m, 0.67m, 0.64m, 0.61m, 0.59m, 0.55m },
            { 0.82m, 0.76m, 0.71m, 0.66m, 0.62m, 0.58m, 0.56m, 0.53m, 0.50m },
            { 0.79m, 0.73m, 0.67m, 0.62m, 0.57m, 0.54m, 0.51m, 0.48m, 0.45m },
            { 0.77m, 0.70m, 0.63m, 0.57m, 0.53m, 0.49m, 0.46m, 0.43m, 0.40m },
            { 0.75m, 0.67m, 0.59m, 0.53m, 0.48m, 0.44m, 0.41m, 0.39m, 0.36m },
        };

        /// <summary>
        /// 地基承载力基本值（kPa）与修正后锤击数的关系（工程地质手册动力触探表）：
        /// 碎石土、中砂粗砂砾砂按重型 N63.5，黏质（一般黏性土）、素填土按轻型 N10
        /// </summary>
        private static readonly Dictionary<string, int[,]> Bear = new Dictionary<string, int[,]>
        {
            { "碎石土", new int[,] { { 3, 140 }, { 4, 170 }, { 5, 200 }, { 6, 240 }, { 8, 320 }, { 10, 400 }, { 12, 480 }, { 14, 540 }, { 16, 600 },
                { 18, 660 }, { 20, 720 }, { 22, 780 }, { 24, 830 }, { 26, 870 }, { 28, 900 }, { 30, 930 }, { 35, 970 }, { 40, 1000 } } },
            { "中砂、粗砂、砾砂", new int[,] { { 3, 120 }, { 4, 150 }, { 5, 200 }, { 6, 240 }, { 8, 320 }, { 10, 400 } } },
            { "黏质", new int[,] { { 15, 105 }, { 20, 145 }, { 25, 190 }, { 30, 230 } } },
            { "素填土", new int[,] { { 10, 85 }, { 20, 115 }, { 30, 135 }, { 40, 160 } } },
        };

        /// <summary>
        /// 杆长 L（m）、锤击数 nHit635 的修正系数，表中数值之间线性内插，修约到 0.01；L 大于 20 m 时返回 null
        /// </summary>
        public decimal? GetCoefCorrect(int L, int nHit635)
        {
            if (L > 20)
            {
                return null;
            }
            // This is a fractional row index: rows are 2 m apart starting at 2 m, so L = 5 gives
            // 1.5, and any L up to 2, including zero or negative, gives row 0.
            decimal row = (Math.Max(L, 2) - 2) / 2m;
            // Blow counts below 5 use the 5 column, and counts above 50 use the 50 column.
            int n = Math.Min(Math.Max(nHit635, 5), 50);
            int col = 0;
            // The loop stops at column 7 at most, so col + 1 stays inside COEF_N; N = 12 ends at
            // col 1, between 10 and 15.
            while (col < COEF_N.Length - 2 && n > COEF_N[col + 1])
            {
                col++;
            }
            // For N = 12, fc = (12 - 10) / 5 = 0.4; N = 45 falls between 40 and 50 with fc = 0.5.
            decimal fc = (decimal)(n - COEF_N[col]) / (COEF_N[col + 1] - COEF_N[col]);
            // r1 is clamped, so L = 20 (row 9) reads row 9 twice instead of a row 10 that does not
            // exist.
            int r0 = (int)Math.Floor(row), r1 = Math.Min(r0 + 1, CoefCorrect.GetLength(0) - 1);
            decimal fr = row - r0;
            decimal low = CoefCorrect[r0, col] + (CoefCorrect[r0, col + 1] - CoefCorrect[r0, col]) * fc;
            decimal high = CoefCorrect[r1, col] + (CoefCorrect[r1, col + 1] - CoefCorrect[r1, col]) * fc;
            // For L = 5 and N = 12: low = 0.95 - 0.02 × 0.4 = 0.942, high = 0.90 - 0.02 × 0.4 =
            // 0.892, and halfway between them is 0.917, which rounds to 0.92.
            return DataConvert.RoundNumeric(low + (high - low) * fr, 2);
        }

        /// <summary>
        /// 锤击数 n 的地基承载力（kPa），表中数值之间线性内插，修约到整数；土类或锤击数不在表中时返回 null
        /// </summary>
        public int? GetpBear(int n, string soilType)
        {
            int[,] table;
            if (soilType == null || !Bear.TryGetValue(soilType, out table))
            {
                return null;
            }
            // Rows are ascending, so the scan returns either an exact match or an interpolation
            // inside the first bracket that contains n; counts below the first row or above the
            // last fall through to null.
            for (int i = 0; i < table.GetLength(0); i++)
            {
                if (n == table[i, 0])
                {
                    return table[i, 1];
                }
                if (i > 0 && n < table[i, 0] && n > table[i - 1, 0])
                {
                    decimal f = (decimal)(n - table[i - 1, 0]) / (table[i, 0] - table[i - 1, 0]);
                    // For 碎石土 with n = 7, the count lies between 6 (240) and 8 (320), so f = 0.5
                    // and the result is 280.
                    return (int)DataConvert.RoundNumeric(table[i - 1, 1] + (table[i, 1] - table[i - 1, 1]) * f, 0);
                }
            }
            return null;
        }

        /// <summary>
        /// 同 GetpBear(n, soilType)；辽宁地方规定的承载力表不在本程序中，isLiaoNing 时也按上表
        /// </summary>
        public int? GetpBear(int n, string soilType, bool isLiaoNing)
        {
            return GetpBear(n, soilType);
        }
    }
}
