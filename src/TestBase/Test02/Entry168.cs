/*
 * Holds the fields for three construction-material test records. Test021701Entry is a set of
 * check-box flags plus one integer selection. Test020805DetailEntry_4 keeps two sets of tube mass,
 * volume and d readings, and on a change hands the calculation to its owner through two delegates.
 * Test020301Entry computes a percentage for each of three trials, averages the trials that have
 * values, and can convert that average when IsConv is set.
 */
using System;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test021701Entry:BaseEntry
    {
        /// <summary>
        /// 是否不小于5%
        /// </summary>
        public bool Is020101
        {
            get { return _is020101; }
            set { _is020101 = value; }
        }
        private bool _is020101=false;

        /// <summary>
        /// 是否梯形
        /// </summary>
        public bool Is020201
        {
            get { return _is020201; }
            set { _is020201 = value; }
        }
        private bool _is020201 = false;

        /// <summary>
        /// 是否符合要求
        /// </summary>
        public bool Is020301
        {
            get { return _is020301; }
            set { _is020301 = value; }
        }
        private bool _is020301 = false;

        /// <summary>
        /// 轻型击实试验
        /// </summary>
        public bool Is020801or02
        {
            get { return _is020801or02; }
            set { _is020801or02 = value; }
        }
        private bool _is020801or02 = false;

        /// <summary>
        /// Backs Radio0208; any integer is accepted, with no range check.
        /// </summary>
        private int _radio0208;

        /// <summary>
        /// 轻型重型选择
        /// </summary>
        public int Radio0208
        {
            get { return _radio0208; }
            set { _radio0208 = value; }
        }

        /// <summary>
        /// 重型击实试验
        /// </summary>
        public bool Is020805
        {
            get { return _is020805; }
            set { _is020805 = value; }
        }
        private bool _is020805 = false;

        /// <summary>
        /// 处理土试样
        /// </summary>
        public bool Is021401
        {
            get { return _is021401; }
            set { _is021401 = value; }
        }
        private bool _is021401 = false;

        /// <summary>
        /// 加多少水
        /// </summary>
        public bool Is020901 
        {
            get { return _is020901; }
            set { _is020901 = value; }
        }
        private bool _is020901 = false;

        /// <summary>
        /// 总用水量记录
        /// </summary>
        public bool Is020401
        {
            get { return _is020401; }
            set { _is020401 = value; }
        }
        private bool _is020401 = false;

        /// <summary>
        /// 含水量过程
        /// </summary>
        public bool Is021101
        {
            get { return _is021101; }
            set { _is021101 = value; }
        }
        private bool _is021101 = false;
    }
    
    [Serializable]
    public class Test020805DetailEntry_4 : BaseEntry
    {
        /// <summary>
        /// Callback receiving the whole entry when a mass or volume input changes.
        /// </summary>
        public delegate void Test020805EntryValueChanged(Test020805DetailEntry_4 entry);
        /// <summary>
        /// 事件
        /// </summary>
        public Test020805EntryValueChanged myCals;

        /// <summary>
        /// Callback receiving only the name of the changed d value.
        /// </summary>
        public delegate void Test020805GetAvg(string PropertyName);

        /// <summary>
        /// Invoked without a null check when d1 or d2 changes, so it must be set before either
        /// value is edited.
        /// </summary>
        public Test020805GetAvg GetAvg;
        
        #region 属性1

        public decimal? mTube1
        {
            get { return _mtube1; }
            set
            {
                _mtube1 = value;
                OnPropertyChanged("mTube1");
            }
        }
        private decimal? _mtube1;


        public decimal? mTubeSmpl1
        {
            get { return _mtubesmpl1; }
            set
            {
                _mtubesmpl1 = value;
                OnPropertyChanged("mTubeSmpl1");
            }
        }
        private decimal? _mtubesmpl1;


        public decimal? Vtube1
        {
            get { return _vtube1; }
            set
            {
                _vtube1 = value;
                OnPropertyChanged("Vtube1");
            }
        }
        private decimal? _vtube1;


        public decimal? d1
        {
            get { return _d1; }
            set
            {
                _d1 = value;
                OnPropertyChanged("d1");
            }
        }
        private decimal? _d1;
        #endregion

        #region 属性2

        public decimal? mTube2
        {
            get { return _mtube2; }
            set
            {
                _mtube2 = value;
                OnPropertyChanged("mTube2");
            }
        }
        private decimal? _mtube2;


        public decimal? mTubeSmpl2
        {
            get { return _mtubesmpl2; }
            set
            {
                _mtubesmpl2 = value;
                OnPropertyChanged("mTubeSmpl2");
            }
        }
        private decimal? _mtubesmpl2;


        public decimal? Vtube2
        {
            get { return _vtube2; }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("Vtube2");
            }
        }
        private decimal? _vtube2;


        public decimal? d2
        {
            get { return _d2; }
            set
            {
                _d2 = value;
                OnPropertyChanged("d2");
            }
        }
        private decimal? _d2;
        #endregion

        /// <summary>
        /// Only routes changes; no calculation happens in this class. Mass and volume names go to
        /// myCals, d names go to GetAvg, and any other name does nothing beyond the base call.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            // d1 and d2 are not in this list, so editing them does not call myCals.
            if (PropertyName == "mTube1" || PropertyName == "mTubeSmpl1" || PropertyName == "Vtube1" || PropertyName == "mTube2" || PropertyName == "mTubeSmpl2" || PropertyName == "Vtube2")
            {
                myCals.Invoke(this);
            }
            if (PropertyName == "d1"||PropertyName=="d2")
            {
                GetAvg.Invoke(PropertyName);
            }
        }
    }

    [Serializable]
    public class Test020301Entry:BaseEntry
    {
        /// <summary>
        /// When true, the recalculation also fills AvgCrushConv; when false, AvgCrushConv is
        /// cleared.
        /// </summary>
        public bool IsConv
        {
            get { return _isconv; }
            set
            {
                _isconv = value;
                OnPropertyChanged("IsConv");
            }
        }
        private bool _isconv=false;


        #region 属性1

        public decimal? mBefore1
        {
            get { return _mbefore1; }
            set
            {
                _mbefore1 = value;
                OnPropertyChanged("mBefore1");
            }
        }
        private decimal? _mbefore1;


        public decimal? mAfter1
        {
            get { return _mafter1; }
            set
            {
                _mafter1 = value;
                OnPropertyChanged("mAfter1");
            }
        }
        private decimal? _mafter1;


        public decimal? Crush1
        {
            get { return _crush1; }
            set
            {
                _crush1 = value;
                OnPropertyChanged("Crush1");
            }
        }
        private decimal? _crush1;
        #endregion

        #region 属性2

        public decimal? mBefore2
        {
            get { return _mbefore2; }
            set
            {
                _mbefore2 = value;
                OnPropertyChanged("mBefore2");
            }
        }
        private decimal? _mbefore2;


        public decimal? mAfter2
        {
            get { return _mafter2; }
            set
            {
                _mafter2 = value;
                OnPropertyChanged("mAfter2");
            }
        }
        private decimal? _mafter2;


        public decimal? Crush2
        {
            get { return _crush2; }
            set
            {
                _crush2 = value;
                OnPropertyChanged("Crush2");
            }
        }
        private decimal? _crush2;
        #endregion

        #region 属性3

        public decimal? mBefore3
        {
            get { return _mbefore3; }
            set
            {
                _mbefore3 = value;
                OnPropertyChanged("mBefore3");
            }
        }
        private decimal? _mbefore3;


        public decimal? mAfter3
        {
            get { return _mafter3; }
            set
            {
                _mafter3 = value;
                OnPropertyChanged("mAfter3");
            }
        }
        private decimal? _mafter3;


        public decimal? Crush3
        {
            get { return _crush3; }
            set
            {
                _crush3 = value;
                OnPropertyChanged("Crush3");
            }
        }
        private decimal? _crush3;
        #endregion

        public decimal? AvgCrush
        {
            get { return _avgcrush; }
            set
            {
                _avgcrush = value;
                OnPropertyChanged("AvgCrush");
            }
        }
        private decimal? _avgcrush;

        public decimal? AvgCrushConv
        {
            get { return _avgcrushconv; }
            set
            {
                _avgcrushconv = value;
                OnPropertyChanged("AvgCrushConv");
            }
        }
        private decimal? _avgcrushconv;

        /// <summary>
        /// Any of the seven listed names recalculates all three trials, the average and the
        /// converted value together. Setting Crush1–3 or the averages directly does not trigger a
        /// recalculation.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "mBefore1" || propertyName == "mAfter1" || propertyName == "mBefore2" || propertyName == "mAfter2" || propertyName == "mBefore3" || propertyName == "mAfter3" || propertyName == "IsConv")
            {
                // A trial gets a value only when both masses are present and the "before" mass is
                // not zero; otherwise its result is cleared. For example, before 3000 and after
                // 450 give 450 × 100 / 3000 = 15.0.
                if (_mbefore1.HasValue && _mafter1.HasValue)
                {
                    if (_mbefore1.Value != 0)
                    {
                        _crush1 = Utlity.DataConvert.RoundNumeric(_mafter1.Value * 100 / _mbefore1.Value, 1);
                    }
                    else
                    {
                        _crush1 = null;
                    }
                }
                else
                {
                    _crush1 = null;
                }

                if (_mbefore2.HasValue && _mafter2.HasValue)
                {
                    if (_mbefore2.Value != 0)
                    {
                        _crush2 = Utlity.DataConvert.RoundNumeric(_mafter2.Value * 100 / _mbefore2.Value, 1);
                    }
                    else
                    {
                        _crush2 = null;
                    }
                }
                else
                {
                    _crush2 = null;
                }

                if (_mbefore3.HasValue && _mafter3.HasValue)
                {
                    if (_mbefore3.Value != 0)
                    {
                        _crush3 = Utlity.DataConvert.RoundNumeric(_mafter3.Value * 100 / _mbefore3.Value, 1);
                    }
                    else
                    {
                        _crush3 = null;
                    }

                }
                else
                {
                    _crush3 = null;
                }

                // Fields are written directly rather than through their properties, so no
                // OnPropertyChanged is raised here for Crush1–3, AvgCrush or AvgCrushConv.
                _avgcrush = GetAvg(_crush1, _crush2, _crush3);

                if (_isconv && _avgcrush.HasValue)
                {
                    // For example, an average of 15.0 gives 15.0 × 0.816 − 5 = 7.24, rounded to
                    // 7.2.
                    _avgcrushconv = Utlity.DataConvert.RoundNumeric(_avgcrush.Value * 0.816M - 5, 1);
                }
                else
                {
                    _avgcrushconv = null;
                }

            }
        }

        /// <summary>
        /// Averages only the trials that have values, so a missing trial does not count as zero.
        /// For example, 15.0, null and 16.2 give (15.0 + 16.2) / 2 = 15.6. A single value is
        /// returned unchanged, and three nulls give null.
        /// </summary>
        private decimal? GetAvg(decimal? crush1, decimal? crush2, decimal? crush3)
        {
            decimal? AvgCrush = null;
            if (!crush1.HasValue)
            {
                if (!crush2.HasValue)
                {
                    if (!crush3.HasValue)
                    {
                        AvgCrush = null;
                    }
                    else
                    {
                        AvgCrush = crush3;
                    }
                }
                else
                {
                    if (!crush3.HasValue)
                    {
                        AvgCrush = crush2;
                    }
                    else
                    {
                        AvgCrush = Utlity.DataConvert.RoundNumeric((crush2.Value + crush3.Value) / 2, 1);
                    }
                }
            }
            else
            {
                if (!crush2.HasValue)
                {
                    if (!crush3.HasValue)
                    {
                        AvgCrush = crush1;
                    }
                    else
                    {
                        AvgCrush = Utlity.DataConvert.RoundNumeric((crush1.Value + crush3.Value) / 2, 1);
                    }
                }
                else
                {
                    if (!crush3.HasValue)
                    {
                        AvgCrush = Utlity.DataConvert.RoundNumeric((crush1.Value + crush2.Value) / 2, 1);
                    }
                    else
                    {
                        // With all three trials present, the sum is divided by 3 and rounded to
                        // one decimal.
                        AvgCrush = Utlity.DataConvert.RoundNumeric((crush1.Value + crush2.Value + crush3.Value) / 3, 1);
                    }
                }
            }

            return AvgCrush;
        }
    }
}
