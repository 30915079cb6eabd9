/*
 * Mutable X/Y pair that ChartSpline takes as input and returns as results.
 */
using System;

namespace Utlity
{
    /// <summary>
    /// 曲线上的点
    /// </summary>
    [Serializable]
    public class ChartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
