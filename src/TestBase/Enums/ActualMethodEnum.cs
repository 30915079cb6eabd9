namespace Entry.TestBase.Enums
{
    /// <summary>
    /// 毛体积密度测定方法（蜡封法）：0 空中称重加蜡，1 空中称重、蜡封后水中称重，2 空中、水中及蜡封分别称重
    /// </summary>
    public enum ActualMethodEnum
    {
        WeighInAirPlusWaxMethod = 0,
        WeighInAir_WaxInWater_Method = 1,
        WessInAir_Water_Wax_Method = 2
    }
}
