/*
 * Holds the header of a measurement with up to 15 detail rows, spreading header inputs down to the
 * rows and deriving two results: PTotalEffect from four readings and PE0 from sums over the rows.
 * Each P-prefixed setter stores into the field it shares with its plain property, then calls
 * OnValueChangedCals with its own name. That handler runs the base handler, the recalculations,
 * the copy to rows and finally RefreshData. New rows receive this entry's SetE0 as a callback,
 * which links the rows back to the header's E0 calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140401Entry : BaseEntry
    {
        /// <summary>
        /// Upper bound on rows; AddNewRow silently stops adding once DetailList holds this many.
        /// </summary>
        private const int DETAIL_COUNT = 15;

        private string _testserialid;
        private string _cartype;
        private decimal? _t1;
        private decimal? _q;
        private decimal? _dbear;
        private decimal? _leverratio;
        private decimal? _t2;
        private decimal? _pr;
        private decimal? _punjackleft;
        private decimal? _punjackright;
        private decimal? _paway10mleft;
        private decimal? _paway10mright;
        private decimal? _totaleffect;
        private decimal? _e0;
        private List<Test140401DetailEntry> _detailList;
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        public string CarType { get { return _cartype; } set { _cartype = value; } }
        public decimal? T1 { get { return _t1; } set { _t1 = value; } }
        public decimal? Q { get { return _q; } set { _q = value; } }
        public decimal? Dbear { get { return _dbear; } set { _dbear = value; } }
        public decimal? LeverRatio { get { return _leverratio; } set { _leverratio = value; } }
        public decimal? T2 { get { return _t2; } set { _t2 = value; } }
        public decimal? PR { get { return _pr; } set { _pr = value; } }
        public decimal? pUnJackLeft { get { return _punjackleft; } set { _punjackleft = value; } }
        public decimal? pUnJackRight { get { return _punjackright; } set { _punjackright = value; } }
        public decimal? pAway10mLeft { get { return _paway10mleft; } set { _paway10mleft = value; } }
        public decimal? pAway10mRight { get { return _paway10mright; } set { _paway10mright = value; } }
        public decimal? TotalEffect { get { return _totaleffect; } set { _totaleffect = value; } }
        public decimal? E0 { get { return _e0; } set { _e0 = value; } }

        public string PTestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        public string PCarType { get { return _cartype; } set { _cartype = value; OnValueChangedCals("PCarType"); } }
        public decimal? PT1 { get { return _t1; } set { _t1 = value; OnValueChangedCals("PT1"); } }
        public decimal? PQ { get { return _q; } set { _q = value; OnValueChangedCals("PQ"); } }
        public decimal? PDbear { get { return _dbear; } set { _dbear = value; OnValueChangedCals("PDbear"); } }
        public decimal? PLeverRatio { get { return _leverratio; } set { _leverratio = value; OnValueChangedCals("PLeverRatio"); } }
        public decimal? PT2 { get { return _t2; } set { _t2 = value; OnValueChangedCals("PT2"); } }
        public decimal? PPR { get { return _pr; } set { _pr = value; OnValueChangedCals("PPR"); } }
        public decimal? PpUnJackLeft { get { return _punjackleft; } set { _punjackleft = value; OnValueChangedCals("PpUnJackLeft"); } }
        public decimal? PpUnJackRight { get { return _punjackright; } set { _punjackright = value; OnValueChangedCals("PpUnJackRight"); } }
        public decimal? PpAway10mLeft { get { return _paway10mleft; } set { _paway10mleft = value; OnValueChangedCals("PpAway10mLeft"); } }
        public decimal? PpAway10mRight { get { return _paway10mright; } set { _paway10mright = value; OnValueChangedCals("PpAway10mRight"); } }
        public decimal? PTotalEffect { get { return _totaleffect; } set { _totaleffect = value; OnValueChangedCals("PTotalEffect"); } }
        public decimal? PE0 { get { return _e0; } set { _e0 = value; OnValueChangedCals("PE0"); } }

        /// <summary>
        /// Averages the two absolute differences, e.g. left 120 and 100 with right 90 and 96 gives
        /// (20 + 6) / 2 = 13. The absolute values make the order within each pair irrelevant.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetTotalEffect = (arg1, arg2, arg3, arg4) =>
        {
            return (Math.Abs(arg1 - arg2) + Math.Abs(arg3 - arg4)) / 2;
        };

        public Test140401Entry()
        {
            _detailList = new List<Test140401DetailEntry>();
        }

        public Test140401Entry(Action refreshData)
            : this()
        {
            // RefreshData is not declared in this class and is inherited. The parameterless
            // constructor does not assign it.
            this.RefreshData = refreshData;
        }

        public List<Test140401DetailEntry> DetailList { get { return _detailList; } set { _detailList = value; } }

        public override void OnValueChangedCals(string propertyName)
        {
            // The base handler runs first, before any of the recalculations below.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PpUnJackLeft" || propertyName == "PpUnJackRight" || propertyName == "PpAway10mLeft" || propertyName == "PpAway10mRight")
            {
                //更新回弹值
                if (this.PpAway10mLeft != null && this.PpAway10mRight != null && this.PpUnJackLeft != null && this.PpUnJackRight != null)
                {
                    this.PTotalEffect = DataConvert.RoundNumeric(this.GetTotalEffect(this.PpUnJackLeft.Value, this.PpAway10mLeft.Value, this.PpUnJackRight.Value, this.PpAway10mRight.Value), 2);
                }
                else
                {
                    this.PTotalEffect = null;
                }
            }

            //基准点回弹值修改时，新值计算
            if (propertyName == "PPR" || propertyName == "PDbear")
            {
                // E0 is recomputed before the new PPR or PDbear is copied to the rows further
                // down, so the row sums read by SetE0 reflect the rows as they stand at that
                // moment.
                this.SetE0();
            }

            if (propertyName == "PT1")
            {
                // Header inputs are copied into every row through the row's P-prefixed property,
                // one block per name. A name can match more than one block, since PDbear and PPR
                // also trigger SetE0 above.
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PT1 = this.PT1;
                }
            }

            if (propertyName == "PQ")
            {
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PQ = this.PQ;
                }
            }

            if (propertyName == "PDbear")
            {
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PDbear = this.PDbear;
                }
            }

            if (propertyName == "PLeverRatio")
            {
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PLeverRatio = this.PLeverRatio;
                }
            }

            if (propertyName == "PT2")
            {
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PT2 = this.PT2;
                }
            }

            if (propertyName == "PPR")
            {
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PPR = this.PPR;
                }
            }

            if (propertyName == "PTotalEffect")
            {
                foreach (Test140401DetailEntry item in this.DetailList)
                {
                    item.PTotalEffect = this.PTotalEffect;
                }
            }

            //通知页面刷新数据
            if (this.RefreshData != null)
            {
                // Runs once at the end of every call, for every property name, including nested
                // calls.
                this.RefreshData();
            }
        }

        public void SetE0()
        {
            // Both PPR and PDbear are needed; without either, PE0 is cleared.
            if (this.PPR != null && this.PDbear != null)
            {
                // LINQ Sum over nullable decimals skips null entries and yields 0 for an empty or
                // all-null list, so a list without values reaches the zero check below instead of
                // producing null.
                decimal? Wbear = this.DetailList.Select(o => o.pBear).ToList().Sum();
                decimal? deflectionBase = this.DetailList.Select(o => o.CalcRebdDfmt).ToList().Sum();
                // A zero deflection sum clears PE0 instead of calling GetEi.
                if (Wbear != null && deflectionBase != null && this.PDbear != null && deflectionBase.Value != 0)
                {
                    // PE0 is set through its P setter, which re-enters OnValueChangedCals and so
                    // calls RefreshData.
                    this.PE0 = DataConvert.RoundNumeric(Test140401DetailEntry.GetEi(this.PDbear.Value, Wbear.Value, deflectionBase.Value, this.PPR.Value), 2);
                }
                else
                {
                    this.PE0 = null;
                }
            }
            else
            {
                this.PE0 = null;
            }
        }

        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            // At DETAIL_COUNT rows the call returns with no notice and no refresh.
            if (this.DetailList.Count >= DETAIL_COUNT)
            {
                return;
            }

            Test140401DetailEntry tabEntry = new Test140401DetailEntry();
            // Numbering is one past the current count, e.g. the fifteenth row gets TestSerial 15.
            tabEntry.TestSerial = this.DetailList.Count + 1;
            // Header values are copied into the row's plain properties, not its P-prefixed ones,
            // and TestSerialID is not copied.
            tabEntry.T1 = this.T1;
            tabEntry.Q = this.Q;
            tabEntry.Dbear = this.Dbear;
            tabEntry.LeverRatio = this.LeverRatio;
            tabEntry.T2 = this.T2;
            tabEntry.PR = this.PR;
            tabEntry.TotalEffect = this.TotalEffect;
            // Assigns this entry's SetE0 method to the row's SetE0 member, so the row holds a way
            // to ask the header to recompute E0.
            tabEntry.SetE0 = this.SetE0;
            // No RefreshData call follows here, unlike in the header's P setters.
            this.DetailList.Add(tabEntry);
        }
    }
}
