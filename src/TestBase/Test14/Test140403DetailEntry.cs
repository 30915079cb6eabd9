/*
 * Holds one specimen row of a wide-strip tensile test and derives its strength values from the
 * measured loads. Inputs and results share private fields exposed through plain properties and
 * notifying P properties. OnValueChangedCals, given the name of a changed P property, first
 * refreshes the coefficient C through SetC. It then recomputes the tensile strength and the 2 %, 5
 * % and 10 % strengths as load times C, and the elongation rate from the elongation readings. The
 * formulas live in public Func fields, and each result whose inputs are missing, or would need a
 * division by zero, is set to null.
 */
using System;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 沿宽条带法实验数据类
    /// </summary>
    [Serializable]
    public class Test140403DetailEntry : BaseEntry
    {
        // Fields...
        private int? _groupid;
        private int? _testserial;
        private decimal? _width;
        private decimal? _length;
        private decimal? _smpltensunits1m;
        private decimal? _testtensunits;
        private decimal? _maxload;
        private decimal? _preloadelon;
        private decimal? _maxloadelon;
        /// <summary>
        /// The results stored from here on are overwritten in OnValueChangedCals whenever one of
        /// their inputs changes, so a value set on them directly lasts only until the next
        /// recalculation.
        /// </summary>
        private decimal? _tensstrth;
        private decimal? _elonrate;
        private decimal? _load2;
        private decimal? _load5;
        private decimal? _load10;
        private decimal? _f2;
        private decimal? _f5;
        private decimal? _f10;
        /// <summary>
        /// Defaults to STYLE1, so a new row computes C from the width until the clamp type is
        /// changed.
        /// </summary>
        private string _clamtype = Test140403DetailEntry.STYLE1;
        /// <summary>
        /// Stays null until SetC finds usable inputs, and while it is null every strength result is
        /// null too.
        /// </summary>
        private decimal? _c;

        /// <summary>
        /// 组号
        /// </summary>
        public int? GroupID
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }
        /// <summary>
        /// 试样序号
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
        /// 试样宽度或条带宽度/mm
        /// </summary>
        public decimal? Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }
        /// <summary>
        /// 实验长度/mm
        /// </summary>
        public decimal? Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }
        /// <summary>
        /// 试样的线密度或面密度/（tex/mg）
        /// </summary>
        public decimal? SmplTensUnits1m
        {
            get
            {
                return _smpltensunits1m;
            }
            set
            {
                _smpltensunits1m = value;
            }
        }
        /// <summary>
        /// 试验线密度或面密度/（tex/mg）
        /// </summary>
        public decimal? TestTensUnits
        {
            get
            {
                return _testtensunits;
            }
            set
            {
                _testtensunits = value;
            }
        }
        /// <summary>
        /// 最大负荷/kn（国际单位）
        /// </summary>
        public decimal? MaxLoad
        {
            get
            {
                return _maxload;
            }
            set
            {
                _maxload = value;
            }
        }
        /// <summary>
        /// 设定负荷下伸长/mm
        /// </summary>
        public decimal? PreLoadElon
        {
            get
            {
                return _preloadelon;
            }
            set
            {
                _preloadelon = value;
            }
        }
        /// <summary>
        /// 最大负荷下伸长/mm
        /// </summary>
        public decimal? MaxLoadElon
        {
            get
            {
                return _maxloadelon;
            }
            set
            {
                _maxloadelon = value;
            }
        }
        /// <summary>
        /// 抗拉强力/KN/m（国际单位）
        /// </summary>
        public decimal? TensStrth
        {
            get
            {
                return _tensstrth;
            }
            set
            {
                _tensstrth = value;
            }
        }
        /// <summary>
        /// 断裂伸长率/%
        /// </summary>
        public decimal? ElonRate
        {
            get
            {
                return _elonrate;
            }
            set
            {
                _elonrate = value;
            }
        }
        /// <summary>
        /// 伸长2%时的负荷/kn+
        /// </summary>
        public decimal? Load2
        {
            get
            {
                return _load2;
            }
            set
            {
                _load2 = value;
            }
        }
        /// <summary>
        /// 伸长5%时的负荷/kn+
        /// </summary>
        public decimal? Load5
        {
            get
            {
                return _load5;
            }
            set
            {
                _load5 = value;
            }
        }
        /// <summary>
        /// 伸长10%时的负荷/kn+
        /// </summary>
        public decimal? Load10
        {
            get
            {
                return _load10;
            }
            set
            {
                _load10 = value;
            }
        }
        /// <summary>
        /// 绝对强力/kn（国际单位）
        /// </summary>
        public decimal? F2
        {
            get
            {
                return _f2;
            }
            set
            {
                _f2 = value;
            }
        }
        /// <summary>
        /// 绝对强力/kn（国际单位）
        /// </summary>
        public decimal? F5
        {
            get
            {
                return _f5;
            }
            set
            {
                _f5 = value;
            }
        }
        /// <summary>
        /// 绝对强力/kn（国际单位）
        /// </summary>
        public decimal? F10
        {
            get
            {
                return _f10;
            }
            set
            {
                _f10 = value;
            }
        }
        /// <summary>
        /// 试样夹持材质类型
        /// </summary>
        public string ClamType
        {
            get
            {
                return _clamtype;
            }
            set
            {
                _clamtype = value;
            }
        }
        /// <summary>
        /// 计算抗拉强度的系数
        /// </summary>
        public decimal? C
        {
            get
            {
                return _c;
            }
            set
            {
                _c = value;
            }
        }

        // Properties...

        /// <summary>
        /// 组号
        /// </summary>
        public int? PGroupID
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
                // OnValueChangedCals compares against these same name strings, so each string must
                // stay identical to its property name for its recalculation to run.
                OnPropertyChanged("PGroupID");
            }
        }
        /// <summary>
        /// 试样序号
        /// </summary>
        public int? PTestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
                OnPropertyChanged("PTestSerial");
            }
        }
        /// <summary>
        /// 试样宽度或条带宽度/mm
        /// </summary>
        public decimal? PWidth
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                OnPropertyChanged("PWidth");
            }
        }
        /// <summary>
        /// 实验长度/mm
        /// </summary>
        public decimal? PLength
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
                OnPropertyChanged("PLength");
            }
        }
        /// <summary>
        /// 试样的线密度或面密度/（tex/mg）
        /// </summary>
        public decimal? PSmplTensUnits1m
        {
            get
            {
                return _smpltensunits1m;
            }
            set
            {
                _smpltensunits1m = value;
                OnPropertyChanged("PSmplTensUnits1m");
            }
        }
        /// <summary>
        /// 试验线密度或面密度/（tex/mg）
        /// </summary>
        public decimal? PTestTensUnits
        {
            get
            {
                return _testtensunits;
            }
            set
            {
                _testtensunits = value;
                OnPropertyChanged("PTestTensUnits");
            }
        }
        /// <summary>
        /// 最大负荷/kn（国际单位）
        /// </summary>
        public decimal? PMaxLoad
        {
            get
            {
                return _maxload;
            }
            set
            {
                _maxload = value;
                OnPropertyChanged("PMaxLoad");
            }
        }
        /// <summary>
        /// 设定负荷下伸长/mm
        /// </summary>
        public decimal? PPreLoadElon
        {
            get
            {
                return _preloadelon;
            }
            set
            {
                _preloadelon = value;
                OnPropertyChanged("PPreLoadElon");
            }
        }
        /// <summary>
        /// 最大负荷下伸长/mm
        /// </summary>
        public decimal? PMaxLoadElon
        {
            get
            {
                return _maxloadelon;
            }
            set
            {
                _maxloadelon = value;
                OnPropertyChanged("PMaxLoadElon");
            }
        }
        /// <summary>
        /// 抗拉强力/KN/m（国际单位）
        /// </summary>
        public decimal? PTensStrth
        {
            get
            {
                return _tensstrth;
            }
            set
            {
                _tensstrth = value;
                OnPropertyChanged("PTensStrth");
            }
        }
        /// <summary>
        /// 断裂伸长率/%
        /// </summary>
        public decimal? PElonRate
        {
            get
            {
                return _elonrate;
            }
            set
            {
                _elonrate = value;
                OnPropertyChanged("PElonRate");
            }
        }
        /// <summary>
        /// 伸长2%时的负荷/kn+
        /// </summary>
        public decimal? PLoad2
        {
            get
            {
                return _load2;
            }
            set
            {
                _load2 = value;
                OnPropertyChanged("PLoad2");
            }
        }
        /// <summary>
        /// 伸长5%时的负荷/kn+
        /// </summary>
        public decimal? PLoad5
        {
            get
            {
                return _load5;
            }
            set
            {
                _load5 = value;
                OnPropertyChanged("PLoad5");
            }
        }
        /// <summary>
        /// 伸长10%时的负荷/kn+
        /// </summary>
        public decimal? PLoad10
        {
            get
            {
                return _load10;
            }
            set
            {
                _load10 = value;
                OnPropertyChanged("PLoad10");
            }
        }
        /// <summary>
        /// 绝对强力/kn（国际单位）
        /// </summary>
        public decimal? PF2
        {
            get
            {
                return _f2;
            }
            set
            {
                _f2 = value;
                OnPropertyChanged("PF2");
            }
        }
        /// <summary>
        /// 绝对强力/kn（国际单位）
        /// </summary>
        public decimal? PF5
        {
            get
            {
                return _f5;
            }
            set
            {
                _f5 = value;
                OnPropertyChanged("PF5");
            }
        }
        /// <summary>
        /// 绝对强力/kn（国际单位）
        /// </summary>
        public decimal? PF10
        {
            get
            {
                return _f10;
            }
            set
            {
                _f10 = value;
                OnPropertyChanged("PF10");
            }
        }
        /// <summary>
        /// 试样夹持材质类型
        /// </summary>
        public string PClamType
        {
            get
            {
                return _clamtype;
            }
            set
            {
                _clamtype = value;
                OnPropertyChanged("PClamType");
            }
        }
        /// <summary>
        /// 计算抗拉强度的系数
        /// </summary>
        public decimal? PC
        {
            get
            {
                return _c;
            }
            set
            {
                _c = value;
                // OnValueChangedCals treats "PC" as the trigger for PTensStrth, PF2, PF5 and PF10,
                // so a change under that name refreshes all four from the new coefficient.
                OnPropertyChanged("PC");
            }
        }
        /// <summary>
        /// 非纺织品区分值
        /// </summary>
        public const string STYLE1 = "非纺织品、高密织物";
        /// <summary>
        /// 纺织品区分值
        /// </summary>
        public const string STYLE2 = "稀松机织土工织物、土工网、土工格栅或其他松散结构";

        // Functions...

        /// <summary>
        /// 取计算抗拉强度的系数1
        /// </summary>
        public Func<decimal, decimal> GetC1 = (arg1) =>
        {
            // Throws DivideByZeroException for zero, so SetC checks the width before calling. With
            // a width of 50 mm, C is 20 (per metre).
            return 1000 / arg1;
        };
        /// <summary>
        /// 计算抗拉强度的系数2
        /// </summary>
        public Func<decimal, decimal, decimal> GetC2 = (arg1, arg2) =>
        {
            // Has no zero check of its own; SetC calls it only with a non-null, non-zero test
            // density. Example: sample density 300 over test density 150 gives C = 2.
            return arg1 / arg2;
        };
        /// <summary>
        /// 计算抗拉强度
        /// </summary>
        public Func<decimal, decimal, decimal> GetTensStrth = (arg1,arg2)=>
        {
            // Load times C; with a maximum load of 10 and C of 20 the result is 200 before
            // rounding.
            return arg1 * arg2;
        };
        /// <summary>
        /// 计算最大负荷下伸长率
        /// </summary>
        public Func<decimal, decimal, decimal, decimal> GetElonRate = (arg1,arg2,arg3) =>
        {
            // Maximum-load elongation as a percentage of gauge length plus pre-load elongation;
            // the division is done before multiplying by 100, and the caller rules out a zero sum.
            return arg1/(arg2+arg3)*100;
        };

        /// <summary>
        /// 计算C系数
        /// </summary>
        public void SetC()
        {
            // Only the exact STYLE1 string selects the width formula; STYLE2, null, or any other
            // text uses the density ratio.
            if(this.PClamType == STYLE1)
            {
                // A null or zero width stores null in PC, which the strength branches then turn
                // into null results.
                if(this.PWidth != null && this.PWidth != 0)
                {
                    this.PC = this.GetC1(this.PWidth.Value);
                }
                else
                {
                    this.PC = null;
                }
            }
            else
            {
                // The sample density may be zero, giving C = 0, but the test density must be
                // non-null and non-zero because it is the divisor.
                if(this.PSmplTensUnits1m != null 
                    && this.PTestTensUnits != null && this.PTestTensUnits != 0)
                {
                    this.PC = this.GetC2(this.PSmplTensUnits1m.Value,
                        this.PTestTensUnits.Value);
                }
                else
                {
                    this.PC = null;
                }
            }
        }

        /// <summary>
        /// 监控属性变化后引起其他属性变化
        /// </summary>
        /// <param name="propertyName">属性变化的名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // 计算抗拉强度的系数C
                if (propertyName == "PClamType" || propertyName == "PMaxLoad" 
                    || propertyName == "PWidth" || propertyName == "PSmplTensUnits1m"
                    || propertyName == "PTestTensUnits" || propertyName == "PLoad2"
                    || propertyName == "PLoad5" || propertyName == "PLoad10")
                {
                    // The trigger list also covers PMaxLoad and the three load readings, so C is
                    // refreshed before the branches below read it in this same call.
                    this.SetC();
                }

                // 计算抗拉强力
                if (propertyName == "PMaxLoad" || propertyName == "PC")
                {
                    // 最大负荷
                    if (this.PMaxLoad != null && this.PC != null)
                    {
                       // Strength is maximum load times C, passed to RoundNumricEffective with 3;
                       // if the load or C is missing, PTensStrth is set to null.
                       this.PTensStrth  = Utlity.DataConvert.RoundNumricEffective(this.GetTensStrth(this.PMaxLoad.Value,this.PC.Value),3);
                    }
                    else
                    {
                        this.PTensStrth = null;
                    }
                }

                // 计算断裂伸长率
                if (propertyName == "PMaxLoadElon"|| propertyName == "PLength" || propertyName == "PPreLoadElon")
                {
                    // The sum check guards GetElonRate against a zero divisor; the && order
                    // ensures it is evaluated only after all three values are known to be
                    // non-null.
                    if (this.PMaxLoadElon != null && this.PLength != null && this.PPreLoadElon != null
                        && (this.PLength + this.PPreLoadElon ) != 0)
                    {
                        // Example: PMaxLoadElon 15, PLength 100 and PPreLoadElon 0 give 15 / 100 *
                        // 100 = 15, which RoundNumeric then handles with 1.
                        this.PElonRate = Utlity.DataConvert.RoundNumeric(this.GetElonRate(this.PMaxLoadElon.Value, this.PLength.Value,this.PPreLoadElon.Value), 1);
                    }
                    else
                    {
                        this.PElonRate = null;
                    }
                }

                // 计算伸长2%的绝对强力
                if (propertyName == "PLoad2" || propertyName == "PC")
                {
                    if (this.PLoad2 != null && this.PC != null)
                    {
                        // F2, F5 and F10 reuse GetTensStrth, the same load-times-C product as
                        // tensile strength, each with its own load reading; a Load2 of 1.5 with C
                        // of 20 gives 30 before rounding.
                        this.PF2 = Utlity.DataConvert.RoundNumricEffective(this.GetTensStrth(this.PLoad2.Value, this.PC.Value), 3);
                    }
                    else
                    {
                        this.PF2 = null;
                    }
                }

                // 计算伸长5%的绝对强力
                if (propertyName == "PLoad5" || propertyName == "PC")
                {
                    if (this.PLoad5 != null && this.PC != null)
                    {
                        this.PF5 = Utlity.DataConvert.RoundNumricEffective(this.GetTensStrth(this.PLoad5.Value, this.PC.Value), 3);
                    }
                    else
                    {
                        this.PF5 = null;
                    }
                }

                // 计算伸长10%的绝对强力
                if (propertyName == "PLoad10" || propertyName == "PC")
                {
                    if (this.PLoad10 != null && this.PC != null)
                    {
                        this.PF10 = Utlity.DataConvert.RoundNumricEffective(this.GetTensStrth(this.PLoad10.Value, this.PC.Value), 3);
                    }
                    else
                    {
                        this.PF10 = null;
                    }
                }

                // 回调控件刷新数据
                if (RefreshData != null)
                {
                    // Invoked on every call that does not throw, even when propertyName matched
                    // none of the branches.
                    RefreshData();
                }
            }
            catch (Exception e)
            {
                // Logs first and then rethrows, so a failing formula still reaches the caller
                // after being recorded.
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
    }
}
