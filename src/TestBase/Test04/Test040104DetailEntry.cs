/*
 * Holds one detail row of a two-run test: a reference set of readings (T, d, Vv, LandingTime,
 * AirVisc, SS) and two run sets suffixed 1 and 2, each kept in one nullable decimal backing field
 * shared by a plain property and a P-prefixed property. Setting a P-prefixed reference value calls
 * OnValueChangedCals, which recomputes SS1 and SS2 through AutoSS1 and AutoSS2. Each of these asks
 * GetFormula to pick one of six formulas from whether d and Vv match between reference and run and
 * how far T differs, then applies it only if every input it uses is present. When
 * OnValueChangedCals receives PSS1 or PSS2, AutoSSavg averages the two results, or clears the
 * average and sets OverProofInfo when they differ by more than 2% of it. OverProofInfo changes go
 * to SetMsg subscribers, and RefreshData is invoked after each recomputation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// Marked serializable, so every delegate field below is excluded with NonSerialized and comes
    /// back null after deserialization until a subscriber is attached again.
    /// </summary>
    [Serializable]
    public class Test040104DetailEntry : BaseEntry
    {
        /// <summary>
        /// Written to OverProofInfo by AutoSSavg when the two run results differ by more than 2% of
        /// their average.
        /// </summary>
        private const string AVG_MSG = "两个试验结果超差，请重新试验！";

        /// <summary>
        /// 计算回调
        /// </summary>
        [NonSerialized]
        public Test040104EntryRefreshData RefreshData;
        /// <summary>
        /// 显示消息事件
        /// </summary>
        [NonSerialized]
        public Test040104EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Backing delegate for the SetMsg event, invoked with the current OverProofInfo whenever
        /// OnValueChangedCals receives "OverProofInfo".
        /// </summary>
        [NonSerialized]
        private Test040104EntrySetStr axy;

        /// <summary>
        /// Custom accessors combine or remove handlers on axy, so the class can invoke axy directly
        /// and test it for null.
        /// </summary>
        public event Test040104EntrySetStr SetMsg
        {
            add { axy = (Test040104EntrySetStr)Delegate.Combine(axy, value); }
            remove { axy = (Test040104EntrySetStr)Delegate.Remove(axy, value); }
        }


        #region --Field--
        // SSA1
        private decimal? _t1;
        /// <summary>
        /// The run-1 fields are read by AutoSS1, which writes its result into _ss1.
        /// </summary>
        private decimal? _d1;
        private decimal? _vv1;
        private decimal? _landingtime1;
        private decimal? _airvisc1;
        private decimal? _ss1;

        // SSA2
        private decimal? _t2;
        /// <summary>
        /// The run-2 fields are read by AutoSS2, which writes its result into _ss2.
        /// </summary>
        private decimal? _d2;
        private decimal? _vv2;
        private decimal? _landingtime2;
        private decimal? _airvisc2;
        private decimal? _ss2;

        // SSAavg
        private decimal? _ssavg;

        // SSB
        private decimal? _t;
        /// <summary>
        /// The reference fields are shared by both run calculations, so a change here affects SS1
        /// and SS2 alike.
        /// </summary>
        private decimal? _d;
        private decimal? _vv;
        private decimal? _landingtime;
        private decimal? _airvisc;
        private decimal? _ss;

        // ErrorCode
        private string _overProofInfo;

        /// <summary>
        /// Maps each formula to the property names it involves; the constructor fills it with one
        /// entry per T040104Formula value, Null mapping to an empty list.
        /// </summary>
        private Dictionary<T040104Formula, List<string>> FParem;
        #endregion --Field--

        #region --Sql--
        // SSA1
        public decimal? T1 { get { return _t1; } set { _t1 = value; } }
        /// <summary>
        /// These plain accessors share the same backing fields as the P-prefixed properties but
        /// raise no notification, so assigning through them starts no recalculation.
        /// </summary>
        public decimal? d1 { get { return _d1; } set { _d1 = value; } }
        public decimal? Vv1 { get { return _vv1; } set { _vv1 = value; } }
        public decimal? LandingTime1 { get { return _landingtime1; } set { _landingtime1 = value; } }
        public decimal? AirVisc1 { get { return _airvisc1; } set { _airvisc1 = value; } }
        public decimal? SS1 { get { return _ss1; } set { _ss1 = value; } }

        // SSA2
        public decimal? T2 { get { return _t2; } set { _t2 = value; } }
        public decimal? d2 { get { return _d2; } set { _d2 = value; } }
        public decimal? Vv2 { get { return _vv2; } set { _vv2 = value; } }
        public decimal? LandingTime2 { get { return _landingtime2; } set { _landingtime2 = value; } }
        public decimal? AirVisc2 { get { return _airvisc2; } set { _airvisc2 = value; } }
        public decimal? SS2 { get { return _ss2; } set { _ss2 = value; } }

        // SSAavg
        public decimal? SSavg { get { return _ssavg; } set { _ssavg = value; } }

        #endregion --Sql--

        #region --UI--
        // SSA1
        public decimal? PT1 { get { return _t1; } set { _t1 = value; OnPropertyChanged("PT1"); } }
        /// <summary>
        /// The P-prefixed run properties raise OnPropertyChanged with their own name on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public decimal? Pd1 { get { return _d1; } set { _d1 = value; OnPropertyChanged("Pd1"); } }
        public decimal? PVv1 { get { return _vv1; } set { _vv1 = value; OnPropertyChanged("PVv1"); } }
        public decimal? PLandingTime1 { get { return _landingtime1; } set { _landingtime1 = value; OnPropertyChanged("PLandingTime1"); } }
        public decimal? PAirVisc1 { get { return _airvisc1; } set { _airvisc1 = value; OnPropertyChanged("PAirVisc1"); } }
        public decimal? PSS1 { get { return _ss1; } set { _ss1 = value; OnPropertyChanged("PSS1"); } }

        // SSA2
        public decimal? PT2 { get { return _t2; } set { _t2 = value; OnPropertyChanged("PT2"); } }
        public decimal? Pd2 { get { return _d2; } set { _d2 = value; OnPropertyChanged("Pd2"); } }
        public decimal? PVv2 { get { return _vv2; } set { _vv2 = value; OnPropertyChanged("PVv2"); } }
        public decimal? PLandingTime2 { get { return _landingtime2; } set { _landingtime2 = value; OnPropertyChanged("PLandingTime2"); } }
        public decimal? PAirVisc2 { get { return _airvisc2; } set { _airvisc2 = value; OnPropertyChanged("PAirVisc2"); } }
        public decimal? PSS2 { get { return _ss2; } set { _ss2 = value; OnPropertyChanged("PSS2"); } }

        // SSAavg
        public decimal? PSSavg { get { return _ssavg; } set { _ssavg = value; OnPropertyChanged("PSSavg"); } }

        // SSB
        public decimal? T { get { return _t; } set { _t = value; } }
        /// <summary>
        /// Plain reference accessors: AutoSS2 reads T through this path, and it returns the same
        /// field that PT returns.
        /// </summary>
        public decimal? d { get { return _d; } set { _d = value; } }
        public decimal? Vv { get { return _vv; } set { _vv = value; } }
        public decimal? LandingTime { get { return _landingtime; } set { _landingtime = value; } }
        public decimal? AirVisc { get { return _airvisc; } set { _airvisc = value; } }
        public decimal? SS { get { return _ss; } set { _ss = value; } }

        /// <summary>
        /// Unlike the run properties, each reference setter calls OnValueChangedCals directly,
        /// which recomputes both SS1 and SS2 and then refreshes.
        /// </summary>
        public decimal? PT { get { return _t; } set { _t = value; OnValueChangedCals("PT"); } }
        public decimal? Pd { get { return _d; } set { _d = value; OnValueChangedCals("Pd"); } }
        public decimal? PVv { get { return _vv; } set { _vv = value; OnValueChangedCals("PVv"); } }
        public decimal? PLandingTime { get { return _landingtime; } set { _landingtime = value; OnValueChangedCals("PLandingTime"); } }
        public decimal? PAirVisc { get { return _airvisc; } set { _airvisc = value; OnValueChangedCals("PAirVisc"); } }
        public decimal? PSS { get { return _ss; } set { _ss = value; OnValueChangedCals("PSS"); } }
        #endregion --UI--

        /// <summary>
        /// 错误信息
        /// </summary>
        public string OverProofInfo { get { return _overProofInfo; } set { _overProofInfo = value; OnValueChangedCals("OverProofInfo"); } }

        /// <summary>
        /// The dictionary is built per instance, and each list holds only the property names used
        /// by that formula.
        /// </summary>
        public Test040104DetailEntry()
        {
            FParem = new Dictionary<T040104Formula, List<string>>();
            FParem.Add(T040104Formula.F1, new List<string> { "SS", "T", "T1", "T2" });
            FParem.Add(T040104Formula.F2, new List<string> { "SS", "T", "T1", "T2", "AirVisc", "AirVisc1", "AirVisc2" });
            FParem.Add(T040104Formula.F3, new List<string> { "SS", "T", "T1", "T2", "Vv", "Vv1", "Vv2" });
            FParem.Add(T040104Formula.F4, new List<string> { "SS", "T", "T1", "T2", "AirVisc", "AirVisc1", "AirVisc2", "Vv", "Vv1", "Vv2" });
            FParem.Add(T040104Formula.F5, new List<string> { "SS", "T", "T1", "T2", "Vv", "Vv1", "Vv2", "d", "d1", "d2" });
            FParem.Add(T040104Formula.F6, new List<string> { "SS", "T", "T1", "T2", "Vv", "Vv1", "Vv2", "d", "d1", "d2", "AirVisc", "AirVisc1", "AirVisc2" });
            FParem.Add(T040104Formula.Null, new List<string> { });
        }

        /// <summary>
        /// 计算Sa,ei的平均值
        /// </summary>
        /// <param name="ss">样品Sa,e的平均值</param>
        /// <param name="t">试验时间  T</param>
        /// <param name="ts">参比时间  /T</param>
        /// <returns></returns>
        public decimal F1(decimal ss, decimal t, decimal ts)
        {
            // Scales ss by the square root of the time ratio t/ts; for example ss=100, t=16, ts=9
            // gives 100·4/3 ≈ 133.33. A zero ts leads to a decimal division by zero, which AutoSS1
            // and AutoSS2 catch.
            return ss * (decimal)Math.Sqrt((double)t) / (decimal)Math.Sqrt((double)ts);
        }
        /// <summary>
        /// 计算Sa,ei的平均值
        /// </summary>
        /// <param name="ss">F1的计算结果</param>
        /// <param name="t">试验时间  T</param>
        /// <param name="ts">参比时间  /T</param>
        /// <param name="ns">参比状态  /v</param>
        /// <param name="n">试验状态  v </param>
        /// <returns></returns>
        public decimal F2(decimal ss, decimal t, decimal ts, decimal ns, decimal n)
        {
            // F1 multiplied by sqrt(ns/n); for example F1=133.33, ns=4, n=1 gives 266.67. A zero n
            // raises the division-by-zero that callers turn into a null result.
            return F1(ss, t, ts) * (decimal)Math.Sqrt((double)ns) / (decimal)Math.Sqrt((double)n);
        }
        /// <summary>
        /// 计算Sa,ei的平均值
        /// </summary>
        /// <param name="ss">F1的计算结果</param>
        /// <param name="t">试验时间  T</param>
        /// <param name="ts">参比时间  /T</param>
        /// <param name="es">样品测垂直坐标计</param>
        /// <param name="e">试验测垂直坐标计 e</param>
        /// <returns></returns>
        public decimal F3(decimal ss, decimal t, decimal ts, decimal es, decimal e)
        {
            // F1 multiplied by sqrt(e³)·(1−es) / (sqrt(es³)·(1−e)); es=0 or e=1 makes the divisor
            // zero. A negative es or e gives NaN from Math.Sqrt, and the decimal cast of NaN
            // throws OverflowException, which the callers do not catch.
            return F1(ss, t, ts) * (decimal)Math.Sqrt(Math.Pow((double)e, 3)) * (1 - es) / ((decimal)Math.Sqrt(Math.Pow((double)es, 3)) * (1 - e));
        }
        /// <summary>
        /// 计算Sa,ei的平均值
        /// </summary>
        /// <param name="ss">F1的计算结果</param>
        /// <param name="t">试验时间  T</param>
        /// <param name="ts">参比时间  /T</param>
        /// <param name="es">样品测垂直坐标计</param>
        /// <param name="e">试验测垂直坐标计 e</param>
        /// <param name="ns">参比状态  /v</param>
        /// <param name="n">试验状态 v</param>
        /// <returns></returns>
        public decimal F4(decimal ss, decimal t, decimal ts, decimal es, decimal e, decimal ns, decimal n)
        {
            // F3·F2/F1 applies both the F3 factor and the sqrt(ns/n) factor on top of F1; when F1
            // is zero, for example ss=0 or t=0, the division throws DivideByZeroException.
            return F3(ss, t, ts, es, e) * F2(ss, t, ts, ns, n) / F1(ss, t, ts);
        }
        /// <summary>
        /// 计算Sa,ei的平均值
        /// </summary>
        /// <param name="ss">F1的计算结果</param>
        /// <param name="t">试验时间  T</param>
        /// <param name="ts">参比时间   T</param>
        /// <param name="es">样品测垂直坐标计</param>
        /// <param name="e">试验测垂直坐标计 e</param>
        /// <param name="ps">样品压差  d</param>
        /// <param name="p">试验压差 d </param>
        /// <returns></returns>
        public decimal F5(decimal ss, decimal t, decimal ts, decimal es, decimal e, decimal ps, decimal p)
        {
            // F3 scaled by the ratio ps/p; for example F3=120, ps=5, p=4 gives 150, and p=0
            // throws.
            return F3(ss, t, ts, es, e) * ps / p;
        }
        /// <summary>
        /// 计算Sa,ei的平均值
        /// </summary>
        /// <param name="ss">F1的计算结果</param>
        /// <param name="t">试验时间  T</param>
        /// <param name="ts">参比时间  /T</param>
        /// <param name="es">样品测垂直坐标计</param>
        /// <param name="e">试验测垂直坐标计 e</param>
        /// <param name="ps">样品压差   d</param>
        /// <param name="p">试验压差  d </param>
        /// <param name="ns">参比状态  /v</param>
        /// <param name="n">试验状态  v </param>
        /// <returns></returns>
        public decimal F6(decimal ss, decimal t, decimal ts, decimal es, decimal e, decimal ps, decimal p, decimal ns, decimal n)
        {
            // F5·F2/F1 combines the ps/p factor, the F3 factor and the sqrt(ns/n) factor; like F4,
            // it fails when F1 is zero.
            return F5(ss, t, ts, es, e, ps, p) * F2(ss, t, ts, ns, n) / F1(ss, t, ts);
        }

        /// <summary>
        /// Central dispatcher: depending on which name arrives it recomputes one or both runs, the
        /// average, or forwards the warning, and then calls RefreshData once more.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handler runs before any recalculation, so its effects happen even if a
                // formula later throws.
                base.OnValueChangedCals(propertyName);

                // A reference value feeds both runs, so both results are recomputed; PSS is
                // included because SS is the starting value of every formula.
                if (propertyName == "PT" || propertyName == "Pd" || propertyName == "PVv" || propertyName == "PLandingTime" || propertyName == "PAirVisc" || propertyName == "PSS")
                {
                    AutoSS1(propertyName);
                    AutoSS2(propertyName);
                }

                // Run-1 inputs affect only SS1; PSS1 itself is not listed here, which keeps a
                // result change from recalculating itself.
                if (propertyName == "PT1" || propertyName == "Pd1" || propertyName == "PVv1" || propertyName == "PLandingTime1" || propertyName == "PAirVisc1")
                {
                    AutoSS1(propertyName);
                }

                if (propertyName == "PT2" || propertyName == "Pd2" || propertyName == "PVv2" || propertyName == "PLandingTime2" || propertyName == "PAirVisc2")
                {
                    AutoSS2(propertyName);
                }

                // Either run result changing reruns the average check, which may also set
                // OverProofInfo and so re-enter this method with "OverProofInfo".
                if (propertyName == "PSS1" || propertyName == "PSS2")
                {
                    AutoSSavg();
                }

                // Subscribers receive the message text each time OverProofInfo is assigned,
                // including the clearing value that AutoSSavg writes first.
                if (propertyName == "OverProofInfo")//输出警告消息
                {
                    if (axy != null)
                    {
                        axy(OverProofInfo);
                    }
                }

                // Runs for every name passed, so one reference change can trigger RefreshData
                // several times: once inside each Auto method and once here.
                if (this.RefreshData != null)//界面刷新
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                //输出错误日志
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                // Any exception is logged with its message and stack trace and then thrown again,
                // so callers of the setter still see it.
                throw ex;
            }
        }

        /// <summary>
        /// 2桶自动计算
        /// </summary>
        /// <param name="propertyName"></param>
        private void AutoSS1(string propertyName)
        {
            // The formula is chosen from the reference and run-1 pressures, viscosities and T
            // values, while the formulas themselves take LandingTime1 and LandingTime as their
            // time arguments.
            T040104Formula formula = GetFormula(this.Pd, this.Pd1, this.PVv, this.PVv1, this.PT, this.PT1);

            try
            {
                // Every branch either assigns a value through PSS1 or sets it to null, so a stale
                // SS1 never survives when an input is missing or the case is Null.
                switch (formula)
                {
                    case T040104Formula.F1:
                        if (this.PSS != null && this.PLandingTime1 != null && this.PLandingTime != null)
                        {
                            // Argument order is run value first, then reference (t=LandingTime1,
                            // ts=LandingTime), and the result is passed to
                            // DataConvert.RoundNumeric with 0.
                            this.PSS1 = DataConvert.RoundNumeric(F1(this.PSS.Value, this.PLandingTime1.Value, this.PLandingTime.Value), 0);
                        }
                        else
                        {
                            this.PSS1 = null;
                        }

                        break;
                    case T040104Formula.F2:
                        // F2 uses AirVisc as ns and AirVisc1 as n, so all five values must be
                        // non-null before the call.
                        if (this.PSS != null && this.PLandingTime1 != null && this.PLandingTime != null && this.PAirVisc != null && this.PAirVisc1 != null)
                        {
                            this.PSS1 = DataConvert.RoundNumeric(F2(this.PSS.Value, this.PLandingTime1.Value, this.PLandingTime.Value, this.PAirVisc.Value, this.PAirVisc1.Value), 0);
                        }
                        else
                        {
                            this.PSS1 = null;
                        }

                        break;
                    case T040104Formula.F3:
                        // F3 receives the reference Vv as es and Vv1 as e.
                        if (this.PSS != null && this.PLandingTime1 != null && this.PLandingTime != null && this.PVv != null && this.PVv1 != null)
                        {
                            this.PSS1 = DataConvert.RoundNumeric(F3(this.PSS.Value, this.PLandingTime1.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv1.Value), 0);
                        }
                        else
                        {
                            this.PSS1 = null;
                        }

                        break;
                    case T040104Formula.F4:
                        // F4 needs the union of the F2 and F3 inputs: both Vv values and both
                        // AirVisc values.
                        if (this.PSS != null && this.PLandingTime1 != null && this.PLandingTime != null && this.PVv != null && this.PVv1 != null && this.PAirVisc != null && this.PAirVisc1 != null)
                        {
                            this.PSS1 = DataConvert.RoundNumeric(F4(this.PSS.Value, this.PLandingTime1.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv1.Value, this.PAirVisc.Value, this.PAirVisc1.Value), 0);
                        }
                        else
                        {
                            this.PSS1 = null;
                        }

                        break;
                    case T040104Formula.F5:
                        // F5 receives the reference Pd as ps and Pd1 as p on top of the F3 inputs.
                        if (this.PSS != null && this.PLandingTime1 != null && this.PLandingTime != null && this.PVv != null && this.PVv1 != null && this.Pd != null && this.Pd1 != null)
                        {
                            this.PSS1 = DataConvert.RoundNumeric(F5(this.PSS.Value, this.PLandingTime1.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv1.Value, this.Pd.Value, this.Pd1.Value), 0);
                        }
                        else
                        {
                            this.PSS1 = null;
                        }

                        break;
                    case T040104Formula.F6:
                        // F6 needs all nine values: SS, both landing times, both Vv, both d and
                        // both AirVisc.
                        if (this.PSS != null && this.PLandingTime1 != null && this.PLandingTime != null && this.PVv != null && this.PVv1 != null && this.Pd != null && this.Pd1 != null && this.PAirVisc != null && this.PAirVisc1 != null)
                        {
                            this.PSS1 = DataConvert.RoundNumeric(F6(this.PSS.Value, this.PLandingTime1.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv1.Value, this.Pd.Value, this.Pd1.Value, this.PAirVisc.Value, this.PAirVisc1.Value), 0);
                        }
                        else
                        {
                            this.PSS1 = null;
                        }
                        break;
                    default:
                        // Reached for T040104Formula.Null, that is, when any of the six values
                        // given to GetFormula is null.
                        this.PSS1 = null;
                        break;
                }
            }
            catch (DivideByZeroException)
            {
                // Only division by zero is turned into a null result; other exceptions, such as
                // OverflowException from a NaN cast, leave this method.
                this.PSS1 = null;
            }

            if (this.RefreshData != null)//界面刷新
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// 1桶自动计算
        /// </summary>
        /// <param name="propertyName"></param>
        private void AutoSS2(string propertyName)
        {
            // Same selection as AutoSS1 but with run-2 values; T and T2 read the same fields as PT
            // and PT2.
            T040104Formula formula = GetFormula(this.Pd, this.Pd2, this.PVv, this.PVv2, this.T, this.T2);

            try
            {
                switch (formula)
                {
                    case T040104Formula.F1:
                        if (this.PSS != null && this.PLandingTime2 != null && this.PLandingTime != null)
                        {
                            // Mirrors AutoSS1 with LandingTime2 in place of LandingTime1; each
                            // case passes the run-2 counterpart of the same reference value.
                            this.PSS2 = DataConvert.RoundNumeric(F1(this.PSS.Value, this.PLandingTime2.Value, this.PLandingTime.Value), 0);
                        }
                        else
                        {
                            this.PSS2 = null;
                        }

                        break;
                    case T040104Formula.F2:
                        if (this.PSS != null && this.PLandingTime2 != null && this.PLandingTime != null && this.PAirVisc != null && this.PAirVisc2 != null)
                        {
                            this.PSS2 = DataConvert.RoundNumeric(F2(this.PSS.Value, this.PLandingTime2.Value, this.PLandingTime.Value, this.PAirVisc.Value, this.PAirVisc2.Value), 0);
                        }
                        else
                        {
                            this.PSS2 = null;
                        }

                        break;
                    case T040104Formula.F3:
                        if (this.PSS != null && this.PLandingTime2 != null && this.PLandingTime != null && this.PVv != null && this.PVv2 != null)
                        {
                            this.PSS2 = DataConvert.RoundNumeric(F3(this.PSS.Value, this.PLandingTime2.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv2.Value), 0);
                        }
                        else
                        {
                            this.PSS2 = null;
                        }

                        break;
                    case T040104Formula.F4:
                        if (this.PSS != null && this.PLandingTime2 != null && this.PLandingTime != null && this.PVv != null && this.PVv2 != null && this.PAirVisc != null && this.PAirVisc2 != null)
                        {
                            this.PSS2 = DataConvert.RoundNumeric(F4(this.PSS.Value, this.PLandingTime2.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv2.Value, this.PAirVisc.Value, this.PAirVisc2.Value), 0);
                        }
                        else
                        {
                            this.PSS2 = null;
                        }

                        break;
                    case T040104Formula.F5:
                        if (this.PSS != null && this.PLandingTime2 != null && this.PLandingTime != null && this.PVv != null && this.PVv2 != null && this.Pd != null && this.Pd2 != null)
                        {
                            this.PSS2 = DataConvert.RoundNumeric(F5(this.PSS.Value, this.PLandingTime2.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv2.Value, this.Pd.Value, this.Pd2.Value), 0);
                        }
                        else
                        {
                            this.PSS2 = null;
                        }

                        break;
                    case T040104Formula.F6:
                        if (this.PSS != null && this.PLandingTime2 != null && this.PLandingTime != null && this.PVv != null && this.PVv2 != null && this.Pd != null && this.Pd2 != null && this.PAirVisc != null && this.PAirVisc2 != null)
                        {
                            this.PSS2 = DataConvert.RoundNumeric(F6(this.PSS.Value, this.PLandingTime2.Value, this.PLandingTime.Value, this.PVv.Value, this.PVv2.Value, this.Pd.Value, this.Pd2.Value, this.PAirVisc.Value, this.PAirVisc2.Value), 0);
                        }
                        else
                        {
                            this.PSS2 = null;
                        }

                        break;
                    default:
                        this.PSS2 = null;
                        break;
                }
            }
            catch (DivideByZeroException)
            {
                // A zero divisor inside any formula leaves SS2 empty rather than holding a partial
                // value.
                this.PSS2 = null;
            }

            if (this.RefreshData != null)//界面刷新
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// 计算平均值
        /// </summary>
        private void AutoSSavg()
        {
            // Cleared first so an earlier warning disappears whenever the pair is checked again,
            // whatever the outcome.
            this.OverProofInfo = string.Empty;

            // Both run results must exist; otherwise the average is cleared.
            if (this.PSS1 != null && this.PSS2 != null)
            {
                // The values are read through SS1 and SS2, the same fields as PSS1 and PSS2; for
                // example 100 and 104 give 102 before RoundNumeric.
                decimal? avg = DataConvert.RoundNumeric((this.SS1.Value + this.SS2.Value) / 2, 0);

                if (avg != null)
                {
                    // The tolerance is 2% of the average: with 100 and 104 the difference 4
                    // exceeds 102·0.02=2.04, so the average is rejected, while 100 and 101 differ
                    // by 1, under about 2.01, and are accepted.
                    if (Math.Abs(this.SS1.Value - this.SS2.Value) > avg * 0.02M && avg != null)
                    {
                        // On rejection the average is set to null before the warning is assigned,
                        // so RefreshData and SetMsg handlers see an empty average together with
                        // the message.
                        this.PSSavg = null;
                        this.OverProofInfo = AVG_MSG;
                    }
                    else
                    {
                        // Within tolerance the average is stored as computed; OverProofInfo stays
                        // at the value cleared above.
                        this.PSSavg = avg;
                    }

                }
                else
                {
                    this.PSSavg = null;
                }

            }
            else
            {
                // If either run result is missing, the average is cleared, and OverProofInfo stays
                // cleared, so no warning is raised.
                this.PSSavg = null;
            }

            if (this.RefreshData != null)//界面刷新
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// The order of parameters is reference then run for each of pressure, viscosity and T; a
        /// null in any one gives Null.
        /// </summary>
        private T040104Formula GetFormula(decimal? d, decimal? dx, decimal? vv, decimal? vvx, decimal? t, decimal? tx)
        {
            if (d == null || dx == null || vv == null || vvx == null || t == null || tx == null)
            {//【本体压差】(d)、【参比压差】(d)、【本体动力粘度】(Vv)、【参比动力粘度】(Vv)、【本泡下降时间】(T)、【参比下降时间】(T)，中任意一个无数值，公式不成立
                return T040104Formula.Null;
            }
            else if (d.Value == dx.Value
                    && vv.Value == vvx.Value)
            {
                // Equal pressure and viscosity: a T gap of at most 3 picks F1, a larger one F2;
                // for example t=10, tx=12 gives F1, and t=10, tx=14 gives F2.
                if (Math.Abs(t.Value - tx.Value) <= 3)
                {
                    return T040104Formula.F1;
                }
                else
                {
                    return T040104Formula.F2;
                }
            }
            else if (d.Value == dx.Value
                    && vv.Value != vvx.Value)
            {
                // Equal pressure but different viscosity: a T gap of at most 3 picks F3, otherwise
                // F4.
                if (Math.Abs(t.Value - tx.Value) <= 3)
                {
                    return T040104Formula.F3;
                }
                else
                {
                    return T040104Formula.F4;
                }
            }
            else if (d.Value != dx.Value)
            {
                // Different pressure, whatever the viscosity: a T gap of at most 3 picks F5,
                // otherwise F6.
                if (Math.Abs(t.Value - tx.Value) <= 3)
                {
                    return T040104Formula.F5;
                }
                else
                {
                    return T040104Formula.F6;
                }
            }
            else
            {
                // Returns Null, the same result as for missing input, so callers clear the run
                // result.
                return T040104Formula.Null;
            }
        }
    }
}
