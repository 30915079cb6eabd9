/*
 * Records thin-film heating results for asphalt: the mass loss of two samples and their average,
 * plus before and after values for penetration, softening point and viscosity, with their ratio,
 * difference and ageing index. Every setter stores its field and calls OnPropertyChanged with its
 * own name. OnValueChangedCals runs the base handler first, then picks a group by the changed name
 * and recomputes only that group's derived fields. The mass group also compares the two losses
 * with IsOverDiff. Through SetMsg it puts a message in OverProofInfo and clears the average when
 * the losses disagree too much.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 薄膜加热蒸发后沥青减少的质量实体
    /// </summary>
    [Serializable]
    public class Test080401Entry : Entry.BaseEntry
    {
        /// <summary>
        /// Passed to SetMsg when the two mass losses differ by more than the allowed spread; an
        /// empty string replaces it when they agree.
        /// </summary>
        private const string WAvgMessage1 = "两次质量损失结果超差，请重新试验";

        #region 属性实体
        private decimal? _mcontainer1;
        private decimal? _msmplcontainerbefore1;
        private decimal? _msmplcontainerafter1;
        private decimal? _mloss1;
        private decimal? _mcontainer2;
        private decimal? _msmplcontainerbefore2;
        private decimal? _msmplcontainerafter2;
        private decimal? _mloss2;
        private decimal? _mavgloss;
        private decimal? _penebefore;
        private decimal? _peneafter;
        private decimal? _peneratio;
        private decimal? _sfptbefore;
        private decimal? _sfptafter;
        private decimal? _diffsfpt;
        private decimal? _viscbefore;
        private decimal? _viscafter;
        private decimal? _viscratio;
        private decimal? _indexageing;
        #endregion

        #region Model
        /// <summary>
        /// Setters notify unconditionally, including for derived fields such as mLoss1 that
        /// OnValueChangedCals assigns itself.
        /// </summary>
        public decimal? mContainer1
        {
            set 
            {
                _mcontainer1 = value;
                OnPropertyChanged("mContainer1");
            }
            get { return _mcontainer1; }
        }
        public decimal? mSmplContainerBefore1
        {
            set 
            {
                _msmplcontainerbefore1 = value;
                OnPropertyChanged("mSmplContainerBefore1");
            }
            get { return _msmplcontainerbefore1; }
        }
        public decimal? mSmplContainerAfter1
        {
            set 
            {
                _msmplcontainerafter1 = value;
                OnPropertyChanged("mSmplContainerAfter1");
            }
            get { return _msmplcontainerafter1; }
        }
        public decimal? mLoss1
        {
            set 
            {
                _mloss1 = value;
                OnPropertyChanged("mLoss1");
            }
            get { return _mloss1; }
        }
        public decimal? mContainer2
        {
            set 
            {
                _mcontainer2 = value;
                OnPropertyChanged("mContainer2");
            }
            get { return _mcontainer2; }
        }
        public decimal? mSmplContainerBefore2
        {
            set 
            {
                _msmplcontainerbefore2 = value;
                OnPropertyChanged("mSmplContainerBefore2");
            }
            get { return _msmplcontainerbefore2; }
        }
        public decimal? mSmplContainerAfter2
        {
            set 
            {
                _msmplcontainerafter2 = value;
                OnPropertyChanged("mSmplContainerAfter2");
            }
            get { return _msmplcontainerafter2; }
        }
        public decimal? mLoss2
        {
            set 
            {
                _mloss2 = value; 
                OnPropertyChanged("mLoss2");
            }
            get { return _mloss2; }
        }
        public decimal? mAvgLoss
        {
            set 
            {
                _mavgloss = value;
                OnPropertyChanged("mAvgLoss");
            }
            get { return _mavgloss; }
        }
        public decimal? PeneBefore
        {
            set 
            {
                _penebefore = value;
                OnPropertyChanged("PeneBefore");
            }
            get { return _penebefore; }
        }
        public decimal? PeneAfter
        {
            set 
            {
                _peneafter = value;
                OnPropertyChanged("PeneAfter");
            }
            get { return _peneafter; }
        }
        public decimal? PeneRatio
        {
            set 
            {
                _peneratio = value;
                OnPropertyChanged("PeneRatio");
            }
            get { return _peneratio; }
        }
        public decimal? SfptBefore
        {
            set 
            {
                _sfptbefore = value;
                OnPropertyChanged("SfptBefore");
            }
            get { return _sfptbefore; }
        }
        public decimal? SfptAfter
        {
            set 
            {
                _sfptafter = value;
                OnPropertyChanged("SfptAfter");
            }
            get { return _sfptafter; }
        }
        public decimal? DiffSfpt
        {
            set 
            {
                _diffsfpt = value;
                OnPropertyChanged("DiffSfpt");
            }
            get { return _diffsfpt; }
        }
        public decimal? ViscBefore
        {
            set 
            {
                _viscbefore = value;
                OnPropertyChanged("ViscBefore"); 
            }
            get { return _viscbefore; }
        }
        public decimal? ViscAfter
        {
            set 
            {
                _viscafter = value;
                OnPropertyChanged("ViscAfter"); 
            }
            get { return _viscafter; }
        }
        public decimal? ViscRatio
        {
            set 
            {
                _viscratio = value;
                OnPropertyChanged("ViscRatio");
            }
            get { return _viscratio; }
        }
        public decimal? IndexAgeing
        {
            set 
            {
                _indexageing = value;
                OnPropertyChanged("IndexAgeing");
            }
            get { return _indexageing; }
        }
        #endregion

        public override void OnValueChangedCals(string PropertyName)
        {
            // The base handler runs before any recalculation in this class.
            base.OnValueChangedCals(PropertyName);
            // A change to any of the six mass inputs recomputes both losses and the average, not
            // only the sample that changed.
            if (PropertyName == "mContainer1" ||
               PropertyName == "mSmplContainerBefore1" ||
               PropertyName == "mSmplContainerAfter1" ||
               PropertyName == "mContainer2" ||
               PropertyName == "mSmplContainerBefore2" ||
               PropertyName == "mSmplContainerAfter2"
               )
            {
                // A zero sample mass (before minus container) would divide by zero, so that case
                // sets mLoss1 to null, as a missing input does.
                if (mContainer1 != null &&
                    mSmplContainerBefore1 != null &&
                    mSmplContainerAfter1 != null &&
                    mSmplContainerBefore1 - mContainer1 != 0)
                {
                    // A loss is computed only when both weighings exceed the empty container;
                    // otherwise mLoss1 is not assigned in this pass.
                    if (mSmplContainerBefore1 > mContainer1 &&
                        mSmplContainerAfter1 > mContainer1)
                    {
                        // This is the percentage change relative to the sample mass, negative for
                        // a loss. Container 50.000, before 85.000 and after 84.965 give (84.965 −
                        // 85.000) × 100 / 35.000 = −0.100.
                        mLoss1 = Utlity.DataConvert.RoundNumeric(((mSmplContainerAfter1.Value - mSmplContainerBefore1.Value) * 100) / (mSmplContainerBefore1.Value - mContainer1.Value), 3);
                    }
                }
                else
                {
                    mLoss1 = null;
                }

                if (mContainer2 != null &&
                   mSmplContainerBefore2 != null &&
                   mSmplContainerAfter2 != null &&
                   mSmplContainerBefore2 - mContainer2 != 0)
                {
                    if (mSmplContainerBefore2 > mContainer2 &&
                       mSmplContainerAfter2 > mContainer2)
                    {
                        mLoss2 = Utlity.DataConvert.RoundNumeric(((mSmplContainerAfter2.Value - mSmplContainerBefore2.Value) * 100) / (mSmplContainerBefore2.Value - mContainer2.Value), 3);
                    }
                }
                else
                {
                    mLoss2 = null;
                }

                // The average is computed before the spread check because IsOverDiff uses it to
                // choose between the fixed and the relative limit.
                mAvgLoss = GetAvg(mLoss1, mLoss2, 3);

                // Losses of −0.100 and −0.150 average −0.125. Since |−0.125| ≤ 0.4 the limit is
                // 0.04, and the spread of 0.05 exceeds it, so the message is set and mAvgLoss is
                // cleared.
                if (IsOverDiff(mLoss1, mLoss2, mAvgLoss))
                {
                    SetMsg(WAvgMessage1);
                    mAvgLoss = null;
                }
                else
                {
                    // Clearing the message when the losses agree removes a warning left by an
                    // earlier edit.
                    SetMsg(string.Empty);
                }
            }
            if (PropertyName == "PeneAfter"
                || PropertyName == "PeneBefore"
                )
            {
                // The zero check keeps the division defined. Penetration 65 before and 42 after
                // gives 4200 / 65 = 64.615…, kept at one place.
                if (PeneBefore != null && PeneAfter != null && PeneBefore != 0)
                {
                    PeneRatio = Utlity.DataConvert.RoundNumeric((PeneAfter.Value * 100) / (PeneBefore.Value), 1);
                }
                else
                {
                    PeneRatio = null;
                }
            }
            if (PropertyName == "SfptAfter"
                || PropertyName == "SfptBefore"
                )
            {
                if (SfptBefore != null && SfptAfter != null)
                {
                    // This is a signed difference, after minus before: 48.5 before and 52.3 after
                    // give 3.8.
                    DiffSfpt = Utlity.DataConvert.RoundNumeric(SfptAfter.Value - SfptBefore.Value, 1);
                }
                else
                {
                    DiffSfpt = null;
                }
            }
            if (PropertyName == "ViscAfter"
                || PropertyName == "ViscBefore"
                )
            {
                if (ViscBefore != null && ViscAfter != null)
                {
                    // The ratio is guarded against zero; the ageing index below needs both scaled
                    // viscosities above one.
                    if (ViscBefore != 0)
                    {
                        ViscRatio = Utlity.DataConvert.RoundNumeric(ViscAfter.Value / ViscBefore.Value, 1);
                    }
                    else
                    {
                        ViscRatio = null;
                    }
                    // Both scaled values must exceed 1 so the inner log10 is positive and the
                    // outer log10 is defined. For example, after 0.1 gives log10(log10(100)) =
                    // log10 2 ≈ 0.301, and before 0.01 gives log10(log10(10)) = 0, so the index is
                    // ≈ 0.301.
                    if (ViscAfter * 1000 > 1 && ViscBefore * 1000 > 1)
                    {
                        double tempvalue2 = Math.Log10(Math.Log10(Convert.ToDouble(ViscAfter.Value * 1000)));
                        IndexAgeing = Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(tempvalue2 - Math.Log10(Math.Log10(Convert.ToDouble(ViscBefore.Value * 1000)))), 3);
                    }
                    else
                    {
                        IndexAgeing = null;
                    }
                }
                else
                {
                    // Either viscosity missing clears the ratio and the ageing index together.
                    ViscRatio = null;
                    IndexAgeing = null;
                }
            }
        }
        /// <summary>
        /// Averages the two values when both are present, passes through the only value present
        /// otherwise, and returns null when both are missing. For example, −0.100 and −0.150 give
        /// −0.125 at three places.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? result = null;
            if (exp1.HasValue && exp2.HasValue)
            {
                result = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (!exp1.HasValue && exp2.HasValue)
            {
                result = Utlity.DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1.HasValue && !exp2.HasValue)
            {
                result = Utlity.DataConvert.RoundNumeric(exp1.Value, len);
            }
            return result;
        }
        /// <summary>
        /// Allowed spread is 0.04 absolute when |average| is at most 0.4, otherwise 8% of
        /// |average|. For an average of 0.5 the limit is 0.04, and for 1.0 it is 0.08.
        /// </summary>
        public bool IsOverDiff(decimal? w1, decimal? w2, decimal? wavg)
        {
            // Without an average there is no loss to compare, so no warning is raised.
            if (wavg == null)
            {
                return false;
            }
            bool retValue = false;
            decimal temp3;
            // If one loss is null, w1 − w2 is null and Convert.ToDecimal turns it into 0, so a
            // single result never counts as over the limit.
            temp3 = Math.Abs(Convert.ToDecimal(w1 - w2));

            if (Math.Abs(wavg.Value) <= Convert.ToDecimal(0.4))
            {
                if (temp3 > Convert.ToDecimal(0.04))
                {
                    retValue = true;
                }
            }
            else
            {
                if (temp3 > Math.Abs(wavg.Value) * Convert.ToDecimal(0.08))
                {
                    retValue = true;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Single message sink for this entry; the mass-loss check either sets or clears
        /// OverProofInfo through it.
        /// </summary>
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }
        /// <summary>
        /// Upload and Download are plain integers that default to 0 and raise no change
        /// notification.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }

        private int _download = 0;
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }
    }
}
