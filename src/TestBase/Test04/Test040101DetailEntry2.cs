/*
 * Holds the consistency-test inputs for one record and recomputes the derived value PNormCstc
 * whenever an input changes. OnValueChangedCals dispatches on the changed property name and the
 * selected method. Under TESTMETHOD1 it checks the bar distance. Under TESTMETHOD2 it either
 * checks the cone depth (PWaterMethod false) or derives the value straight from the depth
 * (PWaterMethod true). Every check first clears OverProofInfo and sets a range message on failure.
 * Because that setter re-enters OnValueChangedCals, each message change reaches SetMsg and then
 * RefreshData.
 */
using Utlity;
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040101DetailEntry2 : BaseEntry
    {
        #region 初始化声明

        private const string TESTMETHOD1 = "标准法";
        private const string TESTMETHOD2 = "代用法";

        private const string AVG_MSG21 = "试杆距底板距离超出范围，请重新试验！";
        private const string AVG_MSG22 = "试锥下沉深度超出范围，请重新试验！";
        private const string AVG_MSG23 = "试锥下沉深度<13，请改用调整水量法测定！";

        /// <summary>
        /// Receives the current OverProofInfo text, including the empty string written when a check
        /// clears it. The backing field is excluded from serialization, so subscribers are not
        /// written out with the entry.
        /// </summary>
        [field: NonSerialized]
        public event Test040101EntrySetStr SetMsg;

        /// <summary>
        /// Invoked at the end of every OnValueChangedCals pass, including the nested passes caused
        /// by OverProofInfo writes, so one edit can invoke it more than once.
        /// </summary>
        [NonSerialized]
        public Test040101EntryRefreshData RefreshData;

        [NonSerialized]
        public Test040101EntryShowAvgMessage RefreshMsg;
        #endregion

        #region 属性
        /// <summary>
        /// The plain properties write these backing fields without notification. The P-prefixed
        /// twins below write the same fields and raise OnPropertyChanged with the names that
        /// OnValueChangedCals tests.
        /// </summary>
        private string _testmethod;
        /// <summary>
        /// 试验方法
        /// </summary>
        public string TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }

        private decimal? _msmpl;
        /// <summary>
        /// 试样质量
        /// </summary>
        public decimal? mSmpl
        {
            get { return _msmpl; }
            set { _msmpl = value; }
        }

        private decimal? _mwater;
        /// <summary>
        /// 加水质量
        /// </summary>
        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }

        private decimal? _distbar_board;
        /// <summary>
        /// 试杆距底板距离
        /// </summary>
        public decimal? DistBar_Board
        {
            get { return _distbar_board; }
            set { _distbar_board = value; }
        }

        private decimal? _normcstc;
        /// <summary>
        /// 标准稠度
        /// </summary>
        public decimal? NormCstc
        {
            get { return _normcstc; }
            set { _normcstc = value; }
        }
        /// <summary>
        /// False selects the depth-window check plus the mass ratio under TESTMETHOD2, and true
        /// selects the linear depth formula. It is not consulted under TESTMETHOD1.
        /// </summary>
        public bool WaterMethod
        {
            get { return _watermethod; }
            set { _watermethod = value; }
        }

        private bool _watermethod = false;

        private decimal? _conedepth;
        /// <summary>
        /// 试锥下沉深度
        /// </summary>
        public decimal? ConeDepth
        {
            get { return _conedepth; }
            set { _conedepth = value; }
        }

        public string PTestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; OnPropertyChanged("PTestMethod"); }
        }

        public decimal? PmSmpl
        {
            get { return _msmpl; }
            set { _msmpl = value; OnPropertyChanged("PmSmpl"); }
        }

        public decimal? PmWater
        {
            get { return _mwater; }
            set { _mwater = value; OnPropertyChanged("PmWater"); }
        }

        public decimal? PDistBar_Board
        {
            get { return _distbar_board; }
            set { _distbar_board = value; OnPropertyChanged("PDistBar_Board"); }
        }
        /// <summary>
        /// Written by the calculation methods below. This setter raises no notification, so those
        /// writes do not re-enter OnValueChangedCals.
        /// </summary>
        public decimal? PNormCstc
        {
            get { return _normcstc; }
            set { _normcstc = value; }
        }

        public bool PWaterMethod
        {
            get { return _watermethod; }
            set { _watermethod = value; OnPropertyChanged("PWaterMethod"); }
        }

        public decimal? PConeDepth
        {
            get { return _conedepth; }
            set { _conedepth = value; OnPropertyChanged("PConeDepth"); }
        }

        private string _overProofInfo;
        /// <summary>
        /// The setter calls OnValueChangedCals directly, so every write, even of the same text,
        /// runs the SetMsg branch and RefreshData at once.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set { _overProofInfo = value; OnValueChangedCals("OverProofInfo"); }
        }

        #endregion

        #region 公式

        /// <summary>
        /// Mass ratio as a percentage: water 142.5 and sample 500 give 142.5 / 500 * 100 = 28.5.
        /// Callers guard against a zero divisor.
        /// </summary>
        Func<decimal, decimal, decimal> GetNormCstc = (mw, ms) =>
        {
            return (mw / ms) * 100;
        };
        /// <summary>
        /// Linear estimate from the cone depth: a depth of 20 gives 33.4 - 0.185 * 20 = 29.7.
        /// </summary>
        Func<decimal, decimal> GetNormCstc2 = (cd) =>
        {
            return 33.4M - 0.185M * cd;
        };

        #endregion

        #region 改变值后自动计算

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // Mass changes only matter to paths that use GetNormCstc, so under TESTMETHOD2
                // with PWaterMethod true nothing is recomputed here.
                if (propertyName == "PmWater" || propertyName == "PmSmpl")
                {
                    if (PTestMethod == TESTMETHOD1)
                    {
                        DistBar_BoardChanged();
                    }
                    if (PTestMethod == TESTMETHOD2)
                    {
                        if (!PWaterMethod)
                        {
                            ConeDepthChanged();
                        }
                    }

                }
                // Runs whatever method is selected, so editing the distance can set or clear
                // PNormCstc and OverProofInfo even under TESTMETHOD2.
                if (propertyName == "PDistBar_Board")
                {
                    DistBar_BoardChanged();
                }
                // Toggling PWaterMethod switches between the two TESTMETHOD2 paths, so it triggers
                // a recompute just as a depth change does.
                if ((propertyName == "PConeDepth" || propertyName == "PWaterMethod") && PTestMethod == TESTMETHOD2)
                {
                    if (PWaterMethod)
                    {
                        AutoNormCstc2();
                    }
                    else
                    {
                        ConeDepthChanged();
                    }
                }

                // Re-runs the check for the newly selected path. A method string matching neither
                // constant leaves PNormCstc and OverProofInfo as they were.
                if (propertyName == "PTestMethod")
                {
                    if (PTestMethod == TESTMETHOD1)
                    {
                        DistBar_BoardChanged();
                    }
                    if (PTestMethod == TESTMETHOD2)
                    {
                        if (!PWaterMethod)
                        {
                            ConeDepthChanged();
                        }
                        else
                        {
                            AutoNormCstc2();
                        }
                    }
                }

                if (propertyName == "OverProofInfo")
                {
                    if (SetMsg != null)
                    {
                        SetMsg(OverProofInfo);
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                #region【记录日志】
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                #endregion
                throw ex;
            }
        }
        /// <summary>
        /// [试验方法2_加水量法]自动标准稠度
        /// </summary>
        private void AutoNormCstc1()
        {
            // A zero sample mass yields null instead of a division error. The ratio is rounded to
            // one decimal.
            if (PmWater != null && PmSmpl != null && PmSmpl.Value != 0)
            {
                PNormCstc = DataConvert.RoundNumeric(GetNormCstc(PmWater.Value, PmSmpl.Value), 1);
            }
            else
            {
                PNormCstc = null;
            }
        }
        /// <summary>
        /// [试验方法2_试锥法]自动标准稠度
        /// </summary>
        private void AutoNormCstc2()
        {
            OverProofInfo = string.Empty;
            if (PConeDepth != null)
            {
                // Depths below 13 give no value and set AVG_MSG23. Exactly 13 is accepted and
                // yields 33.4 - 2.405 = 30.995 before rounding.
                if (PConeDepth.Value >= 13)
                {
                    PNormCstc = DataConvert.RoundNumeric(GetNormCstc2(PConeDepth.Value), 1);
                }
                else
                {
                    PNormCstc = null;
                    OverProofInfo = AVG_MSG23;
                }
            }
            else
            {
                PNormCstc = null;
            }

        }

        /// <summary>
        /// [试验方法1]试杆距底板距离 值改变
        /// </summary>
        private void DistBar_BoardChanged()
        {
            // Clearing first means a valid reading also removes any earlier message. The write
            // re-enters OnValueChangedCals and sends the empty text to SetMsg.
            OverProofInfo = string.Empty;
            if (PDistBar_Board != null)
            {
                // Inclusive window: 5 and 7 pass on to the mass ratio, while 7.1 gives null and
                // AVG_MSG21. A null distance clears the value without a message.
                if (PDistBar_Board.Value >= 5 && PDistBar_Board.Value <= 7)
                {
                    AutoNormCstc1();
                }
                else
                {
                    PNormCstc = null;
                    OverProofInfo = AVG_MSG21;
                }

            }
            else
            {
                PNormCstc = null;
            }
        }
        /// <summary>
        /// [试验方法2_试锥法]试锥下沉深度 值改变
        /// </summary>
        private void ConeDepthChanged()
        {
            OverProofInfo = string.Empty;
            if (PConeDepth != null)
            {
                // Inclusive window from 29 to 31. Inside it the value comes from the masses, not
                // from the depth. Outside it PNormCstc is null and AVG_MSG22 is set.
                if (PConeDepth.Value >= 29 && PConeDepth.Value <= 31)
                {
                    AutoNormCstc1();
                }
                else
                {
                    PNormCstc = null;
                    OverProofInfo = AVG_MSG22;
                }

            }
            else
            {
                PNormCstc = null;
            }
        }
        #endregion
    }
}
