/*
 * Holds one detail row of a loss test and derives a percentage loss from two weights. The
 * P-prefixed setters call the private OnDetailPropertyChanged rather than OnPropertyChanged. That
 * handler recomputes PPctLoss, fires the AutoAvgPctLoss event when the loss changes, invokes
 * RefreshData after every change, and then updates IsNullEntry. Setting PPctLoss from inside the
 * handler re-enters it, so one weight change fires the event once and runs RefreshData and
 * CheckNull twice.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test091001DetailEntry : BaseEntry
    {
        #region field

        private int _testdata1id;
        private string _testserialid;
        private int? _testserial;
        private decimal? _mspec;
        private decimal? _mresi;
        private decimal? _pctloss;

        [NonSerialized]
        private Test091001EntryAutoAvg _autoAvgPctLoss;

        /// <summary>
        /// 计算蒸发损失百分比
        /// </summary>
        private Func<decimal, decimal, decimal> GetPctLoss =
            (m_Spec, m_Resi) =>
                (m_Spec - m_Resi) * 100 / m_Spec;

        [NonSerialized]
        public Test091001EntryRefreshData RefreshData;
        [NonSerialized]
        public Test091001EntryShowAvgMessage RefreshMsg;

        private bool _isNullEntry;

        #endregion

        #region event

        /// <summary>
        /// The custom accessors keep handlers in the non-serialized _autoAvgPctLoss field, so
        /// subscriptions do not survive serialization.
        /// </summary>
        public event Test091001EntryAutoAvg AutoAvgPctLoss
        {
            add { _autoAvgPctLoss += value; }
            remove { _autoAvgPctLoss -= value; }
        }

        #endregion

        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        public decimal? mSpec
        {
            get { return _mspec; }
            set { _mspec = value; }
        }
        public decimal? mResi
        {
            get { return _mresi; }
            set { _mresi = value; }
        }
        public decimal? PctLoss
        {
            get { return _pctloss; }
            set { _pctloss = value; }
        }

        public decimal? PmSpec { get { return _mspec; } set { _mspec = value; OnDetailPropertyChanged("PmSpec"); } }

        public decimal? PmResi { get { return _mresi; } set { _mresi = value; OnDetailPropertyChanged("PmResi"); } }

        public decimal? PPctLoss { get { return _pctloss; } set { _pctloss = value; OnDetailPropertyChanged("PPctLoss"); } }

        /// <summary>
        /// A new row counts as empty until a P-setter runs CheckNull.
        /// </summary>
        public Test091001DetailEntry()
        {
            this.IsNullEntry = true;
        }

        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PmSpec" || propertyName == "PmResi")
                {
                    // A zero spec would be the divisor, so it clears the result in the same way as
                    // a missing weight.
                    if (this.PmSpec != null && this.PmResi != null && this.PmSpec != 0)
                    {
                        this.PPctLoss = GetPctLoss(this.PmSpec.Value, this.PmResi.Value).RoundNumeric(1);
                    }
                    else
                    {
                        this.PPctLoss = null;
                    }
                }

                if (propertyName == "PPctLoss")
                {
                    if (this._autoAvgPctLoss != null)
                    {
                        this._autoAvgPctLoss();//触发自动计算
                    }
                }

                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }

                CheckNull();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {
            // True only when both weights are null; any single value present marks the row as
            // filled.
            this.IsNullEntry = this.mSpec == null && this.mResi == null;
        }

        /// <summary>
        /// Marks the row as empty regardless of its current values; the next P-setter call
        /// recomputes the flag.
        /// </summary>
        public void SetNoNull()
        {
            this.IsNullEntry = true;
        }
    }
}
