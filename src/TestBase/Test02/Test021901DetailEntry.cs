/*
 * Works out the gravel content for two parallel sets of masses of one numbered sample and their
 * average, then raises the AutoAvg event. Plain Model properties and notifying P properties share
 * the same private fields, and only the P setters call OnPropertyChanged with their name.
 * OnValueChangedCals is a chain keyed on those names. A changed mass in set 1 or 2 recomputes that
 * set's gravel content, a changed gravel content recomputes the average, and a changed average
 * raises AutoAvg. Each stage writes its result through a P setter, which passes the next stage's
 * name to OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 对试样编号
    /// 对应表格:Test02190101
    /// </summary>		
    [Serializable]
    public class Test021901DetailEntry : BaseEntry
    {
        /// <summary>
        /// 平均值计算函数
        /// </summary>
        [field: NonSerialized]
        public event Test021901EntryAutoAvg AutoAvg;

        #region Model

        /// <summary>
        /// Each field backs both a Model property and its P counterpart; the Model setters store
        /// values without calling OnPropertyChanged.
        /// </summary>
        private int? _testserial;
        private decimal? _mcantjustify1;
        private decimal? _msatisfy1;
        private decimal? _mnotsatisfy1;
        private decimal? _gravelcont1;
        private decimal? _mcantjustify2;
        private decimal? _msatisfy2;
        private decimal? _mnotsatisfy2;
        private decimal? _gravelcont2;
        private decimal? _avggravelcont;
        /// <summary>
        /// 试样编号
        /// </summary>
        public int? TestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }
        /// <summary>
        /// 小于0.5不均匀系数的质量1
        /// </summary>
        public decimal? mCantJustify1
        {
            set { _mcantjustify1 = value; }
            get { return _mcantjustify1; }
        }
        /// <summary>
        /// 满足分析试验质量1
        /// </summary>
        public decimal? mSatisfy1
        {
            set { _msatisfy1 = value; }
            get { return _msatisfy1; }
        }
        /// <summary>
        /// 不满足分析试验质量1
        /// </summary>
        public decimal? mNotSatisfy1
        {
            set { _mnotsatisfy1 = value; }
            get { return _mnotsatisfy1; }
        }
        /// <summary>
        /// 砾类含量1
        /// </summary>
        public decimal? GravelCont1
        {
            set { _gravelcont1 = value; }
            get { return _gravelcont1; }
        }
        /// <summary>
        /// 小于0.5不均匀系数的质量2
        /// </summary>
        public decimal? mCantJustify2
        {
            set { _mcantjustify2 = value; }
            get { return _mcantjustify2; }
        }
        /// <summary>
        /// 满足分析试验质量2
        /// </summary>
        public decimal? mSatisfy2
        {
            set { _msatisfy2 = value; }
            get { return _msatisfy2; }
        }
        /// <summary>
        /// 不满足分析试验质量2
        /// </summary>
        public decimal? mNotSatisfy2
        {
            set { _mnotsatisfy2 = value; }
            get { return _mnotsatisfy2; }
        }
        /// <summary>
        /// 砾类含量2
        /// </summary>
        public decimal? GravelCont2
        {
            set { _gravelcont2 = value; }
            get { return _gravelcont2; }
        }
        /// <summary>
        /// 砾类值平均值
        /// </summary>
        public decimal? AvgGravelCont
        {
            set { _avggravelcont = value; }
            get { return _avggravelcont; }
        }
        #endregion Model

        #region PModel
        public int? PTestSerial
        {
            // This setter notifies like the other P setters, but no branch of OnValueChangedCals
            // matches this name.
            set { _testserial = value; OnPropertyChanged("PTestSerial"); }
            get { return _testserial; }
        }
        public decimal? PmCantJustify1
        {
            set { _mcantjustify1 = value; OnPropertyChanged("PmCantJustify1"); }
            get { return _mcantjustify1; }
        }
        public decimal? PmSatisfy1
        {
            set { _msatisfy1 = value; OnPropertyChanged("PmSatisfy1"); }
            get { return _msatisfy1; }
        }
        public decimal? PmNotSatisfy1
        {
            set { _mnotsatisfy1 = value; OnPropertyChanged("PmNotSatisfy1"); }
            get { return _mnotsatisfy1; }
        }
        public decimal? PGravelCont1
        {
            set { _gravelcont1 = value; OnPropertyChanged("PGravelCont1"); }
            get { return _gravelcont1; }
        }
        public decimal? PmCantJustify2
        {
            set { _mcantjustify2 = value; OnPropertyChanged("PmCantJustify2"); }
            get { return _mcantjustify2; }
        }
        public decimal? PmSatisfy2
        {
            set { _msatisfy2 = value; OnPropertyChanged("PmSatisfy2"); }
            get { return _msatisfy2; }
        }
        public decimal? PmNotSatisfy2
        {
            set { _mnotsatisfy2 = value; OnPropertyChanged("PmNotSatisfy2"); }
            get { return _mnotsatisfy2; }
        }
        public decimal? PGravelCont2
        {
            set { _gravelcont2 = value; OnPropertyChanged("PGravelCont2"); }
            get { return _gravelcont2; }
        }
        public decimal? PAvgGravelCont
        {
            set { _avggravelcont = value; OnPropertyChanged("PAvgGravelCont"); }
            get { return _avggravelcont; }
        }

        #endregion PModel

        #region 自动计算

        /// <summary>
        /// 值改变时连带计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only the average branch assigns and uses this list.
                List<decimal?> gravelLst;
                // The names tested here differ from those of the later branches, so at most one
                // branch runs per call even though this one does not return.
                if (propertyName == "PmCantJustify1" || propertyName == "PmNotSatisfy1" || propertyName == "PmSatisfy1")
                {
                    // All three masses of set 1 are needed, and a zero total would divide by zero
                    // in GetGravelCont; either case clears the content to null. Example: satisfy
                    // 40, cannot-justify 20 and not-satisfy 40 give (40 + 20 / 2) * 100 / 100 =
                    // 50.00.
                    if (PmSatisfy1 != null && PmCantJustify1 != null && PmNotSatisfy1 != null &&
                        (PmSatisfy1.Value + PmCantJustify1.Value + PmNotSatisfy1.Value) != 0)
                    {
                        PGravelCont1 = DataConvert.RoundNumeric(GetGravelCont(PmSatisfy1.Value, PmCantJustify1.Value, PmNotSatisfy1.Value), 2);
                    }
                    else
                        PGravelCont1 = null;
                }

                // Set 2 follows the same rule as set 1 on its own three masses and writes
                // PGravelCont2.
                if (propertyName == "PmCantJustify2" || propertyName == "PmNotSatisfy2" || propertyName == "PmSatisfy2")
                {
                    if (PmSatisfy2 != null && PmCantJustify2 != null && PmNotSatisfy2 != null &&
                        (PmSatisfy2.Value + PmCantJustify2.Value + PmNotSatisfy2.Value) != 0)
                    {
                        PGravelCont2 = DataConvert.RoundNumeric(GetGravelCont(PmSatisfy2.Value, PmCantJustify2.Value, PmNotSatisfy2.Value), 2);
                    }
                    else
                        PGravelCont2 = null;
                }

                if (propertyName == "PGravelCont1" || propertyName == "PGravelCont2")
                {
                    // Both contents are passed even when one of them is null; a null result from
                    // TestCalculate.GetAve clears the average instead of keeping a stale one.
                    gravelLst = new List<decimal?> { PGravelCont1, PGravelCont2 };
                    decimal? avg = TestCalculate.GetAve(gravelLst);
                    if (avg.HasValue)
                        PAvgGravelCont = DataConvert.RoundNumeric(avg.Value, 2);
                    else
                        PAvgGravelCont = null;
                }
                // Reaching this branch means the average was just written, so the event marks the
                // end of the chain; the null check keeps a call with no subscribers from throwing.
                if (propertyName == "PAvgGravelCont")
                {
                    //完成
                    if (AutoAvg != null) AutoAvg();
                    return;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged, then the exception is thrown on to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 砾类含量
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetGravelCont = new Func<decimal, decimal, decimal, decimal>((decimal arg1, decimal arg2, decimal arg3) =>
        {
            // arg1 counts in full and arg2 at half weight, as a percentage of the three masses
            // together; both callers pass satisfy, cannot-justify, not-satisfy in that order.
            return (arg1 + arg2 / 2) * 100 / (arg1 + arg2 + arg3);
        });
        #endregion 自动计算
    }
}
