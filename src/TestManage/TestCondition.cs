/*
 * Holds the filter values for a test search as a serializable BaseEntry. It covers test code,
 * category, name, operator and order code, a test-time range and an appointment-time range, and a
 * review state. Each range pairs a bool enable flag with a string date for each end. Every setter
 * assigns its field and then calls OnPropertyChanged with its own property name, without an
 * equality check, so reassigning the same value still notifies. Dates are never parsed here, start
 * is not checked against end, and a flag turning false does not clear its date.
 */
namespace Entry.TestManage
{
    [System.Serializable]
    public class TestCondition : BaseEntry
    {
        #region 扩展属性定义
        #region 测试编号
        /// <summary>
        /// Null until set. An empty string and null are kept as distinct values, so whoever builds
        /// the query decides how each is treated.
        /// </summary>
        private string strTestCode;
        /// <summary>
        /// 测试编号属性
        /// </summary>
        public string TestCode
        {
            set
            {
                strTestCode = value;
                // The literal must match the property name exactly for bound views to refresh, so
                // a rename must update it too.
                OnPropertyChanged("TestCode");
            }
            get { return strTestCode; }
        }
        #endregion
           
        #region 测试类别
        private string strTestCategoryName;
        /// <summary>
        /// 测试类别属性
        /// </summary>
        public string TestCategoryName
        {
            set
            {
                strTestCategoryName = value;
                OnPropertyChanged("TestCategoryName");
            }
            get { return strTestCategoryName; }
        }
        #endregion
          
        #region 测试名称
        private string strTestName;
        /// <summary>
        /// 测试名称属性
        /// </summary>
        public string TestName
        {
            set
            {
                strTestName = value;
                OnPropertyChanged("TestName");
            }
            get { return strTestName; }
        }
        #endregion
           
        #region 测试人员
        private string strTestOperator;
        /// <summary>
        /// 测试人员属性
        /// </summary>
        public string TestOperator
        {
            set
            {
                strTestOperator = value;
                OnPropertyChanged("TestOperator");
            }
            get { return strTestOperator; }
        }
        #endregion

        #region 委托编号
        private string strOrderCode;
        /// <summary>
        /// 委托编号属性
        /// </summary>
        public string OrderCode
        {
            set
            {
                strOrderCode = value;
                OnPropertyChanged("OrderCode");
            }
            get { return strOrderCode; }
        }
        #endregion

        #region 试验开始时间范围
        #region 操作符
        /// <summary>
        /// Despite its region label, this is a bool that only records whether the test start bound
        /// is switched on. TestStart keeps its value either way.
        /// </summary>
        private bool isChkedTestStart;
        /// <summary>
        /// 操作符属性
        /// </summary>
        public bool ChkedTestStart
        {
            set
            {
                isChkedTestStart = value;
                OnPropertyChanged("ChkedTestStart");
            }
            get { return isChkedTestStart; }
        }
        #endregion

        #region 开始日期
        /// <summary>
        /// The start date is held as text in whatever format the caller supplies.
        /// </summary>
        private string dateTestStart;
        /// <summary>
        /// 开始日期属性
        /// </summary>
        public string TestStart
        {
            set
            {
                dateTestStart = value;
                OnPropertyChanged("TestStart");
            }
            get { return dateTestStart; }
        }
        #endregion

        #region 操作符
        /// <summary>
        /// Independent of ChkedTestStart, so either end of the range can be enabled on its own.
        /// </summary>
        private bool isChkedTestEnd;
        /// <summary>
        /// 操作符属性
        /// </summary>
        public bool ChkedTestEnd
        {
            set
            {
                isChkedTestEnd = value;
                OnPropertyChanged("ChkedTestEnd");
            }
            get { return isChkedTestEnd; }
        }
        #endregion

        #region 结束日期
        /// <summary>
        /// No check ties TestEnd to TestStart, so an end earlier than the start is stored as given.
        /// </summary>
        private string dateTestEnd;
        /// <summary>
        /// 结束日期属性
        /// </summary>
        public string TestEnd
        {
            set
            {
                dateTestEnd = value;
                OnPropertyChanged("TestEnd");
            }
            get { return dateTestEnd; }
        }
        #endregion      
        #endregion

        #region 预约时间范围
        #region 预约开始
        /// <summary>
        /// A fresh condition has all four range flags false, so both ranges start out disabled.
        /// </summary>
        private bool isChkedPromiseStart;
        /// <summary>
        /// 预约开始属性
        /// </summary>
        public bool ChkedPromiseStart
        {
            set
            {
                isChkedPromiseStart = value;
                OnPropertyChanged("ChkedPromiseStart");
            }
            get { return isChkedPromiseStart; }
        }
        #endregion

        #region 开始日期
        /// <summary>
        /// PromiseStart and PromiseEnd follow the same flag-plus-string pattern as the test time
        /// range.
        /// </summary>
        private string datePromiseStart;
        /// <summary>
        /// 开始日期属性
        /// </summary>
        public string PromiseStart
        {
            set
            {
                datePromiseStart = value;
                OnPropertyChanged("PromiseStart");
            }
            get { return datePromiseStart; }
        }
        #endregion

        #region 预约截至
        private bool isChkedPromiseEnd;
        /// <summary>
        /// 预约截至属性
        /// </summary>
        public bool ChkedPromiseEnd
        {
            set
            {
                isChkedPromiseEnd = value;
                OnPropertyChanged("ChkedPromiseEnd");
            }
            get { return isChkedPromiseEnd; }
        }
        #endregion

        #region 截至日期
        /// <summary>
        /// Keeps its value when ChkedPromiseEnd is false, so the flag must be checked before this
        /// date is used.
        /// </summary>
        private string datePromiseEnd;
        /// <summary>
        /// 截至日期属性
        /// </summary>
        public string PromiseEnd
        {
            set
            {
                datePromiseEnd = value;
                OnPropertyChanged("PromiseEnd");
            }
            get { return datePromiseEnd; }
        }
        #endregion     
        #endregion

        #region 是否复核
        /// <summary>
        /// IsBack is a string rather than a bool, so it can carry more than two states, such as an
        /// empty "any" value. This class does not interpret its values.
        /// </summary>
        private string strIsBack;
        /// <summary>
        /// 是否复核属性
        /// </summary>
        public string IsBack
        {
            set
            {
                strIsBack = value;
                OnPropertyChanged("IsBack");
            }
            get { return strIsBack; }
        }
        #endregion   
        #endregion
    }
}
