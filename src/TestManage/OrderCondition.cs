/*
 * Carries order search criteria as fifteen values. They cover codes, company, project and
 * category, a date range with enabling flags, and further filters for sub-project, test name,
 * year, fuzzy text and operator. Every setter stores the new value first and then calls
 * OnPropertyChanged with a name identical to the property's, so any handler reading the property
 * sees the new value. No setter compares old and new values, validates input or rejects null, so
 * reassigning the same text still raises a notification.
 */
using System;

namespace Entry.TestManage
{
    /// <summary>
    /// 委托检索Entry类
    /// </summary>
    [System.Serializable]
    public class OrderCondition : BaseEntry
    {
        #region Fields
        private string strOrderCode;          //委托编号
        private string strSampleCode;         //试样编号
        private string strTestCode;           //试验编号
        private string strOrderCompany;       //委托单位
        private string strProjName;           //工程项目
        private string strTestCategoryName;   //试验类别
        /// <summary>
        /// Each date bound pairs a flag with a text value, and nothing here ties them together.
        /// Setting a date leaves its flag unchanged, and clearing a flag keeps the date text.
        /// </summary>
        private bool isChkedOrderStart;       //委托日期-从
        /// <summary>
        /// Dates are held as strings and never parsed here, so their format is whatever the caller
        /// supplies.
        /// </summary>
        private string dateOrderStart;        //  委托日期-起始日
        private bool isChkedOrderEnd;         //委托日期-至
        private string dateOrderEnd;          //  委托日期-终了日
        private string strSubProject;         //委托辅助-分项工程
        private string strTestName;           //委托辅助-试验名称
        /// <summary>
        /// The year is stored as text, not as a number.
        /// </summary>
        private string strYear;               //委托辅助-年度
        /// <summary>
        /// Holds the free text for the fuzzy condition; this class does not decide how it is
        /// matched.
        /// </summary>
        private string strFuzzyQuery;         //委托辅助-条件模糊
        private string strTestOperator;       //委托辅助-试验员
        #endregion

        #region GenerateProperty
        /// <summary>
        /// 委托编号(字段'OrderCode')
        /// </summary>
        public string OrderCode
        {
            get { return strOrderCode; }
            set
            {
                strOrderCode = value;
                // The string passed matches the property name exactly. Renaming the property
                // without updating this literal would notify under the old name.
                OnPropertyChanged("OrderCode");
            }
        }
        /// <summary>
        /// 试样编号(字段'SampleCode')
        /// </summary>
        public string SampleCode
        {
            get { return strSampleCode; }
            set
            {
                // Null and empty strings are stored as given, with no trimming or normalisation
                // before the notification.
                strSampleCode = value;
                OnPropertyChanged("SampleCode");
            }
        }
        /// <summary>
        /// 试验编号(字段'TestCode')
        /// </summary>
        public string TestCode
        {
            get { return strTestCode; }
            set
            {
                strTestCode = value;
                OnPropertyChanged("TestCode");
            }
        }
        /// <summary>
        /// 委托单位(字段'OrderCompany')
        /// </summary>
        public string OrderCompany
        {
            get { return strOrderCompany; }
            set
            {
                strOrderCompany = value;
                OnPropertyChanged("OrderCompany");
            }
        }
        /// <summary>
        /// 工程项目(字段'ProjName')
        /// </summary>
        public string ProjName
        {
            get { return strProjName; }
            set
            {
                strProjName = value;
                OnPropertyChanged("ProjName");
            }
        }
        /// <summary>
        /// 试验类别(字段'TestCategoryName')
        /// </summary>
        public string TestCategoryName
        {
            get { return strTestCategoryName; }
            set
            {
                strTestCategoryName = value;
                OnPropertyChanged("TestCategoryName");
            }
        }
        /// <summary>
        /// 委托日期-从(字段'ChkedOrderStart')
        /// </summary>
        public bool ChkedOrderStart
        {
            get { return isChkedOrderStart; }
            set
            {
                // Flag setters notify just like the text setters, so toggling a bound raises a
                // change even when the date text stays the same.
                isChkedOrderStart = value;
                OnPropertyChanged("ChkedOrderStart");
            }
        }
        /// <summary>
        /// 委托日期-起始日(字段'OrderStart')
        /// </summary>
        public string OrderStart
        {
            get { return dateOrderStart; }
            set
            {
                dateOrderStart = value;
                OnPropertyChanged("OrderStart");
            }
        }
        /// <summary>
        /// 委托日期-至(字段'ChkedOrderEnd')
        /// </summary>
        public bool ChkedOrderEnd
        {
            get { return isChkedOrderEnd; }
            set
            {
                isChkedOrderEnd = value;
                OnPropertyChanged("ChkedOrderEnd");
            }
        }
        /// <summary>
        /// 委托日期-终了日(字段'OrderEnd')
        /// </summary>
        public string OrderEnd
        {
            get { return dateOrderEnd; }
            set
            {
                dateOrderEnd = value;
                OnPropertyChanged("OrderEnd");
            }
        }
        /// <summary>
        /// 委托辅助-分项工程(字段'SubProject')
        /// </summary>
        public string SubProject
        {
            get { return strSubProject; }
            set
            {
                strSubProject = value;
                OnPropertyChanged("SubProject");
            }
        }
        /// <summary>
        /// 委托辅助-试验名称(字段'TestName')
        /// </summary>
        public string TestName
        {
            get { return strTestName; }
            set
            {
                strTestName = value;
                OnPropertyChanged("TestName");
            }
        }
        /// <summary>
        /// 委托辅助-年度(字段'Year')
        /// </summary>
        public string Year
        {
            get { return strYear; }
            set
            {
                strYear = value;
                OnPropertyChanged("Year");
            }
        }
        /// <summary>
        /// 委托辅助-条件模糊(字段'FuzzyQuery')
        /// </summary>
        public string FuzzyQuery
        {
            get { return strFuzzyQuery; }
            set
            {
                strFuzzyQuery = value;
                OnPropertyChanged("FuzzyQuery");
            }
        }
        /// <summary>
        /// 委托辅助-试验员(字段'TestOperator')
        /// </summary>
        public string TestOperator
        {
            get { return strTestOperator; }
            set
            {
                strTestOperator = value;
                OnPropertyChanged("TestOperator");
            }
        }
        #endregion
    }
}
