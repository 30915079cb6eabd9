using System;
using Utlity;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 拉伸性能：最大力、最大力伸长率
    /// </summary>
    [Serializable]
    public class Test130101DetailEntry : BaseEntry
    {
        public Test130101DetailEntry() { }

        #region 字段

        /// <summary>
        /// 夹持类型1
        /// </summary>
        public const string STYLE1 = "非纺织品、高密织物";

        /// <summary>
        ///  夹持类型2
        /// </summary>
        public const string STYLE2 = "稀松机织土工织物、土工网、土工格栅或其他松散结构";

        #endregion

        #region 只读属性

        /// <summary>
        /// 组号
        /// </summary>
        private int? _groupid;
        public int? GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        /// <summary>
        /// 试样号
        /// </summary>
        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// 宽度(mm)
        /// </summary>
        private decimal? _width;
        public decimal? Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// 长度(mm)
        /// </summary>
        private decimal? _length;
        public decimal? Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// 试样强力1米(mm)宽度对应KN
        /// </summary>
        private decimal? _smpltensunits1m;
        public decimal? SmplTensUnits1m
        {
            get { return _smpltensunits1m; }
            set { _smpltensunits1m = value; }
        }

        /// <summary>
        /// 测试强力kN/对应测试宽度w
        /// </summary>
        private decimal? _testtensunits;
        public decimal? TestTensUnits
        {
            get { return _testtensunits; }
            set { _testtensunits = value; }
        }

        /// <summary>
        /// 最大力(kN)
        /// </summary>
        private decimal? _maxload;
        public decimal? MaxLoad
        {
            get { return _maxload; }
            set { _maxload = value; }
        }

        /// <summary>
        /// 预张力下伸长(mm)
        /// </summary>
        private decimal? _preloadelon;
        public decimal? PreLoadElon
        {
            get { return _preloadelon; }
            set { _preloadelon = value; }
        }

        /// <summary>
        /// 最大力下伸长量(mm)
        /// </summary>
        private decimal? _maxloadelon;
        public decimal? MaxLoadElon
        {
            get { return _maxloadelon; }
            set { _maxloadelon = value; }
        }

        /// <summary>
        /// 拉伸强力(kN/m)
        /// </summary>
        private decimal? _tensstrth;
        public decimal? TensStrth
        {
            get { return _tensstrth; }
            set { _tensstrth = value; }
        }

        /// <summary>
        /// 伸长率(%)
        /// </summary>
        private decimal? _elonrate;
        public decimal? ElonRate
        {
            get { return _elonrate; }
            set { _elonrate = value; }
        }

        /// <summary>
        /// 2%延伸率(kN)
        /// </summary>
        private decimal? _load2;
        public decimal? Load2
        {
            get { return _load2; }
            set { _load2 = value; }
        }

        /// <summary>
        /// 5%延伸率(kN)
        /// </summary>
        private decimal? _load5;
        public decimal? Load5
        {
            get { return _load5; }
            set { _load5 = value; }
        }

        /// <summary>
        /// 10%延伸率
        /// </summary>
        private decimal? _load10;
        public decimal? Load10
        {
            get { return _load10; }
            set { _load10 = value; }
        }

        /// <summary>
        /// 2%延伸率标称拉伸力(kN/m)
        /// </summary>
        private decimal? _f2;
        public decimal? F2
        {
            get { return _f2; }
            set { _f2 = value; }
        }


        /// <summary>
        /// 5%延伸率标称拉伸力(kN/m)
        /// </summary>
        private decimal? _f5;
        public decimal? F5
        {
            get { return _f5; }
            set { _f5 = value; }
        }


        /// <summary>
        /// 10%延伸率标称拉伸力(kN/m)
        /// </summary>
        private decimal? _f10;
        public decimal? F10
        {
            get { return _f10; }
            set { _f10 = value; }
        }

        #endregion

        #region 输入属性

        /// <summary>
        /// 组号
        /// </summary> 
        public int? PGroupID { get { return _groupid; } set { _groupid = value; OnPropertyChanged("PGroupID"); } }

        /// <summary>
        /// 试样号
        /// </summary> 
        public int? PTestSerial { get { return _testserial; } set { _testserial = value; OnPropertyChanged("PTestSerial"); } }

        /// <summary>
        /// 宽度(mm)
        /// </summary> 
        public decimal? PWidth { get { return _width; } set { _width = value; OnPropertyChanged("PWidth"); } }

        /// <summary>
        /// 长度(mm)
        /// </summary> 
        public decimal? PLength { get { return _length; } set { _length = value; OnPropertyChanged("PLength"); } }

        /// <summary>
        /// 试样强力1米(mm)宽度对应KN
        /// </summary> 
        public decimal? PSmplTensUnits1m { get { return _smpltensunits1m; } set { _smpltensunits1m = value; OnPropertyChanged("PSmplTensUnits1m"); } }

        /// <summary>
        /// 测试强力kN/对应测试宽度w
        /// </summary> 
        public decimal? PTestTensUnits { get { return _testtensunits; } set { _testtensunits = value; OnPropertyChanged("PTestTensUnits"); } }

        /// <summary>
        /// 最大力(kN)
        /// </summary> 
        public decimal? PMaxLoad { get { return _maxload; } set { _maxload = value; OnPropertyChanged("PMaxLoad"); } }

        /// <summary>
        /// 预张力下伸长(mm)
        /// </summary> 
        public decimal? PPreLoadElon { get { return _preloadelon; } set { _preloadelon = value; OnPropertyChanged("PPreLoadElon"); } }

        /// <summary>
        /// 最大力下伸长量(mm)
        /// </summary> 
        public decimal? PMaxLoadElon { get { return _maxloadelon; } set { _maxloadelon = value; OnPropertyChanged("PMaxLoadElon"); } }

        /// <summary>
        /// 拉伸强力(kN/m)
        /// </summary> 
        public decimal? PTensStrth { get { return _tensstrth; } set { _tensstrth = value; OnPropertyChanged("PTensStrth"); } }

        /// <summary>
        /// 伸长率(%)
        /// </summary> 
        public decimal? PElonRate { get { return _elonrate; } set { _elonrate = value; OnPropertyChanged("PElonRate"); } }

        /// <summary>
        /// 2%延伸率(kN)
        /// </summary> 
        public decimal? PLoad2 { get { return _load2; } set { _load2 = value; OnPropertyChanged("PLoad2"); } }

        /// <summary>
        /// 5%延伸率(kN)
        /// </summary> 
        public decimal? PLoad5 { get { return _load5; } set { _load5 = value; OnPropertyChanged("PLoad5"); } }
        
        /// <summary>
        /// 10%延伸率(kN)
        /// </summary> 
        public decimal? PLoad10 { get { return _load10; } set { _load10 = value; OnPropertyChanged("PLoad10"); } }

        /// <summary>
        /// 2%延伸率标称拉伸力(kN/m)
        /// </summary> 
        public decimal? PF2 { get { return _f2; } set { _f2 = value; OnPropertyChanged("PF2"); } }

        /// <summary>
        /// 5%延伸率标称拉伸力(kN/m)
        /// </summary> 
        public decimal? PF5 { get { return _f5; } set { _f5 = value; OnPropertyChanged("PF5"); } }

        /// <summary>
        /// 10%延伸率标称拉伸力(kN/m)
        /// </summary> 
        public decimal? PF10 { get { return _f10; } set { _f10 = value; OnPropertyChanged("PF10"); } }
        #endregion
        #region 隐藏属性

        /// <summary>
        /// 夹持类型
        /// </summary>
        private string _clamtype = STYLE1;
        public string ClamType
        {
            get { return _clamtype; }
            set { _clamtype = value; }
        }

        /// <summary>
        /// 夹持类型
        /// </summary>
        public string PClamType { get { return _clamtype; } set { _clamtype = value; OnPropertyChanged("PClamType"); } }

        /// <summary>
        /// C值
        /// </summary>
        private decimal? _c;
        public decimal? C
        {
            get { return _c; }
            set { _c = value; }
        }

        /// <summary>
        /// C值
        /// </summary>
        public decimal? PC { get { return _c; } set { _c = value; OnPropertyChanged("PC"); } }

        #endregion

        #region 函数
        /// <summary>
        /// 算1/宽度
        /// </summary>
        public Func<decimal, decimal> GetC1 = (arg1) =>
        {
            return 1000 / arg1;
        };

        /// <summary>
        /// 算强力/对应宽度1米
        /// </summary>
        public Func<decimal, decimal, decimal> GetC2 = (arg1, arg2) =>
        {
            return arg1 / arg2;
        };

        /// <summary>
        /// 算拉伸强力
        /// </summary>
        public Func<decimal, decimal, decimal> GetTensStrth = (arg1, arg2) =>
        {
            return arg1 * arg2;
        };

        /// <summary>
        /// 算伸长率
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetElonRate = (arg1, arg2, arg3) =>
        {
            return arg1 / (arg2 + arg3) * 100;
        };
        #endregion
        /// <summary>
        /// Works out the scale factor C that turns a measured force in kN into a force per metre of
        /// width, chosen by the clamping type. With STYLE1, C is 1000/width; otherwise C is the
        /// per-metre strength divided by the tested strength. When an input is missing or a divisor
        /// is zero, C is cleared to null rather than left stale, so the values that depend on it
        /// clear as well.
        /// </summary>
        public void SetC()
        {
            //非纺织品 高密度织物
            if (this.PClamType == STYLE1)
            {
                // Width is checked against zero before dividing, because decimal division by zero
                // throws DivideByZeroException. Example: a width of 50 gives C = 20.
                if (PWidth != null && PWidth != 0)
                {
                    this.PC = GetC1(PWidth.Value);
                }
                else
                {
                    this.PC = null;
                }
            }
            //稀松机织土工织物 土工网 土工格 
            else
            {
                // Only the divisor is checked against zero. A per-metre strength of zero gives C =
                // 0, not null, which then sets every derived force to 0.
                if (PSmplTensUnits1m != null && PTestTensUnits != null && PTestTensUnits != 0)
                {
                    this.PC = GetC2(PSmplTensUnits1m.Value, PTestTensUnits.Value);
                }
                else
                {
                    this.PC = null;
                }
            }
        }

        /// <summary>
        /// 重写计算方法
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // Setting a P-property raises a change notification and feeds back into this method,
            // so one input can cascade: setting PWidth runs SetC, setting PC reruns the PC
            // branches below, and those set PTensStrth and PF2/PF5/PF10.
            try
            {
                // PMaxLoad and PLoad2/5/10 do not feed into C, yet they still trigger SetC here.
                // The result is harmless, because SetC only rewrites C from the same inputs.
                if (propertyName == "PClamType" || propertyName == "PMaxLoad" || propertyName == "PWidth" || propertyName == "PSmplTensUnits1m" || propertyName == "PTestTensUnits" || propertyName == "PLoad2" || propertyName == "PLoad5" || propertyName == "PLoad10")
                {
                    // SetC assigns PC, so the PC branches below run again through that
                    // notification, whether or not this call's propertyName matches them.
                    SetC();
                }

                if (propertyName == "PMaxLoad" || propertyName == "PC")
                {
                    if (PMaxLoad != null && PC != null)
                    {
                        // Tensile strength is max load times C, rounded to 3 significant figures.
                        // Example: 1.234 kN with C = 20 gives 24.68, which rounds to 24.7.
                        PTensStrth = DataConvert.RoundNumricEffective(GetTensStrth(PMaxLoad.Value, PC.Value),3);

                    }
                    else
                    {
                        PTensStrth = null;
                    }
                }
                if (propertyName == "PMaxLoadElon" || propertyName == "PLength" || propertyName == "PPreLoadElon")
                {
                    // The length plus the pre-tension elongation is the divisor, so their sum must
                    // not be zero.
                    if (PMaxLoadElon != null && PLength != null && PPreLoadElon != null && PLength + PPreLoadElon != 0)
                    {
                        // Elongation rate = elongation at max load / (length + pre-tension
                        // elongation) × 100, rounded to 1 decimal place. Example: 20 / (100 + 2) ×
                        // 100 = 19.6.
                        PElonRate = DataConvert.RoundNumeric(GetElonRate(PMaxLoadElon.Value, PLength.Value, PPreLoadElon.Value), 1);

                    }
                    else
                    {
                        PElonRate = null;
                    }
                }

                if (propertyName == "PLoad2" || propertyName == "PC")
                {
                    if (PLoad2 != null && PC != null)
                    {
                        // F2, F5 and F10 use the same product with C as tensile strength, each
                        // with its own load reading.
                        PF2 = DataConvert.RoundNumricEffective(GetTensStrth(PLoad2.Value, PC.Value),3);
                    }
                    else
                    {
                        PF2 = null;
                    }
                }
                if (propertyName == "PLoad5" || propertyName == "PC")
                {
                    if (PLoad5 != null && PC != null)
                    {
                        PF5 = DataConvert.RoundNumricEffective(GetTensStrth(PLoad5.Value, PC.Value),3);
                    }
                    else
                    {
                        PF5 = null;
                    }
                }
                if (propertyName == "PLoad10" || propertyName == "PC")
                {
                    if (PLoad10 != null && PC != null)
                    {
                        PF10 = DataConvert.RoundNumricEffective(GetTensStrth(PLoad10.Value, PC.Value),3);
                    }
                    else
                    {
                        PF10 = null;
                    }
                }
                // RefreshData runs once, after every derived field has been written, so a listener
                // sees a consistent set. It is skipped when no handler is attached.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                // Rethrowing with `throw ex` resets the stack trace, which is why the full trace
                // is written to the log before the rethrow.
                throw ex;
            }
        }
    }
}
