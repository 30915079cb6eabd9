namespace Entry.TestBase.Enums
{
    /// <summary>
    /// 试件毛体积相对密度的计算方法（明细行 PdMethod 的取值）
    /// </summary>
    public enum ActualMethodEnum
    {
        WeighInAirPlusWaxMethod = 0,
        WeighInAir_WaxInWater_Method = 1,
        WessInAir_Water_Wax_Method = 2
    }
}
