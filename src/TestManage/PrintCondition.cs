/*
 * Holds a set of query conditions as bindable string and flag fields. Each setter stores its value
 * first and then calls OnPropertyChanged with the property's own name, so bound views refresh and
 * handlers that read the property already see the new value. Nothing is computed from these
 * values; the class adds only storage to BaseEntry. BaseEntry's Clone can take a snapshot of a
 * condition set, and its MyEquals compares two sets property by property.
 */
using System;

namespace Entry.TestManage
{
    [Serializable]
    public class PrintCondition:BaseEntry
    {
        private string strOrderCode;
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            set
            {
                strOrderCode = value;
                // The string must equal the property name exactly; a mismatch raises a
                // notification no binding listens for, and the view keeps showing the old value.
                OnPropertyChanged("OrderCode");
            }
            get
            {
                return strOrderCode;
            }
        }
        private string strSampleCode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            set
            {
                // The new value is not compared with the old one, so assigning the same code again
                // still notifies, and with a subscriber still calls OnValueChangedCals.
                strSampleCode = value;
                OnPropertyChanged("SampleCode");
            }
            get
            {
                return strSampleCode;
            }
        }

        private string strTestCode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            set
            {
                strTestCode = value;
                OnPropertyChanged("TestCode");
            }
            get
            {
                return strTestCode;
            }

        }

        private string strOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            set
            {
                strOrderCompany = value;
                OnPropertyChanged("OrderCompany");
            }
            get
            {
                return strOrderCompany;
            }
        }

        private string strProjName;
        /// <summary>
        /// 工程
        /// </summary>
        public string ProjName
        {
            set
            {
                strProjName = value;
                OnPropertyChanged("ProjName");
            }
            get
            {
                return strProjName;
            }
        }
        private string strTestCategoryName;
        /// <summary>
        /// 检测类别
        /// </summary>
        public string TestCategoryName
        {
            set
            {
                strTestCategoryName = value;
                OnPropertyChanged("TestCategoryName");
            }
            get
            {
                return strTestCategoryName;
            }
        }

        /// <summary>
        /// The flag and OrderStart are stored separately; nothing here clears or checks the date
        /// when the flag is false, so a consumer must read both.
        /// </summary>
        private bool isChkedOrderStart;
        /// <summary>
        /// 委托时间开始选项 boolean
        /// </summary>
        public bool ChkedOrderStart
        {
            set
            {
                isChkedOrderStart = value;
                OnPropertyChanged("ChkedOrderStart");
            }
            get
            {
                return isChkedOrderStart;
            }
        }
        /// <summary>
        /// Dates are kept as strings, and no parsing or format check happens here.
        /// </summary>
        private string dateOrderStart;
        /// <summary>
        /// 委托时间StartDate
        /// </summary>
        public string OrderStart
        {
            set
            {
                dateOrderStart = value;
                OnPropertyChanged("OrderStart");
            }
            get
            {
                return dateOrderStart;
            }
        }
        /// <summary>
        /// Pairs with OrderEnd in the same way ChkedOrderStart pairs with OrderStart.
        /// </summary>
        private bool isChkedOrderEnd;
        /// <summary>
        /// 委托时间结束选项 boolean
        /// </summary>
        public bool ChkedOrderEnd
        {
            set
            {
                isChkedOrderEnd = value;
                OnPropertyChanged("ChkedOrderEnd");
            }
            get
            {
                return isChkedOrderEnd;
            }
        }
        private string dateOrderEnd;
        /// <summary>
        /// 委托时间EndDate
        /// </summary>
        public string OrderEnd
        {
            set
            {
                dateOrderEnd = value;
                OnPropertyChanged("OrderEnd");
            }
            get
            {
                return dateOrderEnd;
            }
        }

        private string strSubProject;
        /// <summary>
        /// 子项
        /// </summary>
        public string SubProject
        {
            set
            {
                strSubProject = value;
                OnPropertyChanged("SubProject");
            }
            get
            {
                return strSubProject;
            }
        }

        private string strTestName;
        /// <summary>
        /// 试验项目
        /// </summary>
        public string TestName
        {
            set
            {
                strTestName = value;
                OnPropertyChanged("TestName");
            }
            get
            {
                return strTestName;
            }
        }

        /// <summary>
        /// A free string rather than an enumeration, so any value is accepted.
        /// </summary>
        private string strPrintState;
        /// <summary>
        /// 打印状态
        /// </summary>
        public string PrintState
        {
            set
            {
                strPrintState = value;
                OnPropertyChanged("PrintState");
            }
            get
            {
                return strPrintState;
            }
        }

        /// <summary>
        /// Stored as given; this class does no trimming and no matching.
        /// </summary>
        private string strFuzzyQuery;
        /// <summary>
        /// 试验模糊查询
        /// </summary>
        public string FuzzyQuery
        {
            set
            {
                strFuzzyQuery = value;
                OnPropertyChanged("FuzzyQuery");
            }
            get
            {
                return strFuzzyQuery;
            }
        }

        /// <summary>
        /// In MyEquals a null and an empty string compare equal, so an operator never set matches
        /// one cleared to empty; the same holds for every string property here.
        /// </summary>
        private string strTestOperator;
        /// <summary>
        /// 试验员
        /// </summary>
        public string TestOperator
        {
            set
            {
                strTestOperator = value;
                OnPropertyChanged("TestOperator");
            }
            get
            {
                return strTestOperator;
            }
        }
    }
}
