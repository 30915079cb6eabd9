/*
 * Describes one serializable fee line for a specific test: item name, unit, unit fee, quantity,
 * special fee, remark, total, item code, test prefix and a selection flag. All properties are
 * plain get/set with no change notification. Summation is stored rather than computed from Fee,
 * Quantity and OtherFee, so nothing in this class keeps the total consistent with them.
 */
using System;
namespace Test.Entry
{
    [Serializable]
    public class CSpecificTestFeeItemsModel
    {
   
        /// <summary>
        /// Constructor
        /// </summary>
        public CSpecificTestFeeItemsModel()
        {
        }
        #region Model

        private string _feeitem;
        /// <summary>
        /// 费用项目
        /// </summary>
        public string FeeItem
        {
            set { _feeitem = value; }
            get { return _feeitem; }
        }
        private string _unit;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            set { _unit = value; }
            get { return _unit; }
        }
        /// <summary>
        /// Fee, Quantity, OtherFee and Summation are nullable, so null means "not entered" and is
        /// distinct from zero.
        /// </summary>
        private decimal? _fee;
        /// <summary>
        /// 单位费用
        /// </summary>
        public decimal? Fee
        {
            set { _fee = value; }
            get { return _fee; }
        }
        private int? _quantity;
        /// <summary>
        /// 费用数量
        /// </summary>
        public int? Quantity
        {
            set { _quantity = value; }
            get { return _quantity; }
        }
        /// <summary>
        /// OtherFee has its own field and is not folded into Fee or Summation here.
        /// </summary>
        private decimal? _otherfee;
        /// <summary>
        /// 特殊费用
        /// </summary>
        public decimal? OtherFee
        {
            set { _otherfee = value; }
            get { return _otherfee; }
        }
        private string _remark;
        /// <summary>
        /// 备注说明
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        private decimal? _summation;
        /// <summary>
        /// 总计
        /// </summary>
        public decimal? Summation
        {
            set { _summation = value; }
            get { return _summation; }
        }
        /// <summary>
        /// TestFeeItemCode is a non-nullable int, so an unset item reads as 0 rather than null.
        /// </summary>
        private int _testfeeitemcode;
        /// <summary>
        /// 项目编码
        /// </summary>
        public int TestFeeItemCode
        {
            set { _testfeeitemcode = value; }
            get { return _testfeeitemcode; }
        }
        /// <summary>
        /// TestSerialID is a free string with no format check.
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 试验前缀
        /// </summary>
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }

        /// <summary>
        /// Checked starts false, and because this class raises no change events, setting it in code
        /// does not notify any bound view.
        /// </summary>
        private bool _checked;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked
        {
            set { _checked = value; }
            get { return _checked; }
        }
        #endregion Model

    }
}
