/*
 * Holds the entries of a contract condition: contract code, client company, start and end dates
 * each paired with a checked flag, fee mode, contact, address, phone and project name. Every
 * public property stores its value in a private field and then calls OnPropertyChanged from
 * BaseEntry with its own name. No value is checked, parsed or derived.
 */
using System;

namespace Entry.TestManage
{    
    /// <summary>
    /// 合同条件实体类
    /// </summary>
    [Serializable]
    public class ContractCondition : BaseEntry
    {
        #region 构造
        /// <summary>
        /// All fields start as null strings or false; nothing is loaded or given a default here.
        /// </summary>
        public ContractCondition()
        { }
        #endregion

        #region 属性

        /// <summary>
        /// 合同编号
        /// </summary>
        private string strContractCode;
        /// <summary>
        /// 委托单位
        /// </summary>
        private string strOrderCompany;
        /// <summary>
        /// 合同开始日期选择框
        /// </summary>
        private bool isChkedContractStart;
        /// <summary>
        /// 合同终止日期选择框
        /// </summary>
        private bool isChkedContractEnd;
        /// <summary>
        /// 合同开始日期
        /// </summary>
        private string dateContractStart;
        /// <summary>
        /// 合同终止日期
        /// </summary>
        private string dateContractEnd;
        /// <summary>
        /// 收费形式
        /// </summary>
        private string strFeeMode;
        /// <summary>
        /// 联系人
        /// </summary>
        private string strContact;
        /// <summary>
        /// 地址
        /// </summary>
        private string strAddress;
        /// <summary>
        /// 电话
        /// </summary>
        private string strPhone;
        /// <summary>
        /// 工程名称
        /// </summary>
        private string strProjName;

        #endregion
        #region 属性设置

        /// <summary>
        /// 合同编号
        /// </summary>
        public string ContractCode
        {
            get { return this.strContractCode; }
            // The name string must match the property name exactly; a rename that misses it would
            // send notifications under a stale name.
            set { this.strContractCode = value; OnPropertyChanged("ContractCode"); }
        }
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            get { return this.strOrderCompany; }
            set { this.strOrderCompany = value; OnPropertyChanged("OrderCompany"); }
        }
        /// <summary>
        /// 合同开始日期选择框
        /// </summary>
        public bool ChkedContractStart
        {
            get { return this.isChkedContractStart; }
            // The checked flag and ContractStart are independent: clearing the flag does not clear
            // the date, and setting a date does not tick the flag.
            set { this.isChkedContractStart = value; OnPropertyChanged("ChkedContractStart"); }
        }
        /// <summary>
        /// 合同终止日期选择框
        /// </summary>
        public bool ChkedContractEnd
        {
            get { return this.isChkedContractEnd; }
            set { this.isChkedContractEnd = value; OnPropertyChanged("ChkedContractEnd"); }
        }
        /// <summary>
        /// 合同开始日期
        /// </summary>
        public string ContractStart
        {
            get { return this.dateContractStart; }
            // Dates are held as text in whatever format the caller writes; nothing here parses
            // them or checks that ContractStart comes before ContractEnd.
            set { this.dateContractStart = value; OnPropertyChanged("ContractStart"); }
        }
        /// <summary>
        /// 合同终止日期
        /// </summary>
        public string ContractEnd
        {
            get { return this.dateContractEnd; }
            // Because the date is stored as text, comparing two end dates compares strings rather
            // than calendar order, unless a sortable format is used.
            set { this.dateContractEnd = value; OnPropertyChanged("ContractEnd"); }
        }
        /// <summary>
        /// 收费形式
        /// </summary>
        public string FeeMode
        {
            get { return this.strFeeMode; }
            // FeeMode is free text; this class enforces no list of allowed modes.
            set { this.strFeeMode = value; OnPropertyChanged("FeeMode"); }
        }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact
        {
            get { return this.strContact; }
            set { this.strContact = value; OnPropertyChanged("Contact"); }
        }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return this.strAddress; }
            set { this.strAddress = value; OnPropertyChanged("Address"); }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone
        {
            get { return this.strPhone; }
            // Kept as a string, so leading zeros and separators stay as entered.
            set { this.strPhone = value; OnPropertyChanged("Phone"); }
        }
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName
        {
            get { return this.strProjName; }
            // As with the other properties, an assignment raises the notification even when the
            // new value equals the old one.
            set { this.strProjName = value; OnPropertyChanged("ProjName"); }
        }
        #endregion
    }


}
