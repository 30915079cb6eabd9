/*
 * Holds one row of a test group whose value Pp is worked out in one of two ways, chosen by
 * IsDirect: directly as F over the reading Pntr, or as the load Fload times the coefficient Coef
 * over Pntr. Writing a P-prefixed property stores the shared field and calls OnValueChangedCals.
 * That method recomputes Pp and, outside direct mode, the average of the two readings Pntr1 and
 * Pntr2, then invokes RefreshData when it is set. CheckNull decides whether the row counts as
 * empty, using a test that depends on the same mode.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 01.04	土工合成材料刺破强度
    /// </summary>
    [Serializable]
    public class Test010402DetailEntry_4 : TestDetailGroupBase<Test010402DetailEntry_4>
    {
        private int? _testtimes;
        private decimal? _fload;
        private decimal? _p;
        private decimal? _pntr1;
        private decimal? _pntr2;
        private decimal? _avgpntr;
        private decimal? _f;
        private decimal? _coef;
        private decimal? _pntr;
        /// <summary>
        /// The plain properties share fields with the P-prefixed ones but never trigger
        /// recalculation.
        /// </summary>
        public int? TestTimes
        {
            get { return _testtimes; }
            set { _testtimes = value; }
        }

        public decimal? Fload
        {
            get { return _fload; }
            set { _fload = value; }
        }

        public decimal? p
        {
            get { return _p; }
            set { _p = value; }
        }

        public decimal? Pntr1
        {
            get { return _pntr1; }
            set { _pntr1 = value; }
        }

        public decimal? Pntr2
        {
            get { return _pntr2; }
            set { _pntr2 = value; }
        }

        public decimal? AvgPntr
        {
            get { return _avgpntr; }
            set { _avgpntr = value; }
        }

        public decimal? F
        {
            get { return _f; }
            set { _f = value; }
        }

        [IgnorePropertyAttribute]
        public decimal? PFload
        {
            get { return _fload; }
            set { _fload = value; OnValueChangedCals("PFload"); }
        }
        [IgnorePropertyAttribute]
        public decimal? Pp
        {
            get { return _p; }
            set { _p = value; OnValueChangedCals("Pp"); }
        }
        [IgnorePropertyAttribute]
        public decimal? PPntr1
        {
            get { return _pntr1; }
            set { _pntr1 = value; OnValueChangedCals("PPntr1"); }
        }
        [IgnorePropertyAttribute]
        public decimal? PPntr2
        {
            get { return _pntr2; }
            set { _pntr2 = value; OnValueChangedCals("PPntr2"); }
        }
        [IgnorePropertyAttribute]
        public decimal? PAvgPntr
        {
            get { return _avgpntr; }
            set { _avgpntr = value; OnValueChangedCals("PAvgPntr"); }
        }
        [IgnorePropertyAttribute]
        public decimal? PF
        {
            get { return _f; }
            set { _f = value; OnValueChangedCals("PF"); }
        }
        /// <summary>
        /// 探头系数
        /// </summary>
        public decimal? Coef
        {
            get { return _coef; }
            set { _coef = value; }
        }
        /// <summary>
        /// 读数
        /// </summary>
        public decimal? Pntr
        {
            get { return _pntr; }
            set { _pntr = value; }
        }
        /// <summary>
        /// 直接读取
        /// </summary>
        public bool IsDirect
        {
            get { return _isdirect; }
            set { _isdirect = value; }
        }
        /// <summary>
        /// 探头系数
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PCoef
        {
            get { return _coef; }
            set { _coef = value; OnValueChangedCals("PCoef"); }
        }
        /// <summary>
        /// 读数
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PPntr
        {
            get { return _pntr; }
            set { _pntr = value; OnValueChangedCals("PPntr"); }
        }
        /// <summary>
        /// 直接读取
        /// </summary>
        [IgnorePropertyAttribute]
        public bool PIsDirect
        {
            // Switching mode is itself a trigger: both branches include "PIsDirect", so Pp is
            // recomputed at once under the new formula.
            get { return _isdirect; }
            set { _isdirect = value; OnValueChangedCals("PIsDirect"); }
        }
        /// <summary>
        /// 取两数的平均数值;
        /// </summary>
        Func<decimal?, decimal?, decimal?> GetAvePntr = (decimal? d1, decimal? d2) =>
        {
            // Both readings go to TestCalculate.GetAve, and its result is divided by 100; if it
            // returns 150, the average is 1.50.
            List<decimal?> ls = new List<decimal?>() { d1, d2 };
            decimal? d = TestCalculate.GetAve(ls);
            // A null average stays null instead of being scaled.
            return d == null ? d : d.Value / 100;
        };
        Func<decimal, decimal, decimal, decimal> Getp1 = (decimal d1, decimal d2, decimal d3) =>
        {
            // d1 × d2 / d3 is load × coefficient / reading; the caller checks d3 against zero
            // first.
            return d1 * d2 / d3;
        };
        Func<decimal, decimal, decimal> Getp2 = (decimal d1, decimal d2) =>
        {
            // d1 / d2 is force / reading.
            return d1 / d2;
        };

        /// <summary>
        /// Starts false, so a new row uses the calculated, non-direct formula.
        /// </summary>
        private bool _isdirect = false;

        public Test010402DetailEntry_4()
		{

        }
        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                decimal? prs;
                #region 直接读取
                // The mode decides which inputs feed Pp and whether the average is recomputed at
                // all.
                if (PIsDirect)
                {
                    // 拉力及伸长率
                    if (propertyName == "PF" || propertyName == "PPntr" || propertyName == "PIsDirect")
                    {
                        if (PF != null && PPntr != null && PPntr != 0)
                        {
                            // Pp = F / Pntr rounded to whole units; F 1000 and Pntr 8 give 125.
                            Pp = (decimal?)(Utlity.DataConvert.RoundNumeric(Getp2(PF.Value, PPntr.Value), 0));
                        }
                        else
                        {
                            // A missing input or a zero reading clears Pp.
                            Pp = null;
                        }
                    }
                }
                #endregion
                #region 计算读数
                else
                {
                    // 拉力及伸长率
                    if (propertyName == "PFload" || propertyName == "PCoef" || propertyName == "PPntr" || propertyName == "PIsDirect")
                    {
                        if (PFload != null && PCoef != null && PPntr != null && PPntr != 0)
                        {
                            // Pp = Fload × Coef / Pntr rounded to whole units; 500 × 2 / 4 gives
                            // 250.
                            Pp = (decimal?)(Utlity.DataConvert.RoundNumeric(Getp1(PFload.Value, PCoef.Value, PPntr.Value), 0));
                        }
                        else
                        {
                            Pp = null;
                        }
                    }
                    // 平均读数
                    if (propertyName == "PPntr1" || propertyName == "PPntr2" || propertyName == "PIsDirect")
                    {
                        // The average is refreshed only in calculated mode; in direct mode
                        // PAvgPntr keeps its last value.
                        prs = GetAvePntr(PPntr1, PPntr2);
                        // Writing PAvgPntr re-enters this method with "PAvgPntr", which matches no
                        // branch and only refreshes.
                        PAvgPntr = prs == null ? prs : Utlity.DataConvert.RoundNumeric(prs.Value, 2);
                    }
                }
                #endregion
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public override bool CheckNull()
        {
			
			// In direct mode the row is empty only when the result, both readings, the average and
			// F are all null.
			if (PIsDirect)
			{
			   if (Pp == null && PPntr1 == null && PPntr2 == null && PAvgPntr == null && PF == null)
				{
				 return true;
				}
			}
			else
			{
			    // In calculated mode the load alone decides: a row with no Fload counts as empty
			    // even if other values are set.
			    if (PFload ==null)
				{
				 return true;
				}
			}
			return false;
        }
    }
}
