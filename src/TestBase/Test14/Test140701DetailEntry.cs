/*
 * Holds one row of a three-group measurement: three groups of five point readings, a Troad
 * reading, and the values derived from them. Every setter stores its value and calls
 * OnValueChangedCals with the property name, so derived values recompute as soon as an input
 * changes, and writing a derived property starts further steps. A group's average is filled in
 * only when all five readings are present and their spread is at most 3; otherwise it is cleared,
 * and a spread above 3 raises that group's IsOverProof flag. Each group average plus a correction
 * looked up from Troad gives a BPN20 value, and AvgBPN and AvgBPN20 average whichever of their
 * three parts exist.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140701DetailEntry : BaseEntry
    {
        /// <summary>
        /// The three flags are set only by OnValueChangedCals: true when the matching group's five
        /// readings spread by more than 3, false when they are within it. Clearing a reading does
        /// not reset them, and CheckIsNull ignores them.
        /// </summary>
        private bool _isoverproof1 = false;
        private bool _isoverproof2 = false;
        private bool _isoverproof3 = false;

        #region 属性

        /// <summary>
        /// 用于前台别的细节报告项判断是否超出可重复性限制进行标红
        /// </summary>
        public bool IsOverProof1
        {
            get { return _isoverproof1; }
            set { _isoverproof1 = value; }
        }
        /// <summary>
        /// 用于前台别的细节报告项判断是否超出可重复性限制进行标红
        /// </summary>
        public bool IsOverProof2
        {
            get { return _isoverproof2; }
            set { _isoverproof2 = value; }
        }
        /// <summary>
        /// 用于前台别的细节报告项判断是否超出可重复性限制进行标红
        /// </summary>
        public bool IsOverProof3
        {
            get { return _isoverproof3; }
            set { _isoverproof3 = value; }
        }

        private int? _testserial;

        /// <summary>
        /// Setting TestSerial, Stake or Position also calls OnValueChangedCals, but no branch below
        /// tests these names, so only base.OnValueChangedCals sees them.
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("TestSerial"); }
        }

        private string _stake;

        public string Stake
        {
            get { return _stake; }
            set { _stake = value; OnValueChangedCals("Stake"); }
        }

        private string _position;

        public string Position
        {
            get { return _position; }
            set { _position = value; OnValueChangedCals("Position"); }
        }

        #region 第一组

        private decimal? _bpn1_1st;
        /// <summary>
        /// 第一次第一组数据的1号布筋点
        /// </summary>
        public decimal? BPN1_1st
        {
            get { return _bpn1_1st; }
            set { _bpn1_1st = value; OnValueChangedCals("BPN1_1st"); }
        }
        private decimal? _bpn2_1st;
        /// <summary>
        /// 第一次第一组数据的2号布筋点
        /// </summary>
        public decimal? BPN2_1st
        {
            get { return _bpn2_1st; }
            set { _bpn2_1st = value; OnValueChangedCals("BPN2_1st"); }
        }
        private decimal? _bpn3_1st;
        /// <summary>
        /// 第一次第一组数据的3号布筋点
        /// </summary>
        public decimal? BPN3_1st
        {
            get { return _bpn3_1st; }
            set { _bpn3_1st = value; OnValueChangedCals("BPN3_1st"); }
        }
        private decimal? _bpn4_1st;
        /// <summary>
        /// 第一次第一组数据的4号布筋点
        /// </summary>
        public decimal? BPN4_1st
        {
            get { return _bpn4_1st; }
            set { _bpn4_1st = value; OnValueChangedCals("BPN4_1st"); }
        }
        private decimal? _bpn5_1st;
        /// <summary>
        /// 第一次第一组数据的5号布筋点
        /// </summary>
        public decimal? BPN5_1st
        {
            get { return _bpn5_1st; }
            set { _bpn5_1st = value; OnValueChangedCals("BPN5_1st"); }
        }
        private decimal? _avgbpn1st;
        /// <summary>
        /// 第一次第一组数据的5个布筋点平均值
        /// </summary>
        public decimal? AvgBPN1st
        {
            get { return _avgbpn1st; }
            // Writing a group average re-enters OnValueChangedCals with "AvgBPN1st", which
            // recomputes all three BPN20 values from the current averages and Troad; AvgBPN2nd and
            // AvgBPN3rd do the same.
            set { _avgbpn1st = value; OnValueChangedCals("AvgBPN1st"); }
        }
        #endregion
        #region 第二组
        private decimal? _bpn1_2nd;
        /// <summary>
        /// 第二次第二组数据的1号布筋点
        /// </summary>
        public decimal? BPN1_2nd
        {
            get { return _bpn1_2nd; }
            set { _bpn1_2nd = value; OnValueChangedCals("BPN1_2nd"); }
        }
        private decimal? _bpn2_2nd;
        /// <summary>
        /// 第二次第二组数据的2号布筋点
        /// </summary>
        public decimal? BPN2_2nd
        {
            get { return _bpn2_2nd; }
            set { _bpn2_2nd = value; OnValueChangedCals("BPN2_2nd"); }
        }
        private decimal? _bpn3_2nd;
        /// <summary>
        /// 第二次第二组数据的3号布筋点
        /// </summary>
        public decimal? BPN3_2nd
        {
            get { return _bpn3_2nd; }
            set { _bpn3_2nd = value; OnValueChangedCals("BPN3_2nd"); }
        }
        private decimal? _bpn4_2nd;
        /// <summary>
        /// 第二次第二组数据的4号布筋点
        /// </summary>
        public decimal? BPN4_2nd
        {
            get { return _bpn4_2nd; }
            set { _bpn4_2nd = value; OnValueChangedCals("BPN4_2nd"); }
        }
        private decimal? _bpn5_2nd;
        /// <summary>
        /// 第二次第二组数据的5号布筋点
        /// </summary>
        public decimal? BPN5_2nd
        {
            get { return _bpn5_2nd; }
            set { _bpn5_2nd = value; OnValueChangedCals("BPN5_2nd"); }
        }
        private decimal? _avgbpn2nd;
        /// <summary>
        /// 第二次第二组数据的5个布筋点平均值
        /// </summary>
        public decimal? AvgBPN2nd
        {
            get { return _avgbpn2nd; }
            set { _avgbpn2nd = value; OnValueChangedCals("AvgBPN2nd"); }
        }
        #endregion
        #region 第三组
        private decimal? _bpn1_3rd;
        /// <summary>
        /// 第三次第三组数据的1号布筋点
        /// </summary>
        public decimal? BPN1_3rd
        {
            get { return _bpn1_3rd; }
            set { _bpn1_3rd = value; OnValueChangedCals("BPN1_3rd"); }
        }
        private decimal? _bpn2_3rd;
        /// <summary>
        /// 第三次第三组数据的2号布筋点
        /// </summary>
        public decimal? BPN2_3rd
        {
            get { return _bpn2_3rd; }
            set { _bpn2_3rd = value; OnValueChangedCals("BPN2_3rd"); }
        }
        private decimal? _bpn3_3rd;
        /// <summary>
        /// 第三次第三组数据的3号布筋点
        /// </summary>
        public decimal? BPN3_3rd
        {
            get { return _bpn3_3rd; }
            set { _bpn3_3rd = value; OnValueChangedCals("BPN3_3rd"); }
        }
        private decimal? _bpn4_3rd;
        /// <summary>
        /// 第三次第三组数据的4号布筋点
        /// </summary>
        public decimal? BPN4_3rd
        {
            get { return _bpn4_3rd; }
            set { _bpn4_3rd = value; OnValueChangedCals("BPN4_3rd"); }
        }
        private decimal? _bpn5_3rd;
        /// <summary>
        /// 第三次第三组数据的5号布筋点
        /// </summary>
        public decimal? BPN5_3rd
        {
            get { return _bpn5_3rd; }
            set { _bpn5_3rd = value; OnValueChangedCals("BPN5_3rd"); }
        }
        private decimal? _avgbpn3rd;
        /// <summary>
        /// 第三次第三组数据的5个布筋点平均值
        /// </summary>
        public decimal? AvgBPN3rd
        {
            get { return _avgbpn3rd; }
            set { _avgbpn3rd = value; OnValueChangedCals("AvgBPN3rd"); }
        }
        #endregion

        /// <summary>
        /// Set from the three group averages each time a group input changes; its own name matches
        /// no branch, so writing it starts nothing further here.
        /// </summary>
        private decimal? _avgbpn;
        /// <summary>
        /// 所有第一次至第三次合格的布筋点平均值
        /// </summary>
        public decimal? AvgBPN
        {
            get { return _avgbpn; }
            set { _avgbpn = value; OnValueChangedCals("AvgBPN"); }
        }
        /// <summary>
        /// TRoad测压环检定温度读数
        /// </summary>
        private decimal? _troad;
        /// <summary>
        /// A change here re-derives the correction and, through it, all three BPN20 values.
        /// </summary>
        public decimal? Troad
        {
            get { return _troad; }
            set { _troad = value; OnValueChangedCals("Troad"); }
        }

        #region 第二十号筋
        private decimal? _bpn20_1st;
        /// <summary>
        /// 第二十号筋第一次第一组数据的1号布筋点
        /// </summary>
        public decimal? BPN20_1st
        {
            get { return _bpn20_1st; }
            // Each BPN20 write re-enters OnValueChangedCals and recomputes AvgBPN20, so one Troad
            // change recomputes that average three times, once per BPN20 value set.
            set { _bpn20_1st = value; OnValueChangedCals("BPN20_1st"); }
        }
        private decimal? _bpn20_2nd;
        /// <summary>
        /// 第二十号筋第二次第二组数据的1号布筋点
        /// </summary>
        public decimal? BPN20_2nd
        {
            get { return _bpn20_2nd; }
            set { _bpn20_2nd = value; OnValueChangedCals("BPN20_2nd"); }
        }
        private decimal? _bpn20_3rd;
        /// <summary>
        /// 第二十号筋第三次第三组数据的1号布筋点
        /// </summary>
        public decimal? BPN20_3rd
        {
            get { return _bpn20_3rd; }
            set { _bpn20_3rd = value; OnValueChangedCals("BPN20_3rd"); }
        }
        private decimal? _avgbpn20;
        /// <summary>
        /// 所有第一次至第三次合格的第二十号筋平均值
        /// </summary>
        public decimal? AvgBPN20
        {
            get { return _avgbpn20; }
            set { _avgbpn20 = value; OnValueChangedCals("AvgBPN20"); }
        }
        #endregion
        #endregion

        #region 业务逻辑

        /// <summary>
        /// Runs after every setter. The first three branches each handle one group; the two later
        /// checks are separate ifs, but their names never coincide with the group input names, so
        /// at most one block acts per call and the rest happens through nested setter calls.
        /// Example chain: setting BPN5_1st sets AvgBPN1st, which re-enters and sets BPN20_1st to
        /// BPN20_3rd, and each of those re-enters to recompute AvgBPN20.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs before the derived values here are recomputed.
            base.OnValueChangedCals(propertyName);
            if (propertyName == "BPN1_1st" || propertyName == "BPN2_1st" || propertyName == "BPN3_1st" || propertyName == "BPN4_1st" || propertyName == "BPN5_1st")
            {
                // A group average needs all five readings; with any missing, the average is
                // cleared and IsOverProof1 keeps whatever it held before.
                if (BPN1_1st != null && BPN2_1st != null && BPN3_1st != null && BPN4_1st != null && BPN5_1st != null)
                {
                    // Example: readings 10, 11, 12, 13, 13 spread by 3, which passes, and average
                    // 59 / 5 = 11.8 before RoundNumeric to 0 places; readings 10, 12, 14, 11, 13
                    // spread by 4, so the flag is raised and the average cleared.
                    if (!IsOverFlow(BPN1_1st, BPN2_1st, BPN3_1st, BPN4_1st, BPN5_1st))
                    {
                        AvgBPN1st = GetBPNValue(BPN1_1st, BPN2_1st, BPN3_1st, BPN4_1st, BPN5_1st, 0);
                        IsOverProof1 = false;
                    }
                    else
                    {
                        IsOverProof1 = true;
                        AvgBPN1st = null;
                    }
                }
                else
                {
                    AvgBPN1st = null;
                }

                // AvgBPN is rebuilt from all three averages, not just this group's, so a cleared
                // group drops out of the mean instead of leaving an old value in it.
                AvgBPN = GetAvg(AvgBPN1st, AvgBPN2nd, AvgBPN3rd, 0);
            }
            else if (propertyName == "BPN1_2nd" || propertyName == "BPN2_2nd" || propertyName == "BPN3_2nd" || propertyName == "BPN4_2nd" || propertyName == "BPN5_2nd")
            {
                // Same steps as the first group, for the second group's readings and IsOverProof2.
                if (BPN1_2nd != null && BPN2_2nd != null && BPN3_2nd != null && BPN4_2nd != null && BPN5_2nd != null)
                {
                    if (!IsOverFlow(BPN1_2nd, BPN2_2nd, BPN3_2nd, BPN4_2nd, BPN5_2nd))
                    {
                        AvgBPN2nd = GetBPNValue(BPN1_2nd, BPN2_2nd, BPN3_2nd, BPN4_2nd, BPN5_2nd, 0);
                        IsOverProof2 = false;
                    }
                    else
                    {
                        IsOverProof2 = true;
                        AvgBPN2nd = null;
                    }
                }
                else
                {
                    AvgBPN2nd = null;
                }

                AvgBPN = GetAvg(AvgBPN1st, AvgBPN2nd, AvgBPN3rd, 0);
            }
            else if (propertyName == "BPN1_3rd" || propertyName == "BPN2_3rd" || propertyName == "BPN3_3rd" || propertyName == "BPN4_3rd" || propertyName == "BPN5_3rd")
            {
                // Same steps as the first group, for the third group's readings and IsOverProof3.
                if (BPN1_3rd != null && BPN2_3rd != null && BPN3_3rd != null && BPN4_3rd != null && BPN5_3rd != null)
                {
                    if (!IsOverFlow(BPN1_3rd, BPN2_3rd, BPN3_3rd, BPN4_3rd, BPN5_3rd))
                    {
                        AvgBPN3rd = GetBPNValue(BPN1_3rd, BPN2_3rd, BPN3_3rd, BPN4_3rd, BPN5_3rd, 0);
                        IsOverProof3 = false;
                    }
                    else
                    {
                        IsOverProof3 = true;
                        AvgBPN3rd = null;
                    }
                }
                else
                {
                    AvgBPN3rd = null;
                }

                AvgBPN = GetAvg(AvgBPN1st, AvgBPN2nd, AvgBPN3rd, 0);
            }

            // A Troad change or any group average change re-derives all three BPN20 values, since
            // they share the one correction.
            if (propertyName == "Troad" || propertyName == "AvgBPN1st" || propertyName == "AvgBPN2nd" || propertyName == "AvgBPN3rd")
            {
                var result = AutodTRoad();
                // Each BPN20 value is its group average plus the correction, rounded to 0 places,
                // e.g. an average of 12 and a correction of 3 give 15; a missing average or
                // correction clears it.
                if (result != null && AvgBPN1st != null)
                    BPN20_1st = DataConvert.RoundNumeric(AvgBPN1st.Value + result.Value, 0);
                else
                    BPN20_1st = null;

                if (result != null && AvgBPN2nd != null)
                    BPN20_2nd = DataConvert.RoundNumeric(AvgBPN2nd.Value + result.Value, 0);
                else
                    BPN20_2nd = null;

                if (result != null && AvgBPN3rd != null)
                    BPN20_3rd = DataConvert.RoundNumeric(AvgBPN3rd.Value + result.Value, 0);
                else
                    BPN20_3rd = null;
            }

            if (propertyName == "BPN20_1st" || propertyName == "BPN20_2nd" || propertyName == "BPN20_3rd")
            {
                // AvgBPN20 averages whichever BPN20 values exist, in the same way as AvgBPN.
                AvgBPN20 = GetAvg(BPN20_1st, BPN20_2nd, BPN20_3rd, 0);
            }
        }
        /// <summary>
        /// 根据TROAD测压环检定温度读数得到缩进值
        /// </summary>
        /// <returns></returns>
        private int? AutodTRoad()
        {
            // Returns null without a Troad value. Otherwise Troad goes through Convert.ToInt32,
            // which rounds to the nearest whole number with ties going to the even one (20.5 gives
            // 20, 21.5 gives 22), and that number is looked up in a new CorrectCache140701 on each
            // call.
            if (Troad != null)
            {
                var cacheList = new CorrectCache140701();
                return cacheList.GetTCorrectBPN(Convert.ToInt32(Troad));
            }

            return null;
        }
        /// <summary>
        /// Averages whichever of the three values are non-null, dividing by their count, and
        /// returns null when all three are null. Example: 12, null, 14 gives (12 + 14) / 2 = 13; a
        /// single value is returned rounded on its own. The len argument is the place count passed
        /// to RoundNumeric.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            decimal? avg = null;
            if (exp1 != null && exp2 != null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            }
            else if (exp1 == null && exp2 != null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            }
            else if (exp1 != null && exp2 != null && exp3 == null)
            {
                avg = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 == null)
            {
                avg = DataConvert.RoundNumeric(exp1.Value, len);
            }
            else if (exp1 == null && exp2 != null && exp3 == null)
            {
                avg = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 == null && exp2 == null && exp3 != null)
            {
                avg = DataConvert.RoundNumeric(exp3.Value, len);
            }
            return avg;
        }
        /// <summary>
        /// Sums the non-null readings and divides by how many there were. Its callers pass five
        /// non-null readings, so count is 5 there. With no readings the sum stays 0 and count 0,
        /// and null is returned instead of dividing by zero.
        /// </summary>
        private decimal? GetBPNValue(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5, int len)
        {
            decimal? result = 0;
            int count = 0;
            if (exp1 != null)
            {
                result += exp1.Value;
                count++;
            }
            if (exp2 != null)
            {
                result += exp2.Value;
                count++;
            }
            if (exp3 != null)
            {
                result += exp3.Value;
                count++;
            }
            if (exp4 != null)
            {
                result += exp4.Value;
                count++;
            }
            if (exp5 != null)
            {
                result += exp5.Value;
                count++;
            }

            if (result == 0 && result != null && count == 0)
            {
                return null;
            }
            else
            {

                return DataConvert.RoundNumeric(Convert.ToDecimal(result / count), len);
            }
        }
        /// <summary>
        /// Reports whether the largest reading exceeds the smallest by more than 3. Any null
        /// reading makes it return false, so an incomplete group never counts as out of range.
        /// </summary>
        private bool IsOverFlow(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5)
        {
            if (exp1 == null || exp2 == null || exp3 == null || exp4 == null || exp5 == null)
                return false;

            List<decimal> list = new List<decimal>();
            list.Add(exp1.Value);
            list.Add(exp2.Value);
            list.Add(exp3.Value);
            list.Add(exp4.Value);
            list.Add(exp5.Value);
            //排序
            for (int j = 0; j < list.Count - 1; j++)
            {
                // The five values end in ascending order after this bubble sort, so list[0] is the
                // smallest and list[4] the largest.
                for (int i = 0; i < list.Count - 1 - j; i++)
                {
                    if (list[i] > list[i + 1])
                    {
                        decimal temp = list[i];
                        list[i] = list[i + 1];
                        list[i + 1] = temp;
                    }
                }
            }

            // The limit is strict: a spread of exactly 3 passes, while 3.01 fails.
            if ((list[4] - list[0]) > 3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 扩展
        /// <summary>
        /// 检查结点项是否为null，如果String类型为string.Empty
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // True only when both text fields are null or empty and every numeric field, inputs
            // and derived alike, is null. TestSerial and the three IsOverProof flags are not
            // checked, so a row holding only a serial number still counts as empty.
            if (string.IsNullOrEmpty(Stake) &&
                string.IsNullOrEmpty(Position) &&
                BPN1_1st == null &&
                BPN2_1st == null &&
                BPN3_1st == null &&
                BPN4_1st == null &&
                BPN5_1st == null &&
               AvgBPN1st == null &&
                BPN1_2nd == null &&
               BPN2_2nd == null &&
                BPN3_2nd == null &&
                BPN4_2nd == null &&
                BPN5_2nd == null &&
                AvgBPN2nd == null &&
                BPN1_3rd == null &&
                BPN2_3rd == null &&
                BPN3_3rd == null &&
                BPN4_3rd == null &&
                BPN5_3rd == null &&
                AvgBPN3rd == null &&
                AvgBPN == null &&
                Troad == null &&
                BPN20_1st == null &&
                BPN20_2nd == null &&
                BPN20_3rd == null &&
                AvgBPN20 == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
