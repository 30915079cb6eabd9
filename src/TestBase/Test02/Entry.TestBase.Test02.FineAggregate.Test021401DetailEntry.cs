/*
 * Holds two repeated mass readings for a mud content test and derives a percentage for each
 * reading and their mean as values are entered. Setting a Pm-prefixed mass stores it and reports
 * its name through OnPropertyChanged. When OnValueChangedCals receives one of those names, it
 * recomputes the matching percentage. A result name leads on to the average, and the average step
 * rewrites OverProofInfo. The OverProofInfo setter calls OnValueChangedCals itself, so SetMsg
 * subscribers receive the text. The unprefixed properties read and write the same fields without
 * any notification.
 */
using System;
using System.Runtime.CompilerServices;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 微波法一细砂泥块含量试验数据实体类()
    /// </summary>
    [Serializable]
    public class Test021401DetailEntry : BaseEntry
    {
        /// <summary>
        /// 均值超差信息1
        /// </summary>
        private const string AVG_MSG1 = "两次含泥量结果超差，请重新试验！";

        #region 委托定义

        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test021401EntryRefreshData RefreshData;


        /// <summary>
        /// 刷新消息提示
        /// </summary>
        [NonSerialized]
        public Test021401EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 设置消息
        /// </summary>
        [NonSerialized]
        private Test021401EntrySetStr _setMsg;

        #endregion

        #region 事件定义

        /// <summary>
        /// 设置消息
        /// </summary>
        public event Test021401EntrySetStr SetMsg
        {
            // Synchronized takes this instance's lock for the accessor, so concurrent subscribe
            // and unsubscribe calls cannot overwrite each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // _setMsg is NonSerialized, so after deserialization it is null until handlers
                // subscribe again; OnValueChangedCals checks for null before invoking it.
                _setMsg += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _setMsg -= value;
            }
        }

        #endregion

        #region 其他变量定义

        private int _testdata1id;
        private String _testserialid;
        /// <summary>
        /// Each of these nullable fields backs a plain property and a P-prefixed property. They
        /// stay null until a value is entered or computed. Only the P-prefixed setters for the
        /// masses and the two single results call OnPropertyChanged.
        /// </summary>
        private Decimal? _mbefore1;
        private Decimal? _mafter1;
        private Decimal? _mudgraincont1;
        private Decimal? _mbefore2;
        private Decimal? _mafter2;
        private Decimal? _mudgraincont2;
        private Decimal? _avgmudgraincont;
        /// <summary>
        /// Holds the tolerance text. AutoAvgMudGrainCont sets it to empty on every run and fills it
        /// only when both results are present and out of tolerance.
        /// </summary>
        private string _overProofInfo;

        #endregion

        #region 其他变量属性引用定义

        /// <summary>
        /// 主键id
        /// </summary>		
        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }

        /// <summary>
        /// 一筒试验流水号
        /// </summary>		
        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 试验前试样质量1 (g)
        /// </summary>		
        public Decimal? mBefore1
        {
            get
            {
                return _mbefore1;
            }
            set
            {
                // Writing through the plain property only stores the value, so nothing is
                // recomputed; the Pm-prefixed twin is the one that reports a change.
                _mbefore1 = value;
            }
        }

        /// <summary>
        /// 试验后试样质量1 (g)
        /// </summary>		
        public Decimal? mAfter1
        {
            get
            {
                return _mafter1;
            }
            set
            {
                _mafter1 = value;
            }
        }

        /// <summary>
        /// 泥块含量1 (%)
        /// </summary>		
        public Decimal? MudGrainCont1
        {
            get
            {
                return _mudgraincont1;
            }
            set
            {
                _mudgraincont1 = value;
            }
        }

        /// <summary>
        /// 试验前试样质量2 (g)
        /// </summary>		
        public Decimal? mBefore2
        {
            get
            {
                return _mbefore2;
            }
            set
            {
                _mbefore2 = value;
            }
        }

        /// <summary>
        /// 试验后试样质量2 (g)
        /// </summary>		
        public Decimal? mAfter2
        {
            get
            {
                return _mafter2;
            }
            set
            {
                _mafter2 = value;
            }
        }

        /// <summary>
        /// 泥块含量2 (%)
        /// </summary>		
        public Decimal? MudGrainCont2
        {
            get
            {
                return _mudgraincont2;
            }
            set
            {
                _mudgraincont2 = value;
            }
        }

        /// <summary>
        /// 平均泥块含量 (%)
        /// </summary>		
        public Decimal? AvgMudGrainCont
        {
            get
            {
                return _avgmudgraincont;
            }
            set
            {
                _avgmudgraincont = value;
            }
        }

        /// <summary>
        /// 试验前试样质量1 (g)
        /// </summary>		
        public Decimal? PmBefore1
        {
            get
            {
                return _mbefore1;
            }
            set
            {
                _mbefore1 = value;
                // This name string must stay identical to the one OnValueChangedCals compares
                // against, or this input will not lead to AutoMudGrainCont1.
                OnPropertyChanged("PmBefore1");
            }
        }

        /// <summary>
        /// 试验后试样质量1 (g)
        /// </summary>		
        public Decimal? PmAfter1
        {
            get
            {
                return _mafter1;
            }
            set
            {
                _mafter1 = value;
                OnPropertyChanged("PmAfter1");
            }
        }

        /// <summary>
        /// 泥块含量1 (%)
        /// </summary>		
        public Decimal? PMudGrainCont1
        {
            get
            {
                return _mudgraincont1;
            }
            set
            {
                _mudgraincont1 = value;
                // AutoMudGrainCont1 writes here, and this name is the one OnValueChangedCals uses
                // to move on to the average.
                OnPropertyChanged("PMudGrainCont1");
            }
        }

        /// <summary>
        /// 试验前试样质量2 (g)
        /// </summary>		
        public Decimal? PmBefore2
        {
            get
            {
                return _mbefore2;
            }
            set
            {
                _mbefore2 = value;
                OnPropertyChanged("PmBefore2");
            }
        }

        /// <summary>
        /// 试验后试样质量2 (g)
        /// </summary>		
        public Decimal? PmAfter2
        {
            get
            {
                return _mafter2;
            }
            set
            {
                _mafter2 = value;
                OnPropertyChanged("PmAfter2");
            }
        }

        /// <summary>
        /// 泥块含量2 (%)
        /// </summary>		
        public Decimal? PMudGrainCont2
        {
            get
            {
                return _mudgraincont2;
            }
            set
            {
                _mudgraincont2 = value;
                OnPropertyChanged("PMudGrainCont2");
            }
        }

        /// <summary>
        /// 平均泥块含量 (%)
        /// </summary>		
        public Decimal? PAvgMudGrainCont
        {
            get
            {
                return _avgmudgraincont;
            }
            set
            {
                // The average is stored without notification, so AutoAvgMudGrainCont can write it
                // without re-entering OnValueChangedCals.
                _avgmudgraincont = value;
            }
        }

        /// <summary>
        /// 超差信息
        /// </summary>		
        public string OverProofInfo
        {
            get
            {
                return _overProofInfo;
            }
            set
            {
                _overProofInfo = value;
                // The setter calls OnValueChangedCals directly, so SetMsg handlers receive every
                // new text, including the empty string AutoAvgMudGrainCont writes first.
                OnValueChangedCals("OverProofInfo");
            }
        }


        #endregion


        /// <summary>
        /// 属性值改变事件触发计算
        /// </summary>
        /// <param name="propertyName">属性值</param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The name checks are independent ifs, and every call, whatever the name, ends at
            // RefreshData.
            try
            {
                if (propertyName == "PmBefore1" || propertyName == "PmAfter1")
                {
                    // A change to either mass of the first pair recomputes only the first
                    // percentage; the second pair is left as it is.
                    AutoMudGrainCont1();
                }
                if (propertyName == "PmBefore2" || propertyName == "PmAfter2")
                {
                    AutoMudGrainCont2();
                }
                if (propertyName == "PMudGrainCont1" || propertyName == "PMudGrainCont2")
                {
                    // A change to either single result recomputes the average and the tolerance
                    // message together.
                    AutoAvgMudGrainCont();
                }

                if (propertyName == "OverProofInfo")
                {
                    // Subscribers are optional; with none, the message is only stored in the
                    // field.
                    if (_setMsg != null)
                    {
                        _setMsg(OverProofInfo);
                    }
                }
                // RefreshData also runs in the nested calls made when AutoAvgMudGrainCont writes
                // OverProofInfo, so one pass can refresh more than once.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (System.Exception e)
            {
                // The error is logged with its message and stack trace, then rethrown so the
                // caller still sees the failure.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }



        /// <summary>
        /// 自动计算MudGrainCont1 (%)
        /// </summary>
        private void AutoMudGrainCont1()
        {
            // Both masses are required and the before-mass must be nonzero because it is the
            // divisor; otherwise the result is set to null rather than left stale. Example: 500 g
            // before and 495 g after give (500 - 495) * 100 / 500 = 1.0, which is then passed to
            // RoundNumeric with 1.
            if (this.PmBefore1 != null && this.PmAfter1 != null && this.PmBefore1.Value != 0)
            {
                this.PMudGrainCont1 = DataConvert.RoundNumeric(GetAvgMudGrainCont(this.PmBefore1.Value, this.PmAfter1.Value), 1);
            }
            else
            {
                this.PMudGrainCont1 = null;
            }
        }

        /// <summary>
        /// 自动计算MudGrainCont2 (%)
        /// </summary>
        private void AutoMudGrainCont2()
        {
            // The same rule applies to the second pair: a missing mass or a zero before-mass gives
            // null.
            if (this.PmBefore2 != null && this.PmAfter2 != null && this.PmBefore2.Value != 0)
            {
                this.PMudGrainCont2 = DataConvert.RoundNumeric(GetAvgMudGrainCont(this.PmBefore2.Value, this.PmAfter2.Value), 1);
            }
            else
            {
                this.PMudGrainCont2 = null;
            }
        }

        /// <summary>
        /// 自动计算平均泥块含量
        /// </summary>
        private void AutoAvgMudGrainCont()
        {
            // Clearing first removes a message left by an earlier out-of-tolerance pair once the
            // results agree or one of them is removed; the setter also sends the empty text to
            // SetMsg.
            this.OverProofInfo = string.Empty;
            // When only one result exists, that result becomes the average and no tolerance check
            // applies.
            if (this.PMudGrainCont1 == null && this.PMudGrainCont2 != null)
            {
                this.PAvgMudGrainCont = DataConvert.RoundNumeric(this.PMudGrainCont2.Value, 1);
            }
            else if (this.PMudGrainCont1 != null && this.PMudGrainCont2 == null)
            {
                this.PAvgMudGrainCont = DataConvert.RoundNumeric(this.PMudGrainCont1.Value, 1);
            }
            else if (this.PMudGrainCont1 != null && this.PMudGrainCont2 != null)
            {
                // Results more than 0.2 apart produce no average and set AVG_MSG1. Example: 1.0
                // and 1.3 differ by 0.3, so the average is null. 1.0 and 1.2 differ by exactly
                // 0.2, which passes and gives (1.0 + 1.2) / 2 = 1.1.
                if (this.IsOverValue(this.PMudGrainCont1.Value, this.PMudGrainCont2.Value))
                {
                    this.PAvgMudGrainCont = null;
                    this.OverProofInfo = AVG_MSG1;
                }
                else
                {
                    this.PAvgMudGrainCont = DataConvert.RoundNumeric(GetAvg(this.PMudGrainCont1.Value, this.PMudGrainCont2.Value), 1);
                }
            }
            else
            {
                // With neither result present, the average is cleared.
                this.PAvgMudGrainCont = null;
            }
        }



        /// <summary>
        /// 空值检验方案1
        /// </summary>
        private void CheckNull()
        {

        }

        /// <summary>
        /// 平均泥块含量公式
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvgMudGrainCont = (decimal mb, decimal ma) =>
        {
            // Gives the mass lost as a percentage of the before-mass; both callers check that mb
            // is nonzero first.
            return (mb - ma) * 100 / mb;
        };

        /// <summary>
        /// 求平均
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvg = (decimal v1, decimal v2) =>
        {
            // Plain arithmetic mean; rounding is left to the caller.
            return (v1 + v2) / 2;
        };

        /// <summary>
        /// 超差度检验
        /// </summary>
        private Func<decimal, decimal, bool> IsOverValue = (decimal v1, decimal v2) =>
        {
            // The comparison is strict, so a difference of exactly 0.2 counts as within tolerance.
            return Math.Abs(v1 - v2) > 0.2M;
        };

    }
}
