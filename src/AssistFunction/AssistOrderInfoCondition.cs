/*
 * Holds one order-code search value. Assigning OrderCode stores it first and then calls
 * OnPropertyChanged with "OrderCode", so handlers see the new code. Null or repeated values are
 * accepted unchanged.
 */
using System;

namespace Entry.AssistFunction
{
    /// <summary>
    /// 辅助功能-委托信息检索Entry类
    /// </summary>
    [System.Serializable]
    public class AssistOrderInfoCondition : BaseEntry
    {
        #region Fields
        private string _orderCode;// 委托编号
        #endregion

        #region GenerateProperty
        /// <summary>
        /// 委托编号(字段'OrderCode')
        /// </summary>
        public string OrderCode
        {
            get { return _orderCode; }
            set
            { _orderCode = value;
                OnPropertyChanged("OrderCode");
            }
        }
        #endregion
    }
}
