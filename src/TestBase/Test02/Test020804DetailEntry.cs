/*
 * Holds two parallel runs of an apparent-density test and derives each run's results as values are
 * entered. Every value has two properties over one field. The plain ones (Twater1, mDrySmpl1 and
 * so on) only store. The P-prefixed ones store and then call OnDetailPropertyChanged, which
 * recomputes dependents by writing further P properties, so one edit cascades: water temperature
 * to water density, the three masses to relative density, relative and water density to apparent
 * density, and both runs to their averages. RoundMode selects the lookup and formula at two of
 * those steps, and UI code is told of refreshes and over-difference messages through the
 * non-serialized delegates and the SetMsg event.
 */
using System;
using Utlity;
namespace Entry.TestBase.Test02
{
 
    [Serializable]
    public class Test020804DetailEntry:BaseEntry
    {
        #region 消息定义
        /// <summary>
        /// Text passed to SetMsg handlers when the two runs' apparent densities differ by more than
        /// 0.01 (strictly greater; a difference of exactly 0.01 is accepted).
        /// </summary>
        const string AVG_MSG1 = "两次表观密度试验结果差值＞0.01，请重新试验！";

        //UI
        [NonSerialized]
        private Test020804EntrySetStr _setMsg;

        //UI
        [NonSerialized]
        public Test020804EntryRefreshData RefreshData;
        
        //UI
        [NonSerialized]
        public Test020804EntryShowAvgMessage RefreshMsg;

        //UI
        [NonSerialized]
        public Test020804EntryRoundModeChanged RoundModeChanged;

        //UI
        public event Test020804EntrySetStr SetMsg
        {
            // Handlers are combined into the private _setMsg field, which OnDetailPropertyChanged
            // invokes with OverProofInfo only when that property is written through its setter.
            add { _setMsg += new Test020804EntrySetStr(value); }
            remove { _setMsg -= new Test020804EntrySetStr(value); }
        }

        //是否空实体
        bool _isNullEntry;

        //是否空实体
        public bool IsNullEntry
        {
            // Starts false and is only set, to true, by SetNoNull; nothing in this class clears it
            // again.
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        //修约发生了改变
        bool _isRoundModeChanged;

        //修约发生了改变
        public bool IsRoundModeChanged
        {
            // True only while OnDetailPropertyChanged handles "PRoundMode"; the PdAprt1 and
            // PdAprt2 setters read it to hold back their own notification during that window.
            get { return _isRoundModeChanged; }
            private set { _isRoundModeChanged = value; }
        }

        #endregion

        #region 变量定义
        /// <summary>
        /// Identifier fields are only stored and returned; no calculation here reads them.
        /// </summary>
        int _testdata1id;//检测数据1
        string _testserialid;//检测数据系列
        int? _testserial;//检测数据系列

        /// <summary>
        /// Run 1 inputs and results; the run 2 fields below mirror them one for one, and the
        /// calculations never mix the two runs except in the averages.
        /// </summary>
        decimal? _twater1;//水温
        decimal? _dwater1;//水的密度
        decimal? _mdrysmpl1;//干燥试样的质量
        decimal? _mwaterbottle1;//水瓶的质量
        decimal? _mwaterbottlesmpl1;//水与试样和瓶的总质量
        decimal? _daprtrelative1;//表观相对密度
        decimal? _daprt1;//表观密度

        decimal? _twater2;//水温
        decimal? _dwater2;//水的密度
        decimal? _mdrysmpl2;//干燥试样的质量
        decimal? _mwaterbottle2;//水瓶的质量
        decimal? _mwaterbottlesmpl2;//水与试样和瓶的总质量        
        decimal? _daprtrelative2;//表观相对密度
        decimal? _daprt2;//表观密度

        /// <summary>
        /// The relative-density average has no difference check, while the apparent-density average
        /// is nulled when the runs disagree (see AutodAprtAvg).
        /// </summary>
        decimal? _daprtrelativeavg;//两次表观相对密度平均数
        decimal? _daprtavg;//两次表观密度平均数，并给出超标信息

        /// <summary>
        /// False selects GetSGwMap and multiplication, true selects GetCoefCorrect and subtraction,
        /// in AutodWater1/2 and GetdAprt respectively.
        /// </summary>
        bool _roundmode = false;//修约方式
        #endregion

        #region 实体属性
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

        /// <summary>
        /// Plain setters write the field without recalculating, so values can be loaded in any
        /// order without triggering the cascade; the Auto methods also read through these getters.
        /// </summary>
        public decimal? Twater1
        {
            get { return _twater1; }
            set
            {
                _twater1 = value;
            }
        }

        public decimal? dWater1
        {
            get { return _dwater1; }
            set
            {
                _dwater1 = value;
            }
        }

        public decimal? mDrySmpl1
        {
            get { return _mdrysmpl1; }
            set
            {
                _mdrysmpl1 = value;
            }
        }

        public decimal? mWaterBottle1
        {
            get { return _mwaterbottle1; }
            set
            {
                _mwaterbottle1 = value;
            }
        }

        public decimal? mWaterBottleSmpl1
        {
            get { return _mwaterbottlesmpl1; }
            set
            {
                _mwaterbottlesmpl1 = value;
            }
        }

        public decimal? dAprtRelative1
        {
            get { return _daprtrelative1; }
            set
            {
                _daprtrelative1 = value;
            }
        }

        public decimal? dAprt1
        {
            get { return _daprt1; }
            set
            {
                _daprt1 = value;
            }
        }

        public decimal? Twater2
        {
            get { return _twater2; }
            set
            {
                _twater2 = value;
            }
        }

        public decimal? dWater2
        {
            get { return _dwater2; }
            set
            {
                _dwater2 = value;
            }
        }

        public decimal? mDrySmpl2
        {
            get { return _mdrysmpl2; }
            set
            {
                _mdrysmpl2 = value;
            }
        }

        public decimal? mWaterBottle2
        {
            get { return _mwaterbottle2; }
            set
            {
                _mwaterbottle2 = value;
            }
        }

        public decimal? mWaterBottleSmpl2
        {
            get { return _mwaterbottlesmpl2; }
            set
            {
                _mwaterbottlesmpl2 = value;
            }
        }

        public decimal? dAprtRelative2
        {
            get { return _daprtrelative2; }
            set
            {
                _daprtrelative2 = value;
            }
        }

        public decimal? dAprt2
        {
            get { return _daprt2; }
            set
            {
                _daprt2 = value;
            }
        }

        public decimal? dAprtRelativeAvg
        {
            get { return _daprtrelativeavg; }
            set
            {
                _daprtrelativeavg = value;
            }
        }

        public decimal? dAprtAvg
        {
            get { return _daprtavg; }
            set
            {
                _daprtavg = value;
            }
        }


        /// <summary>
        /// 水温
        /// </summary>
        public decimal? PTwater1
        {
            // Writing a P property stores the value and starts the recalculation chain; setting it
            // to null propagates nulls down to the averages.
            get { return _twater1; }
            set
            {
                _twater1 = value;
                OnDetailPropertyChanged("PTwater1");
            }
        }

        /// <summary>
        /// 水的密度
        /// </summary>
        public decimal? PdWater1
        {
            get { return _dwater1; }
            set
            {
                _dwater1 = value;
                OnDetailPropertyChanged("PdWater1");
            }
        }

        /// <summary>
        /// 干燥试样的质量
        /// </summary>
        public decimal? PmDrySmpl1
        {
            get { return _mdrysmpl1; }
            set
            {
                _mdrysmpl1 = value;
                OnDetailPropertyChanged("PmDrySmpl1");
            }
        }

        /// <summary>
        /// 水瓶质量
        /// </summary>
        public decimal? PmWaterBottle1
        {
            get { return _mwaterbottle1; }
            set
            {
                _mwaterbottle1 = value;
                OnDetailPropertyChanged("PmWaterBottle1");
            }
        }

        /// <summary>
        /// 水与试样和瓶的总质量
        /// </summary>
        public decimal? PmWaterBottleSmpl1
        {
            get { return _mwaterbottlesmpl1; }
            set
            {
                _mwaterbottlesmpl1 = value;
                OnDetailPropertyChanged("PmWaterBottleSmpl1");
            }
        }

        /// <summary>
        /// 表观相对密度
        /// </summary>
        public decimal? PdAprtRelative1
        {
            get { return _daprtrelative1; }
            set
            {
                _daprtrelative1 = value;
                OnDetailPropertyChanged("PdAprtRelative1");
            }
        }

        /// <summary>
        /// 表观密度
        /// </summary>
        public decimal? PdAprt1
        {
            get { return _daprt1; }
            set
            {
                _daprt1 = value;
                // Suppressed during a round-mode change so the average is not recomputed with one
                // run under the new mode and the other still under the old one.
                if (!IsRoundModeChanged)
                {
                    OnDetailPropertyChanged("PdAprt1");
                }
            }
        }

        /// <summary>
        /// 水温
        /// </summary>
        public decimal? PTwater2
        {
            get { return _twater2; }
            set
            {
                _twater2 = value;
                OnDetailPropertyChanged("PTwater2");
            }
        }

        /// <summary>
        /// 水的密度
        /// </summary>
        public decimal? PdWater2
        {
            get { return _dwater2; }
            set
            {
                _dwater2 = value;
                OnDetailPropertyChanged("PdWater2");
            }
        }

        /// <summary>
        /// 干燥试样的质量
        /// </summary>
        public decimal? PmDrySmpl2
        {
            get { return _mdrysmpl2; }
            set
            {
                _mdrysmpl2 = value;
                OnDetailPropertyChanged("PmDrySmpl2");
            }
        }

        /// <summary>
        /// 水瓶质量
        /// </summary>
        public decimal? PmWaterBottle2
        {
            get { return _mwaterbottle2; }
            set
            {
                _mwaterbottle2 = value;
                OnDetailPropertyChanged("PmWaterBottle2");
            }
        }

        /// <summary>
        /// 水与试样和瓶的总质量
        /// </summary>
        public decimal? PmWaterBottleSmpl2
        {
            get { return _mwaterbottlesmpl2; }
            set
            {
                _mwaterbottlesmpl2 = value;
                OnDetailPropertyChanged("PmWaterBottleSmpl2");
            }
        }

        /// <summary>
        /// 表观相对密度
        /// </summary>
        public decimal? PdAprtRelative2
        {
            get { return _daprtrelative2; }
            set
            {
                _daprtrelative2 = value;
                OnDetailPropertyChanged("PdAprtRelative2");
            }
        }

        /// <summary>
        /// 表观密度
        /// </summary>
        public decimal? PdAprt2
        {
            get { return _daprt2; }
            set
            {
                _daprt2 = value;
                if (!IsRoundModeChanged)
                {
                    OnDetailPropertyChanged("PdAprt2");
                }
            }
        }

        /// <summary>
        /// 两次表观相对密度平均数
        /// </summary>
        public decimal? PdAprtRelativeAvg
        {
            // Writes no notification, so the cascade ends here; nothing further depends on the
            // averages.
            get { return _daprtrelativeavg; }
            set
            {
                _daprtrelativeavg = value;
            }
        }

        /// <summary>
        /// 两次表观密度平均数，并给出超标信息
        /// </summary>
        public decimal? PdAprtAvg
        {
            get { return _daprtavg; }
            set
            {
                _daprtavg = value;
            }
        }

        public bool RoundMode
        {
            get { return _roundmode; }
            set
            {
                _roundmode = value;
            }
        }

        /// <summary>
        /// Unlike RoundMode, this setter reruns the water-density, apparent-density and average
        /// calculations under the new mode.
        /// </summary>
        public bool PRoundMode
        {
            get { return _roundmode; }
            set
            {
                _roundmode = value;
                OnDetailPropertyChanged("PRoundMode");
            }
        }

        string _overProofInfo;
        /// <summary>
        /// Setting it notifies, which forwards the text to SetMsg handlers; AutodAprtAvg clears it
        /// first, so handlers also receive an empty string on every recompute.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }
        }

        #endregion

        #region     实体属性改变后发生的变化
        /// <summary>
        /// Dispatches on the property name to the recalculations that depend on it. Each
        /// recalculation writes a P property, which re-enters this method, so one edit walks the
        /// whole dependency chain recursively. Example: setting PmDrySmpl1 leads to
        /// AutodAprtRelative1, then PdAprtRelative1 leads to AutodAprt1 and AutodAprtRelativeAvg,
        /// then PdAprt1 leads to AutodAprtAvg, and finally OverProofInfo reaches _setMsg.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PTwater1")
                {
                    AutodWater1();
                }

                if (propertyName == "PTwater2")
                {
                    AutodWater2();
                }

                // The flag blocks the PdAprt1/PdAprt2 notifications while both water densities and
                // apparent densities are redone, so AutodAprtAvg is called once here, after both
                // runs carry new-mode values.
                if (propertyName == "PRoundMode")
                {
                    IsRoundModeChanged = true;
                    AutodWater1();
                    AutodWater2();
                    AutodAprtAvg();
                    IsRoundModeChanged = false;
                }

                if (propertyName == "PmDrySmpl1" || propertyName == "PmWaterBottle1" || propertyName == "PmWaterBottleSmpl1")
                {
                    AutodAprtRelative1();
                }

                if (propertyName == "PmDrySmpl2" || propertyName == "PmWaterBottle2" || propertyName == "PmWaterBottleSmpl2")
                {
                    AutodAprtRelative2();
                }

                if (propertyName == "PdAprtRelative1" || propertyName == "PdWater1")
                {
                    AutodAprt1();
                }

                if (propertyName == "PdAprtRelative2" || propertyName == "PdWater2")
                {
                    AutodAprt2();
                }

                if (propertyName == "PdAprtRelative1" || propertyName == "PdAprtRelative2")
                {
                    AutodAprtRelativeAvg();
                }

                if (propertyName == "PdAprt1" || propertyName == "PdAprt2")
                {
                    AutodAprtAvg();
                }
                
                // Runs after the recalculations so listeners see updated values; because every
                // nested setter also passes through here, one edit can raise RefreshData many
                // times.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();

                // Only a write to OverProofInfo forwards its text; the other branches above can
                // still reach this point through nested calls that set it.
                if (propertyName == "OverProofInfo")
                {
                    if (_setMsg != null)
                    {
                        _setMsg(OverProofInfo);
                    }
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();
            }
            catch (Exception ex)
            {
                // The error is logged with its message and stack trace, then passed on to
                // whichever setter started the change.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// With no temperature the water density becomes null, which in turn nulls the run's
        /// apparent density through AutodAprt1.
        /// </summary>
        private void AutodWater1()//水温
        {
            if (Twater1 != null)
            {
                ISGwMapCache cs = new CorrectCache010102();
                // RoundMode only chooses which CorrectCache010102 lookup supplies the density for
                // the given temperature; a fresh cache object is created on each call.
                if (RoundMode)
                {
                    PdWater1 = cs.GetCoefCorrect(Twater1.Value);
                }
                else
                {
                    PdWater1 = cs.GetSGwMap(Twater1.Value);
                }
            }
            else
            {
                PdWater1 = null;
            }
        }

        private void AutodWater2()//水温
        {
            if (Twater2 != null)
            {
                ISGwMapCache cs = new CorrectCache010102();
                if (RoundMode)
                {
                    PdWater2 = cs.GetCoefCorrect(Twater2.Value);
                }
                else
                {
                    PdWater2 = cs.GetSGwMap(Twater2.Value);
                }
            }
            else
            {
                PdWater2 = null;
            }
        }

        /// <summary>
        /// Needs all three masses; the zero-denominator test avoids a decimal division by zero, and
        /// any missing input yields null.
        /// </summary>
        private void AutodAprtRelative1()//表观相对密度
        {
            // Example: ms 500, m2 1200, m3 1510 gives a denominator of 500 + 1200 − 1510 = 190 and
            // a ratio of 500 / 190 = 2.6315…, which RoundNumeric then receives with 3.
            if (mDrySmpl1 != null && mWaterBottle1 != null && mWaterBottleSmpl1 != null && (mDrySmpl1.Value + mWaterBottle1.Value - mWaterBottleSmpl1.Value) != 0)
            {
                PdAprtRelative1 = DataConvert.RoundNumeric(GetdAprtRelative(mDrySmpl1.Value, mWaterBottle1.Value, mWaterBottleSmpl1.Value), 3);//按照d=ms/(ms+m2-m3)计算表观相对密度
            }
            else
            {
                PdAprtRelative1 = null;
            }
        }

        private void AutodAprtRelative2()//表观相对密度
        {
            if (mDrySmpl2 != null && mWaterBottle2 != null && mWaterBottleSmpl2 != null && (mDrySmpl2.Value + mWaterBottle2.Value - mWaterBottleSmpl2.Value) != 0)
            {
                PdAprtRelative2 = DataConvert.RoundNumeric(GetdAprtRelative(mDrySmpl2.Value, mWaterBottle2.Value, mWaterBottleSmpl2.Value), 3);//按照d=ms/(ms+m2-m3)计算表观相对密度
            }
            else
            {
                PdAprtRelative2 = null;
            }
        }

        /// <summary>
        /// Computes ms / (ms + m2 − m3); callers must guarantee the denominator is non-zero, as
        /// AutodAprtRelative1/2 do.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdAprtRelative = (mds, mwb, mwbs) => { return mds / (mds + mwb - mwbs); };

        /// <summary>
        /// Runs whenever the relative density or the water density of run 1 changes; either being
        /// null clears the result.
        /// </summary>
        private void AutodAprt1()//表观密度
        {
            if (dAprtRelative1 != null && dWater1 != null)
            {
                PdAprt1 = DataConvert.RoundNumeric(GetdAprt(dAprtRelative1.Value, dWater1.Value, RoundMode), 3);//根据修约方式，计算表观密度
            }
            else
            {
                PdAprt1 = null;
            }
        }

        private void AutodAprt2()//表观密度
        {
            if (dAprtRelative2 != null && dWater2 != null)
            {
                PdAprt2 = DataConvert.RoundNumeric(GetdAprt(dAprtRelative2.Value, dWater2.Value, RoundMode), 3);//根据修约方式，计算表观密度
            }
            else
            {
                PdAprt2 = null;
            }
        }

        /// <summary>
        /// Example with a relative density of 2.632 and a water density of 0.997: with RoundMode
        /// false, 2.632 × 0.997 = 2.624104; with RoundMode true, 2.632 − 0.997 = 1.635.
        /// </summary>
        Func<decimal, decimal, bool, decimal> GetdAprt = (ar, w, rm) => { return rm ? ar - w : ar * w; };//根据修约和不修约的公式计算表观密度

        /// <summary>
        /// When only one run has a value, that value is used alone; when both are null the average
        /// is null.
        /// </summary>
        private void AutodAprtRelativeAvg()//表观相对密度平均数
        {
            if (dAprtRelative1 == null && dAprtRelative2 != null)
            {
                PdAprtRelativeAvg = DataConvert.RoundNumeric(dAprtRelative2.Value, 3);
            }
            else if (dAprtRelative1 != null && dAprtRelative2 == null)
            {
                PdAprtRelativeAvg = DataConvert.RoundNumeric(dAprtRelative1.Value, 3);
            }
            else if (dAprtRelative1 != null && dAprtRelative2 != null)
            {
                PdAprtRelativeAvg = DataConvert.RoundNumeric(GetAvg(dAprtRelative1.Value, dAprtRelative2.Value), 3);
            }
            else
            {
                PdAprtRelativeAvg = null;
            }
        }

        /// <summary>
        /// Clearing OverProofInfo first means a stale message is withdrawn whenever the runs come
        /// back within tolerance or one of them is removed.
        /// </summary>
        private void AutodAprtAvg()//表观密度平均数
        {
            OverProofInfo = string.Empty;
            if (dAprt1 == null && dAprt2 != null)
            {
                PdAprtAvg = DataConvert.RoundNumeric(dAprt2.Value, 3);
            }
            else if (dAprt1 != null && dAprt2 == null)
            {
                PdAprtAvg = DataConvert.RoundNumeric(dAprt1.Value, 3);
            }
            else if (dAprt1 != null && dAprt2 != null)
            {
                // Example: 2.624 and 2.640 differ by 0.016 > 0.01, so the average is null and the
                // message is set; 2.624 and 2.630 differ by 0.006, giving (2.624 + 2.630) / 2 =
                // 2.627.
                if (GetIsOverDiff(dAprt1.Value, dAprt2.Value))//如果超差
                {
                    PdAprtAvg = null;
                    OverProofInfo = AVG_MSG1;
                }
                else
                {
                    PdAprtAvg = DataConvert.RoundNumeric(GetAvg(dAprt1.Value, dAprt2.Value), 3);
                }
            }
            else
            {
                PdAprtAvg = null;
            }
        }

        Func<decimal, decimal, decimal> GetAvg = (v1, v2) => { return (v1 + v2) / 2; };//获取平均值

        /// <summary>
        /// Compares the absolute difference, so the order of the two runs does not matter.
        /// </summary>
        Func<decimal, decimal, bool> GetIsOverDiff = (v1, v2) => { return Math.Abs(v1 - v2) > 0.01M; };//检测是否超差
        #endregion

        #region 检测空的方法

        void CheckNull()
        {
        }

        /// <summary>
        /// This is the only writer of IsNullEntry.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
        #endregion



        /// <summary>
        /// All fields start at their defaults (nulls, false), so nothing is calculated until a P
        /// property is set.
        /// </summary>
        public Test020804DetailEntry()
        {
        }
    }
}
