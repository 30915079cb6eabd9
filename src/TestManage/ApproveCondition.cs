/*
 * Holds the criteria for an approval search as bindable properties, each setter storing its value
 * and raising OnPropertyChanged with that property's own name.
 */
using System;
using Utlity;

namespace Entry.TestManage
{
    /// <summary>
    /// 审批查询条件Entry
    /// </summary>
    [Serializable]
    public class ApproveCondition : BaseEntry
    {
        /// <summary>
        /// Setters store values exactly as given, with no trimming or checks, and they notify even
        /// when the new value equals the old one.
        /// </summary>
        private string strOrderCode;
        /// <summary>
        /// 任务单编号
        /// </summary>
        public string OrderCode { get { return strOrderCode; } set { strOrderCode = value; OnPropertyChanged("OrderCode"); } }

        private string strSampleCode;
        /// <summary>
        /// 试件编号
        /// </summary>
        public string SampleCode { get { return strSampleCode; } set { strSampleCode = value; OnPropertyChanged("SampleCode"); } }

        private string strTestCode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode { get { return strTestCode; } set { strTestCode = value; OnPropertyChanged("TestCode"); } }

        private string strOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany { get { return strOrderCompany; } set { strOrderCompany = value; OnPropertyChanged("OrderCompany"); } }

        private string strProjName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName { get { return strProjName; } set { strProjName = value; OnPropertyChanged("ProjName"); } }

        private string strTestCategoryName;
        /// <summary>
        /// 试验类别
        /// </summary>
        public string TestCategoryName { get { return strTestCategoryName; } set { strTestCategoryName = value; OnPropertyChanged("TestCategoryName"); } }

        /// <summary>
        /// Checkbox state for the start date, kept apart from the OrderStart text, so setting one
        /// never changes the other.
        /// </summary>
        private bool isChkedOrderStart;
        /// <summary>
        /// 任务开始时间输入状态
        /// </summary>
        public bool ChkedOrderStart { get { return isChkedOrderStart; } set { isChkedOrderStart = value; OnPropertyChanged("ChkedOrderStart"); } }

        /// <summary>
        /// The date is held as text rather than as a DateTime, so any format or an empty value is
        /// accepted.
        /// </summary>
        private string dateOrderStart;
        /// <summary>
        /// 任务开始时间
        /// </summary>
        public string OrderStart { get { return dateOrderStart; } set { dateOrderStart = value; OnPropertyChanged("OrderStart"); } }

        /// <summary>
        /// Checkbox state for the end date, independent of OrderEnd in the same way as the start
        /// pair.
        /// </summary>
        private bool isChkedOrderEnd;
        /// <summary>
        /// 任务结束时间输入状态
        /// </summary>
        public bool ChkedOrderEnd { get { return isChkedOrderEnd; } set { isChkedOrderEnd = value; OnPropertyChanged("ChkedOrderEnd"); } }

        private string dateOrderEnd;
        /// <summary>
        /// 任务结束时间
        /// </summary>
        public string OrderEnd { get { return dateOrderEnd; } set { dateOrderEnd = value; OnPropertyChanged("OrderEnd"); } }

        private string strSubProject;

        /// <summary>
        /// 检测项目(剪力键)
        /// </summary>
        public string SubProject { get { return strSubProject; } set { strSubProject = value; OnPropertyChanged("SubProject"); } }

        private string strTestName;
        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName { get { return strTestName; } set { strTestName = value; OnPropertyChanged("TestName"); } }

        /// <summary>
        /// Held as a string rather than a bool, so besides any text it can also be null or empty.
        /// </summary>
        private string strIsBack;
        /// <summary>
        /// 是否退回
        /// </summary>
        public string IsBack { get { return strIsBack; } set { strIsBack = value; OnPropertyChanged("IsBack"); } }

        /// <summary>
        /// Free-text criterion stored alongside the specific fields above; nothing here combines it
        /// with them.
        /// </summary>
        private string strFuzzyQuery;
        /// <summary>
        /// 模糊查询
        /// </summary>
        public string FuzzyQuery { get { return strFuzzyQuery; } set { strFuzzyQuery = value; OnPropertyChanged("FuzzyQuery"); } }

        private string strTestOperator;
        /// <summary>
        /// 试验员
        /// </summary>
        public string TestOperator { get { return strTestOperator; } set { strTestOperator = value; OnPropertyChanged("TestOperator"); } }
    }
}
