/*
 * Decimal rounding helpers that round halves away from zero. The whole-number, double and
 * significant-figure variants all end in RoundNumeric(decimal, int) or RoundNumInt, and
 * RoundNumricEffective chooses between those two by where the leading digit lies.
 */
using System;

namespace Utlity
{
    /// <summary>
    /// 数值修约：四舍五入（中间值远离零进位），按十进制计算
    /// </summary>
    public static class DataConvert
    {
        /// <summary>
        /// 修约到 digits 位小数，如 31.25 修约到 1 位为 31.3
        /// </summary>
        public static decimal? RoundNumeric(this decimal value, int digits)
        {
            return decimal.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 修约到整数
        /// </summary>
        public static decimal? RoundNumeric(decimal value)
        {
            return RoundNumeric(value, 0);
        }

        public static decimal? RoundNumeric(double value, int digits)
        {
            // The double is cast to decimal before rounding; NaN, infinity or a value beyond the
            // decimal range makes that cast throw OverflowException.
            return RoundNumeric((decimal)value, digits);
        }

        /// <summary>
        /// 修约到 figures 位有效数字，如 0.02468 取 3 位为 0.0247
        /// </summary>
        public static decimal? RoundNumricEffective(decimal value, int figures)
        {
            if (value == 0)
            {
                // Zero has no leading digit and would keep the loop below multiplying forever, so
                // it is rounded to figures - 1 places directly.
                return RoundNumeric(value, figures - 1);
            }
            // 最高有效位所在的十进制位：0.02468 为 -2，6.17 为 0
            int exponent = 0;
            decimal abs = Math.Abs(value);
            while (abs >= 10)
            {
                abs /= 10;
                exponent++;
            }
            while (abs < 1)
            {
                abs *= 10;
                exponent--;
            }
            // Example: 30347 to 3 figures has exponent 4, so digits = -2 and RoundNumInt rounds to
            // a multiple of 100, giving 30300. For 0.02468 the exponent is -2 and digits = 4,
            // giving 0.0247.
            int digits = figures - 1 - exponent;
            if (digits >= 0)
            {
                return RoundNumeric(value, digits);
            }
            return RoundNumInt(value, -digits);
        }

        /// <summary>
        /// 修约到 10 的 n 次方的整数倍，如 n 为 2 时 30347 修约为 30300
        /// </summary>
        public static decimal? RoundNumInt(decimal value, int n)
        {
            decimal unit = 1;
            for (int i = 0; i < n; i++)
            {
                unit *= 10;
            }
            return decimal.Round(value / unit, 0, MidpointRounding.AwayFromZero) * unit;
        }

        /// <summary>
        /// 修约到 5 的整数倍，如 62 修约为 60，63 修约为 65
        /// </summary>
        public static decimal? Near5(decimal value)
        {
            // Halfway values go up in size: 62.5 / 5 = 12.5 rounds to 13, giving 65.
            return decimal.Round(value / 5, 0, MidpointRounding.AwayFromZero) * 5;
        }

        /// <summary>
        /// 分钟数显示为“h:mm”，如 275 显示为“4:35”
        /// </summary>
        public static string GetFormattingTime(int minutes)
        {
            return string.Format("{0}:{1:00}", minutes / 60, minutes % 60);
        }
    }
}
