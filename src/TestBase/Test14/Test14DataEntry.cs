/*
 * Two serializable detail-row entries, both derived from BaseEntry, hold nullable test readings
 * and work out dependent values as inputs change. Each value lives in a private field reached two
 * ways: a plain property that only stores it, and a P-prefixed binding property that stores it and
 * then runs a recalculation hook. In Test140401DetailEntry the hook averages left and right
 * readings, then feeds those averages into total and rebound deformation, the rebound plus a
 * correction term into a computed rebound, and that into Ei, with each step set through another P
 * property so the change cascades. Test140101DetailEntry derives a deviation from actual and
 * design depth and then calls its RefreshData callback.
 */
using System;
using System.Collections.Generic;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// Entry for one row of bearing readings, where OnValueChangedCals keeps the derived values in
    /// step with the inputs whenever a P-prefixed property is set.
    /// </summary>
    [Serializable]
    public class Test140401DetailEntry : BaseEntry
    {
        /// <summary>
        /// Invoked at the end of OnValueChangedCals whenever PpBear or PCalcRebdDfmt is set; when
        /// left null, nothing is called.
        /// </summary>
        public Action SetE0;

        public Test140401DetailEntry()
        {
        }



        #region 实体属性

        /// <summary>
        /// Every field in this region backs both the plain property beside it and a P-prefixed
        /// property in the binding region. Code that fills the plain properties, such as a loader,
        /// stores values without running OnValueChangedCals, so no derived value is refreshed.
        /// </summary>
        private int? _testserial;

        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _jack;

        public decimal? Jack
        {
            get { return _jack; }
            set { _jack = value; }
        }

        private decimal? _loading;

        public decimal? Loading
        {
            get { return _loading; }
            set { _loading = value; }
        }

        private decimal? _pbear;

        public decimal? pBear
        {
            get { return _pbear; }
            set { _pbear = value; }
        }

        /// <summary>
        /// The left and right readings of each group (0, 1, 2) are inputs; pBear0, pBear1 and
        /// pBear2 hold their two-decimal averages once set through the binding properties.
        /// </summary>
        private decimal? _pbearleft0;

        public decimal? pBearLeft0
        {
            get { return _pbearleft0; }
            set { _pbearleft0 = value; }
        }

        private decimal? _pbearright0;

        public decimal? pBearRight0
        {
            get { return _pbearright0; }
            set { _pbearright0 = value; }
        }

        private decimal? _pbear0;

        public decimal? pBear0
        {
            get { return _pbear0; }
            set { _pbear0 = value; }
        }
        private decimal? _pbearleft1;

        public decimal? pBearLeft1
        {
            get { return _pbearleft1; }
            set { _pbearleft1 = value; }
        }

        private decimal? _pbearright1;

        public decimal? pBearRight1
        {
            get { return _pbearright1; }
            set { _pbearright1 = value; }
        }

        private decimal? _pbear1;

        public decimal? pBear1
        {
            get { return _pbear1; }
            set { _pbear1 = value; }
        }
        private decimal? _pbearleft2;

        public decimal? pBearLeft2
        {
            get { return _pbearleft2; }
            set { _pbearleft2 = value; }
        }

        private decimal? _pbearright2;

        public decimal? pBearRight2
        {
            get { return _pbearright2; }
            set { _pbearright2 = value; }
        }

        private decimal? _pbear2;

        public decimal? pBear2
        {
            get { return _pbear2; }
            set { _pbear2 = value; }
        }

        /// <summary>
        /// Filled from (pBear1 - pBear0) / LeverRatio, and written through this plain property, so
        /// setting it starts no further recalculation.
        /// </summary>
        private decimal? _totaldfmt;

        public decimal? TotalDfmt
        {
            get { return _totaldfmt; }
            set { _totaldfmt = value; }
        }



        /// <summary>
        /// Filled from (pBear1 - pBear2) / LeverRatio through PRebdDfmt, which in turn recomputes
        /// CalcRebdDfmt.
        /// </summary>
        private decimal? _rebddfmt;

        public decimal? RebdDfmt
        {
            get { return _rebddfmt; }
            set { _rebddfmt = value; }
        }

        private decimal? _subeffect;

        public decimal? SubEffect
        {
            get { return _subeffect; }
            set { _subeffect = value; }
        }

        /// <summary>
        /// Sum of RebdDfmt and SubEffect, and the divisor in the Ei formula.
        /// </summary>
        private decimal? _calcrebddfmt;

        public decimal? CalcRebdDfmt
        {
            get { return _calcrebddfmt; }
            set { _calcrebddfmt = value; }
        }

        private decimal? _calcrebddfmtcorrect;

        public decimal? CalcRebdDfmtCorrect
        {
            get { return _calcrebddfmtcorrect; }
            set { _calcrebddfmtcorrect = value; }
        }

        private decimal? _ei;

        public decimal? Ei
        {
            get { return _ei; }
            set { _ei = value; }
        }

        #endregion


        #region 绑定属性

        /// <summary>
        /// Binding properties share the fields above; each setter stores the value and then passes
        /// its own name to OnValueChangedCals, and that name picks which derived values are
        /// refreshed.
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("PTestSerial"); }
        }
        public decimal? PJack
        {
            get { return _jack; }
            set { _jack = value; OnValueChangedCals("PJack"); }
        }
        public decimal? PLoading
        {
            get { return _loading; }
            set { _loading = value; OnValueChangedCals("PLoading"); }
        }
        public decimal? PpBear
        {
            get { return _pbear; }
            set { _pbear = value; OnValueChangedCals("PpBear"); }
        }

        /// <summary>
        /// Setting either reading of group 0 recomputes PpBear0, which then recomputes TotalDfmt in
        /// the nested call.
        /// </summary>
        public decimal? PpBearLeft0
        {
            get { return _pbearleft0; }
            set { _pbearleft0 = value; OnValueChangedCals("PpBearLeft0"); }
        }

        public decimal? PpBearRight0
        {
            get { return _pbearright0; }
            set { _pbearright0 = value; OnValueChangedCals("PpBearRight0"); }
        }

        public decimal? PpBear0
        {
            get { return _pbear0; }
            set { _pbear0 = value; OnValueChangedCals("PpBear0"); }
        }
        public decimal? PpBearLeft1
        {
            get { return _pbearleft1; }
            set { _pbearleft1 = value; OnValueChangedCals("PpBearLeft1"); }
        }

        public decimal? PpBearRight1
        {
            get { return _pbearright1; }
            set { _pbearright1 = value; OnValueChangedCals("PpBearRight1"); }
        }

        /// <summary>
        /// PpBear1 is an operand of both TotalDfmt and PRebdDfmt, so setting it refreshes both.
        /// </summary>
        public decimal? PpBear1
        {
            get { return _pbear1; }
            set { _pbear1 = value; OnValueChangedCals("PpBear1"); }
        }
        public decimal? PpBearLeft2
        {
            get { return _pbearleft2; }
            set { _pbearleft2 = value; OnValueChangedCals("PpBearLeft2"); }
        }

        public decimal? PpBearRight2
        {
            get { return _pbearright2; }
            set { _pbearright2 = value; OnValueChangedCals("PpBearRight2"); }
        }

        public decimal? PpBear2
        {
            get { return _pbear2; }
            set { _pbear2 = value; OnValueChangedCals("PpBear2"); }
        }

        /// <summary>
        /// No branch of OnValueChangedCals reacts to this name, so this setter only reaches the
        /// base handler.
        /// </summary>
        public decimal? PTotalDfmt
        {
            get { return _totaldfmt; }
            set { _totaldfmt = value; OnValueChangedCals("PTotalDfmt"); }
        }

        public decimal? PRebdDfmt
        {
            get { return _rebddfmt; }
            set { _rebddfmt = value; OnValueChangedCals("PRebdDfmt"); }
        }

        public decimal? PSubEffect
        {
            get { return _subeffect; }
            set { _subeffect = value; OnValueChangedCals("PSubEffect"); }
        }

        /// <summary>
        /// Setting this refreshes PEi and then calls SetE0.
        /// </summary>
        public decimal? PCalcRebdDfmt
        {
            get { return _calcrebddfmt; }
            set { _calcrebddfmt = value; OnValueChangedCals("PCalcRebdDfmt"); }
        }

        public decimal? PCalcRebdDfmtCorrect
        {
            get { return _calcrebddfmtcorrect; }
            set { _calcrebddfmtcorrect = value; OnValueChangedCals("PCalcRebdDfmtCorrect"); }
        }

        public decimal? PEi
        {
            get { return _ei; }
            set { _ei = value; OnValueChangedCals("PEi"); }
        }


        /// <summary>
        /// T1, Q, Dbear, T2 and TotalEffect are operands of GetSubEffect; T1, Q and TotalEffect
        /// must be non-zero for it to run.
        /// </summary>
        private decimal? _t1;

        public decimal? T1
        {
            get { return _t1; }
            set { _t1 = value; }
        }

        private decimal? _q;

        public decimal? Q
        {
            get { return _q; }
            set { _q = value; }
        }

        private decimal? _dbear;

        public decimal? Dbear
        {
            get { return _dbear; }
            set { _dbear = value; }
        }


        /// <summary>
        /// Divisor of both deformation formulas; a null or zero ratio clears TotalDfmt and
        /// PRebdDfmt instead of dividing.
        /// </summary>
        private decimal? _leverratio;

        public decimal? LeverRatio
        {
            get { return _leverratio; }
            set { _leverratio = value; }
        }

        private decimal? _t2;

        public decimal? T2
        {
            get { return _t2; }
            set { _t2 = value; }
        }

        /// <summary>
        /// Used in Ei as the factor (1 - PR * PR).
        /// </summary>
        private decimal? _pr;

        public decimal? PR
        {
            get { return _pr; }
            set { _pr = value; }
        }

        private decimal? _totaleffect;

        public decimal? TotalEffect
        {
            get { return _totaleffect; }
            set { _totaleffect = value; }
        }

        public decimal? PT1
        {
            get { return _t1; }
            set { _t1 = value; OnValueChangedCals("PT1"); }
        }

        public decimal? PQ
        {
            get { return _q; }
            set { _q = value; OnValueChangedCals("PQ"); }
        }

        public decimal? PDbear
        {
            get { return _dbear; }
            set { _dbear = value; OnValueChangedCals("PDbear"); }
        }


        public decimal? PLeverRatio
        {
            get { return _leverratio; }
            set { _leverratio = value; OnValueChangedCals("PLeverRatio"); }
        }

        public decimal? PT2
        {
            get { return _t2; }
            set { _t2 = value; OnValueChangedCals("PT2"); }
        }

        public decimal? PPR
        {
            get { return _pr; }
            set { _pr = value; OnValueChangedCals("PPR"); }
        }

        public decimal? PTotalEffect
        {
            get { return _totaleffect; }
            set { _totaleffect = value; OnValueChangedCals("PTotalEffect"); }
        }
        #endregion


        #region 外部计算

        /// <summary>
        /// Runs the base handler first, then each block below that is keyed by the changed name. A
        /// block computes its target when every operand is present and any divisor is non-zero, and
        /// otherwise clears the target to null. Targets set through P properties re-enter this
        /// method, so one change can cascade through the whole chain before the outer call goes on
        /// to its later blocks.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PpBearLeft0" || propertyName == "PpBearRight0")
            {
                // For example, readings of 1.20 and 1.30 average to 1.25; when GetAve returns no
                // value, the group average is cleared rather than left stale.
                var ave = TestCalculate.GetAve(new List<decimal?>(new decimal?[] { this.PpBearLeft0, this.PpBearRight0 }));
                if (ave.HasValue)
                    this.PpBear0 = DataConvert.RoundNumeric(ave.Value, 2);
                else
                    this.PpBear0 = null;
            }
            if (propertyName == "PpBearLeft1" || propertyName == "PpBearRight1")
            {
                var ave = TestCalculate.GetAve(new List<decimal?>(new decimal?[] { this.PpBearLeft1, this.PpBearRight1 }));
                if (ave.HasValue)
                    this.PpBear1 = DataConvert.RoundNumeric(ave.Value, 2);
                else
                    this.PpBear1 = null;
            }
            if (propertyName == "PpBearLeft2" || propertyName == "PpBearRight2")
            {
                var ave = TestCalculate.GetAve(new List<decimal?>(new decimal?[] { this.PpBearLeft2, this.PpBearRight2 }));
                if (ave.HasValue)
                    this.PpBear2 = DataConvert.RoundNumeric(ave.Value, 2);
                else
                    this.PpBear2 = null;
            }


            // Example: PpBear1 3.50, PpBear0 1.25 and lever ratio 1.5 give 2.25 / 1.5 = 1.50 for
            // TotalDfmt.
            if ((propertyName == "PpBear1" || propertyName == "PpBear0" || propertyName == "PLeverRatio")
                && this.PpBear1.HasValue == true && this.PpBear0.HasValue == true && this.PLeverRatio != null && this.PLeverRatio != 0)
            {//总变形
                this.TotalDfmt = DataConvert.RoundNumeric(GetTotalDfmt(this.PpBear1.Value, this.PpBear0.Value, this.PLeverRatio.Value), 2);
            }
            else if (propertyName == "PpBear1" || propertyName == "PpBear0" || propertyName == "PLeverRatio")
                this.TotalDfmt = null;
            // Example: PpBear1 3.50, PpBear2 2.90 and lever ratio 1.5 give 0.60 / 1.5 = 0.40;
            // setting PRebdDfmt then recomputes PCalcRebdDfmt in a nested call.
            if ((propertyName == "PpBear1" || propertyName == "PpBear2" || propertyName == "PLeverRatio")
                && this.PpBear1.HasValue == true && this.PpBear2.HasValue == true && this.PLeverRatio != null && this.PLeverRatio != 0)
            {//回弹变形
                this.PRebdDfmt = DataConvert.RoundNumeric(GetRebdDfmt(this.PpBear1.Value, this.PpBear2.Value, this.PLeverRatio.Value), 2);
            }
            else if (propertyName == "PpBear1" || propertyName == "PpBear2" || propertyName == "PLeverRatio")
                this.PRebdDfmt = null;
            // All six operands must be present. PQ and PT1 are checked for zero because they appear
            // in the divisor of GetSubEffect, and PTotalEffect must also be non-zero.
            if ((propertyName == "PT1" || propertyName == "PT2" || propertyName == "PDbear" || propertyName == "PpBear" || propertyName == "PTotalEffect" || propertyName == "PQ")
                && this.PT1 != null && this.PT2 != null && this.PDbear != null && this.PpBear != null && this.PTotalEffect != null && this.PQ != null && this.PTotalEffect != 0 && this.PQ != 0 && this.PT1 != 0)
            {//修正项
                this.PSubEffect = DataConvert.RoundNumeric(GetSubEffect(this.PT1.Value, this.PT2.Value, this.PDbear.Value, this.PpBear.Value, this.PTotalEffect.Value, this.PQ.Value), 2);
            }
            else if (propertyName == "PT1" || propertyName == "PT2" || propertyName == "PDbear" || propertyName == "PpBear" || propertyName == "PTotalEffect" || propertyName == "PQ")
                this.PSubEffect = null;
            // Both operands are required; the sum is set through PCalcRebdDfmt, so Ei and SetE0
            // follow from it.
            if ((propertyName == "PRebdDfmt" || propertyName == "PSubEffect")
                && this.PRebdDfmt != null && this.PSubEffect != null)
            {//理论计算的回弹
                this.PCalcRebdDfmt = DataConvert.RoundNumeric(GetCalcRebdDfmt(this.PRebdDfmt.Value, this.PSubEffect.Value), 2);
            }
            else if (propertyName == "PRebdDfmt" || propertyName == "PSubEffect")
                this.PCalcRebdDfmt = null;

            // PCalcRebdDfmt is checked for zero because it divides in GetEi.
            if ((propertyName == "PDbear" || propertyName == "PpBear" || propertyName == "PCalcRebdDfmt" || propertyName == "PPR")
                                && this.PDbear != null && this.PpBear != null && this.PCalcRebdDfmt != null && this.PCalcRebdDfmt != 0 && this.PPR != null)
            {//ei
                this.PEi = DataConvert.RoundNumeric(GetEi(this.PDbear.Value, this.PpBear.Value, this.PCalcRebdDfmt.Value, this.PPR.Value), 2);
            }
            else if (propertyName == "PDbear" || propertyName == "PpBear" || propertyName == "PCalcRebdDfmt" || propertyName == "PPR")
                this.PEi = null;
            // SetE0 runs after the Ei block, so a handler called when PCalcRebdDfmt changes
            // already sees the refreshed PEi.
            if (propertyName == "PpBear" || propertyName == "PCalcRebdDfmt")
            {
                if (SetE0 != null)
                    SetE0();
            }
        }

        /// <summary>
        /// Arguments arrive in the order PT1, PT2, PDbear, PpBear, PTotalEffect, PQ. Example: T1
        /// 10, T2 50, Dbear 30, pBear 2, TotalEffect 1, Q 1 give 10.5 * PI * 0.3 * 0.3 * 2 * 1 /
        /// 40, about 0.148, stored as 0.15.
        /// </summary>
        private decimal GetSubEffect(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5, decimal arg6)
        {
            return (arg1 + arg2 / 100) * Convert.ToDecimal(Math.PI) * arg3 / 100 * arg3 / 100 * arg4 * arg5 / (4 * arg1 * arg6);
        }

        /// <summary>
        /// Division by arg3 is left unguarded here; the caller makes sure the lever ratio is
        /// non-zero before calling.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetTotalDfmt = (arg1, arg2, arg3) =>
        {
            return (arg1 - arg2) / arg3;
        };
        private Func<decimal, decimal, decimal, decimal> GetRebdDfmt = (arg1, arg2, arg3) =>
           {
               return (arg1 - arg2) / arg3;
           };
        /// <summary>
        /// Takes the rebound deformation and the correction term, in that order.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCalcRebdDfmt = (arg1, arg2) =>
           {
               return arg1 + arg2;
           };

        /// <summary>
        /// Arguments are PDbear, PpBear, PCalcRebdDfmt and PPR. Example: 30, 2, 0.5 and 0.3 give PI
        /// * 30 / 4 * 2 / 0.5 * 0.91, about 85.7655, stored as 85.77.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetEi = (arg1, arg2, arg3, arg4) =>
         {
             return Convert.ToDecimal(Math.PI) * arg1 / 4 * arg2 / arg3 * (1 - arg4 * arg4);
         };
        #endregion



        #region 检查实体 是否空

        /// <summary>
        /// Returns true only when Jack, Loading, pBear and all six left and right readings are
        /// null; TestSerial, the averages and every derived or T1/Q-style value are not examined.
        /// </summary>
        public bool CheckIsNull()
        {
            if (Jack != null || Loading != null || pBear != null || pBearLeft0 != null || pBearRight0 != null ||
                    pBearLeft1 != null || pBearRight1 != null || pBearLeft2 != null || pBearRight2 != null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Entry for one depth-measurement row, where changes to the binding properties recompute
    /// Deviation and then notify the owner through RefreshData.
    /// </summary>
    [Serializable]
    public class Test140101DetailEntry : BaseEntry
    {
        /// <summary>
        /// Marked NonSerialized, so a serialized copy of the row carries no callback and must be
        /// given one again before it can notify.
        /// </summary>
        [NonSerialized]
        public Test140101EntryRefreshData RefreshData;
        public Test140101DetailEntry()
        {
        }

        #region 实体属性

        private int _testdata1id;

        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private int? _testserial;

        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private string _stake;

        public string Stake
        {
            get { return _stake; }
            set { _stake = value; }
        }

        private string _position;

        public string Position
        {
            get { return _position; }
            set { _position = value; }
        }

        private decimal? _actualdepth;

        public decimal? ActualDepth
        {
            get { return _actualdepth; }
            set { _actualdepth = value; }
        }

        private decimal? _deviation;

        public decimal? Deviation
        {
            get { return _deviation; }
            set { _deviation = value; }
        }
        #endregion

        #region 绑定属性


        /// <summary>
        /// Unlike the other binding properties here, this setter calls no change handler.
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public string PStake
        {
            get { return _stake; }
            set { _stake = value; OnDetailPropertyChanged("PStake"); }
        }

        public string PPosition
        {
            get { return _position; }
            set { _position = value; OnDetailPropertyChanged("PPosition"); }
        }

        public decimal? PActualDepth
        {
            get { return _actualdepth; }
            set { _actualdepth = value; OnDetailPropertyChanged("PActualDepth"); }
        }

        /// <summary>
        /// Setting PDeviation re-enters OnDetailPropertyChanged with a name that matches no
        /// deviation branch, so a depth change calls RefreshData once in that nested call and again
        /// in the outer one.
        /// </summary>
        public decimal? PDeviation
        {
            get { return _deviation; }
            set { _deviation = value; OnDetailPropertyChanged("PDeviation"); }
        }

        /// <summary>
        /// Design depth has no plain property and is reached only through PDesignDepth, so every
        /// assignment to it recomputes Deviation.
        /// </summary>
        private decimal? _designdepth;

        public decimal? PDesignDepth
        {
            get { return _designdepth; }
            set { _designdepth = value; OnDetailPropertyChanged("PDesignDepth"); }
        }
        #endregion

        #region 外部计算

        /// <summary>
        /// Takes actual depth then design depth, so a deeper actual value gives a positive
        /// deviation.
        /// </summary>
        private Func<decimal, decimal, decimal> GetDiff = (arg1, arg2) =>
          {
              return arg1 - arg2;
          };


        /// <summary>
        /// Only PActualDepth and PDesignDepth drive the deviation, rounded to whole units; for
        /// example, actual 12.6 and design 10 give 2.6, stored as 3. If either depth is null the
        /// deviation is cleared, and RefreshData and CheckNull run after every binding change.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if ((propertyName == "PActualDepth" || propertyName == "PDesignDepth")
                                    && this.PActualDepth != null && this.PDesignDepth != null)
                {
                    this.PDeviation = DataConvert.RoundNumeric(GetDiff(this.PActualDepth.Value, this.PDesignDepth.Value), 0);
                }
                else if (propertyName == "PActualDepth" || propertyName == "PDesignDepth")
                    this.PDeviation = null;

                if (RefreshData != null)
                    RefreshData();

                CheckNull();
            }
            catch (Exception e)
            {
                // The message and stack trace are logged before the exception is thrown again, so
                // the caller still sees the failure.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }

        }
        /// <summary>
        /// Returns true when Stake and Position are null or empty and ActualDepth and Deviation are
        /// null; design depth is not considered, so a row holding only a design depth still counts
        /// as empty.
        /// </summary>
        public bool CheckNull()
        {
            if (string.IsNullOrEmpty(this.PStake) && string.IsNullOrEmpty(this.PPosition) && this.PActualDepth == null && this.PDeviation == null)
                return true;
            return false;
        }
        #endregion
    }
}
