/*
 * Two carriers for the fee management screens: FeeCondition gathers the search filters and
 * FeeSumValue holds the summed amounts. Both derive from BaseEntry, and each setter stores the
 * value and then calls OnPropertyChanged with exactly the public property's name. No parsing
 * happens here: dates and amounts stay strings, and any range check or conversion falls to the
 * code that reads them.
 */
using System;
using Utlity;

namespace Entry.FeeManage
{
    /// <summary>
    /// 收费管理查询条件实体类
    /// </summary>
    [Serializable]
    public class FeeCondition : BaseEntry
    {
        /// <summary>
        /// The order-date range is held as two strings plus two flags; nothing here ties a flag to
        /// its date, so a start later than the end, or a date whose flag is off, passes through
        /// unchanged.
        /// </summary>
        private string dateEdtOrderDateEnd;
        public string DOrderDateEnd
        {
            get { return dateEdtOrderDateEnd; }
            set { dateEdtOrderDateEnd = value; OnPropertyChanged("DOrderDateEnd"); }
        }

        private string dateEdtOrderDateStart;
        public string DOrderDateStart
        {
            get { return dateEdtOrderDateStart; }
            set { dateEdtOrderDateStart = value; OnPropertyChanged("DOrderDateStart"); }
        }
        private bool chkOrderDateEnd;
        public bool COrderDateEnd
        {
            get { return chkOrderDateEnd; }
            set { chkOrderDateEnd = value; OnPropertyChanged("COrderDateEnd"); }
        }
        private bool chkOrderDateStart;
        public bool COrderDateStart
        {
            get { return chkOrderDateStart; }
            set { chkOrderDateStart = value; OnPropertyChanged("COrderDateStart"); }
        }
        /// <summary>
        /// Fee type is held twice, as this integer RFeeType and as the string CFeeType below; the
        /// two are independent and neither setter updates the other.
        /// </summary>
        private int radioFeeType;
        public int RFeeType
        {
            get { return radioFeeType; }
            set { radioFeeType = value; OnPropertyChanged("RFeeType"); }
        }
        private string comEdtOrderDepartment;
        public string OrderDepartment
        {
            get { return comEdtOrderDepartment; }
            set { comEdtOrderDepartment = value; OnPropertyChanged("OrderDepartment"); }
        }
        /// <summary>
        /// Kept exactly as given, including null or an empty string; no trimming or matching logic
        /// lives here.
        /// </summary>
        private string edtFuzzyQuery;
        public string FuzzyQuery
        {
            get { return edtFuzzyQuery; }
            set { edtFuzzyQuery = value; OnPropertyChanged("FuzzyQuery"); }
        }
        private string comEdtOrderCode;
        public string OrderCode
        {
            get { return comEdtOrderCode; }
            set { comEdtOrderCode = value; OnPropertyChanged("OrderCode"); }
        }
        private string comEdtFeeType;
        public string CFeeType
        {
            get { return comEdtFeeType; }
            set { comEdtFeeType = value; OnPropertyChanged("CFeeType"); }
        }
        private string comEdtContractCode;
        public string ContractCode
        {
            get { return comEdtContractCode; }
            set { comEdtContractCode = value; OnPropertyChanged("ContractCode"); }
        }
    }

    /// <summary>
    /// 试验检测费汇总实体类
    /// </summary>
    [Serializable]
    public class FeeSumValue : BaseEntry
    {
        /// <summary>
        /// Amounts are strings, so no arithmetic ties them together here; PaidAmount and
        /// NotAcceptAmount are not combined into ChargeAmount by this class.
        /// </summary>
        private string edtPaidAmount;
        public string PaidAmount
        {
            get { return edtPaidAmount; }
            set { edtPaidAmount = value; OnPropertyChanged("PaidAmount"); }
        }
        private string edtNotAcceptAmount;
        public string NotAcceptAmount
        {
            get { return edtNotAcceptAmount; }
            set { edtNotAcceptAmount = value; OnPropertyChanged("NotAcceptAmount"); }
        }
        private string edtChargeAmount;
        public string ChargeAmount
        {
            get { return edtChargeAmount; }
            set { edtChargeAmount = value; OnPropertyChanged("ChargeAmount"); }
        }
    }
}
