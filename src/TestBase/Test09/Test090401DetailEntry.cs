/*
 * Holds one detail row of the dynamic stability test and keeps its derived values current as the
 * inputs change. Each measured value has two properties over one shared field. The plain one only
 * stores the value. The P-prefixed one stores it and then runs OnDetailPropertyChanged. That
 * handler recomputes PVv from the humidity pair and PDynaStab from the time, count and D(f-t)
 * inputs. It then raises AutoAvg when PDynaStab changes, calls RefreshData and updates IsNullEntry
 * through CheckNull. RefreshData, RefreshMsg and the AutoAvg event are left to the owner to set
 * and are excluded from serialization.
 */
using System;
using Utlity;
using System.Windows.Forms;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 动态稳定系数试验明细1入口
    /// </summary>
    [Serializable()] 
    public class Test090401DetailEntry : BaseEntry
    {
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test090401EntryRefreshData RefreshData;

        /// <summary>
        /// 刷新消息
        /// </summary>
        [NonSerialized]
        public Test090401EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 动态稳定系数
        /// </summary>
        [field: NonSerializedAttribute()]
        public event Test090401EntryAutoAvg AutoAvg;

        /// <summary>
        /// UI是否是Null行对象
        /// </summary>
        private bool isNullEntry;

        /// <summary>
        /// UI是否是Null行对象
        /// </summary>
        public bool IsNullEntry
        {
            get { return isNullEntry; }
            // Only this class sets the flag: the constructor starts it at true, and CheckNull and
            // SetNoNull change it through the field.
            private set { isNullEntry = value; }
        }

        /// <summary>
        /// 样品ID，固定Guid(38)
        /// </summary>
        private int _testdata1id;

        /// <summary>
        /// 测试单ID，固定Guid(32)
        /// </summary>
        private string _testserialid;

        /// <summary>
        /// 顺序号
        /// </summary>
        private int? _testserial;

        /// <summary>
        /// 相对湿度
        /// </summary>
        private Decimal? _dbulkrelative;

        /// <summary>
        /// V/V'
        /// </summary>
        private Decimal? _vv;

        /// <summary>
        /// 戳击次数
        /// </summary>
        private Decimal? _cmachine;

        /// <summary>
        /// 技术法规要求的试样服装的戳击次数
        /// </summary>
        private Decimal? _cspec;

        /// <summary>
        /// t1
        /// </summary>
        private Decimal? _time1;

        /// <summary>
        /// t2
        /// </summary>
        private Decimal? _time2;

        /// <summary>
        /// D(f-t)1
        /// </summary>
        private Decimal? _dfmt1;

        /// <summary>
        /// D(f-t)2
        /// </summary>
        private Decimal? _dfmt2;

        /// <summary>
        /// 动态稳定系数
        /// </summary>
        private Decimal? _dynastab;

        /// <summary>
        /// 标准规考核的服装要求的夹具厚度处在相对湿度65%的环境中所确定的服装戳击次数。
        /// </summary>
        private Decimal? _dspecmaxtheorelative;

        /// <summary>
        /// 样品ID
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
        /// 测试单ID，固定Guid(32)
        /// </summary>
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
        /// 顺序号
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }

            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 相对湿度
        /// </summary>
        public Decimal? dBulkRelative
        {
            get
            {
                return _dbulkrelative;
            }

            set
            {
                // Writes the same field as PdBulkRelative but runs no recalculation, refresh or
                // null check, so Vv and IsNullEntry stay as they were; every plain property here
                // pairs with a P-property in the same way.
                _dbulkrelative = value;
            }
        }

        /// <summary>
        /// V/V'
        /// </summary>
        public Decimal? Vv
        {
            get
            {
                return _vv;
            }

            set
            {
                _vv = value;
            }
        }

        /// <summary>
        /// 戳击次数
        /// </summary>
        public Decimal? Cmachine
        {
            get
            {
                return _cmachine;
            }

            set
            {
                _cmachine = value;
            }
        }

        /// <summary>
        /// 技术法规要求的试样服装的戳击次数
        /// </summary>
        public Decimal? Cspec
        {
            get
            {
                return _cspec;
            }

            set
            {
                _cspec = value;
            }
        }

        /// <summary>
        /// t1
        /// </summary>
        public Decimal? Time1
        {
            get
            {
                return _time1;
            }

            set
            {
                _time1 = value;
            }
        }

        /// <summary>
        /// t2
        /// </summary>
        public Decimal? Time2
        {
            get
            {
                return _time2;
            }

            set
            {
                _time2 = value;
            }
        }

        /// <summary>
        /// D(f-t)1
        /// </summary>
        public Decimal? Dfmt1
        {
            get
            {
                return _dfmt1;
            }

            set
            {
                _dfmt1 = value;
            }
        }

        /// <summary>
        /// D(f-t)2
        /// </summary>
        public Decimal? Dfmt2
        {
            get
            {
                return _dfmt2;
            }

            set
            {
                _dfmt2 = value;
            }
        }

        /// <summary>
        /// 动态稳定系数
        /// </summary>
        public Decimal? DynaStab
        {
            get
            {
                return _dynastab;
            }

            set
            {
                // Setting DynaStab directly raises no AutoAvg; only an assignment through
                // PDynaStab does.
                _dynastab = value;
            }
        }

        /// <summary>
        /// 相对湿度
        /// </summary>
        public Decimal? PdBulkRelative
        {
            get
            {
                return _dbulkrelative;
            }

            set
            {
                _dbulkrelative = value;
                // OnDetailPropertyChanged recalculates PVv from this value and
                // PdSpecMaxTheoRelative.
                OnDetailPropertyChanged("PdBulkRelative");
            }
        }

        /// <summary>
        /// V/V'
        /// </summary>
        public Decimal? PVv
        {
            get
            {
                return _vv;
            }

            set
            {
                _vv = value;
                // PVv is also assigned from OnDetailPropertyChanged; its name matches no branch
                // there, but it still triggers RefreshData and CheckNull.
                OnDetailPropertyChanged("PVv");
            }
        }

        /// <summary>
        /// 戳击次数
        /// </summary>
        public Decimal? PCmachine
        {
            get
            {
                return _cmachine;
            }

            set
            {
                _cmachine = value;
                OnDetailPropertyChanged("PCmachine");
            }
        }

        /// <summary>
        /// 技术法规要求的试样服装的戳击次数
        /// </summary>
        public Decimal? PCspec
        {
            get
            {
                return _cspec;
            }

            set
            {
                _cspec = value;
                OnDetailPropertyChanged("PCspec");
            }
        }

        /// <summary>
        /// t1
        /// </summary>
        public Decimal? PTime1
        {
            get
            {
                return _time1;
            }

            set
            {
                _time1 = value;
                OnDetailPropertyChanged("PTime1");
            }
        }

        /// <summary>
        /// t2
        /// </summary>
        public Decimal? PTime2
        {
            get
            {
                return _time2;
            }

            set
            {
                _time2 = value;
                OnDetailPropertyChanged("PTime2");
            }
        }

        /// <summary>
        /// D(f-t)1
        /// </summary>
        public Decimal? PDfmt1
        {
            get
            {
                return _dfmt1;
            }

            set
            {
                _dfmt1 = value;
                OnDetailPropertyChanged("PDfmt1");
            }
        }

        /// <summary>
        /// D(f-t)2
        /// </summary>
        public Decimal? PDfmt2
        {
            get
            {
                return _dfmt2;
            }

            set
            {
                _dfmt2 = value;
                OnDetailPropertyChanged("PDfmt2");
            }
        }

        /// <summary>
        /// 动态稳定系数
        /// </summary>
        public Decimal? PDynaStab
        {
            get
            {
                return _dynastab;
            }

            set
            {
                _dynastab = value;
                // Any assignment here, including the one made by the recalculation, is what leads
                // to AutoAvg being raised.
                OnDetailPropertyChanged("PDynaStab");
            }
        }

        /// <summary>
        /// 标准规考核的服装要求的夹具厚度处在相对湿度65%的环境中所确定的服装戳击次数。
        /// </summary>
        public Decimal? dSpecMaxTheoRelative
        {
            get
            {
                return _dspecmaxtheorelative;
            }

            set
            {
                _dspecmaxtheorelative = value;
            }
        }

        /// <summary>
        /// 标准规考核的服装要求的夹具厚度处在相对湿度65%的环境中所确定的服装戳击次数。
        /// </summary>
        public Decimal? PdSpecMaxTheoRelative
        {
            get
            {
                return _dspecmaxtheorelative;
            }

            set
            {
                _dspecmaxtheorelative = value;
                // This value is the divisor of the V/V' formula, so zero or null here makes PVv
                // null.
                OnDetailPropertyChanged("PdSpecMaxTheoRelative");
            }
        }

        /// <summary>
        /// 计算V/V'
        /// </summary>
        private Func<decimal, decimal, decimal> GetVv = delegate(decimal arg1, decimal arg2)
        {
            // Returns the percent by which arg1 falls short of arg2: with arg1 = 50 and arg2 = 200
            // it gives (1 - 0.25) * 100 = 75. arg2 must not be zero, which the caller checks
            // before invoking.
            return (1 - arg1 / arg2) * 100;
        };

        /// <summary>
        /// 动态稳定系数
        /// </summary>
        private AutoDynaStab GetDynaStab = delegate(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5, decimal arg6)
        {
            // Called with (t2, t1, Cmachine, Cspec, Dfmt2, Dfmt1). For t2 = 60, t1 = 45, both
            // counts 1, Dfmt2 = 2 and Dfmt1 = 1, the result is 15 * 42 * 1 * 1 / 1 = 630. Equal
            // last two arguments would divide by zero and throw DivideByZeroException, so the
            // caller guards against that.
            return (arg1 - arg2) * 42 * arg3 * arg4 / (arg5 - arg6);
        };

        /// <summary>
        /// 动态稳定系数计算
        /// </summary>
        private delegate decimal AutoDynaStab(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5, decimal arg6);

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test090401DetailEntry()
        {
            // A new row counts as empty until a P-property edit runs CheckNull.
            IsNullEntry = true;
        }

        /// <summary>
        /// 明细1中单个属性修改事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Only edits to either humidity input recompute V/V'; other names skip this block.
                if (propertyName == "PdBulkRelative" || propertyName == "PdSpecMaxTheoRelative")
                {
                    // Both inputs must be present and the divisor non-zero; otherwise V/V' is
                    // cleared rather than left holding an earlier result.
                    if (PdBulkRelative != null && PdSpecMaxTheoRelative != null
                        && PdSpecMaxTheoRelative != 0
                        )
                    {
                        // The result goes through DataConvert.RoundNumeric with 1 as its second
                        // argument. Assigning through PVv re-enters this method with the name PVv,
                        // which runs RefreshData and CheckNull once more before returning here.
                        PVv =                            DataConvert.RoundNumeric(GetVv(PdBulkRelative.Value, PdSpecMaxTheoRelative.Value), 1);
                    }
                    else
                    {
                        PVv = null;
                    }
                }

                // Any of the six inputs of the dynamic stability formula triggers a recalculation;
                // the humidity fields do not.
                if (propertyName == "PTime2" || propertyName == "PTime1" ||
                    propertyName == "PCmachine" || propertyName == "PCspec" ||
                    propertyName == "PDfmt2" || propertyName == "PDfmt1")
                {
                    // The PDfmt2 - PDfmt1 != 0 check keeps GetDynaStab from dividing by zero; a
                    // missing input or equal D(f-t) values clear PDynaStab instead.
                    if (PTime2 != null && PTime1 != null && PCmachine != null && PCspec != null &&
                        PDfmt2 != null && PDfmt1 != null && PDfmt2 - PDfmt1 != 0
                        )
                    {
                        // RoundNumeric receives 0 as its second argument here. Assigning PDynaStab
                        // re-enters this method, so AutoAvg fires from the nested call before this
                        // outer call reaches RefreshData.
                        PDynaStab =
                            DataConvert.RoundNumeric(GetDynaStab(PTime2.Value, PTime1.Value, PCmachine.Value,
                                                                 PCspec.Value, PDfmt2.Value, PDfmt1.Value), 0);
                    }
                    else
                    {
                        // Clearing also goes through PDynaStab, so the subscriber to AutoAvg is
                        // told about the removed value too.
                        PDynaStab = null;
                    }
                }

                //动态稳定系数修改后，主表和统计纪录计算
                if (propertyName == "PDynaStab")
                {
                    // Raised for every PDynaStab assignment, null or not, and only when a handler
                    // is attached.
                    if (AutoAvg != null)
                    {
                        AutoAvg();
                    }
                }

                // Runs for every P-property edit and again for each nested call from a derived
                // assignment, so one edit can refresh more than once.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                // Runs after each edit so IsNullEntry follows the current inputs.
                CheckNull();
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown. Because the setter writes its field
                // before calling this method, a failure here leaves the new value stored.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 是否为Null类型的行对象
        /// </summary>
        private void CheckNull()
        {
            // A row is empty only when all seven measured inputs are null; dSpecMaxTheoRelative
            // and the derived Vv and DynaStab are not looked at. A row with only Time1 set, for
            // example, is not empty.
            isNullEntry = dBulkRelative == null && Cmachine == null && Cspec == null && Time1 == null && Time2 == null && Dfmt1 == null && Dfmt2 == null;
        }

        /// <summary>
        /// 设置明细项为设置过值的有效行
        /// </summary>
        public void SetNoNull()
        {
            // Sets the flag to true directly; the next P-property edit replaces it with the result
            // of CheckNull.
            isNullEntry = true;
        }
    }
}
