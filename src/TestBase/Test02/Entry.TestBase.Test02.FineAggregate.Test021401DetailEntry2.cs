/*
 * Records two sieve-residue and dried-residue mass pairs and derives a mud block content for each
 * pair and their mean as values are entered. Setting a Pm-prefixed mass stores it and reports its
 * name through OnPropertyChanged. OnValueChangedCals maps each mass name to AutoMudBlockCont1 or
 * AutoMudBlockCont2, and each result name to AutoAvgMudBlockCont. The average step rewrites
 * OverProofInfo, whose setter calls OnValueChangedCals so SetMsg handlers get the text. Plain
 * unprefixed properties share the same fields but never notify.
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
    public class Test021401DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// 均值超差信息1
        /// </summary>
        private const string AVG_MSG1 = "两次泥块含量结果超差，请重新试验！";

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
            // The lock on this instance keeps concurrent additions and removals of SetMsg handlers
            // from losing one another.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The backing delegate is NonSerialized, so a deserialized instance has no SetMsg
                // handlers until they are added again.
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

        private int _testdata2id;
        private String _testserialid;
        /// <summary>
        /// Every Decimal? field backs both a plain property and a P-prefixed one. Null means not
        /// entered yet, or not computable from the current inputs.
        /// </summary>
        private Decimal? _msieveresi1;
        private Decimal? _mdry1;
        private Decimal? _mudblockcont1;
        private Decimal? _msieveresi2;
        private Decimal? _mdry2;
        private Decimal? _mudblockcont2;
        private Decimal? _avgmudblockcont;
        /// <summary>
        /// Empty after each AutoAvgMudBlockCont run unless the two results differ by more than 0.1.
        /// </summary>
        private string _overProofInfo;

        #endregion

        #region 其他变量属性引用定义

        /// <summary>
        /// 主键id
        /// </summary>		
        public int TestData2ID
        {
            get
            {
                return _testdata2id;
            }
            set
            {
                _testdata2id = value;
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
        /// 筛余质量1 (g)
        /// </summary>		
        public Decimal? mSieveResi1
        {
            get
            {
                return _msieveresi1;
            }
            set
            {
                // Storing through this property does not report a change, so the content and the
                // average keep their old values.
                _msieveresi1 = value;
            }
        }

        /// <summary>
        /// 干燥后的筛余试样质量1 (g)
        /// </summary>		
        public Decimal? mDry1
        {
            get
            {
                return _mdry1;
            }
            set
            {
                _mdry1 = value;
            }
        }

        /// <summary>
        /// 泥块含量1 (%)
        /// </summary>		
        public Decimal? MudBlockCont1
        {
            get
            {
                return _mudblockcont1;
            }
            set
            {
                _mudblockcont1 = value;
            }
        }

        /// <summary>
        /// 筛余质量2 (g)
        /// </summary>		
        public Decimal? mSieveResi2
        {
            get
            {
                return _msieveresi2;
            }
            set
            {
                _msieveresi2 = value;
            }
        }

        /// <summary>
        /// 干燥后的筛余试样质量2 (g)
        /// </summary>		
        public Decimal? mDry2
        {
            get
            {
                return _mdry2;
            }
            set
            {
                _mdry2 = value;
            }
        }

        /// <summary>
        /// 泥块含量2 (%)
        /// </summary>		
        public Decimal? MudBlockCont2
        {
            get
            {
                return _mudblockcont2;
            }
            set
            {
                _mudblockcont2 = value;
            }
        }

        /// <summary>
        /// 泥块含量均值 (%)
        /// </summary>		
        public Decimal? AvgMudBlockCont
        {
            get
            {
                return _avgmudblockcont;
            }
            set
            {
                _avgmudblockcont = value;
            }
        }

        /// <summary>
        /// 筛余质量1 (g)
        /// </summary>		
        public Decimal? PmSieveResi1
        {
            get
            {
                return _msieveresi1;
            }
            set
            {
                _msieveresi1 = value;
                // OnValueChangedCals tests for this exact string, so a rename must be made in both
                // places.
                OnPropertyChanged("PmSieveResi1");
            }
        }

        /// <summary>
        /// 干燥后的筛余试样质量1 (g)
        /// </summary>		
        public Decimal? PmDry1
        {
            get
            {
                return _mdry1;
            }
            set
            {
                _mdry1 = value;
                OnPropertyChanged("PmDry1");
            }
        }

        /// <summary>
        /// 泥块含量1 (%)
        /// </summary>		
        public Decimal? PMudBlockCont1
        {
            get
            {
                return _mudblockcont1;
            }
            set
            {
                _mudblockcont1 = value;
                // This is written by AutoMudBlockCont1, and its name sends OnValueChangedCals on
                // to the average.
                OnPropertyChanged("PMudBlockCont1");
            }
        }

        /// <summary>
        /// 筛余质量2 (g)
        /// </summary>		
        public Decimal? PmSieveResi2
        {
            get
            {
                return _msieveresi2;
            }
            set
            {
                _msieveresi2 = value;
                OnPropertyChanged("PmSieveResi2");
            }
        }

        /// <summary>
        /// 干燥后的筛余试样质量2 (g)
        /// </summary>		
        public Decimal? PmDry2
        {
            get
            {
                return _mdry2;
            }
            set
            {
                _mdry2 = value;
                OnPropertyChanged("PmDry2");
            }
        }

        /// <summary>
        /// 泥块含量2 (%)
        /// </summary>		
        public Decimal? PMudBlockCont2
        {
            get
            {
                return _mudblockcont2;
            }
            set
            {
                _mudblockcont2 = value;
                OnPropertyChanged("PMudBlockCont2");
            }
        }

        /// <summary>
        /// 泥块含量均值 (%)
        /// </summary>		
        public Decimal? PAvgMudBlockCont
        {
            get
            {
                return _avgmudblockcont;
            }
            set
            {
                // There is no notification here, so AutoAvgMudBlockCont can store the mean without
                // looping back into OnValueChangedCals.
                _avgmudblockcont = value;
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
                // OverProofInfo goes straight to OnValueChangedCals, so SetMsg receives each
                // value, the clearing empty string as well as AVG_MSG1.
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
            // Several name checks can run in one call; RefreshData is reached on every path that
            // does not throw.
            try
            {
                if (propertyName == "PmSieveResi1"||propertyName=="PmDry1")
                {
                    // Either mass of pair 1 changing recomputes the content for pair 1 only.
                    AutoMudBlockCont1();
                }
                if (propertyName == "PmSieveResi2"||propertyName=="PmDry2")
                {
                    AutoMudBlockCont2();
                }
                if (propertyName == "PMudBlockCont1" || propertyName == "PMudBlockCont2")
                {
                    // A change in either result recomputes the mean and resets the tolerance
                    // message.
                    AutoAvgMudBlockCont();
                }

                if (propertyName == "OverProofInfo")
                {
                    // With no SetMsg subscriber, the text is only kept in _overProofInfo.
                    if (_setMsg != null)
                    {
                        _setMsg(OverProofInfo);
                    }
                }
                // RefreshData also fires inside the nested OverProofInfo calls, so a single edit
                // can refresh more than once.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (System.Exception e)
            {
                // The exception is written to the log with its stack trace and rethrown to the
                // caller.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }



        /// <summary>
        /// 自动计算MudBlockCont1 (%)
        /// </summary>
        private void AutoMudBlockCont1()
        {
            // Residue mass is the divisor, so it must be present and nonzero along with the dried
            // mass; otherwise the content is set to null. Example: 200 g residue and 198 g dried
            // give (200 - 198) * 100 / 200 = 1.0, then passed to RoundNumeric with 1.
            if (this.PmSieveResi1 != null && this.PmDry1 != null && this.PmSieveResi1.Value != 0)
            {
                this.PMudBlockCont1 = DataConvert.RoundNumeric(GetAvgMudGrainCont(this.PmSieveResi1.Value, this.PmDry1.Value), 1);
            }
            else
            {
                this.PMudBlockCont1 = null;
            }
        }

        /// <summary>
        /// 自动计算MudBlockCont2 (%)
        /// </summary>
        private void AutoMudBlockCont2()
        {
            // The second pair follows the same rule: a missing value or a zero residue mass yields
            // null.
            if (this.PmSieveResi2 != null && this.PmDry2 != null && this.PmSieveResi2.Value != 0)
            {
                this.PMudBlockCont2 = DataConvert.RoundNumeric(GetAvgMudGrainCont(this.PmSieveResi2.Value, this.PmDry2.Value), 1);
            }
            else
            {
                this.PMudBlockCont2 = null;
            }
        }

        /// <summary>
        /// 自动计算平均泥块含量
        /// </summary>
        private void AutoAvgMudBlockCont()
        {
            // Resetting first makes a stale tolerance message disappear when the results come back
            // within range or one is removed.
            this.OverProofInfo = string.Empty;
            // A single available result is taken as the mean directly, with no tolerance check.
            if (this.PMudBlockCont1 == null && this.PMudBlockCont2 != null)
            {
                this.PAvgMudBlockCont = DataConvert.RoundNumeric(this.PMudBlockCont2.Value, 1);
            }
            else if (this.PMudBlockCont1 != null && this.PMudBlockCont2 == null)
            {
                this.PAvgMudBlockCont = DataConvert.RoundNumeric(this.PMudBlockCont1.Value, 1);
            }
            else if (this.PMudBlockCont1 != null && this.PMudBlockCont2 != null)
            {
                // Results more than 0.1 apart leave the mean null and set AVG_MSG1. Example: 0.7
                // and 0.8 differ by 0.1, which is accepted, so the mean is 0.75 before rounding.
                // 0.7 and 0.9 differ by 0.2, which is rejected.
                if (this.IsOverValue(this.PMudBlockCont1.Value, this.PMudBlockCont2.Value))
                {
                    this.PAvgMudBlockCont = null;
                    this.OverProofInfo = AVG_MSG1;
                }
                else
                {
                    this.PAvgMudBlockCont = DataConvert.RoundNumeric(GetAvg(this.PMudBlockCont1.Value, this.PMudBlockCont2.Value), 1);
                }
            }
            else
            {
                // No results at all clear the mean.
                this.PAvgMudBlockCont = null;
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
        private Func<decimal, decimal, decimal> GetAvgMudGrainCont = (decimal msr, decimal md) =>
        {
            // Computes the loss from residue to dried mass as a percentage of the residue mass;
            // the callers have already excluded a zero msr.
            return (msr - md) * 100 / msr;
        };

        /// <summary>
        /// 求平均
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvg = (decimal v1, decimal v2) =>
        {
            return (v1 + v2) / 2;
        };

        /// <summary>
        /// 超差度检验
        /// </summary>
        private Func<decimal, decimal, bool> IsOverValue = (decimal v1, decimal v2) =>
        {
            // The strict greater-than means a gap of exactly 0.1 still yields an average.
            return Math.Abs(v1 - v2) > 0.1M;
        };
    }
}
