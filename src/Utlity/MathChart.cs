/*
 * Fits a straight line to chart points by least squares, using running sums of X, Y, X² and XY.
 */
using System.Collections.Generic;

namespace Utlity
{
    /// <summary>
    /// 曲线拟合
    /// </summary>
    public static class MathChart
    {
        /// <summary>
        /// 最小二乘法直线回归；少于两个点或各点 X 相同时返回 null
        /// </summary>
        public static LinerEquation GetLRE(List<ChartPoint> points)
        {
            if (points == null || points.Count < 2)
            {
                return null;
            }
            double sx = 0, sy = 0, sxx = 0, sxy = 0;
            int n = points.Count;
            foreach (ChartPoint p in points)
            {
                sx += p.X;
                sy += p.Y;
                sxx += p.X * p.X;
                sxy += p.X * p.Y;
            }
            // d is zero when every X is equal. Example: (0,1), (1,3), (2,5) give d = 15 - 9 = 6, K
            // = (39 - 27) / 6 = 2 and B = (9 - 6) / 3 = 1.
            double d = n * sxx - sx * sx;
            if (d == 0)
            {
                return null;
            }
            LinerEquation le = new LinerEquation();
            le.K = (n * sxy - sx * sy) / d;
            le.B = (sy - le.K * sx) / n;
            return le;
        }
    }
}
