/*
 * Fee line items plus a small display model. FeeItemModel stores a unit fee, a quantity and an
 * extra charge, and SetSummation derives the line total from them. The total is not recomputed
 * when those inputs change, so callers must call SetSummation after editing them. ShowFrameModel
 * only carries an item name, a fee and a test task ID.
 */
using System;
using System.Xml.Serialization;

namespace Entry.FeeManage
{
    [Serializable]
    public class FeeItemModel:BaseEntry
    {
        public FeeItemModel()
        { }

        #region 基本属性

        private int _feeitemcode;
        public int FeeItemCode
        {
            get { return _feeitemcode; }
            set { _feeitemcode = value; }
        }

        private string _feeitem;
        public string FeeItem
        {
            get { return _feeitem; }
            set { _feeitem = value; }
        }

        private string _unit;
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        private decimal? _fee;
        public decimal? Fee
        {

            get { return _fee; }
            set { _fee = value; }
        }

        private int? quantity;
        public int? Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        private decimal? otherFee;
        public decimal? OtherFee
        {
            get { return otherFee; }
            set { otherFee = value; }
        }

        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// Holds whatever SetSummation last computed, or any value assigned directly.
        /// </summary>
        public decimal? summation;
        public decimal? Summation
        {
            get { return summation; }
            set { summation = value; }
        }

        private int _testfeeitemcode;
        public int TestFeeItemCode
        {
            get { return _testfeeitemcode; }
            set { _testfeeitemcode = value; }
        }

        public bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }
        #endregion

        /// <summary>
        /// Treats each missing input as zero and computes Fee × Quantity + OtherFee. For example,
        /// Fee 12.5, Quantity 3 and OtherFee null give 12.5 × 3 + 0 = 37.5. With Quantity null the
        /// result is just OtherFee, and with all three null it is 0, never null.
        /// </summary>
        public void SetSummation()
        {

            decimal fee = 0m;
            if (this.Fee != null)
            {
                fee = this.Fee.Value;
            }
            int quantity = 0;
            if (this.Quantity != null)
            {
                quantity = this.Quantity.Value;
            }
            decimal otherFee = 0m;
            if (this.OtherFee != null)
            {
                otherFee = this.OtherFee.Value;
            }
            this.Summation = (fee * quantity + otherFee);
        }
    }

    public class ShowFrameModel
    {
        private string _feeitem;
        public string FeeItem
        {
            get { return _feeitem; }
            set { _feeitem = value; }
        }

        private decimal? _fee;
        public decimal? Fee
        {

            get { return _fee; }
            set { _fee = value; }
        }

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
    }
}
