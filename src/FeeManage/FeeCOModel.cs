/*
 * Holds one fee contract record: contract and order codes with their dates, the ordering company,
 * project, contact, phone, remark, fee mode and fee type. It derives from BaseEntry, but unlike
 * the query condition classes its setters only assign the backing field and never call
 * OnPropertyChanged, so a bound view is not told of changes made in code.
 */
using System;

namespace Entry.FeeManage
{
    /// <summary>
    /// 收费合同
    /// </summary>
    [Serializable]
    public class FeeCOModel:BaseEntry
    {
        private string _contractCode;
        public string ContractCode
        {
            get => _contractCode;
            set => _contractCode = value;
        }
        /// <summary>
        /// Contract and order dates are nullable, so an unset date is null rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _contractDate;
        public DateTime? ContractDate
        {
            get => _contractDate;
            set => _contractDate = value;
        }
        private string _orderCode;
        public string OrderCode
        {
            get => _orderCode;
            set => _orderCode = value;
        }
        private DateTime? _orderDate;
        public DateTime? OrderDate
        {
            get => _orderDate;
            set => _orderDate = value;
        }
        private string _orderCompany;
        public string OrderCompany
        {
            get => _orderCompany;
            set => _orderCompany = value;
        }
        private string _projName;
        public string ProjName
        {
            get => _projName;
            set => _projName = value;
        }
        private string _contact;
        public string Contact
        {
            get => _contact;
            set => _contact= value;
        }
        /// <summary>
        /// Phone is free text; nothing here checks its format.
        /// </summary>
        private string _phone;
        public string Phone
        {
            get => _phone;
            set => _phone= value;
        }
        private string _remark;
        public string Remark
        {
            get => _remark;
            set => _remark = value;
        }
        /// <summary>
        /// 收费方式
        /// </summary>
        private string _feeMode;
        public string FeeMode
        {
            get=> _feeMode;
            set => _feeMode = value;
        }
        /// <summary>
        /// 收费类型
        /// </summary>
        private string _feeType;
        public string FeeType
        {
            get=> _feeType;
            set => _feeType = value;
        }
    }
}
