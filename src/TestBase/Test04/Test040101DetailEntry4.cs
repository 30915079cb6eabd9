/*
 * Holds two soundness specimens and derives each specimen's expansion, their average and the
 * overall verdict PCementSoun. Distance changes feed PDiffC_A1 and PDiffC_A2. Those names lead
 * OnValueChangedCals to AutoDiffAvg and then AutoCementSoun1, which judges by the numbers. The
 * visual and ruler readings feed PCementSoun1 and PCementSoun2, and AutoCementSoun2 combines them
 * into PCementSoun when the method is not TestMethod1. A method change picks which of the two
 * verdict paths writes PCementSoun.
 */
using Utlity;
using System;
namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040101DetailEntry4 : BaseEntry
    {
        #region 初始化声明
        /// <summary>
        /// Only these exact strings count as a passing visual or ruler reading. Any other non-empty
        /// text is judged NO.
        /// </summary>
        private const string ByEyeBefore_YES = "无开裂、翘曲";
        private const string ByEyeBefore_NO = "已开裂、翘曲";
        private const string ByRulerAfter_YES = "无弯曲";
        private const string ByRulerAfter_NO = "有弯曲";

        /// <summary>
        /// Verdict texts written to PCementSoun1, PCementSoun2 and PCementSoun. AutoCementSoun2
        /// compares against YES, so the per-specimen verdicts must hold exactly this text to pass.
        /// </summary>
        private const string YES = "合格";
        private const string NO = "不合格";

        /// <summary>
        /// OnValueChangedCals compares against TestMethod1. When it matches, the numeric path
        /// decides; any other value, including null, uses the visual path.
        /// </summary>
        private const string TestMethod1 = "标准法";
        private const string TestMethod2 = "代用法";
        /// <summary>
        /// Excluded from serialization, so subscribers are not written out with the entry.
        /// </summary>
        [NonSerialized]
        public Test040101EntryRefreshData RefreshData;

        #endregion

        #region 属性
        /// <summary>
        /// The plain properties write these backing fields without notification. Each P-prefixed
        /// twin writes the same field and raises OnPropertyChanged with the name that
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

        private decimal? _dista1;
        /// <summary>
        /// 初始距离
        /// </summary>
        public decimal? DistA1
        {
            get { return _dista1; }
            set { _dista1 = value; }
        }

        private decimal? _distc1;
        /// <summary>
        /// 沸煮后距离
        /// </summary>
        public decimal? DistC1
        {
            get { return _distc1; }
            set { _distc1 = value; }
        }

        /// <summary>
        /// Expansion of specimen 1: the after-boiling distance minus the initial distance, rounded
        /// to one decimal by AutoDiffC_A1.
        /// </summary>
        private decimal? _diffc_a1;
        /// <summary>
        /// 膨胀值
        /// </summary>
        public decimal? DiffC_A1
        {
            get { return _diffc_a1; }
            set { _diffc_a1 = value; }
        }

        private decimal? _dista2;
        /// <summary>
        /// 初始距离
        /// </summary>
        public decimal? DistA2
        {
            get { return _dista2; }
            set { _dista2 = value; }
        }

        private decimal? _distc2;
        /// <summary>
        /// 沸煮后距离
        /// </summary>
        public decimal? DistC2
        {
            get { return _distc2; }
            set { _distc2 = value; }
        }

        private decimal? _diffc_a2;
        /// <summary>
        /// 膨胀值
        /// </summary>
        public decimal? DiffC_A2
        {
            get { return _diffc_a2; }
            set { _diffc_a2 = value; }
        }

        /// <summary>
        /// Mean of both expansions. AutoCementSoun1 reads it, so it must be computed before the
        /// verdict.
        /// </summary>
        private decimal? _avgdiffc_a;
        /// <summary>
        /// 平均值
        /// </summary>
        public decimal? AvgDiffC_A
        {
            get { return _avgdiffc_a; }
            set { _avgdiffc_a = value; }
        }

        private string _byeyebefore1;
        /// <summary>
        /// 目测-开裂前情况
        /// </summary>
        public string ByEyeBefore1
        {
            get { return _byeyebefore1; }
            set { _byeyebefore1 = value; }
        }

        private string _byrulerafter1;
        /// <summary>
        /// 直尺-沸煮后情况
        /// </summary>
        public string ByRulerAfter1
        {
            get { return _byrulerafter1; }
            set { _byrulerafter1 = value; }
        }

        private string _cementsoun1;
        /// <summary>
        /// 结论1
        /// </summary>
        public string CementSoun1
        {
            get { return _cementsoun1; }
            set { _cementsoun1 = value; }
        }

        private string _byeyebefore2;
        /// <summary>
        /// 目测-开裂前情况
        /// </summary>
        public string ByEyeBefore2
        {
            get { return _byeyebefore2; }
            set { _byeyebefore2 = value; }
        }

        private string _byrulerafter2;
        /// <summary>
        /// 直尺-沸煮后情况
        /// </summary>
        public string ByRulerAfter2
        {
            get { return _byrulerafter2; }
            set { _byrulerafter2 = value; }
        }

        private string _cementsoun2;
        /// <summary>
        /// 结论2
        /// </summary>
        public string CementSoun2
        {
            get { return _cementsoun2; }
            set { _cementsoun2 = value; }
        }

        /// <summary>
        /// Overall verdict: taken from the numbers under TestMethod1, otherwise from the two
        /// per-specimen verdicts.
        /// </summary>
        private string _cementsoun;
        /// <summary>
        /// 结论
        /// </summary>
        public string CementSoun
        {
            get { return _cementsoun; }
            set { _cementsoun = value; }
        }


        public string PTestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; OnPropertyChanged("PTestMethod"); }
        }

        public decimal? PDistA1
        {
            get { return _dista1; }
            set { _dista1 = value; OnPropertyChanged("PDistA1"); }
        }

        public decimal? PDistC1
        {
            get { return _distc1; }
            set { _distc1 = value; OnPropertyChanged("PDistC1"); }
        }

        public decimal? PDiffC_A1
        {
            get { return _diffc_a1; }
            set { _diffc_a1 = value; OnPropertyChanged("PDiffC_A1"); }
        }

        public decimal? PDistA2
        {
            get { return _dista2; }
            set { _dista2 = value; OnPropertyChanged("PDistA2"); }
        }

        public decimal? PDistC2
        {
            get { return _distc2; }
            set { _distc2 = value; OnPropertyChanged("PDistC2"); }
        }

        public decimal? PDiffC_A2
        {
            get { return _diffc_a2; }
            set { _diffc_a2 = value; OnPropertyChanged("PDiffC_A2"); }
        }

        public decimal? PAvgDiffC_A
        {
            get { return _avgdiffc_a; }
            set { _avgdiffc_a = value; OnPropertyChanged("PAvgDiffC_A"); }
        }

        public string PByEyeBefore1
        {
            get { return _byeyebefore1; }
            set { _byeyebefore1 = value; OnPropertyChanged("PByEyeBefore1"); }
        }

        public string PByRulerAfter1
        {
            get { return _byrulerafter1; }
            set { _byrulerafter1 = value; OnPropertyChanged("PByRulerAfter1"); }
        }

        public string PCementSoun1
        {
            get { return _cementsoun1; }
            set { _cementsoun1 = value; OnPropertyChanged("PCementSoun1"); }
        }

        public string PByEyeBefore2
        {
            get { return _byeyebefore2; }
            set { _byeyebefore2 = value; OnPropertyChanged("PByEyeBefore2"); }
        }

        public string PByRulerAfter2
        {
            get { return _byrulerafter2; }
            set { _byrulerafter2 = value; OnPropertyChanged("PByRulerAfter2"); }
        }

        public string PCementSoun2
        {
            get { return _cementsoun2; }
            set { _cementsoun2 = value; OnPropertyChanged("PCementSoun2"); }
        }

        /// <summary>
        /// Setting the overall verdict raises a notification so that bound views stay current.
        /// </summary>
        public string PCementSoun
        {
            get { return _cementsoun; }
            set { _cementsoun = value; OnPropertyChanged("PCementSoun"); }
        }



        #endregion

        #region 公式
        /// <summary>
        /// Arguments are the after-boiling distance, then the initial distance: 12.0 and 10.5 give
        /// 1.5. A shrink gives a negative value.
        /// </summary>
        Func<decimal, decimal, decimal> GetDiffC_A = (c, a) =>
        {
            return c - a;
        };
        /// <summary>
        /// Passes when the average is at most 5 and the gap between specimens is at most 4, both
        /// inclusive. Expansions 3.0 and 1.0 give average 2.0 and gap 2.0, so YES. Expansions 6.0
        /// and 1.0 give average 3.5 and gap 5.0, so NO.
        /// </summary>
        Func<decimal, decimal, bool> GetCementSoun1 = (avg, diff) =>
        {
            if (avg <= 5 && diff <= 4)
            {
                return true;
            }
            else
            {
                return false;
            }
        };
        #endregion

        #region 改变值后自动计算

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // A distance change recomputes only that specimen's expansion. The P setter it
                // writes raises PDiffC_A1 or PDiffC_A2, the names handled in the next branch.
                if (propertyName == "PDistA1" || propertyName == "PDistC1")
                {
                    AutoDiffC_A1();
                }
                if (propertyName == "PDistA2" || propertyName == "PDistC2")
                {
                    AutoDiffC_A2();
                }
                // AutoDiffAvg must run before AutoCementSoun1 because the verdict reads
                // PAvgDiffC_A. This branch runs whatever method is selected, so the numbers
                // rewrite PCementSoun even when the visual path is chosen.
                if (propertyName == "PDiffC_A1" || propertyName == "PDiffC_A2")
                {
                    AutoDiffAvg();
                    AutoCementSoun1();
                }
                if (propertyName == "PByEyeBefore1" || propertyName == "PByRulerAfter1")
                {
                    // Both readings must be present. A single missing reading clears PCementSoun1
                    // instead of judging on half the input.
                    if (!string.IsNullOrEmpty(PByEyeBefore1) && !string.IsNullOrEmpty(PByRulerAfter1))
                    {
                        // Passes only when both readings equal the _YES constants exactly.
                        if (PByEyeBefore1 == ByEyeBefore_YES && PByRulerAfter1 == ByRulerAfter_YES)
                        {
                            PCementSoun1 = YES;
                        }
                        else
                        {
                            PCementSoun1 = NO;
                        }
                    }
                    else
                    {
                        PCementSoun1 = null;
                    }
                }
                if (propertyName == "PByEyeBefore2" || propertyName == "PByRulerAfter2")
                {
                    if (!string.IsNullOrEmpty(PByEyeBefore2) && !string.IsNullOrEmpty(PByRulerAfter2))
                    {
                        if (PByEyeBefore2 == ByEyeBefore_YES && PByRulerAfter2 == ByRulerAfter_YES)
                        {
                            PCementSoun2 = YES;
                        }
                        else
                        {
                            PCementSoun2 = NO;
                        }
                    }
                    else
                    {
                        PCementSoun2 = null;
                    }
                }
                // A change to either per-specimen visual verdict recombines them into the overall
                // verdict, unless the standard method is selected.
                if ((propertyName == "PCementSoun1" || propertyName == "PCementSoun2") && TestMethod != TestMethod1)
                {
                    AutoCementSoun2();
                }
                // TestMethod and PTestMethod share one backing field, so this reads the value just
                // set.
                if (propertyName == "PTestMethod")
                {
                    if (TestMethod == TestMethod1)
                    {
                        AutoCementSoun1();
                    }
                    else
                    {
                        AutoCementSoun2();
                    }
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
        /// 膨胀值1
        /// </summary>
        private void AutoDiffC_A1()
        {
            if (PDistA1 != null && PDistC1 != null)
            {
                PDiffC_A1 = DataConvert.RoundNumeric(GetDiffC_A(PDistC1.Value, PDistA1.Value), 1);
            }
            else
            {
                PDiffC_A1 = null;
            }
        }
        /// <summary>
        /// 膨胀值2
        /// </summary>
        private void AutoDiffC_A2()
        {
            if (PDistA2 != null && PDistC2 != null)
            {
                PDiffC_A2 = DataConvert.RoundNumeric(GetDiffC_A(PDistC2.Value, PDistA2.Value), 1);
            }
            else
            {
                PDiffC_A2 = null;
            }
        }
        /// <summary>
        /// 平均值
        /// </summary>
        private void AutoDiffAvg()
        {

            if (PDiffC_A1 != null && PDiffC_A2 != null)
            {
                // Example: 1.5 and 2.5 give (1.5 + 2.5) / 2 = 2.0. If either expansion is null,
                // the average is cleared.
                PAvgDiffC_A = DataConvert.RoundNumeric((PDiffC_A1.Value + PDiffC_A2.Value) / 2, 1);
            }
            else
            {
                PAvgDiffC_A = null;
            }
        }
        /// <summary>
        /// 安定性结论
        /// </summary>
        private void AutoCementSoun1()
        {
            // If either expansion is missing, PCementSoun is left as it was rather than cleared.
            // The gap is absolute, so the order of the specimens does not matter.
            if (PDiffC_A1 != null && PDiffC_A2 != null)
            {
                decimal diffc = Math.Abs(PDiffC_A1.Value - PDiffC_A2.Value);
                if (GetCementSoun1(PAvgDiffC_A.Value, diffc))
                {
                    PCementSoun = YES;
                }
                else
                {
                    PCementSoun = NO;
                }
            }
        }
        /// <summary>
        /// 结论
        /// </summary>
        private void AutoCementSoun2()
        {
            // Both per-specimen verdicts must be present, or the overall verdict is cleared. Any
            // value other than YES in either one yields NO.
            if (!string.IsNullOrEmpty(PCementSoun1) && !string.IsNullOrEmpty(PCementSoun2))
            {
                if (PCementSoun1 == YES && PCementSoun2 == YES)
                {
                    PCementSoun = YES;
                }
                else
                {
                    PCementSoun = NO;
                }
            }
            else
            {
                PCementSoun = null;
            }
        }
        #endregion
    }
}
