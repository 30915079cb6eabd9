/*
 * Derives a result for each of two trials from four inputs, then averages the two results under a
 * 0.02 difference limit. A second class keeps exactly two detail rows and derives a ratio from
 * their averages. In the first class, the plain properties and the P-prefixed properties share
 * backing fields, but only the P-prefixed setters call OnPropertyChanged, and OnValueChangedCals
 * switches on those P-prefixed names. The flow runs from a trial's inputs to PdRock1 or PdRock2,
 * then to PdRockAvg and OverProofInfo, and on to SetMsg subscribers. The second class pads its
 * list whenever the list is assigned and listens to each row's CalCoefSoft.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030401DetailEntry : BaseEntry
    {
        #region 常量
        /// <summary>
        /// Placed in OverProofInfo when the two trial results differ by more than the limit in
        /// IsOverDiff, and so also passed on to SetMsg subscribers.
        /// </summary>
        const string AVG_MSG = "两次试验结果之差＞0.02，请重新试验！";
        #endregion

        #region 公开事件
        /// <summary>
        /// Invoked with no arguments at the end of every OnValueChangedCals call, whatever name
        /// triggered it, and only when a handler is attached. NonSerialized keeps subscribers out
        /// of a serialized entry.
        /// </summary>
        [NonSerialized]
        public Test030401EntryRefreshData RefreshData;

        [NonSerialized]
        public Test030401EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// The explicit add/remove accessors below store handlers in this NonSerialized field,
        /// which keeps them out of serialization.
        /// </summary>
        [NonSerialized]
        private Test030401EntryAutoAvg _autoAvgPctLoss;
        public event Test030401EntryAutoAvg AutoAvgPctLoss
        {
            add
            {
                _autoAvgPctLoss += value;
            }
            remove
            {
                _autoAvgPctLoss -= value;
            }
        }

        /// <summary>
        /// Handlers for SetMsg. OnValueChangedCals invokes them with the current OverProofInfo when
        /// it is called with the name OverProofInfo, and skips the call when none are attached.
        /// </summary>
        [NonSerialized]
        private Entry.TestBase.Test07.TestSetStr _setMsg;
        public event Entry.TestBase.Test07.TestSetStr SetMsg
        {
            add
            {
                _setMsg += value;
            }
            remove
            {
                _setMsg -= value;
            }
        }
        #endregion
        #region 属性变量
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

        /// <summary>
        /// First-trial values. The plain properties here and the P-prefixed ones further down read
        /// and write the same fields, but these plain setters never call OnPropertyChanged. Values
        /// loaded through them therefore start no recalculation from this class.
        /// </summary>
        private decimal? _t1;
        public decimal? T1
        {
            get { return _t1; }
            set { _t1 = value; }
        }

        private decimal? _dsolu1;
        public decimal? dSolu1
        {
            get { return _dsolu1; }
            set { _dsolu1 = value; }
        }

        private decimal? _mrockdust1;
        public decimal? mRockDust1
        {
            get { return _mrockdust1; }
            set { _mrockdust1 = value; }
        }

        private decimal? _mbottlesolu1;
        public decimal? mBottleSolu1
        {
            get { return _mbottlesolu1; }
            set { _mbottlesolu1 = value; }
        }

        private decimal? _mbottlesolurockdust1;
        public decimal? mBottleSoluRockDust1
        {
            get { return _mbottlesolurockdust1; }
            set { _mbottlesolurockdust1 = value; }
        }

        private decimal? _drock1;
        public decimal? dRock1
        {
            get { return _drock1; }
            set { _drock1 = value; }
        }


        /// <summary>
        /// The second trial mirrors the first field for field, and its four inputs feed dRock2 the
        /// same way.
        /// </summary>
        private decimal? _t2;
        public decimal? T2
        {
            get { return _t2; }
            set { _t2 = value; }
        }

        private decimal? _dsolu2;
        public decimal? dSolu2
        {
            get { return _dsolu2; }
            set { _dsolu2 = value; }
        }

        private decimal? _mrockdust2;
        public decimal? mRockDust2
        {
            get { return _mrockdust2; }
            set { _mrockdust2 = value; }
        }

        private decimal? _mbottlesolu2;
        public decimal? mBottleSolu2
        {
            get { return _mbottlesolu2; }
            set { _mbottlesolu2 = value; }
        }

        private decimal? _mbottlesolurockdust2;
        public decimal? mBottleSoluRockDust2
        {
            get { return _mbottlesolurockdust2; }
            set { _mbottlesolurockdust2 = value; }
        }

        private decimal? _drock2;
        public decimal? dRock2
        {
            get { return _drock2; }
            set { _drock2 = value; }
        }

        /// <summary>
        /// Holds the average of the two trial results rounded to two places. It is null when the
        /// two differ by more than 0.02, or when GetAve yields no value.
        /// </summary>
        private decimal? _drockavg;
        public decimal? dRockAvg
        {
            get { return _drockavg; }
            set { _drockavg = value; }
        }


        /// <summary>
        /// Each P-prefixed wrapper sets the shared backing field and then calls OnPropertyChanged
        /// with its own name. That name is the string OnValueChangedCals compares against.
        /// </summary>
        public decimal? PT1
        {
            get { return _t1; }
            set
            {
                _t1 = value;
                OnPropertyChanged("PT1");
            }
        }

        public decimal? PdSolu1
        {
            get { return _dsolu1; }
            set
            {
                _dsolu1 = value;
                OnPropertyChanged("PdSolu1");
            }
        }

        public decimal? PmRockDust1
        {
            get { return _mrockdust1; }
            set
            {
                _mrockdust1 = value;
                OnPropertyChanged("PmRockDust1");
            }
        }

        public decimal? PmBottleSolu1
        {
            get { return _mbottlesolu1; }
            set
            {
                _mbottlesolu1 = value;
                OnPropertyChanged("PmBottleSolu1");
            }
        }

        public decimal? PmBottleSoluRockDust1
        {
            get { return _mbottlesolurockdust1; }
            set
            {
                _mbottlesolurockdust1 = value;
                OnPropertyChanged("PmBottleSoluRockDust1");
            }
        }

        public decimal? PdRock1
        {
            get { return _drock1; }
            set
            {
                _drock1 = value;
                OnPropertyChanged("PdRock1");
            }
        }

        public decimal? PT2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
                OnPropertyChanged("PT2");
            }
        }

        public decimal? PdSolu2
        {
            get { return _dsolu2; }
            set
            {
                _dsolu2 = value;
                OnPropertyChanged("PdSolu2");
            }
        }

        public decimal? PmRockDust2
        {
            get { return _mrockdust2; }
            set
            {
                _mrockdust2 = value;
                OnPropertyChanged("PmRockDust2");
            }
        }

        public decimal? PmBottleSolu2
        {
            get { return _mbottlesolu2; }
            set
            {
                _mbottlesolu2 = value;
                OnPropertyChanged("PmBottleSolu2");
            }
        }

        public decimal? PmBottleSoluRockDust2
        {
            get { return _mbottlesolurockdust2; }
            set
            {
                _mbottlesolurockdust2 = value;
                OnPropertyChanged("PmBottleSoluRockDust2");
            }
        }

        public decimal? PdRock2
        {
            get { return _drock2; }
            set
            {
                _drock2 = value;
                OnPropertyChanged("PdRock2");
            }
        }

        public decimal? PdRockAvg
        {
            get { return _drockavg; }
            set
            {
                _drockavg = value;
                OnPropertyChanged("PdRockAvg");
            }
        }

        /// <summary>
        /// The setter calls OnValueChangedCals directly with its own name, which forwards the text
        /// to SetMsg and then fires RefreshData. It does not go through OnPropertyChanged.
        /// </summary>
        private string _overProofInfo;
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set { _overProofInfo = value;
            OnValueChangedCals("OverProofInfo");
            }
        }
     
        /// <summary>
        /// Computes arg1 * arg2 / (arg1 + arg3 - arg4). Callers pass mRockDust, dSolu, mBottleSolu
        /// and mBottleSoluRockDust in that order, after checking that the denominator is non-zero.
        /// Example: 10, 1.00, 100 and 106 give 10 / 4 = 2.5.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetdRock = (arg1, arg2, arg3, arg4)
            =>
        {
            return (arg1 * arg2) / (arg1 + arg3 - arg4);
        };

        /// <summary>
        /// Returns true only when the two values differ by strictly more than 0.02. For example,
        /// 2.65 and 2.68 differ by 0.03 and are flagged, while 2.65 and 2.67 differ by exactly 0.02
        /// and pass.
        /// </summary>
        private Func<decimal, decimal, bool> IsOverDiff = (arg1, arg2) =>
        {
            if (Math.Abs(arg1 - arg2) > 0.02M)
            {
                return true;
            }
            else
            {
                return false;
            }

        };
        #endregion

        public Test030401DetailEntry()
        {
            
        }

        /// <summary>
        /// Recalculates derived values for the property name given. The branches are independent
        /// checks rather than else-ifs. Any exception is logged with its stack trace and then
        /// rethrown to the caller.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PmRockDust1" || propertyName == "PdSolu1" || propertyName == "PmBottleSolu1"
                     || propertyName == "PmBottleSoluRockDust1")
                {
                    // All four inputs must be present and the GetdRock denominator must be
                    // non-zero, or PdRock1 is cleared rather than left holding an older result.
                    // Writing PdRock1 through its P-setter notifies under the name PdRock1, which
                    // the averaging branch below handles.
                    if (PmRockDust1 != null && PdSolu1 != null && PmBottleSolu1 != null && PmBottleSoluRockDust1 != null
                        && PmRockDust1 + PmBottleSolu1 - PmBottleSoluRockDust1 != 0 )
                    {
                        PdRock1 = Utlity.DataConvert.RoundNumeric(GetdRock(PmRockDust1.Value, PdSolu1.Value, PmBottleSolu1.Value,
                            PmBottleSoluRockDust1.Value), 2);
                    }
                    else
                    {
                        PdRock1 = null;
                    }
                }
                // Runs the same calculation for the second trial, feeding PdRock2, with the same
                // null and zero-denominator rule.
                if (propertyName == "PmRockDust2" || propertyName == "PdSolu2" || propertyName == "PmBottleSolu2"
                     || propertyName == "PmBottleSoluRockDust2")
                {
                    if (PmRockDust2 != null && PdSolu2 != null && PmBottleSolu2 != null && PmBottleSoluRockDust2 != null
                        && PmRockDust2 + PmBottleSolu2 - PmBottleSoluRockDust2 != 0)
                    {
                        PdRock2 = Utlity.DataConvert.RoundNumeric(GetdRock(PmRockDust2.Value, PdSolu2.Value, PmBottleSolu2.Value,
                            PmBottleSoluRockDust2.Value), 2);
                    }
                    else
                    {
                        PdRock2 = null;
                    }
                }

                if (propertyName == "PdRock1" || propertyName == "PdRock2")
                {
                    // Resetting first makes an earlier over-limit message disappear once the
                    // results are back in range. The write also pushes the empty text to SetMsg
                    // through the OverProofInfo setter.
                    OverProofInfo = string.Empty;
                    decimal? dRockAvg = Utlity.TestCalculate.GetAve(new List<decimal?>() { PdRock1, PdRock2 });
                    if (dRockAvg != null)
                    {
                        // The difference check applies only when both results exist; with one
                        // result, the average comes straight from GetAve. Example: 2.50 and 2.53
                        // clear PdRockAvg and show AVG_MSG, while 2.50 and 2.52 give 2.51.
                        if (PdRock1 != null && PdRock2 != null && IsOverDiff(PdRock1.Value, PdRock2.Value))
                        {
                            PdRockAvg = null;
                            OverProofInfo = AVG_MSG;
                        }
                        else
                        {
                            PdRockAvg = Utlity.DataConvert.RoundNumeric(dRockAvg.Value, 2);
                        }
                    }
                    else
                    {
                        PdRockAvg = null;
                    }
                }

                // Reached through the OverProofInfo setter, so each message written above is
                // forwarded here.
                if (propertyName == "OverProofInfo")
                {
                    if (_setMsg != null)
                    {
                        _setMsg(OverProofInfo);
                    }
                }

                // Fires on every call, including names that matched none of the branches above.
                if (RefreshData != null)
                {
                    RefreshData();
                }

            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }

    /// <summary>
    ///  功能：压力试验明细
    /// </summary>
    [Serializable]
    public class Test030101DetailEntry16 : BaseEntry
    {
        #region 属性变量字段
        private int _testdata1id;
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        /// <summary>
        /// Setting the serial also copies it into every detail row whose own TestSerialID is null
        /// or empty. Rows that already carry one keep theirs.
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// Holds the ratio of the first row's AvgCmprStrth to the second's, rounded to two places.
        /// item_CalCoefSoft writes it through this plain setter, so no change notification is
        /// raised. PCoefSoft shares the field and raises none either.
        /// </summary>
        private decimal? _coefsoft;
        public decimal? CoefSoft
        {
            get { return _coefsoft; }
            set { _coefsoft = value; }
        }

        public decimal? PCoefSoft
        {
            get { return _coefsoft; }
            set
            {
                _coefsoft = value;
            }
        }

        /// <summary>
        /// Assigning the list runs InitAllDetails, which pads it to two rows and wires up every
        /// row. A null list throws inside InitAllDetails, where the error is logged and rethrown.
        /// </summary>
        private List<Test030101DetailEntry12> detailList;
        public List<Test030101DetailEntry12> DetailList
        {
            get { return detailList; }
            set
            {
                detailList = value;
                InitAllDetails();
            }
        }
        #endregion
        #region 构造函数

        public Test030101DetailEntry16()
        {
            // Assigning through the property setter rather than the field is what gives a new
            // entry its two starting rows.
            DetailList = new List<Test030101DetailEntry12>();
        }
        #endregion

        /// <summary>
        /// 批量初始化TestSerialID
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test030101DetailEntry12 item in DetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 获取软练组合
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private int? GetSoftGroupID(int count)
        {
            // Maps the current row count to the group ID passed to the next padded row: 0 gives 3,
            // 1 gives 4, and any other count gives null.
            if (count == 0)
            {
                return 3;
            }
            else if (count == 1)
            {
                return 4;
            }
            return null;
        }

        /// <summary>
        /// 初始化所有明细
        /// </summary>
        private void InitAllDetails()
        {
            try
            {
                // Counts the rows missing to reach two. The count is zero or negative when the
                // list already holds two or more, and then nothing is added. Example: a one-row
                // list gives a count of 1, GetSoftGroupID(1) returns 4, and a row built with 4 is
                // appended.
                int count = 2 - DetailList.Count;
                for (int i = 0; i < count; i++)
                {
                    var softID = GetSoftGroupID(DetailList.Count);
                    DetailList.Add(new Test030101DetailEntry12(softID));
                }
                // Each row takes TestData1ID as it stands at this moment, so the ID must be set
                // before the list for the rows to see it. Each row also gets a CalCoefSoft handler
                // that refreshes CoefSoft from both rows.
                foreach (Test030101DetailEntry12 item in DetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                    item.TestData1ID = TestData1ID;
                    item.CalCoefSoft += new Action(item_CalCoefSoft);
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 计算软练系数
        /// </summary>
        void item_CalCoefSoft()
        {
            // Reads rows 0 and 1 directly, relying on InitAllDetails having padded the list to at
            // least two. Example: 30 and 40 give 0.75, while a missing value or a zero second
            // value clears CoefSoft.
            var a1 = DetailList[0].AvgCmprStrth;
            var a2 = DetailList[1].AvgCmprStrth;
            if (a1 == null || a2 == null || a2.Value == 0)
            {
                CoefSoft = null;
            }
            else
                CoefSoft = Utlity.DataConvert.RoundNumeric(a1.Value / a2.Value, 2);
        }
    }
}
