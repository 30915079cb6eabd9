/*
 * Stores three trials, each a pair of nullable decimals (PmSieveResi n and PmPass n), derives a
 * whole-number percentage PCrush n from each pair, averages the three into PAvgCrush, and raises
 * AutoMax so a parent can react to the new average. Each plain property and its P-prefixed twin
 * share one backing field: the plain one only stores the value, while the P one also calls
 * OnPropertyChanged with its own name. OnValueChangedCals acts only on the property name it is
 * given, so the work forms a chain. A pass or residue name recomputes one trial, a PCrush name
 * recomputes the average, and the PAvgCrush name fires the event.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020302DetailEntry : BaseEntry
    {
        private int _testdata1id;
        /// <summary>
        /// Each field below backs two properties, the plain one and the P-prefixed one, so writing
        /// through either changes what both read.
        /// </summary>
        private int? _dgrainserial;
        private decimal? _msieveresi1;
        private decimal? _mpass1;
        private decimal? _crush1;
        private decimal? _msieveresi2;
        private decimal? _mpass2;
        private decimal? _crush2;
        private decimal? _msieveresi3;
        private decimal? _mpass3;
        private decimal? _crush3;
        private decimal? _avgcrush;

        /// <summary>
        /// 计算破碎率
        /// </summary>
        private Func<decimal, decimal, decimal> GetCrush = (arg1, arg2) => { return arg1 * 100 / (arg2 + arg1); };

        /// <summary>
        /// 当前页面的信息汇总到父级
        /// </summary>
        [NonSerialized]
        Test020302EntryAutoMax _entry;
        /// <summary>
        /// 自动反算合成级配最大粒径的事件
        /// </summary>
        public event Test020302EntryAutoMax AutoMax
        {
            // _entry is [NonSerialized], so an instance restored by serialization has no AutoMax
            // subscribers until they are added again.
            add { _entry += value; }
            remove { _entry -= value; }
        }

        /// <summary>
        /// TestData1ID has no P twin, so changes to it never pass through OnPropertyChanged.
        /// </summary>
        public int TestData1ID
        {
            set { _testdata1id = value; }
            get { return _testdata1id; }
        }
        public int? DgrainSerial
        {
            set { _dgrainserial = value; }
            get { return _dgrainserial; }
        }
        public decimal? mSieveResi1
        {
            set { _msieveresi1 = value; }
            get { return _msieveresi1; }
        }
        public decimal? mPass1
        {
            set { _mpass1 = value; }
            get { return _mpass1; }
        }
        public decimal? Crush1
        {
            set { _crush1 = value; }
            get { return _crush1; }
        }
        public decimal? mSieveResi2
        {
            set { _msieveresi2 = value; }
            get { return _msieveresi2; }
        }
        public decimal? mPass2
        {
            set { _mpass2 = value; }
            get { return _mpass2; }
        }
        public decimal? Crush2
        {
            set { _crush2 = value; }
            get { return _crush2; }
        }
        public decimal? mSieveResi3
        {
            set { _msieveresi3 = value; }
            get { return _msieveresi3; }
        }
        public decimal? mPass3
        {
            set { _mpass3 = value; }
            get { return _mpass3; }
        }
        public decimal? Crush3
        {
            set { _crush3 = value; }
            get { return _crush3; }
        }
        public decimal? AvgCrush
        {
            set { _avgcrush = value; }
            get { return _avgcrush; }
        }
        //------------------------------------------------
        public int? PDgrainSerial
        {
            set
            {
                // The field is written before OnPropertyChanged, so any handler that reads
                // PDgrainSerial sees the new value.
                _dgrainserial = value;
                this.OnPropertyChanged("PDgrainSerial");
            }
            get { return _dgrainserial; }
        }
        public decimal? PmSieveResi1
        {
            set
            {
                _msieveresi1 = value; this.OnPropertyChanged("PmSieveResi1");
            }
            get { return _msieveresi1; }
        }
        public decimal? PmPass1
        {
            set
            {
                _mpass1 = value; this.OnPropertyChanged("PmPass1");
            }
            get { return _mpass1; }
        }
        public decimal? PCrush1
        {
            set
            {
                _crush1 = value; this.OnPropertyChanged("PCrush1");
            }
            get { return _crush1; }
        }
        public decimal? PmSieveResi2
        {
            set
            {
                _msieveresi2 = value; this.OnPropertyChanged("PmSieveResi2");
            }
            get { return _msieveresi2; }
        }
        public decimal? PmPass2
        {
            set
            {
                _mpass2 = value; this.OnPropertyChanged("PmPass2");
            }
            get { return _mpass2; }
        }
        public decimal? PCrush2
        {
            set
            {
                _crush2 = value; this.OnPropertyChanged("PCrush2");
            }
            get { return _crush2; }
        }
        public decimal? PmSieveResi3
        {
            set
            {
                _msieveresi3 = value; this.OnPropertyChanged("PmSieveResi3");
            }
            get { return _msieveresi3; }
        }
        public decimal? PmPass3
        {
            set
            {
                _mpass3 = value; this.OnPropertyChanged("PmPass3");
            }
            get { return _mpass3; }
        }
        public decimal? PCrush3
        {
            set
            {
                _crush3 = value; this.OnPropertyChanged("PCrush3");
            }
            get { return _crush3; }
        }
        public decimal? PAvgCrush
        {
            set
            {
                _avgcrush = value;
                this.OnPropertyChanged("PAvgCrush");
            }
            get { return _avgcrush; }
        }
        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PmSieveResi1" || propertyName == "PmPass1")
                {
                    // Both values must be present and their sum must be non-zero, because GetCrush
                    // divides by residue plus pass. For example, residue 0 with pass 0 would
                    // divide by zero, so the trial is cleared instead.
                    if (PmSieveResi1 != null && PmPass1 != null && PmSieveResi1 + PmPass1 != 0)
                    {
                        // GetCrush is called as (pass, residue) and returns pass × 100 / (residue
                        // + pass), rounded to 0 places. For example, pass 5 and residue 45 give 5
                        // × 100 / 50 = 10.
                        PCrush1 = DataConvert.RoundNumeric(GetCrush(PmPass1.Value, PmSieveResi1.Value), 0);

                    }
                    else
                    {
                        // Clearing the result when an input is missing keeps an old percentage
                        // from outliving its inputs.
                        PCrush1 = null;
                    }
                }
                // Trials 2 and 3 follow the same rule as trial 1, and each reads only its own
                // pair.
                if (propertyName == "PmSieveResi2" || propertyName == "PmPass2")
                {
                    if (PmSieveResi2 != null && PmPass2 != null && PmSieveResi2 + PmPass2 != 0)
                    {
                        PCrush2 = DataConvert.RoundNumeric(GetCrush(PmPass2.Value, PmSieveResi2.Value), 0);
                    }
                    else
                    {
                        PCrush2 = null;
                    }
                }
                if (propertyName == "PmSieveResi3" || propertyName == "PmPass3")
                {
                    if (PmSieveResi3 != null && PmPass3 != null && PmSieveResi3 + PmPass3 != 0)
                    {
                        PCrush3 = DataConvert.RoundNumeric(GetCrush(PmPass3.Value, PmSieveResi3.Value), 0);
                    }
                    else
                    {
                        PCrush3 = null;
                    }
                }
                if (propertyName == "PCrush1" || propertyName == "PCrush2" || propertyName == "PCrush3"
                    )
                {
                    // All three trial values go to GetAve, nulls included. The average is cleared
                    // when GetAve returns null and is otherwise rounded to 0 places.
                    decimal? aveCrush = TestCalculate.GetAve(new List<decimal?> { PCrush1, PCrush2, PCrush3 });
                    if (aveCrush == null)
                    {
                        PAvgCrush = null;
                    }
                    else
                    {
                        PAvgCrush = DataConvert.RoundNumeric(aveCrush.Value, 0);
                    }
                }

                // The parent is told only when the average itself is named, not on each trial
                // input.
                if (propertyName == "PAvgCrush")
                {
                    // There may be no subscriber, for example after deserialization or before the
                    // parent attaches, so the call is skipped then.
                    if (_entry != null)
                    {
                        _entry();
                    }
                }


            }
            catch (Exception ex)
            {
                // The message and stack trace are written to the log before the exception is
                // thrown on to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
