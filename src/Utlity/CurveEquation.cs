using System.Collections.Generic;

namespace Utlity
{
    /// <summary>
    /// 过给定点的曲线
    /// </summary>
    public abstract class CurveEquation
    {
        /// <summary>
        /// 曲线上横坐标 x 处的纵坐标；x 不在各点横坐标范围内时返回 null
        /// </summary>
        public abstract double? GetY(List<ChartPoint> points, double x);

        /// <summary>
        /// 曲线上纵坐标为 y 的点的横坐标（自左向右第一个）；没有时返回 null
        /// </summary>
        public abstract double? GetX(List<ChartPoint> points, double y);

        /// <summary>
        /// 曲线的最高点；没有点时返回 null
        /// </summary>
        public abstract ChartPoint GetHighestPoint(List<ChartPoint> points);
    }
}
