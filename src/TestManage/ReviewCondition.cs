/*
 * Holds the search criteria for reviewing tests: order, sample and test codes, company, project,
 * category, an order-date range with tick flags, sub-project, test name, a returned flag, fuzzy
 * text and operator. It derives from BaseEntry, and each setter stores its field and then calls
 * OnPropertyChanged with its own property name. Nothing here validates, trims or combines values.
 * Empty filters and unticked dates are left for the reading code to interpret.
 */
using System;

namespace Entry.TestManage
{
    /// <summary>
    /// 试验复核的查询条件
    /// </summary>
    [Serializable]
    public class ReviewCondition : BaseEntry
    {
        /// <summary>
        /// Text filters default to null and are kept exactly as assigned.
        /// </summary>
        private string strOrderCode;
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            get { return strOrderCode; }
            // The name string passed to OnPropertyChanged must match the property. A rename that
            // misses it leaves the hook reporting a name that no longer exists.
            set { strOrderCode = value; OnPropertyChanged("OrderCode"); }
        }
        private string strSampleCode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return strSampleCode; }
            set { strSampleCode = value; OnPropertyChanged("SampleCode"); }
        }
        private string strTestCode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return strTestCode; }
            set { strTestCode = value; OnPropertyChanged("TestCode"); }
        }
        private string strOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            get { return strOrderCompany; }
            set { strOrderCompany = value; OnPropertyChanged("OrderCompany"); }
        }
        private string strProjName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName
        {
            get { return strProjName; }
            set { strProjName = value; OnPropertyChanged("ProjName"); }
        }
        private string strTestCategoryName;
        /// <summary>
        /// 试验种类
        /// </summary>
        public string TestCategoryName
        {
            get { return strTestCategoryName; }
            set { strTestCategoryName = value; OnPropertyChanged("TestCategoryName"); }
        }
        /// <summary>
        /// The order-date range uses a flag-then-value pattern. ChkedOrderStart and OrderStart are
        /// set independently, so a date can be present while its flag is false. An end date earlier
        /// than the start date is not rejected.
        /// </summary>
        private bool isChkedOrderStart;
        /// <summary>
        /// 委托时间始是否选中
        /// </summary>
        public bool ChkedOrderStart
        {
            get { return isChkedOrderStart; }
            set { isChkedOrderStart = value; OnPropertyChanged("ChkedOrderStart"); }
        }
        /// <summary>
        /// Dates are plain strings, so no format is enforced here.
        /// </summary>
        private string dateOrderStart;
        /// <summary>
        /// 委托时间始
        /// </summary>
        public string OrderStart
        {
            get { return dateOrderStart; }
            set { dateOrderStart = value; OnPropertyChanged("OrderStart"); }
        }
        private bool isChkedOrderEnd;
        /// <summary>
        /// 委托时间止是否选中
        /// </summary>
        public bool ChkedOrderEnd
        {
            get { return isChkedOrderEnd; }
            set { isChkedOrderEnd = value; OnPropertyChanged("ChkedOrderEnd"); }
        }
        private string dateOrderEnd;
        /// <summary>
        /// 委托时间止
        /// </summary>
        public string OrderEnd
        {
            get { return dateOrderEnd; }
            set { dateOrderEnd = value; OnPropertyChanged("OrderEnd"); }
        }
        private string strSubProject;
        /// <summary>
        /// 分部分项
        /// </summary>
        public string SubProject
        {
            get { return strSubProject; }
            set { strSubProject = value; OnPropertyChanged("SubProject"); }
        }
        private string strTestName;
        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName
        {
            get { return strTestName; }
            set { strTestName = value; OnPropertyChanged("TestName"); }
        }
        /// <summary>
        /// This is a string rather than a bool, so it can hold more than two states, including null
        /// for not chosen. Its accepted values are not defined in this class.
        /// </summary>
        private string strIsBack;
        /// <summary>
        /// 是否退回
        /// </summary>
        public string IsBack
        {
            get { return strIsBack; }
            set { strIsBack = value; OnPropertyChanged("IsBack"); }
        }
        /// <summary>
        /// The fuzzy text is stored exactly as given. Which fields it is matched against is not
        /// decided here.
        /// </summary>
        private string strFuzzyQuery;
        /// <summary>
        /// 模糊查询内容
        /// </summary>
        public string FuzzyQuery
        {
            get { return strFuzzyQuery; }
            set { strFuzzyQuery = value; OnPropertyChanged("FuzzyQuery"); }
        }
        private string strTestOperator;
        /// <summary>
        /// 试验员
        /// </summary>
        public string TestOperator
        {
            get { return strTestOperator; }
            set { strTestOperator = value; OnPropertyChanged("TestOperator"); }
        }
    }
}
