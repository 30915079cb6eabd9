/*
 * Holds the header fields of a commission order: ordering method, subproject, date, construction
 * and supervising units, order code, ordering unit, project name and contract code. Every setter
 * except ContractCode's stores the value and then raises OnPropertyChanged with the property's own
 * name, so bound views update. ContractCode is stored silently.
 */
using System;

namespace Entry.TestBase
{
    /// <summary>
    /// 委托单实体
    /// </summary>
    [Serializable]
    public class TestOrderEntry : BaseEntry
    {
        /// <summary>
        /// 委托方式
        /// </summary>
        private bool radiogroup;
        /// <summary>
        /// A bool stored in the field radiogroup, so only two ordering methods can be represented;
        /// it defaults to false.
        /// </summary>
        public bool OrderMethod
        {
            get { return radiogroup; }
            set
            {
                radiogroup = value;
                this.OnPropertyChanged("OrderMethod");
            }
        }
        /// <summary>
        /// 分项工程
        /// </summary>
        private string comEdtSubProject;
        public string SubProject
        {
            get { return comEdtSubProject; }
            set
            {
                comEdtSubProject = value;
                OnPropertyChanged("SubProject");
            }
        }
        /// <summary>
        /// 委托单日期
        /// </summary>
        private string dateEdtOrderDate;
        /// <summary>
        /// Kept as a string, so no date parsing or format check happens here.
        /// </summary>
        public string OrderDate
        {
            get { return dateEdtOrderDate; }
            set
            {
                dateEdtOrderDate = value;
                OnPropertyChanged("OrderDate");
            }
        }
        /// <summary>
        /// 施工单位
        /// </summary>
        private string comEdtConstructionCompany;
        public string ConstructionCompany
        {
            get { return comEdtConstructionCompany; }
            set
            {
                comEdtConstructionCompany = value;
                this.OnPropertyChanged("ConstructionCompany");
            }
        }
        /// <summary>
        /// 委托单编号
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
        /// <summary>
        /// 监理单位
        /// </summary>
        private string comEdtSupervise;
        public string Supervise
        {
            get { return comEdtSupervise; }
            set
            {
                comEdtSupervise = value;
                this.OnPropertyChanged("Supervise");
            }
        }
        /// <summary>
        /// 委托单位
        /// </summary>
        private string comEdtOrderCompany;
        public string OrderCompany

        {
            get { return comEdtOrderCompany; }
            set
            {
                comEdtOrderCompany = value;
                OnPropertyChanged("OrderCompany");
            }
        }
        /// <summary>
        /// 工程名称
        /// </summary>
        private string comEdtProjectName;
        public string ProjectName
        {
            get { return comEdtProjectName; }
            set
            {
                comEdtProjectName = value;
                OnPropertyChanged("ProjectName");
            }
        }
        /// <summary>
        /// This setter raises no notification, so a view bound to ContractCode does not see later
        /// changes unless it is refreshed some other way.
        /// </summary>
        string contractCode;
        public string ContractCode
        {
            get
            {
                return contractCode;
            }
            set
            {
                contractCode = value;
            }
        }
    }
}
