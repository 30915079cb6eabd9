/*
 * Holds the search criteria for a report query over tests: test and order date ranges, each with
 * tick flags, a fee state, free text for fuzzy search, and text filters such as project, company
 * and various codes. It derives from BaseEntry. Every setter first stores the value and then calls
 * OnPropertyChanged with the property's own name. No property validates or combines its value, so
 * the code that reads the condition decides how dates pair with flags and what empty filters mean.
 */
using System;

namespace Entry.CountQuery
{
    /// <summary>
    /// 报表检索查询类。
    /// 包含基本检索条件。
    /// </summary>
    [Serializable]
    public class QueryDelTestCondition : BaseEntry
    {
        /// <summary>
        /// Each date bound is a string kept beside a bool flag. Setting the string does not set the
        /// flag, and setting the flag does not set the string. A bound can therefore hold text
        /// while its flag is false, so a reader has to consult both.
        /// </summary>
        private string dateEdtTestDateEnd;
        /// <summary>
        /// 试验时间止
        /// </summary>
        public string TestDateEnd
        {
            get { return dateEdtTestDateEnd; }
            // The field is stored before OnPropertyChanged runs, so anything the hook triggers
            // sees the new value. The string argument must match the property name exactly, and
            // renaming one without the other breaks that link.
            set { dateEdtTestDateEnd = value; OnPropertyChanged("TestDateEnd"); }
        }
        private string dateEdtTestDateStart;
        /// <summary>
        /// 试验时间始
        /// </summary>
        public string TestDateStart
        {
            get { return dateEdtTestDateStart; }
            set { dateEdtTestDateStart = value; OnPropertyChanged("TestDateStart"); }
        }
        /// <summary>
        /// Flags default to false, so a fresh condition has no date bound selected. Nothing here
        /// stops an end date that is earlier than the start date.
        /// </summary>
        private bool chkTestDateEnd;
        /// <summary>
        /// 是否选择试验时间止
        /// </summary>
        public bool ChkTestDateEnd
        {
            get { return chkTestDateEnd; }
            set { chkTestDateEnd = value; OnPropertyChanged("ChkTestDateEnd"); }
        }
        private bool chkTestDateStart;
        /// <summary>
        /// 是否选择试验时间始
        /// </summary>
        public bool ChkTestDateStart
        {
            get { return chkTestDateStart; }
            set { chkTestDateStart = value; OnPropertyChanged("ChkTestDateStart"); }
        }
        /// <summary>
        /// The order dates mirror the test-date pair above, with the same string-plus-flag layout
        /// and the same independence between the string and the flag.
        /// </summary>
        private string dateEdtOrderDateEnd;
        /// <summary>
        /// 委托时间止
        /// </summary>
        public string OrderDateEnd
        {
            get { return dateEdtOrderDateEnd; }
            set { dateEdtOrderDateEnd = value; OnPropertyChanged("OrderDateEnd"); }
        }
        private string dateEdtOrderDateStart;
        /// <summary>
        /// 委托时间始
        /// </summary>
        public string OrderDateStart
        {
            get { return dateEdtOrderDateStart; }
            set { dateEdtOrderDateStart = value; OnPropertyChanged("OrderDateStart"); }
        }
        private bool chkOrderDateEnd;
        /// <summary>
        /// 是否选择委托时间止
        /// </summary>
        public bool ChkOrderDateEnd
        {
            get { return chkOrderDateEnd; }
            set { chkOrderDateEnd = value; OnPropertyChanged("ChkOrderDateEnd"); }
        }
        private bool chkOrderDateStart;
        /// <summary>
        /// 是否选择委托时间始
        /// </summary>
        public bool ChkOrderDateStart
        {
            get { return chkOrderDateStart; }
            set { chkOrderDateStart = value; OnPropertyChanged("ChkOrderDateStart"); }
        }
        /// <summary>
        /// An int that starts at 0. Its codes are not defined in this class.
        /// </summary>
        private int radioFeeType;
        /// <summary>
        /// 当前收费状态
        /// </summary>
        public int FeeType
        {
            get { return radioFeeType; }
            set { radioFeeType = value; OnPropertyChanged("FeeType"); }
        }
        /// <summary>
        /// The fuzzy text is stored exactly as given and is null until set. No trimming or escaping
        /// happens here.
        /// </summary>
        private string edtFuzzyQuery;
        /// <summary>
        /// 模糊查询内容
        /// </summary>
        public string FuzzyQuery
        {
            get { return edtFuzzyQuery; }
            set { edtFuzzyQuery = value; OnPropertyChanged("FuzzyQuery"); }
        }
        /// <summary>
        /// This is a string here, while the query result row keeps its collection state as a
        /// nullable int, so comparing the two needs a conversion.
        /// </summary>
        private string comEdtCollectionState;
        /// <summary>
        /// 送/取样状态
        /// </summary>
        public string CollectionState
        {
            get { return comEdtCollectionState; }
            set { comEdtCollectionState = value; OnPropertyChanged("CollectionState"); }
        }
        /// <summary>
        /// This and the remaining filters are free strings that default to null. The class does not
        /// say whether null, empty or some particular text means no filter.
        /// </summary>
        private string comEdtSubProject;
        /// <summary>
        /// 分部分项
        /// </summary>
        public string SubProject
        {
            get { return comEdtSubProject; }
            set { comEdtSubProject = value; OnPropertyChanged("SubProject"); }
        }
        private string comEdtTestName;
        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName
        {
            get { return comEdtTestName; }
            set { comEdtTestName = value; OnPropertyChanged("TestName"); }
        }
        private string comEdtTestCategoryName;
        /// <summary>
        /// 试验种类
        /// </summary>
        public string TestCategoryName
        {
            get { return comEdtTestCategoryName; }
            set { comEdtTestCategoryName = value; OnPropertyChanged("TestCategoryName"); }
        }
        private string comEdtTestOperator;
        /// <summary>
        /// 试验员
        /// </summary>
        public string TestOperator
        {
            get { return comEdtTestOperator; }
            set { comEdtTestOperator = value; OnPropertyChanged("TestOperator"); }
        }
        private string comEdtTestState;
        /// <summary>
        /// 试验状态
        /// </summary>
        public string TestState
        {
            get { return comEdtTestState; }
            set { comEdtTestState = value; OnPropertyChanged("TestState"); }
        }
        private string comEdtProjName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName
        {
            get { return comEdtProjName; }
            set { comEdtProjName = value; OnPropertyChanged("ProjName"); }
        }
        private string comEdtSampleCode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return comEdtSampleCode; }
            set { comEdtSampleCode = value; OnPropertyChanged("SampleCode"); }
        }
        private string comEdtTestCode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return comEdtTestCode; }
            set { comEdtTestCode = value; OnPropertyChanged("TestCode"); }
        }
        private string comEdtOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            get { return comEdtOrderCompany; }
            set { comEdtOrderCompany = value; OnPropertyChanged("OrderCompany"); }
        }
        private string comEdtContractCode;
        /// <summary>
        /// 合同编号
        /// </summary>
        public string ContractCode
        {
            get { return comEdtContractCode; }
            set { comEdtContractCode = value; OnPropertyChanged("ContractCode"); }
        }
        private string comEdtOrderCode;
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            get { return comEdtOrderCode; }
            set { comEdtOrderCode = value; OnPropertyChanged("OrderCode"); }
        }
    }
}
