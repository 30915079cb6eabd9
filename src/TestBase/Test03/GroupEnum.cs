namespace Entry.TestBase.Test03
{
    /// <summary>
    /// 单轴抗压强度试样组：Indistinct 为无显著层理组，L1D/L2D 为两个方向的抗压组，L1S/L2S 为软化系数的两组
    /// (the group numbers of Test030101DetailEntry12 and Test030101DetailEntry15/16)
    /// </summary>
    public enum GroupEnum
    {
        Indistinct = 0,
        L1D = 1,
        L2D = 2,
        L1S = 3,
        L2S = 4
    }
}
