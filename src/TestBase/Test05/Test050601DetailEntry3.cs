/*
 * Derives results from two sets of readings, Po and Pg, each taken as two values plus an optional
 * third. GetAvgPoORPg averages a set, checks the pair's relative spread, and when the spread is
 * too wide shows the third input and tries a pair built from the third value. Each average is
 * looked up on a spline through CurvePoints, giving A1 for Po and C for Pg, and A is A1 minus C. A
 * spread failure stores a warning in OverProofInfo, which is passed to SetMsg subscribers.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// JT050601:水泥混凝土拌合物表观密度
    /// </summary>
    [Serializable]
    public class Test050601DetailEntry3 : BaseEntry
    {
        private const string Msg1 = "混凝土拌合物含气量试验结果超差，请重新试验!";
        private const string Msg2 = "集料含气量试验结果超差，请重新试验!";
        /// <summary>
        /// The fewest curve points for which the spline lookup is tried; with fewer, A1 and C are
        /// set to null.
        /// </summary>
        private const int MIN_POINTS_COUNT = 3;

        /// <summary>
        /// These delegate fields are NonSerialized, so callbacks are not carried through
        /// serialization and must be assigned again afterwards.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        [NonSerialized]
        public Action<bool> SetPo3;
        [NonSerialized]
        public Action<bool> SetPg3;
        [NonSerialized]
        private Action<string> setMsg;
        public event Action<string> SetMsg
        {
            add { setMsg = (Action<string>)Delegate.Combine(setMsg, value); }
            remove { setMsg = (Action<string>)Delegate.Remove(setMsg, value); }
        }

        private int _testdata3id;
        private string _testserialid;
        private decimal? _po1;
        private decimal? _po2;
        private decimal? _po3;
        private decimal? _avgpo;
        private decimal? _a1;
        private decimal? _pg1;
        private decimal? _pg2;
        private decimal? _pg3;
        private decimal? _avgpg;
        private decimal? _c;
        private decimal? _a;
        private string _overProofInfo;
        private List<ChartPoint> _curvePoints;

        public int TestData3ID
        {
            get { return _testdata3id; }
            set { _testdata3id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// The plain setters for readings 1 and 2 run OnNotPPropertyChanged, which only decides
        /// whether the third input is shown and computes no average. Reading 3 and the result
        /// properties have plain setters that only store the value.
        /// </summary>
        public decimal? Po1
        {
            get { return _po1; }
            set { _po1 = value; OnNotPPropertyChanged("Po1"); }
        }
        public decimal? Po2
        {
            get { return _po2; }
            set { _po2 = value; OnNotPPropertyChanged("Po2"); }
        }
        public decimal? Po3
        {
            get { return _po3; }
            set { _po3 = value; }
        }
        public decimal? AvgPo
        {
            get { return _avgpo; }
            set { _avgpo = value; }
        }
        public decimal? A1
        {
            get { return _a1; }
            set { _a1 = value; }
        }
        public decimal? Pg1
        {
            get { return _pg1; }
            set { _pg1 = value; OnNotPPropertyChanged("Pg1"); }
        }
        public decimal? Pg2
        {
            get { return _pg2; }
            set { _pg2 = value; OnNotPPropertyChanged("Pg2"); }
        }
        public decimal? Pg3
        {
            get { return _pg3; }
            set { _pg3 = value; }
        }
        public decimal? AvgPg
        {
            get { return _avgpg; }
            set { _avgpg = value; }
        }
        public decimal? C
        {
            get { return _c; }
            set { _c = value; }
        }
        public decimal? A
        {
            get { return _a; }
            set { _a = value; }
        }
        /// <summary>
        /// Each P-prefixed property writes the same field as its plain twin and raises
        /// OnPropertyChanged with its own name; OnValueChangedCals branches on these names.
        /// </summary>
        public decimal? PPo1
        {
            get { return _po1; }
            set { _po1 = value; OnPropertyChanged("PPo1"); }
        }
        public decimal? PPo2
        {
            get { return _po2; }
            set { _po2 = value; OnPropertyChanged("PPo2"); }
        }
        public decimal? PPo3
        {
            get { return _po3; }
            set { _po3 = value; OnPropertyChanged("PPo3"); }
        }
        public decimal? PAvgPo
        {
            get { return _avgpo; }
            set { _avgpo = value; OnPropertyChanged("PAvgPo"); }
        }
        public decimal? PA1
        {
            get { return _a1; }
            set { _a1 = value; OnPropertyChanged("PA1"); }
        }
        public decimal? PPg1
        {
            get { return _pg1; }
            set { _pg1 = value; OnPropertyChanged("PPg1"); }
        }
        public decimal? PPg2
        {
            get { return _pg2; }
            set { _pg2 = value; OnPropertyChanged("PPg2"); }
        }
        public decimal? PPg3
        {
            get { return _pg3; }
            set { _pg3 = value; OnPropertyChanged("PPg3"); }
        }
        public decimal? PAvgPg
        {
            get { return _avgpg; }
            set { _avgpg = value; OnPropertyChanged("PAvgPg"); }
        }
        public decimal? PC
        {
            get { return _c; }
            set { _c = value; OnPropertyChanged("PC"); }
        }
        public decimal? PA
        {
            get { return _a; }
            set { _a = value; OnPropertyChanged("PA"); }
        }
        /// <summary>
        /// Any assignment, even of the same text, reruns OnValueChangedCals with this name, which
        /// hands the text to SetMsg subscribers and calls RefreshData.
        /// </summary>
        public string OverProofInfo
        {
            get
            {
                return _overProofInfo;
            }
            set
            {
                _overProofInfo = value;
                OnValueChangedCals("OverProofInfo");
            }
        }
        public List<ChartPoint> PCurvePoints
        {
            get { return _curvePoints; }
            set { _curvePoints = value; OnPropertyChanged("PCurvePoints"); }
        }

        public List<ChartPoint> CurvePoints
        {
            get { return _curvePoints; }
            set { _curvePoints = value; }
        }

        /// <summary>
        /// Example: A1 6.3 and C 0.8 give 5.5.
        /// </summary>
        private Func<decimal, decimal, decimal> GetA = delegate(decimal arg1, decimal arg2)
        {
            return arg1 - arg2;
        };

        public Test050601DetailEntry3()
        { }

        /// <summary> 属性值联动 </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                CurveEquation curve;
                double? dY;
                // Readings 1 and 2 are both required. If either is missing, the third input is
                // hidden and cleared and the average is set to null.
                if (propertyName == "PPo1" || propertyName == "PPo2" || propertyName == "PPo3")
                {
                    if (PPo1 != null && PPo2 != null)
                    {
                        PAvgPo = GetAvgPoORPg(PPo1, PPo2, PPo3, PoORPg.Po);
                    }
                    else
                    {
                        SetPoORPg(PoORPg.Po, false);

                        PAvgPo = null;
                    }
                }

                // The branches are keyed on names that earlier branches set (PAvgPo, PAvgPg, PA1,
                // PC), so each result step runs when its input is reported under that name.
                if (propertyName == "PCurvePoints" || propertyName == "PAvgPo")
                {
                    if (CurvePoints != null && PAvgPo != null && CurvePoints.Count >= MIN_POINTS_COUNT)
                    {
                        curve = new ChartSpline(); if (curve == null) return;
                        // The decimal average is cast to double as the x value for
                        // ChartSpline.GetY. A returned y is cast back and rounded to 1 digit for
                        // A1. A null y, a null list or fewer than three points clears A1.
                        dY = curve.GetY(CurvePoints, (double)PAvgPo.Value);
                        if (dY != null)
                        {
                            PA1 = DataConvert.RoundNumeric((decimal)dY, 1);
                        }
                        else
                        {
                            PA1 = null;
                        }
                    }
                    else
                    {
                        PA1 = null;
                    }
                }

                // The same steps apply to the Pg readings, with the result stored in PAvgPg and
                // then looked up on the same curve to give C.
                if (propertyName == "PPg1" || propertyName == "PPg2" || propertyName == "PPg3")
                {
                    if (PPg1 != null && PPg2 != null)
                    {
                        PAvgPg = GetAvgPoORPg(PPg1, PPg2, PPg3, PoORPg.Pg);
                    }
                    else
                    {
                        SetPoORPg(PoORPg.Pg, false);

                        PAvgPg = null;
                    }
                }

                if (propertyName == "PCurvePoints" || propertyName == "PAvgPg")
                {
                    if (CurvePoints != null && PAvgPg != null && CurvePoints.Count >= MIN_POINTS_COUNT)
                    {
                        curve = new ChartSpline(); if (curve == null) return;
                        dY = curve.GetY(CurvePoints, (double)PAvgPg.Value);
                        if (dY != null)
                        {
                            PC = DataConvert.RoundNumeric((decimal)dY, 1);
                        }
                        else
                        {
                            PC = null;
                        }
                    }
                    else
                    {
                        PC = null;
                    }
                }

                if (propertyName == "PA1" || propertyName == "PC")
                {
                    // A needs both curve results; if either is missing, A is cleared.
                    if (PA1 != null && PC != null)
                    {
                        PA = DataConvert.RoundNumeric(GetA(PA1.Value, PC.Value), 1);
                    }
                    else
                    {
                        PA = null;
                    }
                }

                if (propertyName == "OverProofInfo")
                {
                    if (setMsg != null)
                    {
                        setMsg(OverProofInfo);
                    }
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
        /// 获取含气量百分数
        /// </summary>
        /// <param name="arg1">数据1</param>
        /// <param name="arg2">数据2</param>
        /// <param name="arg3">数据3</param>
        /// <param name="value">混凝土拌合物含气量或集料含气量</param>
        /// <returns>含气量百分数</returns>
        private decimal? GetAvgPoORPg(decimal? arg1, decimal? arg2, decimal? arg3, PoORPg value)
        {
            // Clearing the warning first sends the empty text to SetMsg subscribers before any new
            // warning can be set.
            OverProofInfo = string.Empty;

            // Callers check that arg1 and arg2 are non-null; arg3 may be null. A null result from
            // TestCalculate.AutoAvg makes this method return null.
            decimal? dTemp = TestCalculate.AutoAvg(new List<decimal> { arg1.Value, arg2.Value }); decimal avg, x1x2;
            if (dTemp == null) return null; else avg = dTemp.Value;

            // If the pair is out of tolerance, the third input is shown, and the result is null
            // while arg3 is empty. If the pair is within tolerance, the third input is hidden and
            // cleared and the pair average is returned, rounded to 3 digits.
            if (IsOverDiff(arg1.Value, arg2.Value, avg, false))
            {
                SetPoORPg(value, true);

                if (arg3 == null)
                {
                    return null;
                }
                x1x2 = 0; bool flg1 = true;
                // The reading nearer to the third value is paired with it and averaged again. If
                // both readings are the same distance from the third, no pair is chosen and the
                // warning is set. Example: 5.0, 5.2 and 5.005 pair 5.0 with 5.005.
                if (Math.Abs(arg1.Value - arg3.Value) != Math.Abs(arg2.Value - arg3.Value))
                {
                    x1x2 = Math.Abs(arg1.Value - arg3.Value) > Math.Abs(arg2.Value - arg3.Value) ? arg2.Value : arg1.Value;

                    dTemp = TestCalculate.AutoAvg(new List<decimal> { x1x2, arg3.Value });
                    if (dTemp == null) return null; else avg = dTemp.Value;
                    flg1 = false;
                }
                // The new pair passes when its relative spread is at most the limit; otherwise the
                // Po or Pg warning is stored and null is returned.
                if (flg1 || IsOverDiff(x1x2, arg3.Value, avg, true))
                {
                    if (value == PoORPg.Po)
                    {
                        OverProofInfo = Msg1;
                    }
                    else
                    {
                        OverProofInfo = Msg2;
                    }
                    return null;
                }

                return DataConvert.RoundNumeric(avg, 3);
            }

            SetPoORPg(value, false);

            return DataConvert.RoundNumeric(avg, 3);
        }

        /// <summary>
        /// 判断差值差距是否过大
        /// </summary>
        /// <param name="arg1">值一</param>
        /// <param name="arg2">值二</param>
        /// <param name="avg">平均值</param>
        /// <param name="equal">是否包含等于</param>
        /// <returns>是否差距过大</returns>
        private bool IsOverDiff(decimal arg1, decimal arg2, decimal avg, bool equal)
        {
            // Relative spread is |arg1 − arg2| / avg, compared with 0.002 (decimal 2 at scale 3).
            // When equal is false, a spread of exactly 0.002 counts as too large; when equal is
            // true, it passes. Example: 5.00 and 5.004 with avg 5.002 give about 0.0008, which is
            // within the limit. An avg of zero makes the decimal division throw.
            double rst = Math.Abs((double)(arg1 - arg2)); decimal diff = (decimal)rst / avg;
            if (equal)
            {
                return !(diff <= new decimal(2, 0, 0, false, 3));
            }
            else
            {
                return !(diff < new decimal(2, 0, 0, false, 3));
            }
        }

        /// <summary>
        /// 设置数据三是否显示
        /// </summary>
        /// <param name="type">混凝土拌合物含气量或集料含气量</param>
        /// <param name="value">是/否</param>
        private void SetPoORPg(PoORPg type, bool value)
        {
            // The callback shows or hides the third input when one is assigned. Hiding also clears
            // Po3 or Pg3 through the plain property, which raises no change notification.
            if (type == PoORPg.Po)
            {
                if (SetPo3 != null)
                {
                    SetPo3(value);
                }
                if (!value)
                {
                    Po3 = null;
                }
            }
            else
            {
                if (SetPg3 != null)
                {
                    SetPg3(value);
                }
                if (!value)
                {
                    Pg3 = null;
                }
            }
        }

        /// <summary>
        /// 非P属性值变更时触发
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnNotPPropertyChanged(string propertyName)
        {
            try
            {
                decimal? dTemp;
                // A pair out of tolerance shows the third input. A pair within tolerance leaves
                // its visibility unchanged, and only a missing reading hides and clears it.
                if (propertyName == "Po1" || propertyName == "Po2")
                {
                    if (Po1 != null && Po2 != null)
                    {
                        dTemp = TestCalculate.AutoAvg(new List<decimal> { Po1.Value, Po2.Value });
                        if (dTemp == null) return;
                        if (IsOverDiff(Po1.Value, Po2.Value, dTemp.Value, false))
                        {
                            SetPoORPg(PoORPg.Po, true);
                        }
                    }
                    else
                    {
                        SetPoORPg(PoORPg.Po, false);
                    }
                }

                if (propertyName == "Pg1" || propertyName == "Pg2")
                {
                    if (Pg1 != null && Pg2 != null)
                    {
                        dTemp = TestCalculate.AutoAvg(new List<decimal> { Pg1.Value, Pg2.Value });
                        if (dTemp == null) return;
                        if (IsOverDiff(Pg1.Value, Pg2.Value, dTemp.Value, false))
                        {
                            SetPoORPg(PoORPg.Pg, true);
                        }
                    }
                    else
                    {
                        SetPoORPg(PoORPg.Pg, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its message and stack trace, then thrown again.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
