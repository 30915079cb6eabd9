/*
 * Holds one measuring point of a test group and derives its standard speed PSpeed20 along one of
 * two input paths. Every P-prefixed property shares its backing field with a plain property, and
 * its setter calls OnValueChangedCals, so writes cascade: a new PTwater fills PRt from
 * CorrectCache130601, the PRt setter triggers a PSpeed20 recomputation, and each pass ends by
 * invoking RefreshData when one is attached. PIsUseCurrentmeter picks the path: false computes
 * PSpeed20 from PV, PRt, PArea and PTestTime, while true computes it from PSpeed and PRt. The
 * plain properties assign without any recomputation.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test130601DetailEntry : TestGroupDetail
    {
        public Test130601DetailEntry()
        {

        }

        /// <summary>
        /// 组次号
        /// </summary>
        private int? _groupserial;
        public int? GroupSerial
        {
            get { return _groupserial; }
            set { _groupserial = value; }
        }
        /// <summary>
        /// 测点次序
        /// </summary>
        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        /// <summary>
        /// 水温
        /// </summary>
        private decimal? _twater;
        public decimal? Twater
        {
            get { return _twater; }
            set { _twater = value; }
        }
        /// <summary>
        /// 转数
        /// </summary>
        private decimal? _rt;
        public decimal? Rt
        {
            get { return _rt; }
            set { _rt = value; }
        }
        /// <summary>
        /// 计时讯号数N
        /// </summary>
        private decimal? _diffhead;
        public decimal? DiffHead
        {
            get { return _diffhead; }
            set { _diffhead = value; }
        }
        /// <summary>
        /// 体积V
        /// </summary>
        private decimal? _v;
        public decimal? V
        {
            get { return _v; }
            set { _v = value; }
        }
        /// <summary>
        /// 面积A
        /// </summary>
        private decimal? _area;
        public decimal? Area
        {
            get { return _area; }
            set { _area = value; }
        }
        /// <summary>
        /// 测速历时T
        /// </summary>
        private decimal? _testtime;
        public decimal? TestTime
        {
            get { return _testtime; }
            set { _testtime = value; }
        }
        /// <summary>
        /// 测点流速
        /// </summary>
        private decimal? _speed;
        public decimal? Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// 标准流速
        /// </summary>
        private decimal? _speed20;
        public decimal? Speed20
        {
            get { return _speed20; }
            set { _speed20 = value; }
        }
        /// <summary>
        /// PGroupSerial is the only P property here without [IgnoreProperty]. Its name matches no
        /// branch in OnValueChangedCals, so setting it only reaches the RefreshData call.
        /// </summary>
        public int? PGroupSerial
        {
            get { return _groupserial; }
            set { _groupserial = value; OnValueChangedCals("PGroupSerial"); }
        }
        [IgnoreProperty]
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("PTestSerial"); }
        }
        [IgnoreProperty]
        public decimal? PTwater
        {
            get { return _twater; }
            set { _twater = value; OnValueChangedCals("PTwater"); }
        }
        [IgnoreProperty]
        public decimal? PRt
        {
            get { return _rt; }
            set { _rt = value; OnValueChangedCals("PRt"); }
        }
        [IgnoreProperty]
        public decimal? PDiffHead
        {
            get { return _diffhead; }
            set { _diffhead = value; OnValueChangedCals("PDiffHead"); }
        }
        [IgnoreProperty]
        public decimal? PV
        {
            get { return _v; }
            set { _v = value; OnValueChangedCals("PV"); }
        }
        [IgnoreProperty]
        public decimal? PArea
        {
            get { return _area; }
            set { _area = value; OnValueChangedCals("PArea"); }
        }
        [IgnoreProperty]
        public decimal? PTestTime
        {
            get { return _testtime; }
            set { _testtime = value; OnValueChangedCals("PTestTime"); }
        }
        [IgnoreProperty]
        public decimal? PSpeed
        {
            get { return _speed; }
            set
            {
                // PSpeed feeds PSpeed20 only while PIsUseCurrentmeter is true; with it false, the
                // value is stored but PSpeed20 is left alone.
                _speed = value; OnValueChangedCals("PSpeed");

            }
        }
        [IgnoreProperty]
        public decimal? PSpeed20
        {
            get { return _speed20; }
            // No branch matches "PSpeed20", so this nested call ends in RefreshData alone, and the
            // cascade does not loop back.
            set { _speed20 = value; OnValueChangedCals("PSpeed20"); }
        }

        #region 计算方法

        /// <summary>
        /// 测点流速
        /// </summary>
        public Func<decimal, decimal, decimal, decimal, decimal> GetSpeed20Fst = (arg1, arg2, arg3, arg4) =>
        {
            // Example: V=2, Rt=0.9, A=4, T=3 gives (2 * 0.9 / 4) / 3 = 0.15; A and T must be nonzero.
            return (arg1 * arg2 / arg3) / arg4;
        };
        /// <summary>
        /// 测点流速
        /// </summary>
        public Func<decimal, decimal, decimal> GetSpeed20Snd = (arg1, arg2) =>
        {
            // Example: PSpeed 0.5 and PRt 0.9 give 0.45, which is passed to
            // DataConvert.RoundNumeric with 2.
            return (arg1 * arg2);
        };
        #endregion

        /// <summary>
        /// The branches run in order and are not exclusive, so "PIsUseCurrentmeter" runs the reset
        /// step and then its matching recomputation. Setters called from here re-enter this method
        /// with their own names, so one outside change can cause several nested passes.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
              
                if (propertyName == "PTwater")
                {
                    if (PTwater != null)
                    {
                        // A new CorrectCache130601 is built on every water-temperature change.
                        // Assigning PRt re-enters this method with "PRt", which recomputes
                        // PSpeed20 for the active path.
                        Utlity.CorrectCache130601 cache = new CorrectCache130601();
                        PRt = cache.GetTWaterCorrect(PTwater.Value);
                    }
                    else
                    {
                        // Clearing the temperature clears PRt, which then sets PSpeed20 to null on
                        // either path, since both formulas need PRt.
                        PRt = null;
                    }
                }

                if (propertyName == "PIsUseCurrentmeter")
                {
                    // Switching paths clears the other path's inputs: leaving current-meter mode
                    // drops PSpeed, and entering it drops PV, PArea and PTestTime. Each of those
                    // nested calls sees the mode already updated, so it skips the other path's
                    // recomputation.
                    if (PIsUseCurrentmeter == false)
                    {
                        PSpeed = null;
                    }
                    else
                    {
                        PV = null;
                        PArea = null;
                        PTestTime = null;
                    }
                }

                //v,a,t有一个发生改变都会,执行
                if (propertyName == "PIsUseCurrentmeter" || propertyName == "PV" || propertyName == "PRt" || propertyName == "PArea" || propertyName == "PTestTime")
                {
                    // Guarded by the mode, so changes to PV, PArea or PTestTime leave PSpeed20
                    // untouched while the current meter is in use.
                    if (PIsUseCurrentmeter == false)
                    {
                        // PArea and PTestTime are the divisors in GetSpeed20Fst, so zero is rejected
                        // along with the nulls.
                        if (PV != null && PRt != null && PArea != null && PTestTime != null && PArea != 0 && PTestTime != 0)
                            PSpeed20 = DataConvert.RoundNumeric(GetSpeed20Fst(PV.Value, PRt.Value, PArea.Value, PTestTime.Value), 2);
                        else
                            PSpeed20 = null;
                    }
                }
                if (propertyName == "PIsUseCurrentmeter" || propertyName == "PRt" || propertyName == "PSpeed")
                {
                    // Mirrors the block above for current-meter mode; "PRt" appears in both name
                    // lists because both formulas use it.
                    if (PIsUseCurrentmeter == true)
                    {
                        if (PSpeed != null && PRt != null)
                            PSpeed20 = DataConvert.RoundNumeric(GetSpeed20Snd(PSpeed.Value, PRt.Value), 2);
                        else
                            PSpeed20 = null;
                    }
                }
                //属性变更通知父类改变属性
                if (RefreshData != null)
                {
                    // Runs at the end of every pass, including the nested ones started by the
                    // setters above, so it can fire several times for one input.
                    RefreshData();
                }
            }
            catch (Exception err)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                Utlity.LogManage.GetInstance().WriteError(err.Message + "\n" + err.StackTrace);
                throw err;
            }
        }

        /// <summary>
        /// Current-meter测速
        /// </summary>
        private bool _isusecurrentmeter = false;
        /// <summary>
        /// Defaults to false, so a new row starts on the V, A and T path.
        /// </summary>
        public bool IsUseCurrentmeter
        {
            get { return _isusecurrentmeter; }
            set { _isusecurrentmeter = value; }
        }

        /// <summary>
        /// Current-meter测速
        /// </summary>
        [IgnoreProperty]
        public bool PIsUseCurrentmeter
        {
            get { return _isusecurrentmeter; }
            // Setting this re-runs the reset step and the matching PSpeed20 formula even when the
            // value is unchanged.
            set { _isusecurrentmeter = value; OnValueChangedCals("PIsUseCurrentmeter"); }
        }
    }
}
