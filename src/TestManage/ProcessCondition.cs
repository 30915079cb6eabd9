/*
 * Holds another set of query conditions as bindable fields, shaped like PrintCondition: each
 * setter writes its field through this and then notifies under the property's own name, and
 * nothing is computed from the values. Besides the codes, names and free-text query, it keeps a
 * test state and an order-date range stored as two strings with a flag for each end. Its date
 * members are named OrderDateStart, OrderDateEnd, ChkOrderDateStart and ChkOrderDateEnd, not
 * PrintCondition's OrderStart, OrderEnd and ChkedOrder names. A mapping that pairs properties by
 * name, like the one TestGradationBase passes to EntityModelUtil, would therefore not carry the
 * dates between the two classes.
 */
using System;

namespace Entry.TestManage
{
    /// <summary>
    /// 业务类
    /// </summary>
    [Serializable]
    public class ProcessCondition : BaseEntry
    {
        /// <summary>
        /// TestState is a plain string; any text is accepted, and the class gives it no meaning.
        /// </summary>
        private string comEdtTestState;
        /// <summary>
        /// 试验状态
        /// </summary>
        public string TestState
        {
            set
            {
                this.comEdtTestState = value;
                // Notifying after the assignment lets a handler read TestState and see the new
                // value; with a subscriber, OnValueChangedCals("TestState") runs next, and
                // ProcessCondition does not override it.
                OnPropertyChanged("TestState");
            }
            get
            {
                return this.comEdtTestState;
            }
        }
        private string comEdtTestOperator;
        /// <summary>
        /// 试验员
        /// </summary>
        public string TestOperator
        {
            set
            {
                this.comEdtTestOperator = value;
                OnPropertyChanged("TestOperator");
            }
            get
            {
                return this.comEdtTestOperator;
            }
        }
        /// <summary>
        /// MyEquals compares every public property, including the inherited OverProofInfo, so two
        /// condition sets are equal only when all of them match, with null and empty strings
        /// counting as the same.
        /// </summary>
        private string comEdtTestName;
        /// <summary>
        /// 试验项目
        /// </summary>
        public string TestName
        {
            set
            {
                this.comEdtTestName = value;
                OnPropertyChanged("TestName");
            }
            get
            {
                return this.comEdtTestName;
            }
        }
        private string comEdtSubProject;
        /// <summary>
        /// 子项
        /// </summary>
        public string SubProject
        {
            set
            {
                this.comEdtSubProject = value;
                OnPropertyChanged("SubProject");
            }
            get
            {
                return this.comEdtSubProject;
            }
        }
        private string comEdtTestCategoryName;
        /// <summary>
        /// 检测类别
        /// </summary>
        public string TestCategoryName
        {
            set
            {
                this.comEdtTestCategoryName = value;
                OnPropertyChanged("TestCategoryName");
            }
            get
            {
                return this.comEdtTestCategoryName;
            }
        }
        private string comEdtProjName;
        /// <summary>
        /// 工程
        /// </summary>
        public string ProjName
        {
            set
            {
                this.comEdtProjName = value;
                OnPropertyChanged("ProjName");
            }
            get
            {
                return this.comEdtProjName;
            }
        }
        private string comEdtOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            set
            {
                this.comEdtOrderCompany = value;
                OnPropertyChanged("OrderCompany");
            }
            get
            {
                return this.comEdtOrderCompany;
            }
        }
        /// <summary>
        /// The name passed must match the property exactly, or views bound to TestCode are not
        /// refreshed.
        /// </summary>
        private string comEdtTestCode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            set
            {
                this.comEdtTestCode = value;
                OnPropertyChanged("TestCode");
            }
            get
            {
                return this.comEdtTestCode;
            }
        }
        private string comEdtSampleCode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            set
            {
                this.comEdtSampleCode = value;
                OnPropertyChanged("SampleCode");
            }
            get
            {
                return this.comEdtSampleCode;
            }
        }
        /// <summary>
        /// Clone copies these fields through a binary round trip, giving a snapshot that later
        /// edits to this object do not change.
        /// </summary>
        private string comEdtOrderCode;
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            set
            {
                this.comEdtOrderCode = value;
                OnPropertyChanged("OrderCode");
            }
            get
            {
                return this.comEdtOrderCode;
            }
        }

        /// <summary>
        /// Kept as given, without trimming or case changes.
        /// </summary>
        private string edtFuzzyQuery;
        /// <summary>
        /// 试验模糊查询
        /// </summary>
        public string FuzzyQuery
        {
            set
            {
                this.edtFuzzyQuery = value;
                OnPropertyChanged("FuzzyQuery");
            }
            get
            {
                return this.edtFuzzyQuery;
            }
        }

        /// <summary>
        /// Date strings are not parsed here; an empty or malformed value is stored like any other.
        /// </summary>
        private string dateEdtOrderDateEnd;
        /// <summary>
        /// 委托时间EndDate
        /// </summary>
        public string OrderDateEnd
        {
            set
            {
                this.dateEdtOrderDateEnd = value;
                OnPropertyChanged("OrderDateEnd");
            }
            get
            {
                return this.dateEdtOrderDateEnd;
            }
        }
        private string dateEdtOrderDateStart;
        /// <summary>
        /// 委托时间StartDate
        /// </summary>
        public string OrderDateStart
        {
            set
            {
                this.dateEdtOrderDateStart = value;
                OnPropertyChanged("OrderDateStart");
            }
            get
            {
                return this.dateEdtOrderDateStart;
            }
        }

        /// <summary>
        /// The on/off flag for OrderDateEnd, stored apart from the date string; nothing here clears
        /// OrderDateEnd when the flag turns false, so both must be read together.
        /// </summary>
        private bool chkOrderDateEnd;
        /// <summary>
        /// 委托时间EndDate
        /// </summary>
        public bool ChkOrderDateEnd
        {
            set
            {
                this.chkOrderDateEnd = value;
                OnPropertyChanged("ChkOrderDateEnd");
            }
            get
            {
                return this.chkOrderDateEnd;
            }
        }
        /// <summary>
        /// Pairs with OrderDateStart in the same way ChkOrderDateEnd pairs with OrderDateEnd.
        /// </summary>
        private bool chkOrderDateStart;
        /// <summary>
        /// 委托时间StartDate
        /// </summary>
        public bool ChkOrderDateStart
        {
            set
            {
                this.chkOrderDateStart = value;
                OnPropertyChanged("ChkOrderDateStart");
            }
            get
            {
                return this.chkOrderDateStart;
            }
        }

    }
}
