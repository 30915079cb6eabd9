/*
 * Holds one row of a test with two repeat readings, two extrusion lengths and two flow heights,
 * and computes their averages. The plain properties and the P-prefixed ones share the same backing
 * fields. Only the P-prefixed setters call OnPropertyChanged, and only their names are matched in
 * OnValueChangedCals, so values set through the plain ones change nothing else. A pair of lengths
 * is averaged to a multiple of 0.2, then rejected with the CONTENT_OVERDIFF message sent through
 * SetMsg when both readings lie more than 2 from that average. The heights are averaged to a whole
 * number without any check.
 */
using System;
using Utlity;
using System.Data.Common;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 40503(1)细节
    /// </summary>
    [Serializable]
    public class Test040503DetailEntry : BaseEntry
    {
        /// <summary>
        /// Sent through SetMsg when the two lengths fail the spread check in IsOverDiff.
        /// </summary>
        private const string CONTENT_OVERDIFF = "试验结果超差，请重新试验！";

        /// <summary>
        /// Not serialized, so after deserialization no handler is attached until one subscribes
        /// again; every raise here is null-checked.
        /// </summary>
        [field: NonSerialized]
        public event Test040503EntrySetMsg SetMsg;

        /// <summary>
        /// 读数圆环刻度盘上指针直径(多个)第一次
        /// </summary>
        private decimal? _v1;
        /// <summary>
        /// 测试记录
        /// </summary>
        public decimal? V1
        {
            get { return _v1; }
            // Plain setters store the value without notifying; the P-prefixed property over the
            // same field is the one that starts the calculations.
            set { _v1 = value; }
        }

        /// <summary>
        /// 挤出长度
        /// </summary>
        private decimal? _mobi1;
        /// <summary>
        /// 掺防腐剂（E-85）的挤出长度
        /// </summary>
        public decimal? Mobi1
        {
            get { return _mobi1; }
            set { _mobi1 = value; }
        }

        /// <summary>
        /// 读数圆环刻度盘上指针直径(多个)第二次
        /// </summary>
        private decimal? _v2;
        /// <summary>
        /// 测试记录
        /// </summary>
        public decimal? V2
        {
            get { return _v2; }
            set { _v2 = value; }
        }

        /// <summary>
        /// 挤出长度
        /// </summary>
        private decimal? _mobi2;
        /// <summary>
        /// 掺防腐剂（E-85）的挤出长度
        /// </summary>
        public decimal? Mobi2
        {
            get { return _mobi2; }
            set { _mobi2 = value; }
        }

        /// <summary>
        /// 挤出长度1
        /// </summary>
        private decimal? _avgmobi;
        /// <summary>
        /// 平均挤出长度1
        /// </summary>
        public decimal? AvgMobi
        {
            get { return _avgmobi; }
            set { _avgmobi = value; }
        }

        /// <summary>
        /// 试体上部半浆体流下的高度(mm)第一次
        /// </summary>
        private decimal? _difftopbottom1;
        /// <summary>
        /// 试体上部半浆体流下的高度(mm)
        /// </summary>
        public decimal? DiffTopBottom1
        {
            get { return _difftopbottom1; }
            set { _difftopbottom1 = value; }
        }

        /// <summary>
        /// 试体上部半浆体流下的高度(mm)第二次
        /// </summary>
        private decimal? _difftopbottom2;
        /// <summary>
        /// 试体上部半浆体流下的高度(mm)
        /// </summary>
        public decimal? DiffTopBottom2
        {
            get { return _difftopbottom2; }
            set { _difftopbottom2 = value; }
        }

        /// <summary>
        /// 试体上部半浆体流下的高度(mm)平均值
        /// </summary>
        private decimal? _avgdifftopbottom;
        /// <summary>
        /// 试体上部半浆体流下的高度(mm)平均值
        /// </summary>
        public decimal? AvgDiffTopBottom
        {
            get { return _avgdifftopbottom; }
            set { _avgdifftopbottom = value; }
        }

        /// <summary>
        /// 读数圆环刻度盘上指针直径(多个)第一次
        /// </summary>
        public decimal? PV1
        {
            get { return _v1; }
            set { _v1 = value; OnPropertyChanged("PV1"); }
        }

        /// <summary>
        /// 挤出长度
        /// </summary>
        public decimal? PMobi1
        {
            get { return _mobi1; }
            set { _mobi1 = value; OnPropertyChanged("PMobi1"); }
        }

        /// <summary>
        /// 读数圆环刻度盘上指针直径(多个)第二次
        /// </summary>
        public decimal? PV2
        {
            get { return _v2; }
            set { _v2 = value; OnPropertyChanged("PV2"); }
        }

        /// <summary>
        /// 挤出长度
        /// </summary>
        public decimal? PMobi2
        {
            get { return _mobi2; }
            set { _mobi2 = value; OnPropertyChanged("PMobi2"); }
        }

        /// <summary>
        /// 挤出长度1
        /// </summary>
        public decimal? PAvgMobi
        {
            get { return _avgmobi; }
            set { _avgmobi = value; OnPropertyChanged("PAvgMobi"); }
        }

        /// <summary>
        /// 试体上部半浆体流下的高度(mm)第一次
        /// </summary>
        public decimal? PDiffTopBottom1
        {
            get { return _difftopbottom1; }
            set { _difftopbottom1 = value; OnPropertyChanged("PDiffTopBottom1"); }
        }

        /// <summary>
        /// 试体上部半浆体流下的高度(mm)第二次
        /// </summary>
        public decimal? PDiffTopBottom2
        {
            get { return _difftopbottom2; }
            set { _difftopbottom2 = value; OnPropertyChanged("PDiffTopBottom2"); }
        }

        /// <summary>
        /// 试体上部半浆体流下的高度(mm)平均值
        /// </summary>
        public decimal? PAvgDiffTopBottom
        {
            get { return _avgdifftopbottom; }
            set { _avgdifftopbottom = value; OnPropertyChanged("PAvgDiffTopBottom"); }
        }

        /// <summary>
        /// 值改变计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PMobi1" || propertyName == "PMobi2")
            {
                // The message is cleared first, so an earlier warning goes away whenever a length
                // is edited, whether or not the new pair passes.
                if (SetMsg != null)
                {
                    SetMsg(string.Empty);
                }

                // The nested RoundNumeric calls repeat the expression used on the next line, so
                // both must change together. Example, with rounding to the stated digits: 10.3 and
                // 10.6 give a mean of 10.45, times 5 is 52.25, rounded to 52, divided by 5 is
                // 10.4, so the result lands on a multiple of 0.2.
                if (PMobi1.HasValue && PMobi2.HasValue && DataConvert.RoundNumeric((PMobi1.Value + PMobi2.Value) / 2 * 5, 0).HasValue && DataConvert.RoundNumeric(DataConvert.RoundNumeric((PMobi1.Value + PMobi2.Value) / 2 * 5, 0).Value / 5, 1).HasValue)//挤出长度
                {
                    decimal avg = DataConvert.RoundNumeric(DataConvert.RoundNumeric((PMobi1.Value + PMobi2.Value) / 2 * 5, 0).Value / 5, 1).Value;//平均值

                    if (IsOverDiff(PMobi1.Value, PMobi2.Value, avg))//一旦超差返回空
                    {
                        if (SetMsg != null)
                        {
                            SetMsg(CONTENT_OVERDIFF);
                        }

                        // A failed pair clears the average rather than keeping the last good one.
                        PAvgMobi = null;
                    }
                    else
                    {
                        PAvgMobi = avg;
                    }
                }
                else
                {
                    // With either length missing, the average is cleared.
                    PAvgMobi = null;
                }
            }

            if (propertyName == "PDiffTopBottom1" || propertyName == "PDiffTopBottom2")
            {
                if (PDiffTopBottom1.HasValue && PDiffTopBottom2.HasValue)
                {
                    // Heights are averaged with no spread check; for example, 12 and 15 give 13.5
                    // before rounding to 0 digits.
                    PAvgDiffTopBottom = DataConvert.RoundNumeric((PDiffTopBottom1.Value + PDiffTopBottom2.Value) / 2, 0); //平均高度
                }
                else
                {
                    PAvgDiffTopBottom = null;
                }
            }
        }

        /// <summary>
        /// 是否超差
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        private bool IsOverDiff(decimal d1, decimal d2, decimal avg)
        {
            // Both readings must be more than 2 away for a failure; if one reading is within 2,
            // the pair passes. Example: 7 and 14.2 average 10.6 and are each 3.6 away, so the pair
            // fails; 9 and 12.2 average 10.6 and are each 1.6 away, so it passes. A difference of
            // exactly 2 passes.
            if (Math.Abs(d1 - avg) > 2 && Math.Abs(d2 - avg) > 2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
