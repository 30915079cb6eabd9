/*
 * Holds two parallel determinations, groups 1 and 2, of an aggregate density test and recomputes
 * every derived value when an input is set through its P-prefixed property. A water temperature
 * leads to a water value from a correction cache, and the three masses lead to a water absorption
 * rate and three relative densities. Those values combine with the water value into three
 * densities, and the paired results are averaged with tolerance checks that fill the MSG fields.
 * Each value has one backing field reached through two properties, but only the P-prefixed setters
 * start recalculation. RoundMode picks both the cache lookup and how densities are combined, and
 * the RefreshData delegate is notified after every pass.
 */
using System;
using System.Windows.Forms;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 试验组数据实体类
    /// </summary>
    [Serializable]
    public class Test020801DetailEntry : BaseEntry
    {
        /// <summary>
        /// Messages stored in MSG1 to MSG4 when the two groups disagree beyond tolerance: 0.2 for
        /// absorption rate and 0.02 for each relative density. Each asks for the test to be redone.
        /// </summary>
        private const string AVG_MSG1 = "两次吸水率试验结果之差＞0.2%，请重新试验！";
        private const string AVG_MSG2 = "两次表观相对密度试验结果之差＞0.02，请重新试验！";
        private const string AVG_MSG3 = "两次表干相对密度试验结果之差＞0.02，请重新试验！";
        private const string AVG_MSG4 = "两次毛体积相对密度试验结果之差＞0.02，请重新试验！";

        /// <summary>
        /// 实体属性值发生变化时调用该方法
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Dispatches on the exact property name, so only the P-prefixed names and "PRoundMode"
            // start recalculation; renaming a P property without changing its string here silently
            // stops its cascade. Each Auto method assigns a P property, whose setter calls back
            // into this method, so one input change ripples recursively. For example, PmAggrDry1
            // leads to PWaterAbsoRate1, then to the absorption average, and also to
            // PdAprtRelative1, then PdAprt1, then PdAprtAvg. More than one branch can match the
            // same name, and they run in the order written.
            try
            {
                // A new temperature only refreshes the water value; the densities follow in the
                // nested call raised by the PdWater1 setter.
                if (propertyName == "PTwater1")
                {
                    AutodWater1();
                }
                if (propertyName == "PTwater2")
                {
                    AutodWater2();
                }
                // Absorption needs both surface-dry and oven-dry mass, so a change to either
                // re-derives it.
                if (propertyName == "PmAggrSurfDry1" || propertyName == "PmAggrDry1")
                {
                    AutoWaterAbsoRate1();
                }
                if (propertyName == "PmAggrSurfDry2" || propertyName == "PmAggrDry2")
                {
                    AutoWaterAbsoRate2();
                }
                // The rounding mode changes both the water lookup and the density formula, so both
                // groups' water values are redone. The flag makes the PdAprt, PdSurfDry and PdBulk
                // setters skip their cascade while this runs.
                if (propertyName == "PRoundMode")
                {
                    //重新计算所有体积等数值
                    IsRoundModeChanged = true;
                    AutodWater1();
                    AutodWater2();
                    // The density averages are suppressed during the nested recalculation by
                    // IsRoundModeChanged, so they are computed once here after both groups hold
                    // their new densities.
                    AutodAprtAvg();
                    AutodSurfDryAvg();
                    AutodBulkAvg();
                    // Cleared so that later edits to single densities cascade to the averages
                    // again. An exception above leaves the flag set, because no finally block
                    // restores it.
                    IsRoundModeChanged = false;
                }
                // Apparent relative density uses only the oven-dry mass and the mass in water.
                if (propertyName == "PmAggrDry1" || propertyName == "PmAggrInWater1")
                {
                    AutodAprtRelative1();
                }
                if (propertyName == "PmAggrDry2" || propertyName == "PmAggrInWater2")
                {
                    AutodAprtRelative2();
                }
                // Surface-dry relative density uses the surface-dry mass and the mass in water.
                if (propertyName == "PmAggrSurfDry1" || propertyName == "PmAggrInWater1")
                {
                    AutodSurfDryRelative1();
                }
                if (propertyName == "PmAggrSurfDry2" || propertyName == "PmAggrInWater2")
                {
                    AutodSurfDryRelative2();
                }
                // Bulk relative density depends on all three masses, so any of them re-derives it.
                if (propertyName == "PmAggrDry1" || propertyName == "PmAggrSurfDry1" || propertyName == "PmAggrInWater1")
                {
                    AutodBulkRelative1();
                }
                if (propertyName == "PmAggrDry2" || propertyName == "PmAggrSurfDry2" || propertyName == "PmAggrInWater2")
                {
                    AutodBulkRelative2();
                }
                // Each density combines its relative density with the water value, so either input
                // re-derives it. PdWater1 therefore appears in three branches.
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
                // Either group's absorption rate re-averages the pair, and that also resets or
                // sets MSG1.
                if (propertyName == "PWaterAbsoRate1" || propertyName == "PWaterAbsoRate2")
                {
                    AutoAvgWaterAbsoRate();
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
                // These averages are reached only when the density setters pass the
                // IsRoundModeChanged check; otherwise the PRoundMode branch computes them
                // directly.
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
                // Invoked at the end of every pass, including each nested one, so a single input
                // change can notify the listener several times.
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows to the setter's caller. Because
                // the passes nest, a failure deep in a cascade is caught and logged again at each
                // enclosing level.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region 计算代数或文字
        /// <summary>
        /// Derives the group 1 water value from its temperature. With RoundMode true it is taken
        /// from GetCoefCorrect, otherwise from GetSGwMap. A missing temperature clears the water
        /// value, and through the PdWater1 cascade that clears the group's densities.
        /// </summary>
        private void AutodWater1()
        {
            if (Twater1 != null)
            {
                // A fresh cache object is created on each call; the cache is not kept in a field.
                ISGwMapCache correctCache = new CorrectCache010102();
                if (RoundMode)
                {
                    PdWater1 = correctCache.GetCoefCorrect(Twater1.Value);
                }
                else
                {
                    PdWater1 = correctCache.GetSGwMap(Twater1.Value);
                }
            }
            else
            {
                PdWater1 = null;
            }
        }

        /// <summary>
        /// Mirror of AutodWater1 for group 2, using the same cache type and the same RoundMode
        /// choice.
        /// </summary>
        private void AutodWater2()
        {
            if (Twater2 != null)
            {
                ISGwMapCache correctCache = new CorrectCache010102();
                if (RoundMode)
                {
                    PdWater2 = correctCache.GetCoefCorrect(Twater2.Value);
                }
                else
                {
                    PdWater2 = correctCache.GetSGwMap(Twater2.Value);
                }
            }
            else
            {
                PdWater2 = null;
            }
        }

        /// <summary>
        /// Water absorption rate for group 1 as a percentage, passed to RoundNumeric with 2 digits.
        /// For example, surface-dry mass 1010 and oven-dry mass 1000 give (1010 - 1000) * 100 /
        /// 1000 = 1.
        /// </summary>
        private void AutoWaterAbsoRate1()
        {
            // A zero oven-dry mass would divide by zero in GetWaterAbsoRate, so that case yields
            // null along with missing inputs.
            if (mAggrSurfDry1 == null || mAggrDry1 == null || mAggrDry1 == 0)
            {
                PWaterAbsoRate1 = null;
            }
            else
            {
                PWaterAbsoRate1 = DataConvert.RoundNumeric(GetWaterAbsoRate(mAggrSurfDry1.Value, mAggrDry1.Value), 2);
            }
        }

        /// <summary>
        /// Group 2 counterpart of AutoWaterAbsoRate1, with the same zero guard.
        /// </summary>
        private void AutoWaterAbsoRate2()
        {
            if (mAggrSurfDry2 == null || mAggrDry2 == null || mAggrDry2 == 0)
            {
                PWaterAbsoRate2 = null;
            }
            else
            {
                PWaterAbsoRate2 = DataConvert.RoundNumeric(GetWaterAbsoRate(mAggrSurfDry2.Value, mAggrDry2.Value), 2);
            }
        }

        /// <summary>
        /// Apparent relative density for group 1, passed to RoundNumeric with 3 digits. Oven-dry
        /// mass 1000 and mass in water 625 give 1000 / 375 = 2.6666…
        /// </summary>
        private void AutodAprtRelative1()
        {
            // Equal masses would make the denominator mad - maw zero, so that case yields null.
            if (mAggrDry1 == null || mAggrInWater1 == null || mAggrDry1 == mAggrInWater1)
            {
                PdAprtRelative1 = null;
            }
            else
            {
                PdAprtRelative1 = DataConvert.RoundNumeric(GetdAprtRelative(mAggrDry1.Value, mAggrInWater1.Value), 3);
            }
        }

        private void AutodAprtRelative2()
        {
            if (mAggrDry2 == null || mAggrInWater2 == null || mAggrDry2 == mAggrInWater2)
            {
                PdAprtRelative2 = null;
            }
            else
            {
                PdAprtRelative2 = DataConvert.RoundNumeric(GetdAprtRelative(mAggrDry2.Value, mAggrInWater2.Value), 3);
            }
        }

        /// <summary>
        /// Surface-dry relative density for group 1. Surface-dry mass 1010 and mass in water 625
        /// give 1010 / 385 = 2.6233…
        /// </summary>
        private void AutodSurfDryRelative1()
        {
            // Guards the zero denominator masd - maw in the same way as the apparent case.
            if (mAggrSurfDry1 == null || mAggrInWater1 == null || mAggrSurfDry1 == mAggrInWater1)
            {
                PdSurfDryRelative1 = null;
            }
            else
            {
                PdSurfDryRelative1 = DataConvert.RoundNumeric(GetdSurfDryRelative(mAggrSurfDry1.Value, mAggrInWater1.Value), 3);
            }
        }

        private void AutodSurfDryRelative2()
        {
            if (mAggrSurfDry2 == null || mAggrInWater2 == null || mAggrSurfDry2 == mAggrInWater2)
            {
                PdSurfDryRelative2 = null;
            }
            else
            {
                PdSurfDryRelative2 = DataConvert.RoundNumeric(GetdSurfDryRelative(mAggrSurfDry2.Value, mAggrInWater2.Value), 3);
            }
        }

        /// <summary>
        /// Bulk relative density for group 1 divides oven-dry mass by the surface-dry minus
        /// in-water difference. 1000 / 385 = 2.5974…
        /// </summary>
        private void AutodBulkRelative1()
        {
            // Only the surface-dry and in-water masses form the denominator, so only their
            // equality is checked; oven-dry mass just has to be present.
            if (mAggrDry1 == null || mAggrSurfDry1 == null || mAggrInWater1 == null || mAggrSurfDry1 == mAggrInWater1)
            {
                PdBulkRelative1 = null;
            }
            else
            {
                PdBulkRelative1 = DataConvert.RoundNumeric(GetdBulkRelative(mAggrDry1.Value, mAggrSurfDry1.Value, mAggrInWater1.Value), 3);
            }
        }

        /// <summary>
        /// Group 2 counterpart of AutodBulkRelative1, with the same inputs and guard.
        /// </summary>
        private void AutodBulkRelative2()
        {
            if (mAggrDry2 == null || mAggrSurfDry2 == null || mAggrInWater2 == null || mAggrSurfDry2 == mAggrInWater2)
            {
                PdBulkRelative2 = null;
            }
            else
            {
                PdBulkRelative2 = DataConvert.RoundNumeric(GetdBulkRelative(mAggrDry2.Value, mAggrSurfDry2.Value, mAggrInWater2.Value), 3);
            }
        }

        /// <summary>
        /// Apparent density for group 1 from its relative density and water value, combined
        /// according to RoundMode by GetdAprt. With RoundMode false, 2.667 and a water value of
        /// 0.998 give 2.661666. With RoundMode true, 2.667 and 0.003 give 2.664.
        /// </summary>
        private void AutodAprt1()
        {
            if (dAprtRelative1 == null || dWater1 == null)
            {
                PdAprt1 = null;
            }
            else
            {
                PdAprt1 = DataConvert.RoundNumeric(GetdAprt(dAprtRelative1.Value, dWater1.Value, RoundMode), 3);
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
                PdAprt2 = DataConvert.RoundNumeric(GetdAprt(dAprtRelative2.Value, dWater2.Value, RoundMode), 3);
            }
        }

        /// <summary>
        /// Surface-dry density for group 1, built from the surface-dry relative density in the same
        /// way as AutodAprt1.
        /// </summary>
        private void AutodSurfDry1()
        {
            if (dSurfDryRelative1 == null || dWater1 == null)
            {
                PdSurfDry1 = null;
            }
            else
            {
                PdSurfDry1 = DataConvert.RoundNumeric(GetdSurfDry(dSurfDryRelative1.Value, dWater1.Value, RoundMode), 3);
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
                PdSurfDry2 = DataConvert.RoundNumeric(GetdSurfDry(dSurfDryRelative2.Value, dWater2.Value, RoundMode), 3);
            }
        }

        /// <summary>
        /// Bulk density for group 1, built from the bulk relative density in the same way as
        /// AutodAprt1.
        /// </summary>
        private void AutodBulk1()
        {
            if (dBulkRelative1 == null || dWater1 == null)
            {
                PdBulk1 = null;
            }
            else
            {
                PdBulk1 = DataConvert.RoundNumeric(GetdBulk(dBulkRelative1.Value, dWater1.Value, RoundMode), 3);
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
                PdBulk2 = DataConvert.RoundNumeric(GetdBulk(dBulkRelative2.Value, dWater2.Value, RoundMode), 3);
            }
        }

        /// <summary>
        /// Averages the two absorption rates. If only one exists it is used alone; if neither
        /// exists the result is null. When both exist and differ by more than 0.2 the average is
        /// null and MSG1 carries the warning.
        /// </summary>
        private void AutoAvgWaterAbsoRate()
        {
            // Cleared first so a warning from an earlier pass disappears once the values agree
            // again or one is removed.
            MSG1 = String.Empty;
            if (WaterAbsoRate1 != null && WaterAbsoRate2 == null)
            {
                this.PAvgWaterAbsoRate = DataConvert.RoundNumeric(WaterAbsoRate1.Value, 2);
            }
            else if (WaterAbsoRate1 == null && WaterAbsoRate2 != null)
            {
                this.PAvgWaterAbsoRate = DataConvert.RoundNumeric(WaterAbsoRate2.Value, 2);
            }
            else if (WaterAbsoRate1 != null && WaterAbsoRate2 != null)
            {
                // For example, 1.00 and 1.25 differ by 0.25 and are rejected. 1.00 and 1.20 differ
                // by exactly 0.2 and are averaged to 1.10, since the test is strictly greater
                // than.
                if (GetIsOverDiffWAR(WaterAbsoRate1.Value, WaterAbsoRate2.Value))
                {
                    PAvgWaterAbsoRate = null;
                    MSG1 = AVG_MSG1;
                }
                else
                {
                    PAvgWaterAbsoRate = DataConvert.RoundNumeric(GetAvg(WaterAbsoRate1.Value, WaterAbsoRate2.Value), 2);
                }
            }
            else
            {
                PAvgWaterAbsoRate = null;
            }
        }

        /// <summary>
        /// Averages the apparent relative densities with the same single-value and null rules as
        /// the absorption average, using the 0.02 tolerance and MSG2.
        /// </summary>
        private void AutodAprtRelativeAvg()
        {
            MSG2 = String.Empty;
            if (dAprtRelative1 != null && dAprtRelative2 == null)
            {
                this.PdAprtRelativeAvg = DataConvert.RoundNumeric(dAprtRelative1.Value, 3);
            }
            else if (dAprtRelative1 == null && dAprtRelative2 != null)
            {
                this.PdAprtRelativeAvg = DataConvert.RoundNumeric(dAprtRelative2.Value, 3);
            }
            else if (dAprtRelative1 != null && dAprtRelative2 != null)
            {
                // For example, 2.667 and 2.640 differ by 0.027, so the average is null. 2.667 and
                // 2.655 differ by 0.012 and average to 2.661.
                if (GetIsOverDiff(dAprtRelative1.Value, dAprtRelative2.Value))
                {
                    PdAprtRelativeAvg = null;
                    MSG2 = AVG_MSG2;
                }
                else
                {
                    PdAprtRelativeAvg = DataConvert.RoundNumeric(GetAvg(dAprtRelative1.Value, dAprtRelative2.Value), 3);
                }
            }
            else
            {
                PdAprtRelativeAvg = null;
            }
        }

        /// <summary>
        /// Surface-dry relative density average, following the same rules with MSG3.
        /// </summary>
        private void AutodSurfDryRelativeAvg()
        {
            MSG3 = String.Empty;
            if (dSurfDryRelative1 != null && dSurfDryRelative2 == null)
            {
                this.PdSurfDryRelativeAvg = DataConvert.RoundNumeric(dSurfDryRelative1.Value, 3);
            }
            else if (dSurfDryRelative1 == null && dSurfDryRelative2 != null)
            {
                this.PdSurfDryRelativeAvg = DataConvert.RoundNumeric(dSurfDryRelative2.Value, 3);
            }
            else if (dSurfDryRelative1 != null && dSurfDryRelative2 != null)
            {
                if (GetIsOverDiff(dSurfDryRelative1.Value, dSurfDryRelative2.Value))
                {
                    PdSurfDryRelativeAvg = null;
                    MSG3 = AVG_MSG3;
                }
                else
                {
                    PdSurfDryRelativeAvg = DataConvert.RoundNumeric(GetAvg(dSurfDryRelative1.Value, dSurfDryRelative2.Value), 3);
                }
            }
            else
            {
                PdSurfDryRelativeAvg = null;
            }
        }

        /// <summary>
        /// Bulk relative density average, following the same rules with MSG4.
        /// </summary>
        private void AutodBulkRelativeAvg()
        {
            MSG4 = String.Empty;
            if (dBulkRelative1 != null && dBulkRelative2 == null)
            {
                this.PdBulkRelativeAvg = DataConvert.RoundNumeric(dBulkRelative1.Value, 3);
            }
            else if (dBulkRelative1 == null && dBulkRelative2 != null)
            {
                this.PdBulkRelativeAvg = DataConvert.RoundNumeric(dBulkRelative2.Value, 3);
            }
            else if (dBulkRelative1 != null && dBulkRelative2 != null)
            {
                if (GetIsOverDiff(dBulkRelative1.Value, dBulkRelative2.Value))
                {
                    PdBulkRelativeAvg = null;
                    MSG4 = AVG_MSG4;
                }
                else
                {
                    PdBulkRelativeAvg = DataConvert.RoundNumeric(GetAvg(dBulkRelative1.Value, dBulkRelative2.Value), 3);
                }
            }
            else
            {
                PdBulkRelativeAvg = null;
            }
        }

        /// <summary>
        /// Density averages apply no tolerance check and set no message. Two present values are
        /// always averaged, even when the matching relative density average was rejected.
        /// </summary>
        private void AutodAprtAvg()
        {
            if (dAprt1 != null && dAprt2 == null)
            {
                this.PdAprtAvg = DataConvert.RoundNumeric(dAprt1.Value, 3);
            }
            else if (dAprt1 == null && dAprt2 != null)
            {
                this.PdAprtAvg = DataConvert.RoundNumeric(dAprt2.Value, 3);
            }
            else if (dAprt1 != null && dAprt2 != null)
            {
                PdAprtAvg = DataConvert.RoundNumeric(GetAvg(dAprt1.Value, dAprt2.Value), 3);
            }
            else
            {
                PdAprtAvg = null;
            }
        }

        /// <summary>
        /// Same rules as AutodAprtAvg, applied to the surface-dry densities.
        /// </summary>
        private void AutodSurfDryAvg()
        {
            if (dSurfDry1 != null && dSurfDry2 == null)
            {
                this.PdSurfDryAvg = DataConvert.RoundNumeric(dSurfDry1.Value, 3);
            }
            else if (dSurfDry1 == null && dSurfDry2 != null)
            {
                this.PdSurfDryAvg = DataConvert.RoundNumeric(dSurfDry2.Value, 3);
            }
            else if (dSurfDry1 != null && dSurfDry2 != null)
            {
                PdSurfDryAvg = DataConvert.RoundNumeric(GetAvg(dSurfDry1.Value, dSurfDry2.Value), 3);
            }
            else
            {
                PdSurfDryAvg = null;
            }
        }

        /// <summary>
        /// Same rules as AutodAprtAvg, applied to the bulk densities.
        /// </summary>
        private void AutodBulkAvg()
        {
            if (dBulk1 != null && dBulk2 == null)
            {
                this.PdBulkAvg = DataConvert.RoundNumeric(dBulk1.Value, 3);
            }
            else if (dBulk1 == null && dBulk2 != null)
            {
                this.PdBulkAvg = DataConvert.RoundNumeric(dBulk2.Value, 3);
            }
            else if (dBulk1 != null && dBulk2 != null)
            {
                PdBulkAvg = DataConvert.RoundNumeric(GetAvg(dBulk1.Value, dBulk2.Value), 3);
            }
            else
            {
                PdBulkAvg = null;
            }
        }

        #endregion

        #region 辅助方法
        private void CheckNull()
        {
        }

        /// <summary>
        /// Sets IsNullEntry to true; its private setter means this is the only way to set it from
        /// outside the class.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
        #endregion

        #region 计算代数
        //吸水率
        private Func<decimal, decimal, decimal> GetWaterAbsoRate = (masd, mad) =>
        {
            // masd is the surface-dry mass and mad the oven-dry mass. The water taken up, as a
            // share of the dry mass, is times 100 to give a percent. Callers must ensure mad is
            // not zero.
            return (masd - mad) * 100 / mad;
        };

        /// <summary>
        /// 表观相对密度
        /// </summary>
        private Func<decimal, decimal, decimal> GetdAprtRelative = (mad, maw) =>
        {
            // Oven-dry mass over the oven-dry minus in-water difference. The caller rejects equal
            // masses before this runs.
            return mad / (mad - maw);
        };

        /// <summary>
        /// 表干相对密度
        /// </summary>
        private Func<decimal, decimal, decimal> GetdSurfDryRelative = (masd, maw) =>
        {
            // Surface-dry mass over the surface-dry minus in-water difference. For example, 1010 /
            // (1010 - 625) = 2.6233…
            return masd / (masd - maw);
        };

        /// <summary>
        /// 毛体积相对密度
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdBulkRelative = (mad, masd, maw) =>
        {
            // Oven-dry mass over the surface-dry minus in-water difference, so it is smaller than
            // the surface-dry result for the same sample: 1000 / 385 against 1010 / 385.
            return mad / (masd - maw);
        };

        /// <summary>
        /// 表观密度
        /// </summary>
        private Func<decimal, decimal, bool, decimal> GetdAprt = (ar, w, rm) =>
        {
            // When rm is false the relative density is multiplied by the water value; when true
            // the water value is subtracted from it. rm is the current RoundMode.
            return !rm ? ar * w : ar - w;
        };

        /// <summary>
        /// 表干密度
        /// </summary>
        private Func<decimal, decimal, bool, decimal> GetdSurfDry = (sdr, w, rm) =>
        {
            // Same combination rule as GetdAprt, applied to a surface-dry relative density.
            return !rm ? sdr * w : sdr - w;
        };

        /// <summary>
        /// 毛体积密度
        /// </summary>
        private Func<decimal, decimal, bool, decimal> GetdBulk = (sdr, w, rm) =>
        {
            // Same combination rule as GetdAprt, applied to a bulk relative density.
            return !rm ? sdr * w : sdr - w;
        };
        #endregion

        #region 判断公共方法

        /// <summary>
        /// 获取平均值
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvg = (v1, v2) =>
        {
            // Plain arithmetic mean of the two groups. For example, 2.667 and 2.655 give 2.661.
            return (v1 + v2) / 2;
        };

        /// <summary>
        /// 判断差值是否大于0.02（相对密度）
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiff = (v1, v2) =>
        {
            // Strict comparison of the absolute difference, so a difference of exactly 0.02 still
            // passes and is averaged.
            return Math.Abs(v1 - v2) > 0.02M;
        };

        /// <summary>
        /// 判断差值是否大于0.2（吸水率专用）
        /// </summary>
        private Func<decimal, decimal, bool> GetIsOverDiffWAR = (v1, v2) =>
        {
            // Absolute difference against 0.2 for absorption rates. Values are compared after they
            // have gone through RoundNumeric with 2 digits.
            return Math.Abs(v1 - v2) > 0.2M;
        };

        #endregion

        /// <summary>
        /// Set only through SetNoNull in this class.
        /// </summary>
        public bool IsNullEntry
        {
            get;
            private set;
        }

        /// <summary>
        /// True only inside the PRoundMode branch of OnDetailPropertyChanged. While it is set, the
        /// density setters store their value without starting a cascade.
        /// </summary>
        public bool IsRoundModeChanged
        {
            get;
            private set;
        }

        #region 验证字段
        /// <summary>
        /// Warning text for the absorption pair: empty after each average, or AVG_MSG1 when the two
        /// rates disagree.
        /// </summary>
        private string _MSG1;

        public string MSG1
        {
            get { return _MSG1; }
            set { _MSG1 = value; }
        }

        /// <summary>
        /// Warning for the apparent relative density pair, managed by AutodAprtRelativeAvg.
        /// </summary>
        private string _MSG2;

        public string MSG2
        {
            get { return _MSG2; }
            set { _MSG2 = value; }
        }

        /// <summary>
        /// Warning for the surface-dry relative density pair, managed by AutodSurfDryRelativeAvg.
        /// </summary>
        private string _MSG3;

        public string MSG3
        {
            get { return _MSG3; }
            set { _MSG3 = value; }
        }

        /// <summary>
        /// Warning for the bulk relative density pair, managed by AutodBulkRelativeAvg.
        /// </summary>
        private string _MSG4;

        public string MSG4
        {
            get { return _MSG4; }
            set { _MSG4 = value; }
        }
        #endregion

        #region 数据库字段
        /// <summary>
        /// Marked NonSerialized so serializing this [Serializable] entity does not try to serialize
        /// the delegate and its targets. After deserialization the delegate is null until set
        /// again.
        /// </summary>
        [NonSerialized()]
        public Test020801EntryRefreshData RefreshData;
        [NonSerialized()]
        public Test020801EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Each backing field below is shared by a plain property and a P-prefixed property, so
        /// writing through either changes the value the other returns.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        private decimal? _twater1;
        private decimal? _dwater1;
        private decimal? _maggrinwater1;
        private decimal? _maggrsurfdry1;
        private decimal? _maggrdry1;
        private decimal? _waterabsorate1 = null;
        private decimal? _daprtrelative1 = null;
        private decimal? _dsurfdryrelative1 = null;
        private decimal? _dbulkrelative1 = null;
        private decimal? _daprt1 = null;
        private decimal? _dsurfdry1 = null;
        private decimal? _dbulk1 = null;
        private decimal? _twater2;
        private decimal? _dwater2;
        private decimal? _maggrinwater2;
        private decimal? _maggrsurfdry2;
        private decimal? _maggrdry2;
        private decimal? _waterabsorate2 = null;
        private decimal? _daprtrelative2 = null;
        private decimal? _dsurfdryrelative2 = null;
        private decimal? _dbulkrelative2 = null;
        private decimal? _daprt2 = null;
        private decimal? _dsurfdry2 = null;
        private decimal? _dbulk2 = null;
        private decimal? _avgwaterabsorate;
        private decimal? _daprtrelativeavg = null;
        private decimal? _dsurfdryrelativeavg = null;
        private decimal? _dbulkrelativeavg = null;
        private decimal? _daprtavg = null;
        private decimal? _dsurfdryavg = null;
        private decimal? _dbulkavg = null;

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
        /// <summary>
        /// Stores the temperature and calls OnDetailPropertyChanged with "Twater1", which matches
        /// no branch. Only RefreshData and CheckNull run, and no derived value changes; PTwater1 is
        /// the setter that recalculates.
        /// </summary>
        public decimal? Twater1
        {
            get { return _twater1; }
            set
            {
                _twater1 = value;
                this.OnDetailPropertyChanged("Twater1");
            }
        }
        /// <summary>
        /// 水的密度
        /// </summary>
        public decimal? dWater1
        {
            get { return _dwater1; }
            set
            {
                _dwater1 = value;
                this.OnDetailPropertyChanged("dWater1");
            }
        }
        /// <summary>
        /// 集料在水中1
        /// </summary>
        public decimal? mAggrInWater1
        {
            get { return _maggrinwater1; }
            set
            {
                _maggrinwater1 = value;
                this.OnDetailPropertyChanged("mAggrInWater1");
            }
        }
        /// <summary>
        /// 集料表干1
        /// </summary>
        public decimal? mAggrSurfDry1
        {
            get { return _maggrsurfdry1; }
            set
            {
                _maggrsurfdry1 = value;
                this.OnDetailPropertyChanged("mAggrSurfDry1");
            }
        }
        /// <summary>
        /// 集料烘干1
        /// </summary>
        public decimal? mAggrDry1
        {
            get { return _maggrdry1; }
            set
            {
                _maggrdry1 = value;
                this.OnDetailPropertyChanged("mAggrDry1");
            }
        }
        /// <summary>
        /// 集料吸水率1
        /// </summary>
        public decimal? WaterAbsoRate1
        {
            get { return _waterabsorate1; }
            set
            {
                _waterabsorate1 = value;
                this.OnDetailPropertyChanged("WaterAbsoRate1");
            }
        }
        /// <summary>
        /// 表观相对密度1
        /// </summary>
        public decimal? dAprtRelative1
        {
            get
            { return _daprtrelative1; }
            set
            {
                _daprtrelative1 = value;
                this.OnDetailPropertyChanged("dAprtRelative1");
            }
        }
        /// <summary>
        /// 表干相对密度1
        /// </summary>
        public decimal? dSurfDryRelative1
        {
            get
            { return _dsurfdryrelative1; }
            set
            {
                _dsurfdryrelative1 = value;
                this.OnDetailPropertyChanged("dSurfDryRelative1");
            }
        }
        /// <summary>
        /// 毛体积相对密度1
        /// </summary>
        public decimal? dBulkRelative1
        {
            get
            { return _dbulkrelative1; }
            set
            {
                _dbulkrelative1 = value;
                this.OnDetailPropertyChanged("dBulkRelative1");
            }
        }
        /// <summary>
        /// 表观相对密度1代替值
        /// </summary>
        public decimal? dAprt1
        {
            // Skips notification while the rounding mode is being recalculated. Outside that
            // window it still only reaches the dispatcher under a name that triggers nothing.
            get
            { return _daprt1; }
            set
            {
                _daprt1 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("dAprt1");
                }
            }
        }
        /// <summary>
        /// 表干相对密度1代替值
        /// </summary>
        public decimal? dSurfDry1
        {
            get
            { return _dsurfdry1; }
            set
            {
                _dsurfdry1 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("dSurfDry1");
                }
            }
        }
        /// <summary>
        /// 毛体积相对密度1代替值
        /// </summary>
        public decimal? dBulk1
        {
            get
            { return _dbulk1; }
            set
            {
                _dbulk1 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("dBulk1");
                }
            }
        }
        public decimal? Twater2
        {
            get { return _twater2; }
            set
            {
                _twater2 = value;
                this.OnDetailPropertyChanged("Twater2");
            }
        }
        /// <summary>
        /// 水的密度
        /// </summary>
        public decimal? dWater2
        {
            get { return _dwater2; }
            set
            {
                _dwater2 = value;
                this.OnDetailPropertyChanged("dWater2");
            }
        }
        /// <summary>
        /// 集料在水中2
        /// </summary>
        public decimal? mAggrInWater2
        {
            get { return _maggrinwater2; }
            set
            {
                _maggrinwater2 = value;
                this.OnDetailPropertyChanged("mAggrInWater2");
            }
        }
        /// <summary>
        /// 集料表干2
        /// </summary>
        public decimal? mAggrSurfDry2
        {
            get { return _maggrsurfdry2; }
            set
            {
                _maggrsurfdry2 = value;
                this.OnDetailPropertyChanged("mAggrSurfDry2");
            }
        }
        /// <summary>
        /// 集料烘干2
        /// </summary>
        public decimal? mAggrDry2
        {
            get { return _maggrdry2; }
            set
            {
                _maggrdry2 = value;
                this.OnDetailPropertyChanged("mAggrDry2");
            }
        }
        /// <summary>
        /// 集料吸水率2
        /// </summary>
        public decimal? WaterAbsoRate2
        {
            get { return _waterabsorate2; }
            set
            {
                _waterabsorate2 = value;
                this.OnDetailPropertyChanged("WaterAbsoRate2");
            }
        }
        /// <summary>
        /// 表观相对密度2
        /// </summary>
        public decimal? dAprtRelative2
        {
            get
            { return _daprtrelative2; }
            set
            {
                _daprtrelative2 = value;
                this.OnDetailPropertyChanged("dAprtRelative2");
            }
        }
        /// <summary>
        /// 表干相对密度2
        /// </summary>
        public decimal? dSurfDryRelative2
        {
            get
            { return _dsurfdryrelative2; }
            set
            {
                _dsurfdryrelative2 = value;
                this.OnDetailPropertyChanged("dSurfDryRelative2");
            }
        }
        /// <summary>
        /// 毛体积相对密度2
        /// </summary>
        public decimal? dBulkRelative2
        {
            get
            { return _dbulkrelative2; }
            set
            {
                _dbulkrelative2 = value;
                this.OnDetailPropertyChanged("dBulkRelative2");
            }
        }
        /// <summary>
        /// 表观相对密度代替值2
        /// </summary>
        public decimal? dAprt2
        {
            get
            { return _daprt2; }
            set
            {
                _daprt2 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("dAprt2");
                }
            }
        }
        /// <summary>
        /// 表干相对密度代替值2
        /// </summary>
        public decimal? dSurfDry2
        {
            get
            { return _dsurfdry2; }
            set
            {
                _dsurfdry2 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("dSurfDry2");
                }
            }
        }
        /// <summary>
        /// 毛体积相对密度代替值2
        /// </summary>
        public decimal? dBulk2
        {
            get
            { return _dbulk2; }
            set
            {
                _dbulk2 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("dBulk2");
                }
            }
        }
        /// <summary>
        /// 集料吸水率平均值
        /// </summary>
        public decimal? AvgWaterAbsoRate
        {
            // The plain and P average properties both store directly with no notification. The
            // averaging methods write these through their P names.
            get { return _avgwaterabsorate; }
            set { _avgwaterabsorate = value; }
        }
        /// <summary>
        /// 表观相对密度平均值
        /// </summary>
        public decimal? dAprtRelativeAvg
        {
            get
            { return _daprtrelativeavg; }
            set
            { _daprtrelativeavg = value; }
        }
        /// <summary>
        /// 表干相对密度平均值
        /// </summary>
        public decimal? dSurfDryRelativeAvg
        {
            get
            { return _dsurfdryrelativeavg; }
            set
            { _dsurfdryrelativeavg = value; }
        }
        /// <summary>
        /// 毛体积相对密度平均值
        /// </summary>
        public decimal? dBulkRelativeAvg
        {
            get
            { return _dbulkrelativeavg; }
            set
            { _dbulkrelativeavg = value; }
        }
        /// <summary>
        /// 表观相对密度平均值代替值
        /// </summary>
        public decimal? dAprtAvg
        {
            get
            { return _daprtavg; }
            set
            { _daprtavg = value; }
        }
        /// <summary>
        /// 表干相对密度平均值代替值
        /// </summary>
        public decimal? dSurfDryAvg
        {
            get
            { return _dsurfdryavg; }
            set
            { _dsurfdryavg = value; }
        }
        /// <summary>
        /// 毛体积相对密度平均值代替值
        /// </summary>
        public decimal? dBulkAvg
        {
            get
            { return _dbulkavg; }
            set
            { _dbulkavg = value; }
        }
        
        /// <summary>
        /// Entry point for a group 1 temperature change: the new value flows to PdWater1 and from
        /// there to the three group 1 densities and their averages.
        /// </summary>
        public decimal? PTwater1
        {
            get { return _twater1; }
            set
            {
                _twater1 = value;
                this.OnDetailPropertyChanged("PTwater1");
            }
        }

        /// <summary>
        /// Setting this directly also re-derives the three group 1 densities, bypassing the
        /// temperature lookup until PTwater1 or PRoundMode is set again.
        /// </summary>
        public decimal? PdWater1
        {
            get { return _dwater1; }
            set
            {
                _dwater1 = value;
                this.OnDetailPropertyChanged("PdWater1");
            }
        }

        public decimal? PmAggrInWater1
        {
            get { return _maggrinwater1; }
            set
            {
                _maggrinwater1 = value;
                // The mass in water feeds all three group 1 relative densities, so this one setter
                // can start three nested cascades.
                this.OnDetailPropertyChanged("PmAggrInWater1");
            }
        }

        public decimal? PmAggrSurfDry1
        {
            get { return _maggrsurfdry1; }
            set
            {
                _maggrsurfdry1 = value;
                this.OnDetailPropertyChanged("PmAggrSurfDry1");
            }
        }

        public decimal? PmAggrDry1
        {
            get { return _maggrdry1; }
            set
            {
                _maggrdry1 = value;
                // The oven-dry mass feeds the absorption rate and the apparent and bulk relative
                // densities.
                this.OnDetailPropertyChanged("PmAggrDry1");
            }
        }
        
        public decimal? PWaterAbsoRate1
        {
            get { return _waterabsorate1; }
            set
            {
                _waterabsorate1 = value;
                // Written by AutoWaterAbsoRate1 and readable back as WaterAbsoRate1; its
                // notification triggers the absorption average.
                this.OnDetailPropertyChanged("PWaterAbsoRate1");
            }
        }
        
        public decimal? PdAprtRelative1
        {
            get
            { return _daprtrelative1; }
            set
            {
                _daprtrelative1 = value;
                // Setting this re-derives PdAprt1 and the apparent relative density average,
                // whether the value came from AutodAprtRelative1 or from an outside caller.
                this.OnDetailPropertyChanged("PdAprtRelative1");
            }
        }

        public decimal? PdSurfDryRelative1
        {
            get
            { return _dsurfdryrelative1; }
            set
            {
                _dsurfdryrelative1 = value;
                this.OnDetailPropertyChanged("PdSurfDryRelative1");
            }
        }

        public decimal? PdBulkRelative1
        {
            get
            { return _dbulkrelative1; }
            set
            {
                _dbulkrelative1 = value;
                this.OnDetailPropertyChanged("PdBulkRelative1");
            }
        }
        
        /// <summary>
        /// Written by AutodAprt1. Its notification re-averages the apparent densities unless
        /// IsRoundModeChanged is set.
        /// </summary>
        public decimal? PdAprt1
        {
            get
            { return _daprt1; }
            set
            {
                _daprt1 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("PdAprt1");
                }
            }
        }

        public decimal? PdSurfDry1
        {
            get
            { return _dsurfdry1; }
            set
            {
                _dsurfdry1 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("PdSurfDry1");
                }
            }
        }

        public decimal? PdBulk1
        {
            get
            { return _dbulk1; }
            set
            {
                _dbulk1 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("PdBulk1");
                }
            }
        }

        /// <summary>
        /// Group 2 counterpart of PTwater1.
        /// </summary>
        public decimal? PTwater2
        {
            get { return _twater2; }
            set
            {
                _twater2 = value;
                this.OnDetailPropertyChanged("PTwater2");
            }
        }

        public decimal? PdWater2
        {
            get { return _dwater2; }
            set
            {
                _dwater2 = value;
                this.OnDetailPropertyChanged("PdWater2");
            }
        }

        public decimal? PmAggrInWater2
        {
            get { return _maggrinwater2; }
            set
            {
                _maggrinwater2 = value;
                this.OnDetailPropertyChanged("PmAggrInWater2");
            }
        }

        public decimal? PmAggrSurfDry2
        {
            get { return _maggrsurfdry2; }
            set
            {
                _maggrsurfdry2 = value;
                this.OnDetailPropertyChanged("PmAggrSurfDry2");
            }
        }

        public decimal? PmAggrDry2
        {
            get { return _maggrdry2; }
            set
            {
                _maggrdry2 = value;
                // Group 2 counterpart of PmAggrDry1, feeding the group 2 absorption rate and the
                // apparent and bulk relative densities.
                this.OnDetailPropertyChanged("PmAggrDry2");
            }
        }
        
        public decimal? PWaterAbsoRate2
        {
            get { return _waterabsorate2; }
            set
            {
                _waterabsorate2 = value;
                this.OnDetailPropertyChanged("PWaterAbsoRate2");
            }
        }
        
        public decimal? PdAprtRelative2
        {
            get
            { return _daprtrelative2; }
            set
            {
                _daprtrelative2 = value;
                this.OnDetailPropertyChanged("PdAprtRelative2");
            }
        }

        public decimal? PdSurfDryRelative2
        {
            get
            { return _dsurfdryrelative2; }
            set
            {
                _dsurfdryrelative2 = value;
                this.OnDetailPropertyChanged("PdSurfDryRelative2");
            }
        }

        public decimal? PdBulkRelative2
        {
            get
            { return _dbulkrelative2; }
            set
            {
                _dbulkrelative2 = value;
                this.OnDetailPropertyChanged("PdBulkRelative2");
            }
        }
        
        public decimal? PdAprt2
        {
            get
            { return _daprt2; }
            set
            {
                _daprt2 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("PdAprt2");
                }
            }
        }

        public decimal? PdSurfDry2
        {
            get
            { return _dsurfdry2; }
            set
            {
                _dsurfdry2 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("PdSurfDry2");
                }
            }
        }

        public decimal? PdBulk2
        {
            get
            { return _dbulk2; }
            set
            {
                _dbulk2 = value;
                if (!IsRoundModeChanged)
                {
                    this.OnDetailPropertyChanged("PdBulk2");
                }
            }
        }
        
        /// <summary>
        /// Written by AutoAvgWaterAbsoRate; null while the pair is rejected or both rates are
        /// missing.
        /// </summary>
        public decimal? PAvgWaterAbsoRate
        {
            get { return _avgwaterabsorate; }
            set { _avgwaterabsorate = value; }
        }
        
        public decimal? PdAprtRelativeAvg
        {
            get
            { return _daprtrelativeavg; }
            set
            { _daprtrelativeavg = value; }
        }

        public decimal? PdSurfDryRelativeAvg
        {
            get
            { return _dsurfdryrelativeavg; }
            set
            { _dsurfdryrelativeavg = value; }
        }

        public decimal? PdBulkRelativeAvg
        {
            get
            { return _dbulkrelativeavg; }
            set
            { _dbulkrelativeavg = value; }
        }
        
        public decimal? PdAprtAvg
        {
            get
            { return _daprtavg; }
            set
            { _daprtavg = value; }
        }

        public decimal? PdSurfDryAvg
        {
            get
            { return _dsurfdryavg; }
            set
            { _dsurfdryavg = value; }
        }

        public decimal? PdBulkAvg
        {
            get
            { return _dbulkavg; }
            set
            { _dbulkavg = value; }
        }
        /// <summary>
        /// Defaults to false, so densities are computed by multiplication and the water value comes
        /// from GetSGwMap until the mode is changed.
        /// </summary>
        private bool _roundmode = false;
        /// <summary>
        /// 四舍五入方式（界面获取）
        /// </summary>
        public bool RoundMode
        {
            get
            {
                return _roundmode;
            }
            // Stores the mode without recalculating, so existing water values and densities keep
            // the old mode's results until PRoundMode or an input setter runs.
            set
            {
                _roundmode = value;
            }
        }
        public bool PRoundMode
        {
            get
            {
                return _roundmode;
            }
            // Stores the mode, then recalculates both water values, the densities derived from
            // them, and the three density averages.
            set
            {
                _roundmode = value;
                this.OnDetailPropertyChanged("PRoundMode");
            }
        }

        #endregion
    }
}
