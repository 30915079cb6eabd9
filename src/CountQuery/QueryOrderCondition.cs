/*
 * Serializable set of filter inputs for an order query: an order date range whose two ends each
 * have a separate check flag, plus free-text values for person, fee type, project, fuzzy search,
 * company, contract code and order code. Every setter assigns its field first and then calls
 * OnPropertyChanged from BaseEntry with the property's own name as a string literal. Nothing in
 * the class checks that the start date precedes the end date, that a date is present when its flag
 * is set, or that any field is non-empty.
 */
using System;

namespace Entry.CountQuery
{
    [Serializable]
    public class QueryOrderCondition : BaseEntry
    {
        /// <summary>
        /// Date bounds are strings rather than DateTime values, so any text, empty string or null
        /// is stored as given.
        /// </summary>
        private string dateEdtOrderDateEnd;

        /// <summary>
        /// 委托时间-截止
        /// </summary>
        public string OrderDateEnd
        {
            get { return dateEdtOrderDateEnd; }
            set
            {
                // Assigning before notifying means a listener that reads OrderDateEnd during the
                // notification sees the new value.
                dateEdtOrderDateEnd = value;
                // The name is a literal, so renaming the property requires changing this string to
                // match, or listeners keyed on the name stop matching.
                this.OnPropertyChanged("OrderDateEnd");
            }
        }

        private string dateEdtOrderDateStart;

        /// <summary>
        /// 委托时间-起始
        /// </summary>
        public string OrderDateStart
        {
            get { return dateEdtOrderDateStart; }
            set
            {
                dateEdtOrderDateStart = value;
                this.OnPropertyChanged("OrderDateStart");
            }
        }

        /// <summary>
        /// The flag and the date are independent: clearing the flag keeps the date string, and
        /// setting a date does not turn the flag on.
        /// </summary>
        private bool chkOrderDateEnd;

        /// <summary>
        /// 选中截止委托时间
        /// </summary>
        public bool ChkOrderDateEnd
        {
            get { return chkOrderDateEnd; }
            set
            {
                chkOrderDateEnd = value;
                this.OnPropertyChanged("ChkOrderDateEnd");
            }
        }

        private bool chkOrderDateStart;

        /// <summary>
        /// 选中起始委托时间
        /// </summary>
        public bool ChkOrderDateStart
        {
            get { return chkOrderDateStart; }
            set
            {
                chkOrderDateStart = value;
                this.OnPropertyChanged("ChkOrderDateStart");
            }
        }


        private string comEdtOrderPerson;
        /// <summary>
        /// 委托人
        /// </summary>
        public string OrderPerson
        {
            get { return comEdtOrderPerson; }
            set
            {
                // No equality check precedes the notification, so assigning the same value again
                // still raises it.
                comEdtOrderPerson = value;
                this.OnPropertyChanged("OrderPerson");
            }
        }

        private string comEdtFeeMode;
        /// <summary>
        /// 费用类型
        /// </summary>
        public string FeeMode
        {
            get { return comEdtFeeMode; }
            set
            {
                comEdtFeeMode = value;
                this.OnPropertyChanged("FeeMode");
            }
        }

        private string comEdtProjName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName
        {
            get { return comEdtProjName; }
            set
            {
                comEdtProjName = value;
                this.OnPropertyChanged("ProjName");
            }
        }


        /// <summary>
        /// The fuzzy text is stored untrimmed and unescaped.
        /// </summary>
        private string comEdtFuzzyQuery;

        /// <summary>
        /// 模糊查询
        /// </summary>
        public string FuzzyQuery
        {
            get { return comEdtFuzzyQuery; }
            set
            {
                comEdtFuzzyQuery = value;
                this.OnPropertyChanged("FuzzyQuery");
            }
        }

        private string comEdtOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            get { return comEdtOrderCompany; }
            set
            {
                comEdtOrderCompany = value;
                this.OnPropertyChanged("OrderCompany");
            }
        }

        private string comEdtContractCode;
        /// <summary>
        /// 合同编号
        /// </summary>
        public string ContractCode
        {
            get { return comEdtContractCode; }
            set
            {
                comEdtContractCode = value;
                this.OnPropertyChanged("ContractCode");
            }
        }

        private string comEdtOrderCode;
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            get { return comEdtOrderCode; }
            set
            {
                comEdtOrderCode = value;
                this.OnPropertyChanged("OrderCode");
            }
        }
    }
}
