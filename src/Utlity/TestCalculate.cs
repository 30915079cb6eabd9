/*
 * Computes test statistics in decimal: mean, sample standard deviation, coefficient of variation
 * and a lower characteristic value. AutoS and AutoCv build on AutoAvg. AutoRepr gets its t
 * quantile by bisection on the Student t distribution function, which it evaluates in double
 * through IncompleteBeta and LogGamma. A null result marks too few values or an unusable input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utlity
{
    /// <summary>
    /// 试验数据统计：平均值、标准差、变异系数、代表值（均不修约）
    /// </summary>
    public static class TestCalculate
    {
        /// <summary>
        /// 非空值的平均值；没有非空值时返回 null
        /// </summary>
        public static decimal? GetAve(List<decimal?> list)
        {
            // Nulls are dropped before averaging, so {10, null, 20} averages to 15 over two
            // values.
            List<decimal> values = list.Where(v => v.HasValue).Select(v => v.Value).ToList();
            return values.AutoAvg();
        }

        /// <summary>
        /// 平均值；空列表返回 null
        /// </summary>
        public static decimal? AutoAvg(this List<decimal> list)
        {
            if (list == null || list.Count == 0)
            {
                return null;
            }
            return list.Sum() / list.Count;
        }

        /// <summary>
        /// 样本标准差（n-1）；少于两个值时返回 null
        /// </summary>
        public static decimal? AutoS(this List<decimal> list)
        {
            return AutoS(list, list.AutoAvg());
        }

        /// <summary>
        /// 以给定平均值计算的样本标准差（n-1）；平均值为 null 或少于两个值时返回 null
        /// </summary>
        public static decimal? AutoS(List<decimal> list, decimal? avg)
        {
            if (list == null || list.Count < 2 || avg == null)
            {
                return null;
            }
            decimal sum = list.Sum(v => (v - avg.Value) * (v - avg.Value));
            // The variance sum is decimal, but the square root is taken in double and cast back.
            // Example: 10, 12, 14 have mean 12 and squared deviations summing to 8; 8 / 2 = 4, so
            // S = 2.
            return (decimal)Math.Sqrt((double)(sum / (list.Count - 1)));
        }

        /// <summary>
        /// 变异系数（%）
        /// </summary>
        public static decimal? AutoCv(this List<decimal> list)
        {
            return AutoCv(list.AutoS(), list.AutoAvg());
        }

        /// <summary>
        /// 变异系数 S / 平均值 × 100（%）；S 或平均值为 null、平均值为 0 时返回 null
        /// </summary>
        public static decimal? AutoCv(decimal? s, decimal? avg)
        {
            if (s == null || avg == null || avg.Value == 0)
            {
                return null;
            }
            // Example: S = 2 and mean 12 give 2 / 12 × 100 ≈ 16.67.
            return s.Value / avg.Value * 100;
        }

        /// <summary>
        /// 代表值（下置信界限）：平均值 - t / √n × S，t 为保证率下自由度 n-1 的单侧 t 分布分位数
        /// </summary>
        public static decimal? AutoRepr(decimal? avg, int n, GuarRatioType type, decimal? s)
        {
            if (avg == null || s == null || n < 2)
            {
                return null;
            }
            double p;
            switch (type)
            {
                case GuarRatioType.Ninety:
                    p = 0.90;
                    break;
                case GuarRatioType.NinetyFive:
                    p = 0.95;
                    break;
                case GuarRatioType.NinetyNine:
                    p = 0.99;
                    break;
                default:
                    return null;
            }
            // Example: mean 12, S = 2 and n = 3 at 95% use t ≈ 2.920 with df 2, giving 12 - 2.920
            // / √3 × 2 ≈ 8.63.
            double t = StudentT(p, n - 1);
            return avg.Value - (decimal)(t / Math.Sqrt(n)) * s.Value;
        }

        /// <summary>
        /// 单侧 t 分布分位数：P(T ≤ t) = p，自由度 df；二分法解 t 分布函数
        /// </summary>
        private static double StudentT(double p, int df)
        {
            // p here is 0.90, 0.95 or 0.99, so the quantile is positive and below 1000 for any df
            // ≥ 1; the largest case, df 1 at 99%, is about 31.8. The 200 halvings run in full with
            // no tolerance check.
            double lo = 0, hi = 1000;
            for (int i = 0; i < 200; i++)
            {
                double mid = (lo + hi) / 2;
                // t ≥ 0 时 P(T ≤ t) = 1 - I(df / (df + t²); df/2, 1/2) / 2
                double cdf = 1 - IncompleteBeta(df / (df + mid * mid), df / 2.0, 0.5) / 2;
                if (cdf < p)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            return (lo + hi) / 2;
        }

        /// <summary>
        /// 正则化不完全 Beta 函数 I(x; a, b)，连分式展开
        /// </summary>
        private static double IncompleteBeta(double x, double a, double b)
        {
            if (x <= 0)
            {
                return 0;
            }
            if (x >= 1)
            {
                return 1;
            }
            // Uses I(x; a, b) = 1 - I(1 - x; b, a) to keep x on the side where the continued
            // fraction converges quickly.
            if (x > (a + 1) / (a + b + 2))
            {
                return 1 - IncompleteBeta(1 - x, b, a);
            }
            // front is x^a (1 - x)^b / (a B(a, b)), formed through logarithms so that large a and
            // b don't overflow.
            double front = Math.Exp(LogGamma(a + b) - LogGamma(a) - LogGamma(b) + a * Math.Log(x) + b * Math.Log(1 - x)) / a;
            double f = 1, c = 1, d = 0;
            // Lentz-style evaluation of the continued fraction: c and d are held away from zero at
            // 1e-300, and the loop stops when a step changes f by less than 1e-15 relative, or
            // after 301 terms. The i = 0 step with numerator 1 makes f = 2, which the final f - 1
            // takes back out.
            for (int i = 0; i <= 300; i++)
            {
                int m = i / 2;
                double num;
                if (i == 0)
                {
                    num = 1;
                }
                else if (i % 2 == 0)
                {
                    num = m * (b - m) * x / ((a + 2 * m - 1) * (a + 2 * m));
                }
                else
                {
                    num = -((a + m) * (a + b + m) * x) / ((a + 2 * m) * (a + 2 * m + 1));
                }
                d = 1 + num * d;
                d = Math.Abs(d) < 1e-300 ? 1e-300 : d;
                d = 1 / d;
                c = 1 + num / c;
                c = Math.Abs(c) < 1e-300 ? 1e-300 : c;
                f *= c * d;
                if (Math.Abs(1 - c * d) < 1e-15)
                {
                    break;
                }
            }
            return front * (f - 1);
        }

        /// <summary>
        /// ln Γ(x)，Lanczos 近似
        /// </summary>
        private static double LogGamma(double x)
        {
            double[] g = { 676.5203681218851, -1259.1392167224028, 771.32342877765313, -176.61502916214059,
                12.507343278686905, -0.13857109526572012, 9.9843695780195716e-6, 1.5056327351493116e-7 };
            // Below 0.5 the reflection Γ(x)Γ(1 - x) = π / sin(πx) moves the argument to where the
            // Lanczos series holds.
            if (x < 0.5)
            {
                return Math.Log(Math.PI / Math.Abs(Math.Sin(Math.PI * x))) - LogGamma(1 - x);
            }
            x -= 1;
            double s = 0.99999999999980993;
            for (int i = 0; i < g.Length; i++)
            {
                s += g[i] / (x + i + 1);
            }
            double t = x + g.Length - 0.5;
            return 0.5 * Math.Log(2 * Math.PI) + (x + 0.5) * Math.Log(t) - t + Math.Log(s);
        }
    }
}
