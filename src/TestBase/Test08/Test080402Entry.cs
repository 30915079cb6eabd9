/*
 * Holds the measurements of an ageing test on two specimens and derives the results each time an
 * input changes. Every value setter raises OnPropertyChanged with its own name, and
 * OnValueChangedCals, given that name, recomputes only the results that depend on it: the
 * per-specimen mass losses, their average and a spread check, the Pene ratio, the Sfpt difference,
 * and the Visc ratio with the ageing index. When the two mass losses disagree by more than the
 * allowed margin, the average is cleared and WAvgMessage1 goes into OverProofInfo through SetMsg.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test080402Entry : BaseEntry
    {
        /// <summary>
        /// Shown through SetMsg when IsOverDiff rejects the two mass losses.
        /// </summary>
        const string WAvgMessage1 = "两次质量变化结果超差，请重新试验！";

        #region 字段
        /// <summary>
        /// Specimen 1 masses are the empty container, the container with sample before, and the
        /// same after; mLoss1 is derived from them. The fields ending in 2 repeat this for specimen
        /// 2.
        /// </summary>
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
        private int _upload = 0;
        private int _download = 0;

        public decimal? mContainer1
        {
            get { return _mcontainer1; }
            set
            {
                _mcontainer1 = value;
                OnPropertyChanged("mContainer1");
            }
        }


        public decimal? mSmplContainerBefore1
        {
            get { return _msmplcontainerbefore1; }
            set
            {
                _msmplcontainerbefore1 = value;
                OnPropertyChanged("mSmplContainerBefore1");
            }
        }

        public decimal? mSmplContainerAfter1
        {
            get { return _msmplcontainerafter1; }
            set
            {
                _msmplcontainerafter1 = value;
                OnPropertyChanged("mSmplContainerAfter1");
            }
        }

        public decimal? mLoss1
        {
            get { return _mloss1; }
            set
            {
                _mloss1 = value;
                OnPropertyChanged("mLoss1");
            }
        }

        public decimal? mContainer2
        {
            get { return _mcontainer2; }
            set
            {
                _mcontainer2 = value;
                OnPropertyChanged("mContainer2");
            }
        }

        public decimal? mSmplContainerBefore2
        {
            get { return _msmplcontainerbefore2; }
            set
            {
                _msmplcontainerbefore2 = value;
                OnPropertyChanged("mSmplContainerBefore2");
            }
        }

        public decimal? mSmplContainerAfter2
        {
            get { return _msmplcontainerafter2; }
            set
            {
                _msmplcontainerafter2 = value;
                OnPropertyChanged("mSmplContainerAfter2");
            }
        }

        public decimal? mLoss2
        {
            get { return _mloss2; }
            set
            {
                _mloss2 = value;
                OnPropertyChanged("mLoss2");
            }
        }

        public decimal? mAvgLoss
        {
            get { return _mavgloss; }
            set
            {
                _mavgloss = value;
                OnPropertyChanged("mAvgLoss");
            }
        }

        public decimal? PeneBefore
        {
            get { return _penebefore; }
            set
            {
                _penebefore = value;
                OnPropertyChanged("PeneBefore");
            }
        }

        public decimal? PeneAfter
        {
            get { return _peneafter; }
            set
            {
                _peneafter = value;
                OnPropertyChanged("PeneAfter");
            }
        }

        public decimal? PeneRatio
        {
            get { return _peneratio; }
            set
            {
                _peneratio = value;
                OnPropertyChanged("PeneRatio");
            }
        }

        public decimal? SfptBefore
        {
            get { return _sfptbefore; }
            set
            {
                _sfptbefore = value;
                OnPropertyChanged("SfptBefore");
            }
        }

        public decimal? SfptAfter
        {
            get { return _sfptafter; }
            set
            {
                _sfptafter = value;
                OnPropertyChanged("SfptAfter");
            }
        }

        public decimal? DiffSfpt
        {
            get { return _diffsfpt; }
            set
            {
                _diffsfpt = value;
                OnPropertyChanged("DiffSfpt");
            }
        }

        public decimal? ViscBefore
        {
            get { return _viscbefore; }
            set
            {
                _viscbefore = value;
                OnPropertyChanged("ViscBefore");
            }
        }

        public decimal? ViscAfter
        {
            get { return _viscafter; }
            set
            {
                _viscafter = value;
                OnPropertyChanged("ViscAfter");
            }
        }

        public decimal? ViscRatio
        {
            get { return _viscratio; }
            set
            {
                _viscratio = value;
                OnPropertyChanged("ViscRatio");
            }
        }


        public decimal? IndexAgeing
        {
            get { return _indexageing; }
            set
            {
                _indexageing = value;
                OnPropertyChanged("IndexAgeing");
            }
        }
        #endregion
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #region 公式计算组分值基类虚方法
        /// <summary>
        /// 公式计算组分值基类虚方法
        /// </summary>
        /// <param name="PropertyName"></param>
        public override void OnValueChangedCals(string PropertyName)
        {
            // The base handling runs first, then the branches below; a given name matches at most
            // one branch.
            base.OnValueChangedCals(PropertyName);
            // A change to any of the six mass inputs recomputes both specimens, the average and
            // the spread check, not only the specimen whose input changed.
            if (PropertyName == "mContainer1" || PropertyName == "mSmplContainerBefore1" || PropertyName == "mSmplContainerAfter1"
                || PropertyName == "mContainer2" || PropertyName == "mSmplContainerBefore2" || PropertyName == "mSmplContainerAfter2")
            {
                // If any of the three masses is null, or the before mass equals the container,
                // mLoss1 keeps its previous value rather than being cleared.
                if (mContainer1 != null && mSmplContainerBefore1 != null && mSmplContainerAfter1 != null && mSmplContainerBefore1 - mContainer1 != 0)
                {
                    // Both sample masses must exceed the container, otherwise the loss is cleared.
                    // Example: container 100, before 150, after 149.8 gives (149.8 - 150) * 100 /
                    // 50 = -0.4, so a mass loss comes out negative.
                    if (mSmplContainerBefore1 > mContainer1 && mSmplContainerAfter1 > mContainer1)
                    {
                        mLoss1 = ((mSmplContainerAfter1.Value - mSmplContainerBefore1.Value) * 100 / (mSmplContainerBefore1.Value - mContainer1.Value)).RoundNumeric(3);
                    }
                    else
                    {
                        mLoss1 = null;
                    }
                }
                // The same rule applies to specimen 2.
                if (mContainer2 != null && mSmplContainerBefore2 != null && mSmplContainerAfter2 != null && mSmplContainerBefore2 - mContainer2 != 0)
                {
                    if (mSmplContainerBefore2 > mContainer2 && mSmplContainerAfter2 > mContainer2)
                    {
                        mLoss2 = ((mSmplContainerAfter2.Value - mSmplContainerBefore2.Value) * 100 / (mSmplContainerBefore2.Value - mContainer2.Value)).RoundNumeric(3);
                    }
                    else
                    {
                        mLoss2 = null;
                    }
                }
                // Averages whichever losses exist. mLoss1, mLoss2 and mAvgLoss are not among the
                // names this branch checks, so their own change notifications cannot re-enter it.
                mAvgLoss = GetAvg(mLoss1, mLoss2, 3);
                // Example: losses -0.38 and -0.44 average -0.41. Since |avg| > 0.4, the limit is
                // 0.08 * 0.41 = 0.0328, and the difference 0.06 exceeds it, so the average is
                // cleared and the message shown.
                if (IsOverDiff(mLoss1, mLoss2, mAvgLoss))
                {
                    SetMsg(WAvgMessage1);
                    mAvgLoss = null;
                }
                else
                {
                    // Clears an earlier spread message once the two results agree or one of them
                    // is missing.
                    SetMsg(string.Empty);
                }
            }
            if (PropertyName == "PeneAfter" || PropertyName == "PeneBefore")
            {
                // PeneRatio is PeneAfter as a percentage of PeneBefore, rounded to one decimal: 40
                // after 60 gives about 66.67 before rounding. A zero or missing PeneBefore clears
                // it.
                if (PeneBefore != null && PeneAfter != null && PeneBefore != 0)
                {
                    PeneRatio = (Convert.ToDecimal(PeneAfter) * 100 / PeneBefore.Value).RoundNumeric(1);
                }
                else
                {
                    PeneRatio = null;
                }
            }
            if (PropertyName == "SfptAfter" || PropertyName == "SfptBefore")
            {
                if (SfptBefore != null && SfptAfter != null)
                {
                    // Signed difference, after minus before, so a rise gives a positive value:
                    // 48.5 then 52.3 gives 3.8.
                    DiffSfpt = (Convert.ToDecimal(SfptAfter) - Convert.ToDecimal(SfptBefore)).RoundNumeric(1);
                }
                else
                {
                    DiffSfpt = null;
                }
            }
            if (PropertyName == "ViscAfter" || PropertyName == "ViscBefore")
            {
                if (ViscBefore != null && ViscAfter != null)
                {
                    // The ratio is guarded against zero; the ageing index below needs both scaled
                    // viscosities above one.
                    if (ViscBefore != 0)
                    {
                        // Plain ratio of after to before at one decimal, e.g. 0.9 over 0.3 gives
                        // 3.0.
                        ViscRatio = (ViscAfter.Value / ViscBefore.Value).RoundNumeric(1);
                    }
                    else
                    {
                        ViscRatio = null;
                    }
                    // The threshold is checked on the values scaled by 1000, so any input above
                    // 0.001 qualifies.
                    if (ViscAfter * 1000 > 1 && ViscBefore * 1000 > 1)
                    {
                        // With ViscBefore 0.5 and ViscAfter 1.0, the scaled values 500 and 1000
                        // give log10(2.699) = 0.4312 and log10(3) = 0.4771, an index of about
                        // 0.046.
                        IndexAgeing = Convert.ToDecimal(Math.Log10(Math.Log10(Convert.ToDouble(ViscAfter * 1000))) -
                            Math.Log10(Math.Log10(Convert.ToDouble(((decimal)ViscBefore * 1000))))).RoundNumeric(3);
                    }
                    else
                    {
                        IndexAgeing = null;
                    }
                }
                else
                {
                    // A missing viscosity clears both results together.
                    ViscRatio = null;
                    IndexAgeing = null;
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 计算的平均值且根据精度舍入
        /// </summary>
        /// <param name="exp1"></param>
        /// <param name="exp2"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            // Returns null when both inputs are missing; a single value is returned alone, rounded
            // to len places, rather than halved.
            decimal? rtn = null;
            if (exp1.HasValue && exp2.HasValue)
            {
                // Example: 0.20 and 0.25 give 0.225 before RoundNumeric.
                rtn = ((exp1.Value + exp2.Value) / 2).RoundNumeric(len);
            }
            else if (exp1.HasValue == false && exp2.HasValue == true)
            {
                rtn = exp2.Value.RoundNumeric(len);
            }
            else if (exp1.HasValue == true && exp2.HasValue == false)
            {
                rtn = exp1.Value.RoundNumeric(len);
            }
            return rtn;
        }

        /// <summary>
        /// 两次结果之差超出允许值 true 否则 false
        /// </summary>
        /// <param name="w1"></param>
        /// <param name="w2"></param>
        /// <param name="wavg"></param>
        /// <returns></returns>
        public bool IsOverDiff(decimal? w1, decimal? w2, decimal? wavg)
        {
            bool rtn = false;
            // Convert.ToDecimal turns a null difference, meaning either loss is missing, into 0,
            // so a single result never counts as out of range.
            decimal tmp = Math.Abs(Convert.ToDecimal(w1 - w2));
            // A null average also yields false, so no warning is raised without data.
            if (wavg != null)
            {
                // Up to an average magnitude of 0.4 the limit is a fixed 0.04; above it, the limit
                // is 8 percent of the magnitude. Example: avg 0.2 with results 0.17 and 0.23
                // differs by 0.06 and is flagged.
                if (Math.Abs((decimal)wavg) <= (decimal)0.4)
                {
                    if (tmp > (decimal)0.04)
                    {
                        rtn = true;
                    }
                }
                else
                {
                    if (tmp > Math.Abs((decimal)wavg) * (decimal)0.08)
                    {
                        rtn = true;
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // Writes the text to OverProofInfo; the mass-loss calculation passes string.Empty to
            // replace an earlier warning.
            OverProofInfo = value;
        }
        #endregion
    }
}
