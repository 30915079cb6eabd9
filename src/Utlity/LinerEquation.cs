using System;

namespace Utlity
{
    /// <summary>
    /// 直线方程 Y = K * X + B
    /// </summary>
    [Serializable]
    public class LinerEquation
    {
        public double K { get; set; }
        public double B { get; set; }
    }
}
