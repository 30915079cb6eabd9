namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 稠度等级：按值索引 Test050502DetailEntry 的 CONTENT_CstcGrade，顺序须与之一致
    /// </summary>
    public enum Enum_CstcGrade
    {
        特干硬 = 0,
        很干稠,
        干稠,
        低塑,
        塑性
    }
}
