/*
 * Holds the fields for editing an order: unit code, order type, fee mode, contact details, the
 * companies involved, project office and name, contract code, remark, order date and order code.
 * Every property is a string whose setter stores the value and then calls OnPropertyChanged with
 * the property name. The notification names follow the property names, not the backing field
 * names.
 */
using System;

namespace Entry.TestManage
{
    [Serializable]
    public class OrderEditCondition : BaseEntry
    {
        /// <summary>
        /// The backing fields use edt, comEdt and dateEdt prefixes, but bindings see only the
        /// property names passed to OnPropertyChanged. Renaming a field does not affect
        /// notifications, while renaming a property needs its string changed as well.
        /// </summary>
        private string edtUnityCode;

        public string UnityCode
        {
            get { return edtUnityCode; }
            set
            {
                edtUnityCode = value;
                this.OnPropertyChanged("UnityCode");
            }
        }

        private string comEdtOrderType;

        public string OrderType
        {
            get { return comEdtOrderType; }
            set
            {
                comEdtOrderType = value;
                this.OnPropertyChanged("OrderType");
            }
        }

        private string comEdtFeeMode;

        public string FeeMode
        {
            get { return comEdtFeeMode; }
            set
            {
                comEdtFeeMode = value;
                this.OnPropertyChanged("FeeMode");
            }
        }

        /// <summary>
        /// Phone is stored as given, with no format check or trimming.
        /// </summary>
        private string edtPhone;

        public string Phone
        {
            get { return edtPhone; }
            set
            {
                edtPhone = value;
                this.OnPropertyChanged("Phone");
            }
        }

        private string edtOrderPerson;

        public string OrderPerson
        {
            get { return edtOrderPerson; }
            set
            {
                edtOrderPerson = value;
                this.OnPropertyChanged("OrderPerson");
            }
        }

        private string comEdtSuperviseCompany;

        public string SuperviseCompany
        {
            get { return comEdtSuperviseCompany; }
            set
            {
                comEdtSuperviseCompany = value;
                this.OnPropertyChanged("SuperviseCompany");
            }
        }

        private string comEdtConsCompany;

        public string ConsCompany
        {
            get { return comEdtConsCompany; }
            set
            {
                comEdtConsCompany = value;
                this.OnPropertyChanged("ConsCompany");
            }
        }

        private string comEdtProjOffice;

        public string ProjOffice
        {
            get { return comEdtProjOffice; }
            set
            {
                comEdtProjOffice = value;
                this.OnPropertyChanged("ProjOffice");
            }
        }

        private string comEdtProjName;

        public string ProjName
        {
            get { return comEdtProjName; }
            set
            {
                comEdtProjName = value;
                this.OnPropertyChanged("ProjName");
            }
        }

        private string comEdtOrderCompany;

        public string OrderCompany
        {
            get { return comEdtOrderCompany; }
            set
            {
                comEdtOrderCompany = value;
                this.OnPropertyChanged("OrderCompany");
            }
        }

        private string edtContractCode;

        public string ContractCode
        {
            get { return edtContractCode; }
            set
            {
                edtContractCode = value;
                this.OnPropertyChanged("ContractCode");
            }
        }

        private string edtRemark;

        public string Remark
        {
            get { return edtRemark; }
            set
            {
                edtRemark = value;
                this.OnPropertyChanged("Remark");
            }
        }

        /// <summary>
        /// OrderDate is a string, not a DateTime, so no date is parsed or checked. Its format is
        /// whatever the caller supplies.
        /// </summary>
        private string dateEdtOrderDate;

        public string OrderDate
        {
            get { return dateEdtOrderDate; }
            set
            {
                dateEdtOrderDate = value;
                this.OnPropertyChanged("OrderDate");
            }
        }

        /// <summary>
        /// OrderCode is stored as given; an empty or null code is accepted and still raises the
        /// notification.
        /// </summary>
        private string comEdtOrderCode;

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
