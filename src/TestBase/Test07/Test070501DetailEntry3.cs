/*
 * Holds two parallel measurement runs (suffix 1 and 2) against one shared set of reference values
 * (PT, Pd, PVv, PLandingTime, PAirVisc, PSS). It derives a result for each run with one of six
 * formulas, averages the two and flags them when they disagree. Each reading is reachable through
 * two properties on the same field: the plain one only stores, while the P-prefixed one also calls
 * OnDetailPropertyChanged. That dispatcher picks the recomputation to run. Setting PSS1 or PSS2
 * re-enters it to rebuild the average, which sets PSSavg and OverProofInfo, raising SetMsg and
 * calling RefreshData at each step.
 */
using System;
using System.Runtime.CompilerServices;
using Utlity;
using System.Collections.Generic;
using Entry.TestBase.Test04;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070501DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// Delegate list behind the SetMsg event; NonSerialized, so subscribers are not serialized
        /// and are gone after deserialization.
        /// </summary>
        [NonSerialized]
        private Test070501EntrySetStr setMsg;

        /// <summary>
        /// Called after every P-prefixed property change, including each nested change inside a
        /// recomputation chain, so one input edit can invoke it several times.
        /// </summary>
        [NonSerialized]
        public Test070501EntryRefreshData RefreshData;

        [NonSerialized]
        public Test070501EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// Text that AutoSSavg places in OverProofInfo when the two run results differ by more than
        /// 2% of their rounded average.
        /// </summary>
        private const string Msg = "两个试验结果超差，请重新试验";

        private int _testdata3id;

        private string _testserialid;

        private Decimal? _t1;

        private Decimal? _d1;

        private Decimal? _vv1;

        private Decimal? _landingtime1;

        private Decimal? _airvisc1;

        private Decimal? _ss1;

        private Decimal? _t2;

        private Decimal? _d2;

        private Decimal? _vv2;

        private Decimal? _landingtime2;

        private Decimal? _airvisc2;

        private Decimal? _ss2;

        private Decimal? _ssavg;

        private String _overProofInfo;

        /// <summary>
        /// _t, _d, _vv, _landingtime, _airvisc and _ss hold the reference values used by both runs;
        /// unlike the run fields they have only P-prefixed properties, so every change to them
        /// recomputes both runs.
        /// </summary>
        private Decimal? _t;

        private Decimal? _d;

        private Decimal? _vv;

        private Decimal? _landingtime;

        private Decimal? _airvisc;

        private Decimal? _ss;

        /// <summary>
        /// Add and remove are marked Synchronized, so the runtime locks on this instance while the
        /// delegate list is combined or reduced; OnDetailPropertyChanged reads setMsg without that
        /// lock.
        /// </summary>
        public event Test070501EntrySetStr SetMsg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                setMsg = (Test070501EntrySetStr)Delegate.Combine(setMsg,value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                setMsg = (Test070501EntrySetStr)Delegate.Remove(setMsg,value);
            }
        }

        /// <summary>
        /// Scales ss by sqrt(t)/sqrt(ts), going through Double for Math.Sqrt. Example: F1(100, 16,
        /// 4) = 100 × 4 / 2 = 200. ts = 0 gives a zero divisor and a DivideByZeroException; a
        /// negative t or ts makes Math.Sqrt return NaN, and casting NaN to Decimal throws
        /// OverflowException.
        /// </summary>
        public Decimal F1(Decimal ss,Decimal t,Decimal ts)
        {
            return ss * (Decimal)Math.Sqrt((Double)t)/(Decimal)Math.Sqrt((Double)ts);
        }

        /// <summary>
        /// Multiplies F1's result by sqrt(ns)/sqrt(n); AutoSS1 and AutoSS2 pass PAirVisc as ns and
        /// the run's air viscosity as n. Example: F2(100, 16, 4, 9, 4) = 200 × 3 / 2 = 300; n = 0
        /// divides by zero.
        /// </summary>
        public Decimal F2(Decimal ss,Decimal t,Decimal ts,Decimal ns,Decimal n)
        {
            return F1(ss,t,ts) * (Decimal)Math.Sqrt((Double)ns) / (Decimal)Math.Sqrt((Double)n);
        }

        /// <summary>
        /// Multiplies F1's result by sqrt(e³)(1−es) / (sqrt(es³)(1−e)); callers pass PVv as es and
        /// the run's Vv as e. Example with F1 = 200, es = 0.25, e = 0.36: 200 × 0.216 × 0.75 /
        /// (0.125 × 0.64) = 405. es = 0 or e = 1 gives a zero divisor.
        /// </summary>
        public Decimal F3(Decimal ss,Decimal t,Decimal ts,Decimal es,Decimal e)
        {
            return F1(ss,t,ts) * (Decimal)Math.Sqrt(Math.Pow((Double)e,3)) * (1-es) 
                / ((Decimal)Math.Sqrt(Math.Pow((Double)es,3)) * (1-e));
        }

        /// <summary>
        /// Equals F3 times the F2/F1 ratio, i.e. F3's value with the sqrt(ns)/sqrt(n) factor
        /// applied; F1 is evaluated three times. If F1 is zero (ss = 0 or t = 0) the final division
        /// throws DivideByZeroException.
        /// </summary>
        public Decimal F4(Decimal ss,Decimal t,Decimal ts,Decimal es,Decimal e,Decimal ns,Decimal n)
        {
            return F3(ss,t,ts,es,e) * F2(ss,t,ts,ns,n) / F1(ss,t,ts);
        }

        /// <summary>
        /// Scales F3's result by ps/p; callers pass Pd as ps and the run's d as p, so p = 0 throws.
        /// Example: F3 = 405, ps = 2.0, p = 2.5 gives 324.
        /// </summary>
        public Decimal F5(Decimal ss,Decimal t,Decimal ts,Decimal es,Decimal e,Decimal ps,Decimal p)
        {
            return F3(ss,t,ts,es,e) * ps / p;
        }

        /// <summary>
        /// F5's result with the same sqrt(ns)/sqrt(n) factor that F4 adds to F3, obtained as F5 ×
        /// F2 / F1, so a zero F1 again throws DivideByZeroException.
        /// </summary>
        public Decimal F6(Decimal ss,Decimal t,Decimal ts,Decimal es,Decimal e,Decimal ps,Decimal p,Decimal ns,Decimal n)
        {
            return  F5(ss,t,ts,es,e,ps,p) * F2(ss,t,ts,ns,n) / F1(ss,t,ts);
        }

        private bool isNullEntry;

        public bool IsNullEntry
        {
            get
            {
                return isNullEntry;
            }
            private set
            {
                isNullEntry = value;
            }
        }

        public int TestData3ID
        {
            get
            {
                return _testdata3id;
            }
            set
            {
                _testdata3id = value;
            }
        }

 
        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// T1 through SSavg are the plain accessors: they share fields with PT1 through PSSavg but
        /// only store, so assigning through them triggers no recomputation, no SetMsg and no
        /// RefreshData.
        /// </summary>
        public Decimal? T1
        {
            get
            {
                return _t1;
            }
            set
            {
                _t1 = value;
            }
        }

        public Decimal? d1
        {
            get
            {
                return _d1;
            }
            set
            {
                _d1 = value;
            }
        }

        public Decimal? Vv1
        {
            get
            {
                return _vv1;
            }
            set
            {
                _vv1 = value;
            }
        }

        public Decimal? LandingTime1
        {
            get
            {
                return _landingtime1;
            }
            set
            {
                _landingtime1 = value;
            }
        }

        public Decimal? AirVisc1
        {
            get
            {
                return _airvisc1;
            }
            set
            {
                _airvisc1 = value;
            }
        }

        public Decimal? SS1
        {
            get
            {
                return _ss1;
            }
            set
            {
                _ss1 = value;
            }
        }

        public Decimal? T2
        {
            get
            {
                return _t2;
            }
            set
            {
                _t2 = value;
            }
        }

        public Decimal? d2
        {
            get
            {
                return _d2;
            }
            set
            {
                _d2 = value;
            }
        }

        public Decimal? Vv2
        {
            get
            {
                return _vv2;
            }
            set
            {
                _vv2 = value;
            }
        }

        public Decimal? LandingTime2
        {
            get
            {
                return _landingtime2;
            }
            set
            {
                _landingtime2 = value;
            }
        }

        public Decimal? AirVisc2
        {
            get
            {
                return _airvisc2;
            }
            set
            {
                _airvisc2 = value;
            }
        }

        public Decimal? SS2
        {
            get
            {
                return _ss2;
            }
            set
            {
                _ss2 = value;
            }
        }

        public Decimal? SSavg
        {
            get
            {
                return _ssavg;
            }
            set
            {
                _ssavg = value;
            }
        }

        /// <summary>
        /// PT1 to PAirVisc1 write the run-1 fields and recompute PSS1 from them; PSS1 itself is
        /// left out of that trigger, which keeps its own assignment inside AutoSS1 from running
        /// AutoSS1 again.
        /// </summary>
        public Decimal? PT1
        {
            get
            {
                return _t1;
            }
            set
            {
                _t1 = value;
                OnDetailPropertyChanged("PT1");
            }
        }

        public Decimal? Pd1
        {
            get
            {
                return _d1;
            }
            set
            {
                _d1 = value;
                OnDetailPropertyChanged("Pd1");
            }
        }

        public Decimal? PVv1
        {
            get
            {
                return _vv1;
            }
            set
            {
                _vv1 = value;
                OnDetailPropertyChanged("PVv1");
            }
        }

        public Decimal? PLandingTime1
        {
            get
            {
                return _landingtime1;
            }
            set
            {
                _landingtime1 = value;
                OnDetailPropertyChanged("PLandingTime1");
            }
        }

        public Decimal? PAirVisc1
        {
            get
            {
                return _airvisc1;
            }
            set
            {
                _airvisc1 = value;
                OnDetailPropertyChanged("PAirVisc1");
            }
        }

        /// <summary>
        /// Assigned by AutoSS1 as well as by callers; either way the change rebuilds the average
        /// through AutoSSavg.
        /// </summary>
        public Decimal? PSS1
        {
            get
            {
                return _ss1;
            }
            set
            {
                _ss1 = value;
                OnDetailPropertyChanged("PSS1");
            }
        }

        /// <summary>
        /// Run-2 counterparts of PT1 to PSS1, driving AutoSS2 and, for PSS2, the average.
        /// </summary>
        public Decimal? PT2
        {
            get
            {
                return _t2;
            }
            set
            {
                _t2 = value;
                OnDetailPropertyChanged("PT2");
            }
        }

        public Decimal? Pd2
        {
            get
            {
                return _d2;
            }
            set
            {
                _d2 = value;
                OnDetailPropertyChanged("Pd2");
            }
        }

        public Decimal? PVv2
        {
            get
            {
                return _vv2;
            }
            set
            {
                _vv2 = value;
                OnDetailPropertyChanged("PVv2");
            }
        }

        public Decimal? PLandingTime2
        {
            get
            {
                return _landingtime2;
            }
            set
            {
                _landingtime2 = value;
                OnDetailPropertyChanged("PLandingTime2");
            }
        }

        public Decimal? PAirVisc2
        {
            get
            {
                return _airvisc2;
            }
            set
            {
                _airvisc2 = value;
                OnDetailPropertyChanged("PAirVisc2");
            }
        }

        public Decimal? PSS2
        {
            get
            {
                return _ss2;
            }
            set
            {
                _ss2 = value;
                OnDetailPropertyChanged("PSS2");
            }
        }

        /// <summary>
        /// Its change goes through the dispatcher only to reach RefreshData; no recomputation is
        /// keyed to it.
        /// </summary>
        public Decimal? PSSavg
        {
            get
            {
                return _ssavg;
            }
            set
            {
                _ssavg = value;
                OnDetailPropertyChanged("PSSavg");
            }
        }

        /// <summary>
        /// Setting it, even to the same text or to String.Empty, passes the new value to every
        /// SetMsg subscriber.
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
                OnDetailPropertyChanged("OverProofInfo");
            }
        }

        /// <summary>
        /// Reference temperature compared with PT1 and PT2 in GetFormula; a gap above 3 selects the
        /// even-numbered formulas.
        /// </summary>
        public Decimal? PT
        {
            get
            {
                return _t;
            }
            set
            {
                _t = value;
                OnDetailPropertyChanged("PT");
            }
        }

        public Decimal? Pd
        {
            get
            {
                return _d;
            }
            set
            {
                _d = value;
                OnDetailPropertyChanged("Pd");
            }
        }

        public Decimal? PVv
        {
            get
            {
                return _vv;
            }
            set
            {
                _vv = value;
                OnDetailPropertyChanged("PVv");
            }
        }

        public Decimal? PLandingTime
        {
            get
            {
                return _landingtime;
            }
            set
            {
                _landingtime = value;
                OnDetailPropertyChanged("PLandingTime");
            }
        }

        public Decimal? PAirVisc
        {
            get
            {
                return _airvisc;
            }
            set
            {
                _airvisc = value;
                OnDetailPropertyChanged("PAirVisc");
            }
        }

        /// <summary>
        /// Reference result that every formula scales; changing it recomputes both runs.
        /// </summary>
        public Decimal? PSS
        {
            get
            {
                return _ss;
            }
            set
            {
                _ss = value;
                OnDetailPropertyChanged("PSS");
            }
        }

        /// <summary>
        /// New entries start with IsNullEntry true; the setter is private, so only this class
        /// changes it.
        /// </summary>
        public Test070501DetailEntry3()
            : base()
        {
            this.IsNullEntry = true; 
        }

        /// <summary>
        /// The tests are separate ifs, so a reference-value name runs AutoSS1 then AutoSS2, while
        /// run-specific names run only their own side. Property sets inside those calls re-enter
        /// this method: PT, for example, sets PSS1, which runs AutoSSavg, which sets PSSavg and
        /// OverProofInfo, all before control returns here. RefreshData and CheckNull run last,
        /// after the nested work.
        /// </summary>
        private void OnDetailPropertyChanged(String propertyName)
        {
            try
            {
                if (propertyName == "PT" || propertyName == "Pd" || propertyName == "PVv"
                    || propertyName == "PLandingTime" || propertyName == "PAirVisc" || propertyName == "PSS")
                {
                    AutoSS1(propertyName);
                    AutoSS2(propertyName);
                }
                if (propertyName == "PT1" || propertyName == "Pd1" || propertyName == "PVv1"
                    || propertyName == "PLandingTime1" || propertyName == "PAirVisc1")
                {
                    AutoSS1(propertyName);
                }
                if (propertyName == "PT2" || propertyName == "Pd2" || propertyName == "PVv2"
                    || propertyName == "PLandingTime2" || propertyName == "PAirVisc2")
                {
                    AutoSS2(propertyName);
                }
                if (propertyName == "PSS1" || propertyName == "PSS2")
                {
                    AutoSSavg();
                }
                else if (propertyName == "OverProofInfo")
                {
                    // A null list means no subscribers, so nothing is raised.
                    if (setMsg != null)
                        setMsg.Invoke(OverProofInfo);
                }
                //刷新整体数据
                if (RefreshData != null)
                    RefreshData();

                CheckNull();
            }
            catch (Exception e)
            {
                // The exception is written with its stack trace to the LogManage error log and
                // thrown on; nested calls each pass through this handler, so one failure deep in a
                // chain is logged once per enclosing call.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }


        /// <summary>
        /// 根据数据变化,自动填充方法一的沉降系数
        /// </summary>
        /// <param name="propertyName">数据变化属性</param>
        private void AutoSS1(string propertyName)
        {
            // Compares the reference d, Vv and T with run 1's to choose a formula; a null among
            // those six yields Null, and the default branch clears PSS1.
            T040104Formula formula = GetFormula(Pd, Pd1, PVv, PVv1, PT, PT1);

            try
            {
                switch (formula)
                {
                    case T040104Formula.F1:
                        // Each case first checks that every input its formula uses is present,
                        // else it clears PSS1. A computed value is passed to
                        // DataConvert.RoundNumeric with 0 digits and stored through PSS1, which
                        // re-enters the dispatcher and recomputes the average.
                        if (PSS != null && PLandingTime1 != null && PLandingTime != null)
                            PSS1 = DataConvert.RoundNumeric(F1((Decimal)PSS, (Decimal)PLandingTime1, (Decimal)PLandingTime), 0);
                        else
                            PSS1 = null;
                        break;
                    case T040104Formula.F2:
                        if (PSS != null && PLandingTime1 != null && PLandingTime != null && PAirVisc != null && PAirVisc1 != null)
                            PSS1 = DataConvert.RoundNumeric(F2((Decimal)PSS, (Decimal)PLandingTime1, (Decimal)PLandingTime, (Decimal)PAirVisc, (Decimal)PAirVisc1), 0);
                        else
                            PSS1 = null;
                        break;
                    case T040104Formula.F3:
                        if (PSS != null && PLandingTime1 != null && PLandingTime != null && PVv != null && PVv1 != null)
                            PSS1 = DataConvert.RoundNumeric(F3((Decimal)PSS, (Decimal)PLandingTime1, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv1), 0);
                        else
                            PSS1 = null;
                        break;
                    case T040104Formula.F4:
                        if (PSS != null && PLandingTime1 != null && PLandingTime != null && PVv != null && PVv1 != null && PAirVisc != null && PAirVisc1 != null)
                            PSS1 = DataConvert.RoundNumeric(F4((Decimal)PSS, (Decimal)PLandingTime1, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv1, (Decimal)PAirVisc, (Decimal)PAirVisc1), 0);
                        else
                            PSS1 = null;
                        break;
                    case T040104Formula.F5:
                        if (PSS != null && PLandingTime1 != null && PLandingTime != null && PVv != null && PVv1 != null && Pd != null && Pd1 != null)
                            PSS1 = DataConvert.RoundNumeric(F5((Decimal)PSS, (Decimal)PLandingTime1, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv1, (Decimal)Pd, (Decimal)Pd1), 0);
                        else
                            PSS1 = null;
                        break;
                    case T040104Formula.F6:
                        if (PSS != null && PLandingTime1 != null && PLandingTime != null && PVv != null && PVv1 != null && Pd != null && Pd1 != null && PAirVisc != null && PAirVisc1 != null)
                            PSS1 = DataConvert.RoundNumeric(F6((Decimal)PSS, (Decimal)PLandingTime1, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv1, (Decimal)Pd, (Decimal)Pd1, (Decimal)PAirVisc, (Decimal)PAirVisc1), 0);
                        else
                            PSS1 = null;
                        break;
                    default:
                        PSS1 = null;
                        break;
                }
            }
            catch (DivideByZeroException)
            {
                // Division by zero in any formula lands here and clears the result through SS1,
                // the plain accessor, so the average, OverProofInfo and RefreshData are not
                // recomputed on this path. Other exceptions, such as OverflowException from a NaN
                // square root, pass out to OnDetailPropertyChanged.
                SS1 = null;
            }
        }

        private void AutoSS2(string propertyName)
        {
            // Same selection as AutoSS1 but against run 2's d, Vv and T; the case bodies mirror
            // AutoSS1 with the run-2 fields and write PSS2.
            T040104Formula formula = GetFormula(Pd, Pd2, PVv, PVv2, PT, PT2);

            try
            {
                switch (formula)
                {
                    case T040104Formula.F1:
                        if (PSS != null && PLandingTime2 != null && PLandingTime != null)
                            PSS2 = DataConvert.RoundNumeric(F1((Decimal)PSS, (Decimal)PLandingTime2, (Decimal)PLandingTime), 0);
                        else
                            PSS2 = null;
                        break;
                    case T040104Formula.F2:
                        if (PSS != null && PLandingTime2 != null && PLandingTime != null && PAirVisc != null && PAirVisc2 != null)
                            PSS2 = DataConvert.RoundNumeric(F2((Decimal)PSS, (Decimal)PLandingTime2, (Decimal)PLandingTime, (Decimal)PAirVisc, (Decimal)PAirVisc2), 0);
                        else
                            PSS2 = null;
                        break;
                    case T040104Formula.F3:
                        if (PSS != null && PLandingTime2 != null && PLandingTime != null && PVv != null && PVv2 != null)
                            PSS2 = DataConvert.RoundNumeric(F3((Decimal)PSS, (Decimal)PLandingTime2, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv2), 0);
                        else
                            PSS2 = null;
                        break;
                    case T040104Formula.F4:
                        if (PSS != null && PLandingTime2 != null && PLandingTime != null && PVv != null && PVv2 != null && PAirVisc != null && PAirVisc2 != null)
                            PSS2 = DataConvert.RoundNumeric(F4((Decimal)PSS, (Decimal)PLandingTime2, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv2, (Decimal)PAirVisc, (Decimal)PAirVisc2), 0);
                        else
                            PSS2 = null;
                        break;
                    case T040104Formula.F5:
                        if (PSS != null && PLandingTime2 != null && PLandingTime != null && PVv != null && PVv2 != null && Pd != null && Pd2 != null)
                            PSS2 = DataConvert.RoundNumeric(F5((Decimal)PSS, (Decimal)PLandingTime2, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv2, (Decimal)Pd, (Decimal)Pd2), 0);
                        else
                            PSS2 = null;
                        break;
                    case T040104Formula.F6:
                        if (PSS != null && PLandingTime2 != null && PLandingTime != null && PVv != null && PVv2 != null && Pd != null && Pd2 != null && PAirVisc != null && PAirVisc2 != null)
                            PSS2 = DataConvert.RoundNumeric(F6((Decimal)PSS, (Decimal)PLandingTime2, (Decimal)PLandingTime, (Decimal)PVv, (Decimal)PVv2, (Decimal)Pd, (Decimal)Pd2, (Decimal)PAirVisc, (Decimal)PAirVisc2), 0);
                        else
                            PSS2 = null;
                        break;
                    default:
                        PSS2 = null;
                        break;
                }
            }
            catch (DivideByZeroException)
            {
                // As in AutoSS1, the plain SS2 setter clears the value without re-entering the
                // dispatcher.
                SS2 = null;
            }
        }

        /// <summary>
        /// 自动计算平均值
        /// </summary>
        private void AutoSSavg()
        {
            // Both run results must be present; clearing PSSavg here re-enters the dispatcher only
            // for a refresh, and OverProofInfo keeps its previous text.
            if (PSS1 == null || PSS2 == null)
                PSSavg = null;
            else
            {
                // Mean of the two results, passed to DataConvert.RoundNumeric with 0 digits; for
                // example, 300 and 304 give 302.
                Decimal? avg = DataConvert.RoundNumeric(((Decimal)PSS1 + (Decimal)PSS2) / 2, 0);

                if (avg == null)
                    PSSavg = null;
                else
                {
                    #region 试验结果提醒
                    // SS1 and SS2 read the same fields as PSS1 and PSS2, so this is the absolute
                    // gap between the two rounded run results.
                    Decimal? diff = Math.Abs((Decimal)SS1 - (Decimal)SS2);
                    // Tolerance is 2% of the rounded average. With 300 and 304 the gap of 4 is
                    // within 6.04, so 302 is kept and the message cleared. With 300 and 310 the
                    // gap of 10 exceeds 6.1, so the average is dropped and Msg is set.
                    if (diff > (Decimal?)(avg * (Decimal)0.02))
                    {
                        // PSSavg is assigned before OverProofInfo, so RefreshData sees the cleared
                        // average before SetMsg receives the message.
                        PSSavg = null;
                        OverProofInfo = Msg;

                    }
                    else
                    {
                        PSSavg = avg;
                        OverProofInfo = String.Empty;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 获取公式
        /// </summary>
        private T040104Formula GetFormula(Decimal? d, Decimal? dx, Decimal? vv, Decimal? vvx, Decimal? t, Decimal? tx)
        {
            // Equal d and vv give F1 or F2, equal d with different vv gives F3 or F4, and a
            // different d gives F5 or F6. Within each pair, a temperature gap of at most 3 picks
            // the odd-numbered formula. Example: d = dx, vv = vvx, t = 20, tx = 24 differ by 4, so
            // F2 is returned.
            if (d == null || dx == null || vv == null || vvx == null || t == null || tx == null)
                return T040104Formula.Null;
            else if (d == dx && vv == vvx)
            {
                // The bound is inclusive: a gap of exactly 3 still selects F1.
                if (Math.Abs((Decimal)t - (Decimal)tx) <= 3)
                    return T040104Formula.F1;
                else
                    return T040104Formula.F2;
            }
            else if (d == dx && vv != vvx)
            {
                if (Math.Abs((Decimal)t - (Decimal)tx) <= 3)
                    return T040104Formula.F3;
                else
                    return T040104Formula.F4;
            }
            else if (d != dx)
            {
                // Reached whenever d differs, whatever vv is; the temperature gap then chooses
                // between F5 and F6.
                if (Math.Abs((Decimal)t - (Decimal)tx) <= 3)
                    return T040104Formula.F5;
                else
                    return T040104Formula.F6;
            }

            return T040104Formula.Null;
        }

        private void CheckNull()
        {
        }

        /// <summary>
        /// Sets IsNullEntry to true, the same value the constructor assigns.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }
}
