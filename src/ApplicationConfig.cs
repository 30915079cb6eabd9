namespace Entry
{
    /// <summary>
    /// AllType (0) is the combined choice covering both Subgrade and Pavement, not a third kind of
    /// register.
    /// </summary>
    public enum RegisterType{AllType=0,//路面、路基
                             Subgrade=1,//路基
                             Pavement=2//路面 
    }

    /// <summary>
    /// As a struct this is copied on assignment and when passed by value, so setting a field on a
    /// copy leaves the original unchanged. The two Image fields are references, so every copy still
    /// shares the same Image objects.
    /// </summary>
    public struct ApplicationConfig
    {
        /// <summary>
        /// 合同编码
        /// </summary>
        public string ContractCode;
        /// <summary>
        /// 合同前缀
        /// </summary>
        public string ContractPrefix;
        /// <summary>
        /// 委托编码
        /// </summary>
        public string OrderCode;
        /// <summary>
        /// 委托前缀
        /// </summary>
        public string OrderPrefix;
        /// <summary>
        /// 试验编码
        /// </summary>
        public string TestCode;
        /// <summary>
        /// 是否录入工程信息
        /// </summary>
        public bool IsContractInformation;
        /// <summary>
        /// 是否录入公共信息
        /// </summary>
        public bool IsPublicInformation;
        /// <summary>
        /// 是否handle砼圈
        /// </summary>
        public bool IsSteelBarData;
        /// <summary>
        /// 是否试验报批
        /// </summary>
        public bool IsTestReview;
        /// <summary>
        /// 是否报批通过
        /// </summary>
        public bool IsReviewApprove;
        /// <summary>
        /// 是否只返回当前步骤的上一步骤
        /// </summary>
        public bool IsBackOnlyStep;
        /// <summary>
        /// 是否启用自动编号
        /// </summary>
        public bool IsAutoName;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark;
        /// <summary>
        /// 是否用表示Print收费
        /// </summary>
        public bool IsTablePrintFee;
        /// <summary>
        /// 是否用表示Print超期
        /// </summary>
        public bool IsTablePrintOver;
        /// <summary>
        /// CMA标识路径
        /// </summary>
        public System.Drawing.Image CMAImage;
        /// <summary>
        /// 公司标识路径
        /// </summary>
        public System.Drawing.Image CompanyImage;
        /// <summary>
        /// 是否可以快速报批
        /// </summary>
        public bool IsQuickReview;
        /// <summary>
        /// 表示报告样式
        /// </summary>
        public int ReportStyle;
        /// <summary>
        /// 是否根据已交费数量可以审批
        /// </summary>
        public bool IsApproveOnlyFee;
        /// <summary>
        /// 表示是否窗口显示报告序列号
        /// </summary>
        public bool IsPrintShowOrder;
        /// <summary>
        /// 表示报告样式是否防伪
        /// </summary>
        public bool IsAntiFake;
        /// <summary>
        /// 表示防伪信息
        /// </summary>
        public string AntiFake;

    }

    /*RuleType: T 表示委托规则
     *          P 表示报批规则
     *          F 表示收费规则
     */
    public enum RuleType { T = 0, P = 1, F = 2 }
    /*OperaterType: 0 表示按照委托的方式操作
     *              1 表示按照试验的方式操作
     *              2 表示按照审核的方式操作
     *              3 表示按照核准的方式操作
     *              4 表示按照打印的方式操作
     *              5 表示按照综合查询的方式操作
     *              6 进行试验查询的方式操作
     *              7 进行试验删除的方式操作
     */
    public enum OperaterType { InOrder = 0, InTest = 1, InCheck = 2, InVerify = 3, InPrint = 4, InProgress = 5, InQueryTest=6, InQueryDel=7 }

    /*TestSation: 委托入口、试验入口、报批通过、审核界面、核准界面、打印界面
    */
    public enum TestSation { OrderStation = 0, TestStation = 1, ReviewStation = 2, ApproveStation = 3, PrintStation = 4,NullStation=9 }
    /*TestSetp: 委托环节、试验环节、报批环节、审批环节、打印环节
    */
    public enum TestSetp { Order = 0, Test = 1, Review = 2, Approve = 3, Print = 4 }
    /*ControlType: 委托栏目、试验栏目、结论栏目、指标栏目
    */
    public enum ControlType { Order=0, Test=1, Conclusion=2, Indicator=3}

    /// <summary>
    /// Only CreateTestState has an explicit value. UpdateTestState and DeleteTestState take 1 and 2
    /// implicitly, so inserting a member before them shifts their numbers.
    /// </summary>
    public enum TestHistoryContent
    {
        CreateTestState = 0,
        UpdateTestState,
        DeleteTestState
    }
    /// <summary>
    /// ManualCollection is 0, so default(CollectionState) means manual collection.
    /// </summary>
    public enum CollectionState
    {
        ManualCollection=0,
        AutoCollection=1
    }
}
