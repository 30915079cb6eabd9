using System;
namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 水泥混凝土用集料的级配范围
    /// </summary>
    [Serializable]
    public class Test090102Entry : TestGradationBase
    {

    }
}
