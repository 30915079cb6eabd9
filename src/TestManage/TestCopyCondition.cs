/*
 * Holds the search conditions of a test-copy query screen: status, operator, name, sub-project,
 * category, ordering company, test and order codes, and a fuzzy-search text. It also holds two
 * date ranges, each with start and end tick boxes. Every property stores its value in a private
 * field and then raises OnPropertyChanged with its own name, so listeners learn of each
 * assignment. No property validates, parses or links values, and dates are kept as text exactly as
 * given.
 */
using System;

namespace Entry.TestManage
{
    [Serializable]
    public class TestCopyCondition:BaseEntry
    {
        #region 属性
        /// <summary>
        /// Backing fields named after editor controls; each public property below reads and writes
        /// exactly one of them.
        /// </summary>
        private String comEdtTestState;
        private String comEdtTestOperator;
        private String comEdtTestName;
        private String comEdtSubProject;
        private String comEdtTestCategoryName;
        private String comEdtOrderCompany;
        private String comEdtTestCode;
        private String comEdtOrderCode;
        private String edtFuzzyQuery;
        /// <summary>
        /// Dates are strings; this class neither parses them nor checks that the start comes before
        /// the end.
        /// </summary>
        private String dateEdtOrderDateEnd;
        private String dateEdtOrderDateStart;
        /// <summary>
        /// Tick-box states for the order-date range; both start false.
        /// </summary>
        private Boolean chkOrderDateEnd;
        private Boolean chkOrderDateStart;
        private String dateEdtPromiseDateEnd;
        private String dateEdtPromiseDateStart;
        private Boolean chkPromiseDateEnd;
        private Boolean chkPromiseDateStart;

        /// <summary>
        /// 试验状态
        /// </summary>
        public String TestState
        {
            get { return comEdtTestState; }
            set
            {
                comEdtTestState = value;
                // Notification is raised on every set, even when the value is unchanged; no
                // old-versus-new comparison is made here.
                OnPropertyChanged("TestState");
            }
        }

        /// <summary>
        /// 试验员
        /// </summary>
        public String TestOperator
        {
            get { return comEdtTestOperator; }
            set
            {
                comEdtTestOperator = value;
                OnPropertyChanged("TestOperator");
            }
        }


        /// <summary>
        /// 试验名称
        /// </summary>
        public String TestName
        {
            get { return comEdtTestName; }
            set
            {
                comEdtTestName = value;
                OnPropertyChanged("TestName");
            }
        }

        /// <summary>
        /// 子项目
        /// </summary>
        public String SubProject
        {
            get { return comEdtSubProject; }
            set
            {
                comEdtSubProject = value;
                OnPropertyChanged("SubProject");
            }
        }

        /// <summary>
        /// 试验分类
        /// </summary>
        public String TestCategoryName
        {
            get { return comEdtTestCategoryName; }
            set
            {
                comEdtTestCategoryName = value;
                OnPropertyChanged("TestCategoryName");
            }
        }


        /// <summary>
        /// 委托单位
        /// </summary>
        public String OrderCompany
        {
            get { return comEdtOrderCompany; }
            set
            {
                comEdtOrderCompany = value;
                OnPropertyChanged("OrderCompany");
            }
        }

        /// <summary>
        /// 试验编号
        /// </summary>
        public String TestCode
        {
            get { return comEdtTestCode; }
            set
            {
                comEdtTestCode = value;
                OnPropertyChanged("TestCode");
            }
        }

        /// <summary>
        /// 委托单编号
        /// </summary>
        public String OrderCode
        {
            get { return comEdtOrderCode; }
            set
            {
                comEdtOrderCode = value;
                OnPropertyChanged("OrderCode");
            }
        }

        /// <summary>
        /// 模糊查询
        /// </summary>
        public String FuzzyQuery
        {
            get { return edtFuzzyQuery; }
            set
            {
                edtFuzzyQuery = value;
                // The fuzzy text is stored as given, with no trimming or null check.
                OnPropertyChanged("FuzzyQuery");
            }
        }

        /// <summary>
        /// 委托日期至
        /// </summary>
        public String OrderDateEnd
        {
            get { return dateEdtOrderDateEnd; }
            set
            {
                dateEdtOrderDateEnd = value;
                // The name passed to OnPropertyChanged matches the property itself, so listeners
                // keyed on OrderDateEnd receive it.
                OnPropertyChanged("OrderDateEnd");
            }
        }

        /// <summary>
        /// 委托日期始
        /// </summary>
        public String OrderDateStart
        {
            get { return dateEdtOrderDateStart; }
            set
            {
                dateEdtOrderDateStart = value;
                OnPropertyChanged("OrderDateStart");
            }
        }

        /// <summary>
        /// 委托日期打钩至
        /// </summary>
        public Boolean ChkOrderDateEnd
        {
            get { return chkOrderDateEnd; }
            set
            {
                // Only stores the tick state; the paired OrderDateEnd keeps its text whether
                // ticked or not.
                chkOrderDateEnd = value;
                OnPropertyChanged("ChkOrderDateEnd");
            }
        }

        /// <summary>
        /// 委托日期打钩始
        /// </summary>
        public Boolean ChkOrderDateStart
        {
            get { return chkOrderDateStart; }
            set
            {
                chkOrderDateStart = value;
                OnPropertyChanged("ChkOrderDateStart");
            }
        }

        /// <summary>
        /// 试验日期至
        /// </summary>
        public String PromiseDateEnd
        {
            get { return dateEdtPromiseDateEnd; }
            set
            {
                dateEdtPromiseDateEnd = value;
                // Promise dates use the same string storage as the order dates.
                OnPropertyChanged("PromiseDateEnd");
            }
        }

        /// <summary>
        /// 试验日期始
        /// </summary>
        public String PromiseDateStart
        {
            get { return dateEdtPromiseDateStart; }
            set
            {
                dateEdtPromiseDateStart = value;
                OnPropertyChanged("PromiseDateStart");
            }
        }

        /// <summary>
        /// 试验日期打钩至
        /// </summary>
        public Boolean ChkPromiseDateEnd
        {
            get { return chkPromiseDateEnd; }
            set
            {
                // Same tick-box rule as ChkOrderDateEnd, for the end of the promise-date range.
                chkPromiseDateEnd = value;
                OnPropertyChanged("ChkPromiseDateEnd");
            }
        }

        /// <summary>
        /// 试验日期打钩始
        /// </summary>
        public Boolean ChkPromiseDateStart
        {
            get { return chkPromiseDateStart; }
            set
            {
                // Like the other setters, stores the value first and then always raises the
                // notice.
                chkPromiseDateStart = value;
                OnPropertyChanged("ChkPromiseDateStart");
            }
        }
        #endregion
    }
}
