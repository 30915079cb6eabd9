/*
 * Holds two parallel sets of density-test masses (suffix 1 and 2) and derives relative values,
 * densities and their averages from them. Each mass has a plain property and a P-prefixed twin on
 * the same field, and only the P setters call OnDetailPropertyChanged. That handler sets further P
 * properties, whose setters call it again, so one edit flows as masses → relative value → density
 * → averages, with a check that clears PdAvgMaxTheo when the two densities differ by more than
 * 0.011. Messages go out through OverProofInfo to the SetMsg event and RefreshMsg, and RefreshData
 * and CheckNull run at the end of every call, including nested ones.
 */
using System;
using System.Collections.Generic;
using Utlity;
using System.Windows.Forms;
using Test.Model;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090301DetailEntry : BaseEntry
    {
        /// <summary>
        /// These two delegates are marked NonSerialized, so they are not serialized with the entry
        /// and must be attached again after the entry is rebuilt.
        /// </summary>
        [NonSerialized]
        public Test090301EntryRefreshData RefreshData;
        [NonSerialized]
        public Test090301EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// Assigned to OverProofInfo when the two densities differ by more than 0.011.
        /// </summary>
        const string MSG1 = "两次试验结果之差＞0.011g/cm³，请重新试验！";

        /// <summary>
        /// 事件
        /// </summary>
        [NonSerialized]//防止XML序列化错误
        private Test090301EntrySetStr _setMsg;

        /// <summary>
        /// 事件
        /// </summary>
        public event Test090301EntrySetStr SetMsg
        {
            // Handlers are combined into the NonSerialized _setMsg field, which
            // OnDetailPropertyChanged invokes with the message whenever OverProofInfo changes.
            add { _setMsg += value; }
            remove { _setMsg -= value; }
        }

        /// <summary>
        /// 判断是否是空对象
        /// </summary>
        bool _isNullEntry;
        /// <summary>
        /// Set to true by the constructor and by SetNoNull; CheckNull sets it from the masses.
        /// </summary>
        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        #region 测试数据
        /// <summary>
        ///  测试试样id
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// TestData1ID and TestSerialID are identifiers only and take no part in any calculation.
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
        /// 测试唯一id
        /// </summary>
        private string _testserialid;
        public string TestSerialID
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
        /// 	空气中质量1
        /// </summary>
        private Nullable<decimal> _msmplinair1;
        /// <summary>
        /// Plain properties write the same fields as their P-prefixed twins but trigger no
        /// recalculation or refresh, so derived values keep whatever they held before.
        /// </summary>
        public Nullable<decimal> mSmplInAir1
        {
            get
            {
                return _msmplinair1;
            }
            set
            {
                _msmplinair1 = value;
            }
        }

        /// <summary>
        /// 	容器质量1
        /// </summary>
        private Nullable<decimal> _mcontainer1;
        public Nullable<decimal> mContainer1
        {
            get
            {
                return _mcontainer1;
            }
            set
            {
                _mcontainer1 = value;
            }
        }

        /// <summary>
        /// 	水中路面芯样加容器质量1
        /// </summary>
        private Nullable<decimal> _mcontainerinwater1;
        public Nullable<decimal> mContainerInWater1
        {
            get
            {
                return _mcontainerinwater1;
            }
            set
            {
                _mcontainerinwater1 = value;
            }
        }

        /// <summary>
        /// 	理论最大相对密度1
        /// </summary>
        private Nullable<decimal> _dmaxtheorelative1;
        public Nullable<decimal> dMaxTheoRelative1
        {
            get
            {
                return _dmaxtheorelative1;
            }
            set
            {
                _dmaxtheorelative1 = value;
            }
        }

        /// <summary>
        /// 	理论最大密度1
        /// </summary>
        private Nullable<decimal> _dmaxtheo1;
        public Nullable<decimal> dMaxTheo1
        {
            get
            {
                return _dmaxtheo1;
            }
            set
            {
                _dmaxtheo1 = value;
            }
        }

        /// <summary>
        /// 	空气中质量2
        /// </summary>
        private Nullable<decimal> _msmplinair2;
        public Nullable<decimal> mSmplInAir2
        {
            get
            {
                return _msmplinair2;
            }
            set
            {
                _msmplinair2 = value;
            }
        }

        /// <summary>
        /// 	容器质量2
        /// </summary>
        private Nullable<decimal> _mcontainer2;
        public Nullable<decimal> mContainer2
        {
            get
            {
                return _mcontainer2;
            }
            set
            {
                _mcontainer2 = value;
            }
        }

        /// <summary>
        /// 	水中路面芯样加容器质量2
        /// </summary>
        private Nullable<decimal> _mcontainerinwater2;
        public Nullable<decimal> mContainerInWater2
        {
            get
            {
                return _mcontainerinwater2;
            }
            set
            {
                _mcontainerinwater2 = value;
            }
        }

        /// <summary>
        /// 	理论最大相对密度2
        /// </summary>
        private Nullable<decimal> _dmaxtheorelative2;
        public Nullable<decimal> dMaxTheoRelative2
        {
            get
            {
                return _dmaxtheorelative2;
            }
            set
            {
                _dmaxtheorelative2 = value;
            }
        }

        /// <summary>
        /// 	理论最大密度2
        /// </summary>
        private Nullable<decimal> _dmaxtheo2;
        public Nullable<decimal> dMaxTheo2
        {
            get
            {
                return _dmaxtheo2;
            }
            set
            {
                _dmaxtheo2 = value;
            }
        }

        /// <summary>
        /// 	最大理论相对密度—平均值（%）
        /// </summary>
        private Nullable<decimal> _davgmaxtheorelative;
        /// <summary>
        /// dAvgMaxTheoRelative and dAvgMaxTheo hold the averages that the handler writes through
        /// PdAvgMaxTheoRelative and PdAvgMaxTheo.
        /// </summary>
        public Nullable<decimal> dAvgMaxTheoRelative
        {
            get
            {
                return _davgmaxtheorelative;
            }
            set
            {
                _davgmaxtheorelative = value;
            }
        }

        /// <summary>
        /// 	最大理论密度—平均值
        /// </summary>
        private Nullable<decimal> _davgmaxtheo;
        public Nullable<decimal> dAvgMaxTheo
        {
            get
            {
                return _davgmaxtheo;
            }
            set
            {
                _davgmaxtheo = value;
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// 	空气中质量1
        /// </summary>
        public Nullable<decimal> PmSmplInAir1
        {
            get
            {
                return _msmplinair1;
            }
            set
            {
                _msmplinair1 = value;
                // Each P mass setter stores the value and then runs the full handler, which
                // recomputes the matching relative value and everything that depends on it.
                OnDetailPropertyChanged("PmSmplInAir1");
            }
        }

        /// <summary>
        /// 	容器质量1
        /// </summary>
        public Nullable<decimal> PmContainer1
        {
            get
            {
                return _mcontainer1;
            }
            set
            {
                _mcontainer1 = value;
                OnDetailPropertyChanged("PmContainer1");
            }
        }

        /// <summary>
        /// 	水中路面芯样加容器质量1
        /// </summary>
        public Nullable<decimal> PmContainerInWater1
        {
            get
            {
                return _mcontainerinwater1;
            }
            set
            {
                _mcontainerinwater1 = value;
                OnDetailPropertyChanged("PmContainerInWater1");
            }
        }

        /// <summary>
        /// 	理论最大相对密度1
        /// </summary>
        public Nullable<decimal> PdMaxTheoRelative1
        {
            get
            {
                return _dmaxtheorelative1;
            }
            set
            {
                _dmaxtheorelative1 = value;
                // Writing this from inside the handler re-enters it under "PdMaxTheoRelative1",
                // which recomputes PdMaxTheo1 and the relative-value average.
                OnDetailPropertyChanged("PdMaxTheoRelative1");
            }
        }

        /// <summary>
        /// 	理论最大密度1
        /// </summary>
        public Nullable<decimal> PdMaxTheo1
        {
            get
            {
                return _dmaxtheo1;
            }
            set
            {
                _dmaxtheo1 = value;
                // Re-entering under "PdMaxTheo1" recomputes PdAvgMaxTheo and runs the 0.011
                // difference check.
                OnDetailPropertyChanged("PdMaxTheo1");
            }
        }

        /// <summary>
        /// 	空气中质量2
        /// </summary>
        public Nullable<decimal> PmSmplInAir2
        {
            get
            {
                return _msmplinair2;
            }
            set
            {
                _msmplinair2 = value;
                OnDetailPropertyChanged("PmSmplInAir2");
            }
        }

        /// <summary>
        /// 	容器质量2
        /// </summary>
        public Nullable<decimal> PmContainer2
        {
            get
            {
                return _mcontainer2;
            }
            set
            {
                _mcontainer2 = value;
                OnDetailPropertyChanged("PmContainer2");
            }
        }

        /// <summary>
        /// 	水中路面芯样加容器质量2
        /// </summary>
        public Nullable<decimal> PmContainerInWater2
        {
            get
            {
                return _mcontainerinwater2;
            }
            set
            {
                _mcontainerinwater2 = value;
                OnDetailPropertyChanged("PmContainerInWater2");
            }
        }

        /// <summary>
        /// 	理论最大相对密度2
        /// </summary>
        public Nullable<decimal> PdMaxTheoRelative2
        {
            get
            {
                return _dmaxtheorelative2;
            }
            set
            {
                _dmaxtheorelative2 = value;
                OnDetailPropertyChanged("PdMaxTheoRelative2");
            }
        }

        /// <summary>
        /// 	理论最大密度2
        /// </summary>
        public Nullable<decimal> PdMaxTheo2
        {
            get
            {
                return _dmaxtheo2;
            }
            set
            {
                _dmaxtheo2 = value;
                OnDetailPropertyChanged("PdMaxTheo2");
            }
        }

        /// <summary>
        /// 	最大理论相对密度—平均值（%）
        /// </summary>
        public Nullable<decimal> PdAvgMaxTheoRelative
        {
            get
            {
                return _davgmaxtheorelative;
            }
            set
            {
                // The average setters raise no notification, so the calculation chain stops at
                // them.
                _davgmaxtheorelative = value;
            }
        }

        /// <summary>
        /// 	最大理论密度—平均值
        /// </summary>
        public Nullable<decimal> PdAvgMaxTheo
        {
            get
            {
                return _davgmaxtheo;
            }
            set
            {
                _davgmaxtheo = value;
            }
        }

        /// <summary>
        /// 	使用容器类型（0小烧杯1容量瓶）
        /// </summary>
        private Nullable<int> _containertype;
        public Nullable<int> ContainerType
        {
            get { return _containertype; }
            set { _containertype = value; }
        }

        /// <summary>
        /// 使用容器类型
        /// </summary>
        public Nullable<int> PContainerType
        {
            // The getter reads through ContainerType, and neither this property nor ContainerType
            // raises a notification or feeds any calculation.
            get
            {
                return ContainerType;
            }
            set
            {
                _containertype = value;
            }
        }
        #endregion

        #region Summary
        /// <summary>
        /// OverProofInfo
        /// </summary>
        private string _overProofInfo;
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                // Setting this, including to empty, re-enters the handler under "OverProofInfo",
                // which forwards the text to SetMsg handlers.
                OnDetailPropertyChanged("OverProofInfo");
            }
        }

        /// <summary>
        /// 最大理论密度平均值(%)计算
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdAvgMaxTheoRelative = (arg1, arg2, arg3) =>
            {
                // Called as (air mass, in-water mass, container mass). Example: 1500, 2390 and
                // 1500 give 1500 / (1500 − 890) = 2.459016…, which the caller rounds to 2.459.
                return arg1 / (arg1 - (arg2 - arg3));
            };

        /// <summary>
        /// 最大理论密度计算
        /// </summary>
        Func<decimal, decimal> GetdMaxTheo = (arg1) =>
            {
                // 20C时蒸馏水密度 0.9971 g/cm³
                return arg1 * Water_Density;
            };

        /// <summary>
        /// 试验值误差
        /// </summary>
        Func<decimal, bool> IsOverDiff = (arg1) =>
            {
                // The comparison is strict, so a difference of exactly 0.011 is not flagged.
                if (arg1 > 0.011M)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
        #endregion

        /// <summary>
        /// 20C时蒸馏水密度 0.9971 g/cm³
        /// </summary>
        const decimal Water_Density = 0.9971M;
      

        public Test090301DetailEntry()
        {
            // A new entry counts as empty until a P mass setter runs CheckNull.
            IsNullEntry = true; ;
        }

        /// <summary>
        /// DetailProperty值变更事件
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Any exception is logged with its stack trace and rethrown, so a failure in a nested
            // call passes up through each outer handler call.
            try
            {
                List<decimal> calcList;
                Nullable<decimal> wcalc;

                //最大理论相对密度1
                //计算条件1：单体值  
                if (propertyName == "PmSmplInAir1"
                     || propertyName == "PmContainer1"
                     || propertyName == "PmContainerInWater1")
                {
                    // The last test is the denominator of GetdAvgMaxTheoRelative, so a zero
                    // denominator leads to null rather than a division by zero.
                    if (PmSmplInAir1 != null
                        && PmContainer1 != null
                        && PmContainerInWater1 != null
                        && ((decimal)PmSmplInAir1 - ((decimal)PmContainerInWater1 - (decimal)PmContainer1) != (decimal)0))
                    {
                        // Rounded to 3 places. By the time this assignment returns, the nested
                        // calls have already updated PdMaxTheo1 and both averages.
                        PdMaxTheoRelative1 = DataConvert.RoundNumeric(GetdAvgMaxTheoRelative((decimal)PmSmplInAir1, (decimal)PmContainerInWater1, (decimal)PmContainer1), 3);
                    }
                    else
                    {
                        // Clearing the relative value also cascades, nulling PdMaxTheo1 and
                        // removing it from the averages.
                        PdMaxTheoRelative1 = null;
                    }
                }
                //最大理论相对密度2
                //计算条件1：单体值  
                if (propertyName == "PmSmplInAir2"
                    || propertyName == "PmContainer2"
                    || propertyName == "PmContainerInWater2")
                {
                    if (PmSmplInAir2 != null
                        && PmContainer2 != null
                        && PmContainerInWater2 != null
                        && ((decimal)PmSmplInAir2 - ((decimal)PmContainerInWater2 - (decimal)PmContainer2) != (decimal)0))
                    {
                        PdMaxTheoRelative2 = DataConvert.RoundNumeric(GetdAvgMaxTheoRelative((decimal)PmSmplInAir2, (decimal)PmContainerInWater2, (decimal)PmContainer2), 3);
                    }
                    else
                    {
                        PdMaxTheoRelative2 = null;
                    }
                }
                //最大理论密度1
                //计算条件：最大理论相对密度1
                if (propertyName == "PdMaxTheoRelative1")
                {
                    // This branch is reached only through the nested call made by the
                    // PdMaxTheoRelative1 setter.
                    if (PdMaxTheoRelative1 != null)
                    {
                        // Example: 2.459 × 0.9971 = 2.4518689, which rounds to 2.452.
                        PdMaxTheo1 = DataConvert.RoundNumeric(GetdMaxTheo((decimal)PdMaxTheoRelative1), 3);
                    }
                    else
                    {
                        PdMaxTheo1 = null;
                    }
                }
                //最大理论密度2
                //计算条件：最大理论相对密度2
                if (propertyName == "PdMaxTheoRelative2")
                {
                    if (PdMaxTheoRelative2 != null)
                    {
                        PdMaxTheo2 = DataConvert.RoundNumeric(GetdMaxTheo((decimal)PdMaxTheoRelative2), 3);
                    }
                    else
                    {
                        PdMaxTheo2 = null;
                    }
                }
                //最大理论密度平均值(%)
                //计算条件：最大理论相对密度1 最大理论相对密度2变化
                if (propertyName == "PdMaxTheoRelative1"
                    || propertyName == "PdMaxTheoRelative2")
                {
                    // Only present values are collected, so one missing side leaves a
                    // single-element list for AutoAvg.
                    calcList = new List<decimal>();
                    if (PdMaxTheoRelative1 != null)
                    {
                        calcList.Add((decimal)PdMaxTheoRelative1);
                    }
                    if (PdMaxTheoRelative2 != null)
                    {
                        calcList.Add((decimal)PdMaxTheoRelative2);
                    }

                    wcalc = TestCalculate.AutoAvg(calcList);
                    // The rounding to 3 places is skipped when AutoAvg returns null.
                    PdAvgMaxTheoRelative = wcalc == null ? wcalc : DataConvert.RoundNumeric((decimal)wcalc, 3);
                }
                //理论最大密度平均值
                if (propertyName == "PdMaxTheo1"
                    || propertyName == "PdMaxTheo2")
                {
                    // Clearing first means listeners get an empty message before the check runs,
                    // and again whenever a density changes without exceeding the limit.
                    OverProofInfo = string.Empty;

                    calcList = new List<decimal>();

                    if (PdMaxTheo1 != null)
                    {
                        calcList.Add((decimal)PdMaxTheo1);
                    }
                    if (PdMaxTheo2 != null)
                    {
                        calcList.Add((decimal)PdMaxTheo2);
                    }

                    wcalc = TestCalculate.AutoAvg(calcList);

                    // 超标判定
                    if (calcList.Count == 2)
                    {
                        // Example: 2.452 and 2.465 differ by 0.013, which is above 0.011, so the
                        // average is cleared and MSG1 is shown.
                        decimal wwc = Math.Abs(calcList[0] - calcList[1]);
                        if (IsOverDiff(wwc))
                        {
                            PdAvgMaxTheo = null;
                            OverProofInfo = MSG1;
                        }
                        else
                        {
                            PdAvgMaxTheo = wcalc == null ? wcalc : DataConvert.RoundNumeric((decimal)wcalc, 3);
                        }
                    }
                    else
                    {
                        PdAvgMaxTheo = wcalc == null ? wcalc : DataConvert.RoundNumeric((decimal)wcalc, 3);
                    }

                }

                //MasterEntry用消息更新
                if (propertyName == "OverProofInfo")
                {
                    // RefreshMsg is called only when at least one SetMsg handler is attached.
                    if (null != _setMsg)
                    {
                        _setMsg(OverProofInfo);
                        if (null != RefreshMsg)
                        {
                            RefreshMsg();
                        }

                    }
                }

                // This runs on every handler call, so one mass edit that cascades through the
                // nested setters triggers RefreshData several times.
                if (null != RefreshData)
                {
                    RefreshData();
                }

                // Runs after each recalculation, so IsNullEntry follows the current masses.
                CheckNull();
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {  
            // True only when all six input masses are null. Derived values are ignored, and the
            // plain properties read the same fields as the P setters.
            IsNullEntry = mSmplInAir1 == null && mContainer1 == null && mContainerInWater1 == null && mSmplInAir2 == null && mContainer2 == null && mContainerInWater2 == null;
        }
        public void SetNoNull()
        {
            // The flag lasts only until the next P setter runs CheckNull.
            IsNullEntry = true;
        }
    }
}
