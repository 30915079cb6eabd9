/*
 * Holds the header of a sieve analysis split at 2 mm and recomputes its detail rows when an input
 * changes. A change to the total mass, the mass below 2 mm or the sub-sample mass passed to
 * OnValueChangedCals first reruns ValueChangedHead, which sets PctLt2 and picks which sieve series
 * are run, then reruns MyEntryChanged for every row. Rows can also call MyEntryChanged through the
 * myCalc delegate wired when DataList is assigned. Most MyEntryChanged paths rebuild the
 * cumulative retained masses of all rows with GetmRsdl before deriving passing mass and
 * percentages for the given row, so State must be current before rows are recalculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010101Entry : BaseEntry
    {
        /// <summary>
        /// Raised at the end of every ValueChangedHead run, whether or not State actually changed.
        /// </summary>
        [field: NonSerialized]
        public event UIStateChanged StateChanged;
        /// <summary>
        /// 筛前总质量
        /// </summary>
        public decimal? mTotal
        {
            get { return _mtotal; }
            set
            {
                _mtotal = value;
                OnPropertyChanged("mTotal");
            }
        }
        /// <summary>
        /// <2mm取试样质量
        /// </summary>
        public decimal? mLt2
        {
            get { return _mlt2; }
            set
            {
                _mlt2 = value;
                OnPropertyChanged("mLt2");
            }
        }
        /// <summary>
        /// <2mm取试样质量
        /// </summary>
        public decimal? mLt2Smpl
        {
            get { return _mlt2smpl; }
            set
            {
                _mlt2smpl = value;
                OnPropertyChanged("mLt2Smpl");
            }
        }
        /// <summary>
        /// Percentage of the total mass below 2 mm, set by ValueChangedHead to two places; e.g.
        /// mLt2 45.3 over mTotal 50 gives 90.6.
        /// </summary>
        public decimal? PctLt2
        {
            get { return _pctlt2; }
            set
            {
                _pctlt2 = value;
                OnPropertyChanged("PctLt2");
            }
        }
        /// <summary>
        /// 不均匀系数=D60/D10
        /// </summary>
        public decimal? Cu
        {
            get { return _cu; }
            set
            {
                _cu = value;
                OnPropertyChanged("Cu");
            }
        }
        /// <summary>
        /// 曲率系数=d30^2/(d60*d10)
        /// </summary>
        public decimal? Cc
        {
            get { return _cc; }
            set
            {
                _cc = value;
                OnPropertyChanged("Cc");
            }
        }
        /// <summary>
        /// 检测状态
        /// </summary>
        public CalcState State
        {
            get { return state; }
            set { state = value; }
        }

        private decimal? _mtotal;
        private decimal? _mlt2;
        private decimal? _mlt2smpl;
        private decimal? _pctlt2;
        private decimal? _cu;
        private decimal? _cc;
        private CalcState state;
        /// <summary>
        /// Only rows present when DataList is assigned are wired to MyEntryChanged; a row added to
        /// the list afterwards has no myCalc link until the setter runs again.
        /// </summary>
        private List<Test010101DetailEntry> _list;

        /// <summary>
        /// 明细列表
        /// </summary>
        public List<Test010101DetailEntry> DataList
        {
            get { return _list; }
            set
            {
                _list = value;
                foreach (var item in _list)
                {
                    // Points each row's myCalc at this entry's MyEntryChanged, so the row can call
                    // back into a recalculation that sees the header masses and State.
                    item.myCalc = MyEntryChanged;
                }

            }
        }


        /// <summary>
        /// 计算填充
        /// </summary>
        /// <param name="PropertyName"></param>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            // Only the three header masses trigger work here; the head runs first so State and
            // PctLt2 are current before every row is recomputed against them.
            if ("mTotal".Equals(PropertyName) || "mLt2".Equals(PropertyName) || "mLt2Smpl".Equals(PropertyName))
            {
                ValueChangedHead();
                foreach (var item in _list)
                {
                    MyEntryChanged(item);
                }
            }
        }

        /// <summary>
        /// 取头改变
        /// </summary>
        private void ValueChangedHead()
        {
            // The mTotal != 0 test keeps the division defined; with mTotal 0 or either mass
            // missing, the else branch clears PctLt2 and falls back to Both.
            if (mLt2 != null && mTotal != null && mTotal != 0)
            {
                PctLt2 = DataConvert.RoundNumeric((decimal)mLt2 / (decimal)mTotal * 100, 2);
                // Thresholds are inclusive: 90.00 or more gives SingleS, 10.00 or less gives
                // SingleC, anything strictly between gives Both. E.g. 45.3 of 50 gives 90.60, so
                // SingleS; 4 of 50 gives 8.00, so SingleC.
                if (PctLt2 >= 90 && PctLt2 != null)
                {
                    State = CalcState.SingleS;//省略粗筛
                    // The tip is shown on every recalculation that lands in this band, not only
                    // when State first changes to it.
                    MessageDxUtil.ShowTips("省略粗筛分析试验");

                }
                else if (PctLt2 <= 10 && PctLt2 != null)
                {
                    State = CalcState.SingleC;//省略细筛
                    MessageDxUtil.ShowTips("省略细筛分析试验");
                }
                else
                {
                    State = CalcState.Both;//两种都做
                }
            }
            else
            {
                PctLt2 = null;
                State = CalcState.Both;//两种都做
            }
            // A deserialized entry has no subscriber until the form attaches one again.
            StateChanged?.Invoke();
        }

        /// <summary>
        /// 总筛底累积
        /// </summary>
        private void GetmRsdl()
        {
            // Rebuilds mRsdl for every row from the mRsdlPart values. A row with HoleID below 6
            // adds all lower-numbered rows; a row at 6 or above adds only lower rows that are also
            // 6 or more, so the second series restarts its sum. Null parts are skipped, and a row
            // with no part of its own gets null. E.g. parts 10, 20, null, 30 on holes 1 to 4 give
            // hole 4 a total of 60; parts 5 and 8 on holes 6 and 7 give hole 7 a total of 13. The
            // comparison is strict, so rows sharing a HoleID do not include each other.
            foreach (var item in DataList)
            {
                if (item.mRsdlPart != null)
                {
                    if (item.HoleID < 6)
                    {
                        item.mRsdl = DataList.Where(o => o.HoleID < item.HoleID && o.mRsdlPart != null).Select(o => o.mRsdlPart).Sum() + item.mRsdlPart;
                    }
                    else
                    {
                        item.mRsdl = DataList.Where(o => o.HoleID < item.HoleID && o.HoleID >= 6 && o.mRsdlPart != null).Select(o => o.mRsdlPart).Sum() + item.mRsdlPart;
                    }
                }
                else
                {
                    item.mRsdl = null;
                }
            }
        }

        /// <summary>
        /// 总筛底改变
        /// </summary>
        private void MyEntryChanged(Test010101DetailEntry detailEntry)
        {
            
            // Without a total mass nothing can be derived, so this row's outputs are cleared, but
            // the cumulative sums are still refreshed because they depend only on the parts.
            if (mTotal == null)
            {
                GetmRsdl();
                detailEntry.mLt = null;
                detailEntry.PctLt = null;
                detailEntry.PctTotal = null;
            }
            else
            {
                // HoleID below 6 marks rows measured against mTotal; 6 and above are measured
                // against mLt2Smpl. PctTotal is never written in this branch, whatever the state.
                if (detailEntry.HoleID < 6)
                {
                    if (State != CalcState.SingleS)
                    {
                        if (detailEntry.mRsdlPart != null)
                        {
                            if (detailEntry.mRsdlPart == null) return;
                            // Only sets a warning text; the calculation below still runs with the
                            // oversize value.
                            if (detailEntry.mRsdlPart > mTotal && (detailEntry.mRsdlPart > mTotal) && mTotal != null)
                                OverProofInfo = "录入有误，分计筛土质量不能大于筛前总质量! ";
                            else
                                OverProofInfo = string.Empty;
                            // GetmRsdl runs before mLt is read because mLt uses this row's freshly
                            // summed mRsdl. E.g. mTotal 500 and mRsdl 120.3 give mLt 379.7 and
                            // PctLt 379.7 / 500 * 100 = 75.94.
                            GetmRsdl();
                            detailEntry.mLt = DataConvert.RoundNumeric((decimal)mTotal - (decimal)detailEntry.mRsdl, 1);
                            if (mTotal != 0)
                            {
                                detailEntry.PctLt = DataConvert.RoundNumeric((decimal)detailEntry.mLt / (decimal)mTotal * 100, 2);
                            }
                            else
                            {
                                detailEntry.PctLt = null;
                            }
                        }
                        else
                        {
                            GetmRsdl();
                            detailEntry.mLt = null;
                            detailEntry.PctLt = null;
                        }
                    }
                    else
                    {
                        // Under SingleS these rows are blanked, yet their cumulative sums are
                        // still kept up to date.
                        GetmRsdl();
                        detailEntry.mLt = null;
                        detailEntry.PctLt = null;
                    }

                }
                else
                {
                    // These rows use mLt2Smpl as their base; SingleS and Both derive the same
                    // figures, and SingleC blanks them.
                    if (State == CalcState.SingleS)
                    {
                        if (detailEntry.mRsdlPart > mLt2Smpl && detailEntry.mRsdlPart != null && mLt2Smpl != null)
                            OverProofInfo = "录入有误，分计筛余质量不能大于“＜2mm取试样质量”! ";
                        else
                            OverProofInfo = string.Empty;
                        // Both header masses are required; if either is missing, this row is left
                        // as it was, with no clearing.
                        if (mLt2 != null && mLt2Smpl != null)
                        {

                            if (detailEntry.mRsdlPart == null)
                            {
                                detailEntry.mLt = null;
                                detailEntry.PctLt = null;
                                detailEntry.PctTotal = null;
                                return;
                            }
                            GetmRsdl();
                            detailEntry.mLt = DataConvert.RoundNumeric((decimal)mLt2Smpl - (decimal)detailEntry.mRsdl, 1);
                            if (mLt2Smpl != 0)
                            {
                                detailEntry.PctLt = DataConvert.RoundNumeric((decimal)detailEntry.mLt / (decimal)mLt2Smpl * 100, 2);
                            }
                            else
                            {
                                detailEntry.PctLt = null;
                            }
                            if (mLt2Smpl != 0 && PctLt2 != 0 && PctLt2 != null)
                            {
                                // Scales the row's passing share of the sub-sample by PctLt2 to
                                // express it against the whole sample; e.g. mLt 62.5 of mLt2Smpl
                                // 100 with PctLt2 40 gives 25.00.
                                detailEntry.PctTotal = DataConvert.RoundNumeric((decimal)detailEntry.mLt / (decimal)mLt2Smpl * (decimal)PctLt2, 2);
                            }
                            else
                            {
                                detailEntry.PctTotal = null;
                            }
                        }
                    }
                    if (State == CalcState.SingleC)
                    {
                        detailEntry.mLt = null;
                        detailEntry.PctLt = null;
                        detailEntry.PctTotal = null;
                    }
                    if (State == CalcState.Both)
                    {
                        if (mLt2 != null && mLt2Smpl != null)
                        {
                            // A missing part clears this row, and GetmRsdl still runs so the
                            // stored cumulative sums stop including its earlier value.
                            if (detailEntry.mRsdlPart == null)
                            {
                                detailEntry.mLt = null;
                                detailEntry.PctLt = null;
                                detailEntry.PctTotal = null;
                                GetmRsdl();
                                return;
                            }
                            if (detailEntry.mRsdlPart > mLt2Smpl && detailEntry.mRsdlPart != null && mLt2Smpl != null)
                                OverProofInfo = "录入有误，分计筛余质量不能大于“＜2mm取试样质量”! ";
                            else
                                OverProofInfo = string.Empty;
                            GetmRsdl();
                            detailEntry.mLt = DataConvert.RoundNumeric((decimal)mLt2Smpl - (decimal)detailEntry.mRsdl, 1);
                            if (mLt2Smpl != 0)
                            {
                                detailEntry.PctLt = DataConvert.RoundNumeric((decimal)detailEntry.mLt / (decimal)mLt2Smpl * 100, 2);
                            }
                            else
                            {
                                detailEntry.PctLt = null;
                            }
                            if (mLt2Smpl != 0 && PctLt2 != 0 && PctLt2 != null)
                            {
                                detailEntry.PctTotal = DataConvert.RoundNumeric((decimal)detailEntry.mLt / (decimal)mLt2Smpl * (decimal)PctLt2, 2);
                            }
                            else
                            {
                                detailEntry.PctTotal = null;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 计算模数Mx
        /// </summary>
        /// <param name="cu"></param>
        /// <param name="cc"></param>
        public void CalcModulus(double cu, double cc)
        {
            // Returns early when masses are missing; otherwise keeps Cu and Cc to 2 places.
            if (mTotal == null || mLt2 == null)
                return;
            // cu and cc arrive already computed; nothing here derives them from the detail rows,
            // and each assignment goes through its setter and calls OnPropertyChanged.
            Cu = DataConvert.RoundNumeric(cu, 2);
            Cc = DataConvert.RoundNumeric(cc, 2);
        }


    }
}
