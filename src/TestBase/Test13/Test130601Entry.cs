/*
 * Manages a data-entry sheet of grouped detail rows together with a set of header values computed
 * from one another. Writing a P-prefixed property raises OnPropertyChanged with its name, and
 * OnValueChangedCals matches those names to chain the calculations. PT gives PRt through
 * CorrectCache130601. PSpeedWater, with either PGradient or PDepth and PhDiff, gives PCoefPerm.
 * PCoefPerm times PRt gives PCoefPerm20, and PCoefPerm20 or the raw inputs give PPermRate20. The
 * five 50 mm/s speeds are summarized into AvgValue, MaxValue and MinValue. Changing
 * PIsUseCurrentmeter copies the flag into every stored and current detail row and then calls the
 * SetColumns and RefreshData callbacks.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 《表面流速系数计算样本检测》记录表数据录入Entry
    /// </summary>
    [Serializable]
    public class Test130601Entry : TestGroupEntry<Test130601DetailEntry>
    {
        /// <summary>
        /// Sets up a limited group sheet of at most GROUP_COUNT groups, each holding DETAIL_COUNT
        /// detail rows.
        /// </summary>
        public Test130601Entry()
            : base()
        {
            // These are set before the other constructor calls InitDataSource, because InitCurrent
            // reads GroupSize to decide how many rows to create.
            this.IsLimitedGroup = true;
            this.MaxGroup = GROUP_COUNT;
            this.GroupSize = DETAIL_COUNT;
        }

        /// <summary>
        /// The data source is built after the callbacks are stored, because InitCurrent subscribes
        /// each new row to RefreshData as it is at that moment.
        /// </summary>
        public Test130601Entry(Action refreshData, Action setColumns)
            : this()
        {
            this.RefreshData = refreshData;
            this.SetColumns = setColumns;
            this.InitDataSource();
        }

        /// <summary>
        /// GroupSize is taken from DETAIL_COUNT, so InitCurrent creates 5 rows per call; MaxGroup
        /// is taken from GROUP_COUNT.
        /// </summary>
        public const int DETAIL_COUNT = 5;

        public const int GROUP_COUNT = 5;

        /// <summary>
        /// Divides speed by gradient and is used for PCoefPerm when PGradient is set, for example
        /// 0.5 / 0.25 = 2.00. Like the other formula delegates, it is called only from
        /// OnValueChangedCals, which checks every divisor before the call.
        /// </summary>
        public Func<decimal, decimal, decimal> GetCoefPerm1 = (arg1, arg2) =>
        {
            return arg1 / arg2;
        };

        /// <summary>
        /// Multiplies speed by depth and divides by head difference; it is used for PCoefPerm when
        /// PGradient is null, for example 0.6 × 0.3 / 0.09 = 2.00.
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetCoefPerm2 = (arg1, arg2, arg3) =>
        {
            return arg1 * arg2 / arg3;
        };

        /// <summary>
        /// Product of PCoefPerm and PRt, for example 2.00 × 1.05 = 2.10.
        /// </summary>
        public Func<decimal, decimal, decimal> GetCoefPerm20 = (arg1, arg2) =>
        {
            return arg1 * arg2;
        };

        /// <summary>
        /// PCoefPerm20 divided by PDepth, used whenever PDepth is set, for example 2.10 / 0.30 =
        /// 7.00.
        /// </summary>
        public Func<decimal, decimal, decimal> GetPermRate20Fst = (arg1, arg2) =>
        {
            return arg1 / arg2;
        };

        /// <summary>
        /// Speed times PRt divided by PhDiff, used for PPermRate20 only when PDepth is null, for
        /// example 0.6 × 1.05 / 0.09 = 7.00.
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetPermRate20Snd = (arg1, arg2, arg3) =>
        {
            return arg1 * arg2 / arg3;
        };

        /// <summary>
        /// Not serialized, so it is null after deserialization until reassigned;
        /// InitDetailPIsUseCurrentmeter checks it for null before calling.
        /// </summary>
        [NonSerialized]
        public Action SetColumns;

        private string _TestSerialID;
        /// <summary>
        /// 试验序列号
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _TestSerialID;
            }
            set
            {
                _TestSerialID = value;
            }
        }

        /// <summary>
        /// Defaults to false; InitItem copies it into each new detail row.
        /// </summary>
        private bool _isusecurrentmeter = false;
        /// <summary>
        /// 是否是采用旋桨流速仪测量所得数据
        /// </summary>
        public bool IsUseCurrentmeter
        {
            get { return _isusecurrentmeter; }
            set { _isusecurrentmeter = value; }
        }

        /// <summary>
        /// The five speeds feed only the AvgValue, MaxValue and MinValue summary.
        /// </summary>
        private decimal? _speed50mm1;
        /// <summary>
        /// 50mm/s速度1
        /// </summary>
        public decimal? Speed50mm1
        {
            get { return _speed50mm1; }
            set { _speed50mm1 = value; }
        }

        private decimal? _speed50mm2;
        /// <summary>
        /// 50mm/s速度2
        /// </summary>
        public decimal? Speed50mm2
        {
            get { return _speed50mm2; }
            set { _speed50mm2 = value; }
        }

        private decimal? _speed50mm3;
        /// <summary>
        /// 50mm/s速度3
        /// </summary>
        public decimal? Speed50mm3
        {
            get { return _speed50mm3; }
            set { _speed50mm3 = value; }
        }

        private decimal? _speed50mm4;
        /// <summary>
        /// 50mm/s速度4
        /// </summary>
        public decimal? Speed50mm4
        {
            get { return _speed50mm4; }
            set { _speed50mm4 = value; }
        }

        private decimal? _speed50mm5;
        /// <summary>
        /// 50mm/s速度5
        /// </summary>
        public decimal? Speed50mm5
        {
            get { return _speed50mm5; }
            set { _speed50mm5 = value; }
        }

        /// <summary>
        /// AvgValue, MaxValue and MinValue are written by OnValueChangedCals through their plain
        /// properties, so those writes raise no OnPropertyChanged.
        /// </summary>
        private decimal? _avgvalue;
        /// <summary>
        /// 50mm/s均值
        /// </summary>
        public decimal? AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        private decimal? _maxvalue;
        /// <summary>
        /// 50mm/s最大值
        /// </summary>
        public decimal? MaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        private decimal? _minvalue;
        /// <summary>
        /// 50mm/s最小值
        /// </summary>
        public decimal? MinValue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }

        private decimal? _t;
        /// <summary>
        /// 水温
        /// </summary>
        public decimal? T
        {
            get { return _t; }
            set { _t = value; }
        }

        /// <summary>
        /// Derived from PT by OnValueChangedCals; it is an input both to PCoefPerm20 and to the
        /// PhDiff form of PPermRate20.
        /// </summary>
        private decimal? _rt;
        /// <summary>
        /// 水温修正系数
        /// </summary>
        public decimal? Rt
        {
            get { return _rt; }
            set { _rt = value; }
        }

        private decimal? _speedwater;
        /// <summary>
        /// 观提测速
        /// </summary>
        public decimal? SpeedWater
        {
            get { return _speedwater; }
            set { _speedwater = value; }
        }

        /// <summary>
        /// Whether this is null decides which formula PCoefPerm uses: null selects the form based
        /// on depth and head difference.
        /// </summary>
        private decimal? _gradient;
        /// <summary>
        /// 坡度
        /// </summary>
        public decimal? Gradient
        {
            get { return _gradient; }
            set { _gradient = value; }
        }

        private decimal? _depth;
        /// <summary>
        /// 水深
        /// </summary>
        public decimal? Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        private decimal? _hdiff;
        /// <summary>
        /// 水头高度差
        /// </summary>
        public decimal? hDiff
        {
            get { return _hdiff; }
            set { _hdiff = value; }
        }

        private decimal? _coefperm;
        /// <summary>
        /// 径流系数
        /// </summary>
        public decimal? CoefPerm
        {
            get { return _coefperm; }
            set { _coefperm = value; }
        }

        private decimal? _coefperm20;
        /// <summary>
        /// 20℃时径流系数
        /// </summary>
        public decimal? CoefPerm20
        {
            get { return _coefperm20; }
            set { _coefperm20 = value; }
        }

        private decimal? _permrate20;
        /// <summary>
        /// 20℃时径流系数比
        /// </summary>
        public decimal? PermRate20
        {
            get { return _permrate20; }
            set { _permrate20 = value; }
        }

        /// <summary>
        /// 是否是采用旋桨流速仪测量所得数据
        /// </summary>
        public bool PIsUseCurrentmeter
        {
            get { return _isusecurrentmeter; }
            set
            {
                _isusecurrentmeter = value;
                this.OnPropertyChanged("PIsUseCurrentmeter");
            }
        }

        /// <summary>
        /// 50mm/s速度1
        /// </summary>
        public decimal? PSpeed50mm1
        {
            get { return _speed50mm1; }
            set
            {
                _speed50mm1 = value;
                this.OnPropertyChanged("PSpeed50mm1");
            }
        }

        /// <summary>
        /// 50mm/s速度2
        /// </summary>
        public decimal? PSpeed50mm2
        {
            get { return _speed50mm2; }
            set
            {
                _speed50mm2 = value;
                this.OnPropertyChanged("PSpeed50mm2");
            }
        }

        /// <summary>
        /// 50mm/s速度3
        /// </summary>
        public decimal? PSpeed50mm3
        {
            get { return _speed50mm3; }
            set
            {
                _speed50mm3 = value;
                this.OnPropertyChanged("PSpeed50mm3");
            }
        }

        /// <summary>
        /// 50mm/s速度4
        /// </summary>
        public decimal? PSpeed50mm4
        {
            get { return _speed50mm4; }
            set
            {
                _speed50mm4 = value;
                this.OnPropertyChanged("PSpeed50mm4");
            }
        }

        /// <summary>
        /// 50mm/s速度5
        /// </summary>
        public decimal? PSpeed50mm5
        {
            get { return _speed50mm5; }
            set
            {
                _speed50mm5 = value;
                this.OnPropertyChanged("PSpeed50mm5");
            }
        }

        /// <summary>
        /// 50mm/s均值
        /// </summary>
        public decimal? PAvgValue
        {
            get { return _avgvalue; }
            set
            {
                _avgvalue = value;
                this.OnPropertyChanged("PAvgValue");
            }
        }

        /// <summary>
        /// 50mm/s最大值
        /// </summary>
        public decimal? PMaxValue
        {
            get { return _maxvalue; }
            set
            {
                _maxvalue = value;
                this.OnPropertyChanged("PMaxValue");
            }
        }

        /// <summary>
        /// 50mm/s最小值
        /// </summary>
        public decimal? PMinValue
        {
            get { return _minvalue; }
            set
            {
                _minvalue = value;
                this.OnPropertyChanged("PMinValue");
            }
        }

        /// <summary>
        /// 水温
        /// </summary>
        public decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                this.OnPropertyChanged("PT");
            }
        }

        /// <summary>
        /// 水温修正系数
        /// </summary>
        public decimal? PRt
        {
            get { return _rt; }
            set
            {
                _rt = value;
                this.OnPropertyChanged("PRt");
            }
        }

        /// <summary>
        /// 观提测速
        /// </summary>
        public decimal? PSpeedWater
        {
            get { return _speedwater; }
            set
            {
                _speedwater = value;
                this.OnPropertyChanged("PSpeedWater");
            }
        }

        /// <summary>
        /// 坡度
        /// </summary>
        public decimal? PGradient
        {
            get { return _gradient; }
            set
            {
                _gradient = value;
                this.OnPropertyChanged("PGradient");
            }
        }

        /// <summary>
        /// 水深
        /// </summary>
        public decimal? PDepth
        {
            get { return _depth; }
            set
            {
                _depth = value;
                this.OnPropertyChanged("PDepth");
            }
        }

        /// <summary>
        /// 水头高度差
        /// </summary>
        public decimal? PhDiff
        {
            get { return _hdiff; }
            set
            {
                _hdiff = value;
                this.OnPropertyChanged("PhDiff");
            }
        }

        /// <summary>
        /// 径流系数
        /// </summary>
        public decimal? PCoefPerm
        {
            get { return _coefperm; }
            set
            {
                _coefperm = value;
                this.OnPropertyChanged("PCoefPerm");
            }
        }

        /// <summary>
        /// 20℃时径流系数
        /// </summary>
        public decimal? PCoefPerm20
        {
            get { return _coefperm20; }
            set
            {
                _coefperm20 = value;
                this.OnPropertyChanged("PCoefPerm20");
            }
        }

        /// <summary>
        /// 20℃时径流系数比
        /// </summary>
        public decimal? PPermRate20
        {
            get { return _permrate20; }
            set
            {
                _permrate20 = value;
                this.OnPropertyChanged("PPermRate20");
            }
        }

        /// <summary>
        /// Pushes the header flag into every detail row, first those stored in DataSource under
        /// each group serial and then those in Current. The callbacks run only after all rows are
        /// updated, so SetColumns and RefreshData see the new flag. Errors are logged and rethrown.
        /// </summary>
        private void InitDetailPIsUseCurrentmeter()
        {
            try
            {
                foreach (int serial in this.DataSource.Keys)
                {
                    foreach (Test130601DetailEntry entry in this.DataSource[serial])
                    {
                        // Uses the P-prefixed setter, so each row raises its own change
                        // notification.
                        entry.PIsUseCurrentmeter = this.PIsUseCurrentmeter;
                    }
                }

                foreach (Test130601DetailEntry entry in this.Current)
                {
                    entry.PIsUseCurrentmeter = this.PIsUseCurrentmeter;
                }


                if (SetColumns != null)
                {
                    SetColumns();
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Calls the base first, then every block whose names match. One name can match several
        /// blocks, and they run top to bottom, so a later block may read a value that an earlier
        /// block wrote in the same call.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PIsUseCurrentmeter")
            {
                this.InitDetailPIsUseCurrentmeter();
            }

            if (propertyName == "PT")
            {
                if (this.PT != null)
                {
                    CorrectCache130601 crp = new CorrectCache130601();
                    // A new CorrectCache130601 is created for each lookup and maps PT to the
                    // correction stored in PRt; a cleared PT clears PRt.
                    this.PRt = crp.GetTWaterCorrect(this.PT.Value);
                }
                else
                {
                    this.PRt = null;
                }
            }

            if (propertyName == "PGradient" || propertyName == "PSpeedWater" || propertyName == "PDepth" || propertyName == "PhDiff")
            {
                // A null PGradient selects SpeedWater × Depth / hDiff, with 2 passed as digits to
                // DataConvert.RoundNumeric, for example 0.6 × 0.3 / 0.09 = 2.00. Any missing
                // input, or a zero hDiff, clears PCoefPerm.
                if (this.PGradient == null)
                {
                    if (this.PSpeedWater != null && this.PDepth != null && this.PhDiff != null && this.PhDiff.Value != 0)
                    {
                        this.PCoefPerm = DataConvert.RoundNumeric(this.GetCoefPerm2(this.PSpeedWater.Value, this.PDepth.Value, this.PhDiff.Value), 2);
                    }
                    else
                    {
                        this.PCoefPerm = null;
                    }
                }
                else
                {
                    // A set PGradient selects SpeedWater / Gradient, for example 0.5 / 0.25 =
                    // 2.00, and PDepth and PhDiff are ignored in this branch. A missing speed or a
                    // zero gradient clears the result instead of dividing.
                    if (this.PSpeedWater != null && this.PGradient != 0)
                    {
                        this.PCoefPerm = DataConvert.RoundNumeric(this.GetCoefPerm1(this.PSpeedWater.Value, this.PGradient.Value), 2);
                    }
                    else
                    {
                        this.PCoefPerm = null;
                    }
                }
            }

            // Needs both PCoefPerm and PRt, for example 2.00 × 1.05 = 2.10. This block must stay
            // above the PPermRate20 block: a PRt change matches both blocks, and the PDepth branch
            // below reads the PCoefPerm20 written here.
            if (propertyName == "PCoefPerm" || propertyName == "PRt")
            {
                if (this.PRt != null && this.PCoefPerm != null)
                {
                    this.PCoefPerm20 = DataConvert.RoundNumeric(this.GetCoefPerm20(this.PCoefPerm.Value, this.PRt.Value), 2);
                }
                else
                {
                    this.PCoefPerm20 = null;
                }
            }

            if (propertyName == "PCoefPerm20" || propertyName == "PDepth" || propertyName == "PhDiff" || propertyName == "PRt" || propertyName == "PSpeedWater")
            {
                // A present PDepth always selects PCoefPerm20 / PDepth, even when PhDiff is also
                // set, for example 2.10 / 0.30 = 7.00. A zero depth or a missing PCoefPerm20
                // clears the result.
                if (this.PDepth != null)
                {
                    if (this.PCoefPerm20 != null && this.PDepth != 0)
                    {
                        this.PPermRate20 = DataConvert.RoundNumeric(this.GetPermRate20Fst(this.PCoefPerm20.Value, this.PDepth.Value), 2);
                    }
                    else
                    {
                        this.PPermRate20 = null;
                    }
                }
                else
                {
                    // Without PDepth, the rate comes from SpeedWater × Rt / hDiff, for example 0.6
                    // × 1.05 / 0.09 = 7.00. A missing PhDiff, speed or PRt, or a zero PhDiff,
                    // clears it.
                    if (this.PhDiff != null)
                    {
                        if (this.PSpeedWater != null && this.PRt != null && this.PhDiff != null && this.PhDiff.Value != 0)
                        {
                            this.PPermRate20 = DataConvert.RoundNumeric(this.GetPermRate20Snd(this.PSpeedWater.Value, this.PRt.Value, this.PhDiff.Value), 2);
                        }
                        else
                        {
                            this.PPermRate20 = null;
                        }
                    }
                    else
                    {
                        this.PPermRate20 = null;
                    }
                }
            }

            if (propertyName == "PSpeed50mm1" || propertyName == "PSpeed50mm2" || propertyName == "PSpeed50mm3"
                || propertyName == "PSpeed50mm4" || propertyName == "PSpeed50mm5")
            {
                // All five readings go into one list, with empty ones as null, and
                // TestCalculate.GetAve produces the average; a null average clears all three
                // summary values.
                List<decimal?> valueList = new List<decimal?>();
                valueList.Add(this.PSpeed50mm1);
                valueList.Add(this.PSpeed50mm2);
                valueList.Add(this.PSpeed50mm3);
                valueList.Add(this.PSpeed50mm4);
                valueList.Add(this.PSpeed50mm5);
                decimal? ave = TestCalculate.GetAve(valueList);

                if (ave == null)
                {
                    this.AvgValue = null;
                    this.MaxValue = null;
                    this.MinValue = null;
                }
                else
                {
                    // The average is rounded with 0 digits. Max and Min come from LINQ over
                    // decimal?, which skips null entries; for example, readings of 48 and 52 with
                    // three empty give a MaxValue of 52 and a MinValue of 48.
                    this.AvgValue = DataConvert.RoundNumeric(ave.Value, 0);
                    this.MaxValue = valueList.Max();
                    this.MinValue = valueList.Min();
                }
            }

        }

        /// <summary>
        /// Appends GroupSize new detail rows to Current. The += copies the invocation list of this
        /// entry's RefreshData as it is now, so a later reassignment of RefreshData does not reach
        /// rows already created.
        /// </summary>
        public override void InitCurrent()
        {

            for (int tSerial = 0; tSerial < this.GroupSize; tSerial++)
            {
                Test130601DetailEntry entry = new Test130601DetailEntry();
                entry.RefreshData += this.RefreshData;
                this.Current.Add(entry);
            }
        }

        /// <summary>
        /// Copies the flag through the plain property, so no notification is raised, then stamps
        /// the row with the group and row serials given by the caller.
        /// </summary>
        public override void InitItem(Test130601DetailEntry t, int gSerial, int tSerial)
        {
            t.IsUseCurrentmeter = this.IsUseCurrentmeter;

            t.GroupSerial = gSerial;
            t.TestSerial = tSerial;
        }

        /// <summary>
        /// Adds nothing beyond calling the TestGroupEntry SaveCurrent.
        /// </summary>
        public void SaveCurrent()
        {
            base.SaveCurrent();
        }

    }
}
