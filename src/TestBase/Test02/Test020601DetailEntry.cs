/*
 * Computes a two-run mud content. Each run is (before − after) × 100 / before, rounded to 1
 * decimal. The average is the mean of the two runs when they differ by at most 0.5, and otherwise
 * it is cleared and a warning text is set. The recalculation runs in the OnValueChangedCals
 * override and writes its results straight into the fields, so no OnPropertyChanged is raised for
 * MudCont1, MudCont2 or AvgMudCont from there. OverProofInfo is assigned on every recalculation,
 * and each assignment raises SetMsg with the current text.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020601DetailEntry : BaseEntry
    {
        /// <summary>
        /// The event is not serialized, so handlers must be attached again after deserialization.
        /// </summary>
        [field: NonSerialized]
        public event Test020601EntrySetStr SetMsg;
        /// <summary>
        /// SetMsg is raised with the current OverProofInfo only when at least one handler is
        /// attached.
        /// </summary>
        private void MsgChanged()
        {
            if (SetMsg != null)
                SetMsg(this.OverProofInfo);
        }

        #region private members
        private int? _testserial;
        private decimal? _mbefore1;
        private decimal? _mafter1;
        private decimal? _mudcont1;
        private decimal? _mbefore2;
        private decimal? _mafter2;
        private decimal? _mudcont2;
        private decimal? _avgmudcont;
        private string _overProofInfo;
        #endregion

        #region public members

        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnPropertyChanged("TestSerial");
            }
        }

        public decimal? mBefore1
        {
            get { return _mbefore1; }
            set
            {
                _mbefore1 = value;
                OnPropertyChanged("mBefore1");
            }
        }

        public decimal? mAfter1
        {
            get { return _mafter1; }
            set
            {
                _mafter1 = value;
                OnPropertyChanged("mAfter1");
            }
        }

        public decimal? MudCont1
        {
            get { return _mudcont1; }
            set
            {
                _mudcont1 = value;
                OnPropertyChanged("MudCont1");
            }
        }

        public decimal? mBefore2
        {
            get { return _mbefore2; }
            set
            {
                _mbefore2 = value;
                OnPropertyChanged("mBefore2");
            }
        }

        public decimal? mAfter2
        {
            get { return _mafter2; }
            set
            {
                _mafter2 = value;
                OnPropertyChanged("mAfter2");
            }
        }

        public decimal? MudCont2
        {
            get { return _mudcont2; }
            set
            {
                _mudcont2 = value;
                OnPropertyChanged("MudCont2");
            }
        }

        public decimal? AvgMudCont
        {
            get { return _avgmudcont; }
            set
            {
                _avgmudcont = value;
                OnPropertyChanged("AvgMudCont");
            }
        }
        /// <summary>
        /// This setter raises no property change. It only calls MsgChanged, so SetMsg fires on
        /// every assignment, even when the value is the same.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                MsgChanged();
            }
        }
        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // A zero or missing weight leaves the run empty instead of dividing. For example,
            // before 500 and after 485 give 15 × 100 / 500 = 3.0.
            if (_mbefore1.HasValue && _mafter1.HasValue && _mbefore1.Value != 0)
            {
                _mudcont1 = Utlity.DataConvert.RoundNumeric((_mbefore1.Value - _mafter1.Value) * 100 / _mbefore1.Value ,1);
            }
            else
                _mudcont1 = null;
            if (_mbefore2.HasValue && _mafter2.HasValue && _mbefore2.Value != 0)
            {
                // Run 2 uses the same formula and the same zero guard.
                _mudcont2 = Utlity.DataConvert.RoundNumeric((_mbefore2.Value - _mafter2.Value) * 100 / _mbefore2.Value ,1);
            }
            else
                _mudcont2 = null;
            if (_mudcont1.HasValue)
            {
                // The warning is cleared first and set again below only if the runs disagree.
                OverProofInfo = string.Empty;
                if (_mudcont2.HasValue)
                {
                    // Runs of 3.0 and 3.6 differ by 0.6, so the warning is set and the average is
                    // cleared. Runs of 3.0 and 3.4 differ by 0.4 and give (3.0 + 3.4) / 2 = 3.2.
                    if (Math.Abs(_mudcont1.Value - _mudcont2.Value) > 0.5m)
                    {
                        OverProofInfo = "两次实验结果之差>0.5%，请重新试验！";
                        _avgmudcont = null;                        
                    }
                    else
                        _avgmudcont = Utlity.DataConvert.RoundNumeric((_mudcont1.Value + _mudcont2.Value) / 2,1);
                }
                else
                {
                    // With only run 1 present, that run is the average and needs no comparison.
                    _avgmudcont = _mudcont1;
                }
            }
            else
            {
                // Assigned even when no run exists, so SetMsg still fires with empty text.
                OverProofInfo = string.Empty;
                if (_mudcont2.HasValue)
                {
                    _avgmudcont = _mudcont2;
                }
                else
                {
                    _avgmudcont = null;
                }
            }
        }

    }
}
