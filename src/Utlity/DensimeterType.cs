namespace Utlity
{
    /// <summary>
    /// 密度计类型：甲种、乙种
    /// </summary>
    public enum DensimeterType
    {
        甲 = 0,
        乙
    }
}
