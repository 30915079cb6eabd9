/*
 * Query conditions for fee summaries, shaped for property-change notification. Every setter stores
 * the value and then calls the base class's OnPropertyChanged with the property's own name, even
 * when the new value equals the old one. The registration date range is kept as two strings, each
 * paired with a boolean that marks whether that bound is selected. A fee-type selector and
 * department, order, contract, fee-type and free-text fields complete the conditions.
 */
using System;
using System.Xml.Serialization;

namespace Entry.FeeManage
{
    /// <summary>
    /// 费用查询实体
    /// </summary>
    [Serializable]
    public class FeeSumCondition : BaseEntry
    {
        /// <summary>
        /// The date bound is kept as text, with no parsing or range check here, so the start may be
        /// later than the end.
        /// </summary>
        private string dateEdtOrderDateEnd;
        /// <summary>
        /// 登记日期上限
        /// </summary>
        public string DOrderDateEnd
        {
            get { return dateEdtOrderDateEnd; }
            set
            {
                dateEdtOrderDateEnd = value;
                // The string passed must match the property name exactly. If the property is
                // renamed without changing this literal, listeners stop seeing the change.
                this.OnPropertyChanged("DOrderDateEnd");
            }
        }

        private string dateEdtOrderDateStart;
        /// <summary>
        /// 登记日期下限
        /// </summary>
        public string DOrderDateStart
        {
            get { return dateEdtOrderDateStart; }
            set
            {
                dateEdtOrderDateStart = value;
                this.OnPropertyChanged("DOrderDateStart");
            }
        }
        /// <summary>
        /// 登记日期上限选中
        /// </summary>
        private bool chkOrderDateEnd;
        /// <summary>
        /// Whether the upper date bound is selected. It is stored independently of DOrderDateEnd,
        /// so the date text stays as it is when this is false.
        /// </summary>
        public bool COrderDateEnd
        {
            get { return chkOrderDateEnd; }
            set
            {
                chkOrderDateEnd = value;
                this.OnPropertyChanged("COrderDateEnd");
            }
        }

        /// <summary>
        /// 登记日期下限选中
        /// </summary>
        private bool chkOrderDateStart;
        public bool COrderDateStart
        {
            get { return chkOrderDateStart; }
            set
            {
                chkOrderDateStart = value;
                this.OnPropertyChanged("COrderDateStart");
            }
        }



        /// <summary>
        /// Plain int with no range check: any value is accepted and reported.
        /// </summary>
        private int radioFeeType;
        public int RFeeType
        {
            get { return this.radioFeeType; }
            set
            {
                radioFeeType = value;
                this.OnPropertyChanged("RFeeType");
            }
        }

        /// <summary>
        /// 任务单位结算
        /// </summary>
        private string comEdtOrderDepartment;
        public string OrderDepartment
        {
            get { return this.comEdtOrderDepartment; }
            set
            {
                comEdtOrderDepartment = value;
                this.OnPropertyChanged("OrderDepartment");
            }
        }

        /// <summary>
        /// 模糊查询
        /// </summary>
        private string edtFuzzyQuery;
        /// <summary>
        /// Notification is sent on every assignment, including one that sets an identical value.
        /// </summary>
        public string FuzzyQuery
        {
            get { return this.edtFuzzyQuery; }
            set
            {
                edtFuzzyQuery = value;
                this.OnPropertyChanged("FuzzyQuery");
            }
        }

        /// <summary>
        /// 任务单号
        /// </summary>
        private string comEdtOrderCode;
        public string OrderCode
        {
            get { return this.comEdtOrderCode; }
            set
            {
                comEdtOrderCode = value;
                this.OnPropertyChanged("OrderCode");
            }
        }

        /// <summary>
        /// 费用类型
        /// </summary>
        private string comEdtFeeType;
        public string CFeeType
        {
            get { return this.comEdtFeeType; }
            set
            {
                comEdtFeeType = value;
                this.OnPropertyChanged("CFeeType");
            }
        }

        /// <summary>
        /// 委托单位结算
        /// </summary>
        private string comEdtContractCode;
        public string ContractCode
        {
            get { return this.comEdtContractCode; }
            set
            {
                comEdtContractCode = value;
                this.OnPropertyChanged("ContractCode");
            }
        }
    }
}
