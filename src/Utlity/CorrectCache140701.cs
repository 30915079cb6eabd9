using System;
using System.Collections.Generic;

namespace Utlity
{
    /// <summary>
    /// 摆式仪测定路面摩擦系数的温度修正：BPN20 = BPNT + ΔBPN
    /// </summary>
    public class CorrectCache140701
    {
        /// <summary>
        /// 温度修正值 ΔBPN，公路路基路面现场测试规程 T 0964 表 T 0964-1（路面温度 0～40 ℃）
        /// </summary>
        private static readonly Dictionary<int, int> TCorrectBPN = new Dictionary<int, int>
        {
            { 0, -6 }, { 5, -4 }, { 10, -3 }, { 15, -1 }, { 20, 0 },
            { 25, 2 }, { 30, 3 }, { 35, 5 }, { 40, 7 },
        };

        /// <summary>
        /// 路面温度 t 的修正值 ΔBPN；表中两行之间按线性内插取整数（23 ℃：0 + 2 × 3 / 5 = 1.2，取 1），
        /// 0～40 ℃ 以外返回 null
        /// </summary>
        public int? GetTCorrectBPN(int t)
        {
            int value;
            if (TCorrectBPN.TryGetValue(t, out value))
            {
                return value;
            }
            int t0 = (int)Math.Floor(t / 5m) * 5;
            int v0, v1;
            if (TCorrectBPN.TryGetValue(t0, out v0) && TCorrectBPN.TryGetValue(t0 + 5, out v1))
            {
                return (int)DataConvert.RoundNumeric(v0 + (v1 - v0) * (t - t0) / 5m, 0).Value;
            }
            return null;
        }
    }
}
