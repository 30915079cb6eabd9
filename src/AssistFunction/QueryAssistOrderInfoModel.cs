/*
 * Holds four text values for querying commission orders as plain get/set properties on a
 * BaseEntry. No setter validates or raises a notification, so an unset value stays null.
 */
using System;

namespace Entry.AssistFunction
{
    /// <summary>
    /// /查询委托单的查询实体
    /// </summary>
    [Serializable]
    public class QueryAssistOrderInfoModel : BaseEntry
    {
        private string _superviseCompany;
        /// <summary>
        /// 监理设计单位
        /// </summary>
        public string SuperviseCompany
        {
            get { return _superviseCompany; }
            set { _superviseCompany = value; }
        }
        private string _consCompany;
        /// <summary>
        /// 施工单位
        /// </summary>
        public string ConsCompany
        {
            get { return _consCompany; }
            set { _consCompany = value; }
        }
        private string _projName;

        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName
        {
            get { return _projName; }
            set { _projName = value; }
        }
        private string _orderCompany;

        /// <summary>
        /// OrderCompany has no summary of its own. Like the other three properties, it stores the
        /// value as given, so null and empty strings stay distinct.
        /// </summary>
        public string OrderCompany
        {
            get { return _orderCompany; }
            set { _orderCompany = value; }
        }

    }
}
