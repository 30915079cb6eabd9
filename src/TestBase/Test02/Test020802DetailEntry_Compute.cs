/*
 * Recomputes the derived test values whenever a P-prefixed property reports a change.
 * OnDetailPropertyChanged maps the changed property name to every Auto method that depends on it.
 * Each Auto method checks its inputs for null or a zero divisor, evaluates one of the lambda
 * formulas, rounds the result and writes it back through another P property. That property's
 * setter re-enters OnDetailPropertyChanged, so one edit ripples from raw masses to relative
 * densities, then density values, then averages. Switching the round mode sets IsRoundModeChanged
 * around a fixed sequence of recomputations. Each call ends by invoking RefreshData if it is
 * subscribed, and any error is logged and rethrown.
 */
using System;

namespace Entry.TestBase.Test02
{
    public partial class Test020802DetailEntry : BaseEntry
    {
        #region 属性字段

        /// <summary>
        /// The four messages mirror the limits in GetIsOverDiffWAR (0.2) and GetIsOverDiff (0.02).
        /// Each is copied into MSG1 to MSG4 when a pair of runs fails its check.
        /// </summary>
        private const string AVG_MSG1 = "两次吸水率试验结果之差＞0.2%，请重新试验！";
        private const string AVG_MSG2 = "两次表观相对密度试验结果之差＞0.02，请重新试验！";
        private const string AVG_MSG3 = "两次表干相对密度试验结果之差＞0.02，请重新试验！";
        private const string AVG_MSG4 = "两次毛体积相对密度试验结果之差＞0.02，请重新试验！";

        /// <summary>
        /// Starts false and becomes true only through SetNoNull. Its setter is private, so outside
        /// code can only read it.
        /// </summary>
        private bool _isnullentry;

        public bool IsNullEntry
        {
            get { return _isnullentry; }
            private set { _isnullentry = value; }
        }

        /// <summary>
        /// True only while the PRoundMode branch runs. The guarded P setters read it to skip their
        /// per-run average updates.
        /// </summary>
        private bool _isroundmodechanged;

        public bool IsRoundModeChanged
        {
            get { return _isroundmodechanged; }
            private set { _isroundmodechanged = value; }
        }

        #endregion

        #region 界面委托
        
        /// <summary>
        /// 详细数据发生变化
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(String propertyName)
        {
            // The try block covers the whole dispatch, including every nested re-entry started by
            // the P setters called inside it.
            try
            {
                // The checks are separate ifs, not an else-if chain, because one name can feed
                // several results; PmAggrDry1, for example, matches four blocks. The blocks run
                // top to bottom.
                if (propertyName == "PTwater1")
                {
                    //水的密度
                    AutodWater1();
                }

                if (propertyName == "PTwater2")
                {
                    //水的密度
                    AutodWater2();
                }

                if (propertyName == "PRoundMode")
                {
                    // Set before recomputing, so the water-driven updates to the guarded density
                    // setters do not recompute averages midway with one run still on the old mode.
                    IsRoundModeChanged = true;
                    //修约模式
                    AutodWater1();
                    AutodWater2();
                    // The averages are recomputed only after both water densities, so they see
                    // both runs' new values. The relative densities and their averages do not use
                    // water, so they are not recomputed.
                    AutodAprtAvg();
                    AutodSurfDryAvg();
                    AutodBulkAvg();
                    IsRoundModeChanged = false;
                }

                // PWaterAbsoRateMode appears here and in the next block, so a mode change
                // recomputes the absorption rates of both runs.
                if (propertyName == "PmAggrSurfDry1" || propertyName == "PmAggrDry1" || propertyName == "PWaterAbsoRateMode")
                {
                    AutoWaterAbsoRate1();
                }

                if (propertyName == "PmAggrSurfDry2" || propertyName == "PmAggrDry2" || propertyName == "PWaterAbsoRateMode")
                {
                    AutoWaterAbsoRate2();
                }

                // AutoW1 depends on only the wet and dry masses.
                if (propertyName == "PmAggrWet1" || propertyName == "PmAggrDry1")
                {
                    AutoW1();
                }

                if (propertyName == "PmAggrWet2" || propertyName == "PmAggrDry2")
                {
                    AutoW2();
                }

                // The apparent relative density does not depend on the surface-dry mass, so
                // PmAggrSurfDry1 is absent from this block.
                if (propertyName == "PmAggrDry1" || propertyName == "PmWaterBottleGlass1" || propertyName == "PmWaterBottleGlassSmpl1")
                {
                    AutodAprtRelative1();
                }

                if (propertyName == "PmAggrDry2" || propertyName == "PmWaterBottleGlass2" || propertyName == "PmWaterBottleGlassSmpl2")
                {
                    AutodAprtRelative2();
                }

                if (propertyName == "PmAggrSurfDry1" || propertyName == "PmWaterBottleGlass1" || propertyName == "PmWaterBottleGlassSmpl1")
                {
                    AutodSurfDryRelative1();
                }

                if (propertyName == "PmAggrSurfDry2" || propertyName == "PmWaterBottleGlass2" || propertyName == "PmWaterBottleGlassSmpl2")
                {
                    AutodSurfDryRelative2();
                }

                // The bulk relative density is the only run-1 result that uses all four masses, so
                // any of them triggers it.
                if (propertyName == "PmAggrDry1" || propertyName == "PmAggrSurfDry1" || propertyName == "PmWaterBottleGlass1" || propertyName == "PmWaterBottleGlassSmpl1")
                {
                    AutodBulkRelative1();
                }

                if (propertyName == "PmAggrDry2" || propertyName == "PmAggrSurfDry2" || propertyName == "PmWaterBottleGlass2" || propertyName == "PmWaterBottleGlassSmpl2")
                {
                    AutodBulkRelative2();
                }

                // PdWater1 appears in this block and the next two, so a new water density
                // refreshes all three run-1 density values.
                if (propertyName == "PdAprtRelative1" || propertyName == "PdWater1")
                {
                    AutodAprt1();
                }

                if (propertyName == "PdAprtRelative2" || propertyName == "PdWater2")
                {
                    AutodAprt2();
                }

                if (propertyName == "PdSurfDryRelative1" || propertyName == "PdWater1")
                {
                    AutodSurfDry1();
                }

                if (propertyName == "PdSurfDryRelative2" || propertyName == "PdWater2")
                {
                    AutodSurfDry2();
                }

                if (propertyName == "PdBulkRelative1" || propertyName == "PdWater1")
                {
                    AutodBulk1();
                }

                if (propertyName == "PdBulkRelative2" || propertyName == "PdWater2")
                {
                    AutodBulk2();
                }

                // Either run's rate triggers the average, which reads both runs.
                if (propertyName == "PWaterAbsoRate1" || propertyName == "PWaterAbsoRate2")
                {
                    AutoAvgWaterAbsoRate();
                }

                if (propertyName == "Pw1" || propertyName == "Pw2")
                {
                    AutowAvg();
                }

                if (propertyName == "PdAprtRelative1" || propertyName == "PdAprtRelative2")
                {
                    AutodAprtRelativeAvg();
                }

                if (propertyName == "PdSurfDryRelative1" || propertyName == "PdSurfDryRelative2")
                {
                    AutodSurfDryRelativeAvg();
                }

                if (propertyName == "PdBulkRelative1" || propertyName == "PdBulkRelative2")
                {
                    AutodBulkRelativeAvg();
                }

                if (propertyName == "PdAprt1" || propertyName == "PdAprt2")
                {
                    AutodAprtAvg();
                }

                if (propertyName == "PdSurfDry1" || propertyName == "PdSurfDry2")
                {
                    AutodSurfDryAvg();
                }

                if (propertyName == "PdBulk1" || propertyName == "PdBulk2")
                {
                    AutodBulkAvg();
                }

                // This runs at the end of every call, including nested ones, so one edit can
                // invoke RefreshData several times, innermost call first.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows. Nested calls sit inside the
                // outer try, so one failure can be logged once per level of the chain.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void AutodWater1()
        {
            // A missing temperature clears PdWater1. That triggers the three density computations,
            // whose null checks then clear the run-1 density values too.
            if (Twater1.HasValue)
            {
                // A fresh CorrectCache010102 is created on each call, and only the method chosen
                // below is used on it.
                Utlity.ISGwMapCache implements = new Utlity.CorrectCache010102();
                // RoundMode selects which lookup on the temperature supplies the water density.
                if (RoundMode)
                {
                    PdWater1 = implements.GetCoefCorrect(Twater1.Value);
                }
                else
                {
                    PdWater1 = implements.GetSGwMap(Twater1.Value);
                }
            }
            else
            {
                PdWater1 = null;
            }
        }

        private void AutodWater2()
        {
            if (Twater2.HasValue)
            {
                Utlity.ISGwMapCache implements = new Utlity.CorrectCache010102();
                if (RoundMode)
                {
                    PdWater2 = implements.GetCoefCorrect(Twater2.Value);
                }
                else
                {
                    PdWater2 = implements.GetSGwMap(Twater2.Value);
                }
            }
            else
            {
                PdWater2 = null;
            }
        }

        private void AutoWaterAbsoRate1()
        {
            // Both masses are rejected at zero because mode false divides by the dry mass and mode
            // true divides by the surface-dry mass.
            if (mAggrSurfDry1 == null || mAggrDry1 == null || mAggrDry1 == 0 || mAggrSurfDry1 == 0)
            {
                PWaterAbsoRate1 = null;
            }
            else
            {
                // For example, surface-dry 520 and dry 500 give (20 * 100) / 500 = 4 in mode
                // false, and 2000 / 520 ≈ 3.846 in mode true before RoundNumeric with 1 digit.
                PWaterAbsoRate1 = Utlity.DataConvert.RoundNumeric((WaterAbsoRateMode ? GetWaterAbsoRate1(mAggrSurfDry1.Value, mAggrDry1.Value) : GetWaterAbsoRate0(mAggrSurfDry1.Value, mAggrDry1.Value)), 1);
            }
        }

        private void AutoWaterAbsoRate2()
        {
            if (mAggrSurfDry2 == null || mAggrDry2 == null || mAggrDry2 == 0 || mAggrSurfDry2 == 0)
            {
                PWaterAbsoRate2 = null;
            }
            else
            {
                PWaterAbsoRate2 = Utlity.DataConvert.RoundNumeric((WaterAbsoRateMode ? GetWaterAbsoRate1(mAggrSurfDry2.Value, mAggrDry2.Value) : GetWaterAbsoRate0(mAggrSurfDry2.Value, mAggrDry2.Value)), 1);
            }
        }

        private void AutoW1()
        {
            // Only the dry mass is checked for zero, since it is the only divisor in GetW.
            if (mAggrWet1 == null || mAggrDry1 == null || mAggrDry1 == 0)
            {
                Pw1 = null;
            }
            else
            {
                // For example, wet 505 and dry 500 give (5 * 100) / 500 = 1 before RoundNumeric
                // with 1 digit.
                Pw1 = Utlity.DataConvert.RoundNumeric(GetW(mAggrWet1.Value, mAggrDry1.Value), 1);
            }
        }

        private void AutoW2()
        {
            if (mAggrWet2 == null || mAggrDry2 == null || mAggrDry2 == 0)
            {
                Pw2 = null;
            }
            else
            {
                Pw2 = Utlity.DataConvert.RoundNumeric(GetW(mAggrWet2.Value, mAggrDry2.Value), 1);
            }
        }

        private void AutodAprtRelative1()
        {
            // The guard rejects an exactly zero denominator before dividing. For example, dry 300,
            // bottle 1800 and total 1988 give 300 / 112 ≈ 2.6786.
            if (mAggrDry1 == null || mWaterBottleGlass1 == null || mWaterBottleGlassSmpl1 == null || (mAggrDry1.Value + mWaterBottleGlass1.Value - mWaterBottleGlassSmpl1.Value) == 0)
            {
                PdAprtRelative1 = null;
            }
            else
            {
                PdAprtRelative1 = Utlity.DataConvert.RoundNumeric(GetdAprtRelative(mAggrDry1.Value, mWaterBottleGlass1.Value, mWaterBottleGlassSmpl1.Value), 3);
            }
        }

        private void AutodAprtRelative2()
        {
            if (mAggrDry2 == null || mWaterBottleGlass2 == null || mWaterBottleGlassSmpl2 == null || (mAggrDry2.Value + mWaterBottleGlass2.Value - mWaterBottleGlassSmpl2.Value) == 0)
            {
                PdAprtRelative2 = null;
            }
            else
            {
                PdAprtRelative2 = Utlity.DataConvert.RoundNumeric(GetdAprtRelative(mAggrDry2.Value, mWaterBottleGlass2.Value, mWaterBottleGlassSmpl2.Value), 3);
            }
        }

        private void AutodSurfDryRelative1()
        {
            // Same shape as the apparent relative density, with the surface-dry mass in both
            // numerator and denominator. For example, 303 / (303 + 1800 - 1988) = 303 / 115 ≈
            // 2.6348.
            if (mAggrSurfDry1 == null || mWaterBottleGlass1 == null || mWaterBottleGlassSmpl1 == null || (mAggrSurfDry1.Value + mWaterBottleGlass1.Value - mWaterBottleGlassSmpl1.Value) == 0)
            {
                PdSurfDryRelative1 = null;
            }
            else
            {
                PdSurfDryRelative1 = Utlity.DataConvert.RoundNumeric(GetdSurfDryRelative(mAggrSurfDry1.Value, mWaterBottleGlass1.Value, mWaterBottleGlassSmpl1.Value), 3);
            }
        }

        private void AutodSurfDryRelative2()
        {
            if (mAggrSurfDry2 == null || mWaterBottleGlass2 == null || mWaterBottleGlassSmpl2 == null || (mAggrSurfDry2.Value + mWaterBottleGlass2.Value - mWaterBottleGlassSmpl2.Value) == 0)
            {
                PdSurfDryRelative2 = null;
            }
            else
            {
                PdSurfDryRelative2 = Utlity.DataConvert.RoundNumeric(GetdSurfDryRelative(mAggrSurfDry2.Value, mWaterBottleGlass2.Value, mWaterBottleGlassSmpl2.Value), 3);
            }
        }

        private void AutodBulkRelative1()
        {
            // The zero check covers the surface-dry denominator because that is the one
            // GetdBulkRelative divides by. For example, dry 300 over 115 gives ≈ 2.6087.
            if (mAggrDry1 == null || mAggrSurfDry1 == null || mWaterBottleGlass1 == null || mWaterBottleGlassSmpl1 == null || (mAggrSurfDry1.Value + mWaterBottleGlass1.Value - mWaterBottleGlassSmpl1.Value) == 0)
            {
                PdBulkRelative1 = null;
            }
            else
            {
                PdBulkRelative1 = Utlity.DataConvert.RoundNumeric(GetdBulkRelative(mAggrDry1.Value, mAggrSurfDry1.Value, mWaterBottleGlass1.Value, mWaterBottleGlassSmpl1.Value), 3);
            }
        }

        private void AutodBulkRelative2()
        {
            if (mAggrDry2 == null || mAggrSurfDry2 == null || mWaterBottleGlass2 == null || mWaterBottleGlassSmpl2 == null || (mAggrSurfDry2.Value + mWaterBottleGlass2.Value - mWaterBottleGlassSmpl2.Value) == 0)
            {
                PdBulkRelative2 = null;
            }
            else
            {
                PdBulkRelative2 = Utlity.DataConvert.RoundNumeric(GetdBulkRelative(mAggrDry2.Value, mAggrSurfDry2.Value, mWaterBottleGlass2.Value, mWaterBottleGlassSmpl2.Value), 3);
            }
        }

        private void AutodAprt1()
        {
            // A null relative density or a null water density clears PdAprt1. No zero check is
            // needed because no division happens.
            if (dAprtRelative1 == null || dWater1 == null)
            {
                PdAprt1 = null;
            }
            else
            {
                // RoundMode is passed straight through. For example, relative 2.679 with water
                // 0.998 gives 2.673642 when it is off, and 2.679 - 0.998 when it is on, before
                // RoundNumeric with 3 digits.
                PdAprt1 = Utlity.DataConvert.RoundNumeric(GetdAprt(dAprtRelative1.Value, dWater1.Value, RoundMode), 3);
            }
        }

        private void AutodAprt2()
        {
            if (dAprtRelative2 == null || dWater2 == null)
            {
                PdAprt2 = null;
            }
            else
            {
                PdAprt2 = Utlity.DataConvert.RoundNumeric(GetdAprt(dAprtRelative2.Value, dWater2.Value, RoundMode), 3);
            }
        }

        private void AutodSurfDry1()
        {
            if (dSurfDryRelative1 == null || dWater1 == null)
            {
                PdSurfDry1 = null;
            }
            else
            {
                PdSurfDry1 = Utlity.DataConvert.RoundNumeric(GetdSurfDry(dSurfDryRelative1.Value, dWater1.Value, RoundMode), 3);
            }
        }

        private void AutodSurfDry2()
        {
            if (dSurfDryRelative2 == null || dWater2 == null)
            {
                PdSurfDry2 = null;
            }
            else
            {
                PdSurfDry2 = Utlity.DataConvert.RoundNumeric(GetdSurfDry(dSurfDryRelative2.Value, dWater2.Value, RoundMode), 3);
            }
        }

        private void AutodBulk1()
        {
            if (dBulkRelative1 == null || dWater1 == null)
            {
                PdBulk1 = null;
            }
            else
            {
                PdBulk1 = Utlity.DataConvert.RoundNumeric(GetdBulk(dBulkRelative1.Value, dWater1.Value, RoundMode), 3);
            }
        }

        private void AutodBulk2()
        {
            if (dBulkRelative2 == null || dWater2 == null)
            {
                PdBulk2 = null;
            }
            else
            {
                PdBulk2 = Utlity.DataConvert.RoundNumeric(GetdBulk(dBulkRelative2.Value, dWater2.Value, RoundMode), 3);
            }
        }

        /// <summary>
        /// 自动设置平均吸水率
        /// </summary>
        private void AutoAvgWaterAbsoRate()
        {
            // Cleared first, so fixing a run that caused a conflict also removes the earlier
            // message.
            MSG1 = string.Empty;
            // With one run missing, the other run's rate is re-rounded and used as the average,
            // with no difference check.
            if (WaterAbsoRate1 == null && WaterAbsoRate2 != null)
            {
                PAvgWaterAbsoRate = Utlity.DataConvert.RoundNumeric(WaterAbsoRate2.Value, 1);
            }
            else if (WaterAbsoRate1 != null && WaterAbsoRate2 == null)
            {
                PAvgWaterAbsoRate = Utlity.DataConvert.RoundNumeric(WaterAbsoRate1.Value, 1);
            }
            else if (WaterAbsoRate1 != null && WaterAbsoRate2 != null)
            {
                // For example, 2.1 and 2.4 differ by 0.3, which exceeds 0.2, so the average is
                // null and MSG1 is set. 2.1 and 2.3 differ by exactly 0.2, which passes and
                // averages to 2.2.
                if (GetIsOverDiffWAR(WaterAbsoRate1.Value, WaterAbsoRate2.Value))
                {
                    PAvgWaterAbsoRate = null;
                    MSG1 = AVG_MSG1;
                }
                else
                {
                    PAvgWaterAbsoRate = Utlity.DataConvert.RoundNumeric(GetAvg(WaterAbsoRate1.Value, WaterAbsoRate2.Value), 1);
                }
            }
            else
            {
                PAvgWaterAbsoRate = null;
            }
        }

        private void AutowAvg()
        {
            // Unlike the relative-density averages, this average has no difference limit and no
            // message.
            if (w1 == null && w2 != null)
            {
                PwAvg = Utlity.DataConvert.RoundNumeric(w2.Value, 1);
            }
            else if (w1 != null && w2 == null)
            {
                PwAvg = Utlity.DataConvert.RoundNumeric(w1.Value, 1);
            }
            else if (w1 != null && w2 != null)
            {
                PwAvg = Utlity.DataConvert.RoundNumeric(GetAvg(w1.Value, w2.Value), 1);
            }
            else
            {
                PwAvg = null;
            }
        }

        private void AutodAprtRelativeAvg()
        {
            MSG2 = string.Empty;
            if (dAprtRelative1 == null && dAprtRelative2 != null)
            {
                PdAprtRelativeAvg = Utlity.DataConvert.RoundNumeric(dAprtRelative2.Value, 3);
            }
            else if (dAprtRelative1 != null && dAprtRelative2 == null)
            {
                PdAprtRelativeAvg = Utlity.DataConvert.RoundNumeric(dAprtRelative1.Value, 3);
            }
            else if (dAprtRelative1 != null && dAprtRelative2 != null)
            {
                // For example, 2.679 and 2.702 differ by 0.023, so the average is null and MSG2 is
                // set. 2.679 and 2.690 pass and average to 2.6845 before rounding.
                if (GetIsOverDiff(dAprtRelative1.Value, dAprtRelative2.Value))
                {
                    PdAprtRelativeAvg = null;
                    MSG2 = AVG_MSG2;
                }
                else
                {
                    PdAprtRelativeAvg = Utlity.DataConvert.RoundNumeric(GetAvg(dAprtRelative1.Value, dAprtRelative2.Value), 3);
                }
            }
            else
            {
                PdAprtRelativeAvg = null;
            }
        }

        private void AutodSurfDryRelativeAvg()
        {
            MSG3 = string.Empty;
            if (dSurfDryRelative1 == null && dSurfDryRelative2 != null)
            {
                PdSurfDryRelativeAvg = Utlity.DataConvert.RoundNumeric(dSurfDryRelative2.Value, 3);
            }
            else if (dSurfDryRelative1 != null && dSurfDryRelative2 == null)
            {
                PdSurfDryRelativeAvg = Utlity.DataConvert.RoundNumeric(dSurfDryRelative1.Value, 3);
            }
            else if (dSurfDryRelative1 != null && dSurfDryRelative2 != null)
            {
                // Same 0.02 rule as the apparent average, reporting through MSG3.
                if (GetIsOverDiff(dSurfDryRelative1.Value, dSurfDryRelative2.Value))
                {
                    PdSurfDryRelativeAvg = null;
                    MSG3 = AVG_MSG3;
                }
                else
                {
                    PdSurfDryRelativeAvg = Utlity.DataConvert.RoundNumeric(GetAvg(dSurfDryRelative1.Value, dSurfDryRelative2.Value), 3);
                }
            }
            else
            {
                PdSurfDryRelativeAvg = null;
            }
        }

        private void AutodBulkRelativeAvg()
        {
            MSG4 = string.Empty;
            if (dBulkRelative1 == null && dBulkRelative2 != null)
            {
                PdBulkRelativeAvg = Utlity.DataConvert.RoundNumeric(dBulkRelative2.Value, 3);
            }
            else if (dBulkRelative1 != null && dBulkRelative2 == null)
            {
                PdBulkRelativeAvg = Utlity.DataConvert.RoundNumeric(dBulkRelative1.Value, 3);
            }
            else if (dBulkRelative1 != null && dBulkRelative2 != null)
            {
                // Same 0.02 rule, reporting through MSG4.
                if (GetIsOverDiff(dBulkRelative1.Value, dBulkRelative2.Value))
                {
                    PdBulkRelativeAvg = null;
                    MSG4 = AVG_MSG4;
                }
                else
                {
                    PdBulkRelativeAvg = Utlity.DataConvert.RoundNumeric(GetAvg(dBulkRelative1.Value, dBulkRelative2.Value), 3);
                }
            }
            else
            {
                PdBulkRelativeAvg = null;
            }
        }

        private void AutodAprtAvg()
        {
            // The three density-value averages are never compared against a limit. Any two present
            // values are averaged.
            if (dAprt1 == null && dAprt2 != null)
            {
                PdAprtAvg = Utlity.DataConvert.RoundNumeric(dAprt2.Value, 3);
            }
            else if (dAprt1 != null && dAprt2 == null)
            {
                PdAprtAvg = Utlity.DataConvert.RoundNumeric(dAprt1.Value, 3);
            }
            else if (dAprt1 != null && dAprt2 != null)
            {
                PdAprtAvg = Utlity.DataConvert.RoundNumeric(GetAvg(dAprt1.Value, dAprt2.Value), 3);
            }
            else
            {
                PdAprtAvg = null;
            }
        }

        private void AutodSurfDryAvg()
        {
            if (dSurfDry1 == null && dSurfDry2 != null)
            {
                PdSurfDryAvg = Utlity.DataConvert.RoundNumeric(dSurfDry2.Value, 3);
            }
            else if (dSurfDry1 != null && dSurfDry2 == null)
            {
                PdSurfDryAvg = Utlity.DataConvert.RoundNumeric(dSurfDry1.Value, 3);
            }
            else if (dSurfDry1 != null && dSurfDry2 != null)
            {
                PdSurfDryAvg = Utlity.DataConvert.RoundNumeric(GetAvg(dSurfDry1.Value, dSurfDry2.Value), 3);
            }
            else
            {
                PdSurfDryAvg = null;
            }
        }

        private void AutodBulkAvg()
        {
            if (dBulk1 == null && dBulk2 != null)
            {
                PdBulkAvg = Utlity.DataConvert.RoundNumeric(dBulk2.Value, 3);
            }
            else if (dBulk1 != null && dBulk2 == null)
            {
                PdBulkAvg = Utlity.DataConvert.RoundNumeric(dBulk1.Value, 3);
            }
            else if (dBulk1 != null && dBulk2 != null)
            {
                PdBulkAvg = Utlity.DataConvert.RoundNumeric(GetAvg(dBulk1.Value, dBulk2.Value), 3);
            }
            else
            {
                PdBulkAvg = null;
            }
        }
        
        #endregion

        private void CheckNull()
        {
        }

        /// <summary>
        /// The only shown writer of IsNullEntry. It sets the flag to true and changes no values.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }

        #region Get方法

        /// <summary>
        /// The formulas are instance delegates that take plain decimals; the Auto methods do all
        /// the null and zero checking before calling them. The two absorption formulas differ only
        /// in their divisor: dry mass here, surface-dry mass in the next one.
        /// </summary>
        Func<decimal, decimal, decimal> GetWaterAbsoRate0 = (masd, mad) => { return (masd - mad)*100/mad; };
        Func<decimal, decimal, decimal> GetWaterAbsoRate1 = (masd, mad) => { return (masd - mad) * 100 / masd; };
        Func<decimal, decimal, decimal> GetW = (maw, mad) => { return (maw - mad)*100/mad; };
        /// <summary>
        /// The apparent and surface-dry formulas share the shape m / (m + bottle - total), where m
        /// is the dry mass and the surface-dry mass respectively.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdAprtRelative = (mds, mwb, mswb) => { return mds / (mds + mwb - mswb); };
        Func<decimal, decimal, decimal, decimal> GetdSurfDryRelative = (ms, mwb, mswb) => { return ms / (ms + mwb - mswb); };
        /// <summary>
        /// The bulk formula divides the dry mass by the surface-dry denominator.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetdBulkRelative = (mds, ms, mwb, mswb) => { return mds / (ms + mwb - mswb); };
        /// <summary>
        /// A false rm multiplies the relative value by the water value and a true rm subtracts it.
        /// GetdSurfDry and GetdBulk repeat the same rule.
        /// </summary>
        Func<decimal, decimal, bool, decimal> GetdAprt = (ar, w, rm) => { return !rm ? (ar * w) : (ar - w); };
        Func<decimal, decimal, bool, decimal> GetdSurfDry = (sdr, w, rm) => { return !rm ? (sdr * w) : (sdr - w); };
        Func<decimal, decimal, bool, decimal> GetdBulk = (sdr, w, rm) => { return !rm ? (sdr * w) : (sdr - w); };
        /// <summary>
        /// Uses decimal division, so (2.679 + 2.690) / 2 gives exactly 2.6845 before the caller
        /// rounds it.
        /// </summary>
        Func<decimal, decimal, decimal> GetAvg = (v1, v2) => { return (v1 + v2) / 2; };
        /// <summary>
        /// Uses a strict greater-than, so a difference of exactly 0.02, or 0.2 for absorption,
        /// still counts as within the limit.
        /// </summary>
        Func<decimal, decimal, bool> GetIsOverDiff = (v1, v2) => { return Math.Abs(v1 - v2) > (decimal)0.02; };
        Func<decimal, decimal, bool> GetIsOverDiffWAR = (v1, v2) => { return Math.Abs(v1 - v2) > (decimal)0.2; };
        
        #endregion
    }
}
