/*
 * Holds the master record of an asphalt mixture Marshall test: the mix inputs, two row lists
 * (gradation rows in DetailEntry, capped at Detail_count, and specimen rows in DetailEntry2), and
 * averaged specimen results. Most values have two properties sharing one backing field. The plain
 * one assigns silently. The P-prefixed one, and a few plain ones, call OnDetailPropertyChanged,
 * which recomputes theoretical maximum relative density, effective relative density Rse, effective
 * asphalt Pbe and mineral percentage Ps, pushes results into every DetailEntry2 row, and then
 * invokes RefreshData. Gradation rows call back AutoDate1 to derive Rsb and Rsa. Specimen rows
 * call back AutoAvg, which averages a column and, for stability and flow, first flags outliers
 * with a k·S rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Utlity;


namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090201Entry : BaseEntry
    {
        /// <summary>
        /// 第一个表格条目数
        /// </summary>
        public const int Detail_count = 12;

        /// <summary>
        /// 第二个表格条目数
        /// </summary>
        public const int Detail2_count = 8;

        /// <summary>
        /// "封装"混合料类型
        /// </summary>
        public const string MixtureNameValue = "沥青玛蹄脂碎石";

        /// <summary>
        /// "封装"沥青类型
        /// </summary>
        public const string AsphTypeValue = "改性沥青";

        /// <summary>
        /// Invoked with no arguments at the end of every OnDetailPropertyChanged pass and after
        /// each row add, remove or clear, so the view can redraw. Every call site checks it for
        /// null first. Because it is NonSerialized it is null after deserialization until it is
        /// reassigned.
        /// </summary>
        [NonSerialized]
        public Test090201EntryRefreshData RefreshData;

        /// <summary>
        /// Not invoked anywhere in this class; it is only handed on to each new row in AddNewRow
        /// and AddNewRow2. Like RefreshData it is excluded from serialization.
        /// </summary>
        [NonSerialized]
        public Test090201EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// 检测K值
        /// </summary>
        private Dictionary<int, decimal> NumAndK;

        /// <summary>
        /// Backing field for TestSerialID; the setter also copies the value onto rows whose own ID
        /// is still blank.
        /// </summary>
        private string _testserialid;

        #region 计算公式

        /// <summary>
        /// 理论最大相对密度（油石比）
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdMaxRelativeTheo1 = (arg1, arg2, arg3) =>
        {
            // Called from AutodMaxRelativeTheoByAsphType with the oil-stone ratio, PRse and
            // PdRelativeAsph, in that order. Example: ratio 5, Rse 2.7, asphalt density 1.03 gives
            // 100/2.7 + 5/1.03 = 37.037 + 4.854 = 41.891, and 105/41.891 ≈ 2.507. The caller
            // checks every divisor before calling.
            return (100 + arg1) / (100 / arg2 + arg1 / arg3);
        };

        /// <summary>
        /// 理论最大相对密度（沥青含量）
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdMaxRelativeTheo2 = (arg1, arg2, arg3) =>
        {
            // Same density from asphalt content instead of ratio: arg1 is the content, arg2 is Rse
            // and arg3 is the asphalt density. Content 4.762 (equal to ratio 5) gives 95.238/2.7 +
            // 4.762/1.03 = 35.273 + 4.623 = 39.897, and 100/39.897 ≈ 2.507, matching the ratio
            // form.
            return 100 / ((100 - arg1) / arg2 + arg1 / arg3);
        };

        /// <summary>
        /// 理论最大相对密度（含纤维稳定剂）
        /// </summary>
        private GetdMaxRelativeTheo GetdMaxRelativeTheo3 = (arg1, arg2, arg3, arg4, arg5) =>
        {
            // Fiber variant: arg1 is the oil-stone ratio, arg2 the fiber dosage, arg3 Rse, arg4
            // the asphalt density and arg5 the fiber density. The term arg2·(100+arg1)/100 scales
            // the dosage onto the aggregate-plus-asphalt mass, and that term appears in both the
            // mass sum and the volume sum. A dosage of 0 reduces this to GetdMaxRelativeTheo1.
            return (100 + arg1 + arg2 * (100 + arg1) / 100) / (100 / arg3 + arg1 / arg4 + arg2 * (100 + arg1) / 100 / arg5);
        };

        /// <summary>
        /// 沥青含量换算油石比
        /// </summary>
        private Func<decimal, decimal> GetOilStone = (arg1) =>
        {
            // Asphalt content to oil-stone ratio: 5 gives 500/95 = 5.263. A content of 100 divides
            // by zero, so AutodMaxRelativeTheoByMixtureName skips conversion for that value.
            return arg1 * 100 / (100 - arg1);
        };

        /// <summary>
        /// 矿料吸水率
        /// </summary>
        private Func<decimal, decimal, decimal> GetWx = (arg1, arg2) =>
        {
            // AutoRse passes PRsb as arg1 and PRsa as arg2. Example: bulk 2.65 and apparent 2.70
            // give (0.37736 − 0.37037)·100 ≈ 0.699. The result is positive when apparent exceeds
            // bulk and zero when they are equal.
            return (1 / arg1 - 1 / arg2) * 100;
        };

        /// <summary>
        /// 沥青吸收系数
        /// </summary>
        private Func<decimal, decimal> GetC = (arg1) =>
        {
            // Quadratic in the value from GetWx. Example: w = 0.699 gives 0.033·0.489 −
            // 0.2936·0.699 + 0.9339 ≈ 0.016 − 0.205 + 0.934 ≈ 0.745.
            return 0.033M * arg1 * arg1 - 0.2936M * arg1 + 0.9339M;
        };

        /// <summary>
        /// 合成矿料有效相对密度
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetRse = (arg1, arg2, arg3) =>
        {
            // Weighted blend with arg1 as the weight on arg2 (apparent) and the remainder on arg3
            // (bulk). With c 0.745, apparent 2.70 and bulk 2.65: 0.745·2.70 + 0.255·2.65 ≈ 2.011 +
            // 0.676 = 2.687.
            return arg1 * arg2 + (1 - arg1) * arg3;
        };

        /// <summary>
        /// 由理论最大相对密度反算合成矿料有效相对密度
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetRse2 = (arg1, arg2, arg3) =>
        {
            // Inverse of GetdMaxRelativeTheo2: arg1 is the asphalt content, arg2 the theoretical
            // density and arg3 the asphalt density. Content 4.762, density 2.5065 and asphalt 1.03
            // give 95.238/(39.897 − 4.623) = 95.238/35.274 ≈ 2.700, which recovers the Rse of the
            // forward example.
            return (100 - arg1) / (100 / arg2 - arg1 / arg3);
        };

        /// <summary>
        /// 油石比换算沥青含量
        /// </summary>
        private Func<decimal, decimal> GetAsph = (arg1) =>
        {
            // Oil-stone ratio to asphalt content: 5 gives 500/105 = 4.762. Callers skip the call
            // when the ratio is −100.
            return arg1 * 100 / (100 + arg1);
        };

        /// <summary>
        /// 被矿料吸收的沥青比例
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetPba = (arg1, arg2, arg3) =>
        {
            // Argument order is Rse, Rsb, asphalt density. Example: 2.687, 2.659 and 1.03 give
            // 0.028·1.03·100/(2.687·2.659) = 2.884/7.145 ≈ 0.404. The result is zero when Rse
            // equals Rsb and negative when Rse is the smaller.
            return (arg1 - arg2) * arg3 * 100 / (arg1 * arg2);
        };

        /// <summary>
        /// 有效沥青含量
        /// </summary>
        private Func<decimal, decimal, decimal> GetPbe = (arg1, arg2) =>
        {
            // arg1 is the asphalt content and arg2 the absorbed percentage from GetPba. With 4.762
            // and 0.404: 4.762 − 0.404/100·95.238 ≈ 4.762 − 0.385 = 4.377.
            return arg1 - arg2 / 100 * (100 - arg1);
        };

        /// <summary>
        /// 矿料占混合料总质量的百分率
        /// </summary>
        private Func<bool, decimal, decimal?> GetPs = (arg1, arg2) =>
        {
            // The flag says whether arg2 is an oil-stone ratio (true) or an asphalt content
            // (false). Either way the result is 100 minus the asphalt content.
            if (arg1)
            {
                // The only null result, and it occurs only for a ratio of −100, where the
                // conversion would divide by zero.
                if (100 + arg2 == 0)
                    return null;
                // Ratio 5: 100 − 500/105 = 100 − 4.762 = 95.238.
                return 100 - arg2 * 100 / (100 + arg2);
            }
            // Content 4.762 gives 95.238 directly, the same as the equivalent ratio above.
            return 100 - arg2;
        };

        #endregion

        /// <summary>
        /// 构造函数，给NumAndK赋值
        /// </summary>
        public Test090201Entry()
        {
            detailEntry = new List<Test090201DetailEntry>();
            detailEntry2 = new List<Test090201DetailEntry2>();
            // k multipliers for SetStar's outlier test, keyed by how many specimens carry a value.
            // Sample sizes outside 3 to 6 have no key, so no row is flagged for them.
            NumAndK = new Dictionary<int, decimal>();
            NumAndK.Add(3, 1.15M);
            NumAndK.Add(4, 1.46M);
            NumAndK.Add(5, 1.67M);
            NumAndK.Add(6, 1.82M);
        }

        /// <summary>
        /// 构造函数，给NumAndK赋值
        /// </summary>
        /// <param name="refreshData"></param>
        /// <param name="refreshMsg"></param>
        public Test090201Entry(Test090201EntryRefreshData refreshData, Test090201EntryShowAvgMessage refreshMsg)
            : this()
        {
            // The chained parameterless constructor has already created both lists and NumAndK
            // before the callbacks are stored.
            RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }

        /// <summary>
        /// 检测序列编号
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }

            set
            {
                // Assigning the ID back-fills every existing row in both lists whose own ID is
                // blank. Rows that already hold an ID keep it, even if it differs from the new
                // one.
                _testserialid = value;
                InitDetailTestSerialID();   //赋值到明细
            }
        }

        /// <summary>
        /// 矿粉类型
        /// </summary>
        private int _admixturetype = 0;

        /// <summary>
        /// 马歇尔试验组数
        /// </summary>
        private int _marshallgrouptype = 0;

        /// <summary>
        /// 最大理论密度测定方法，默认1甲法
        /// </summary>
        private int _dmethod = 0;

        /// <summary>
        /// 理论密度，默认理论计算
        /// </summary>
        private bool _dtheomode = true;

        /// <summary>
        /// 是否参考JTGE-20-2011的要求计算RSb和RSa
        /// </summary>
        private bool _indname = false;

        /// <summary>
        /// 矿粉类型
        /// </summary>
        public int AdmixtureType 
        {
            get
            {
                return _admixturetype;
            }

            set
            {
                // Silent setter: assigning here runs no recalculation, while PAdmixtureType writes
                // the same field and starts the cascade.
                _admixturetype = value;
            }
        }

        /// <summary>
        /// 马歇尔试验组数
        /// </summary>
        public int MarshallGroupType 
        {
            get
            {
                return _marshallgrouptype;
            }

            set
            {
                _marshallgrouptype = value;
            }
        }

        /// <summary>
        /// 最大理论密度测定方法
        /// </summary>
        public int dMethod
        {
            get
            {
                return _dmethod;
            }

            set
            {
                // Writes the same field as PdMethod but neither copies it to DetailEntry2 rows nor
                // clears the wax density.
                _dmethod = value;
            }
        }

        /// <summary>
        /// DCL55-2016新增：蜡的相对密度（d25℃/25℃）
        /// </summary>
        private decimal? _drelativewax;
        public decimal? dRelativeWax
        {
            get
            {
                return _drelativewax;
            }

            set
            {
                // Shares _drelativewax with PdRelativeWax but does not copy the value to
                // DetailEntry2 rows.
                _drelativewax = value;
            }
        }

        /// <summary>
        /// 理论密度
        /// </summary>
        public bool dTheoMode
        {
            get
            {
                return _dtheomode;
            }

            set
            {
                // No recalculation here; only PdTheoMode clears and recomputes the theoretical
                // density.
                _dtheomode = value;
            }
        }

        /// <summary>
        /// 矿料合成毛体积相对密度[d(m)]
        /// </summary>
        private decimal? _dmaxrelativetheo;

        /// <summary>
        /// 矿料合成毛体积相对密度[d(m)]
        /// </summary>
        public decimal? dMaxRelativeTheo
        {
            get
            {
                return _dmaxrelativetheo;
            }

            set
            {
                // Writes the shared field without copying it to rows or re-deriving Rse;
                // PdMaxRelativeTheo does both.
                _dmaxrelativetheo = value;
            }
        }

        /// <summary>
        /// 沥青的相对密度[d(b)]
        /// </summary>
        private decimal? _drelativeasph;

        /// <summary>
        /// 沥青的相对密度[d(b)]
        /// </summary>
        public decimal? dRelativeAsph
        {
            get
            {
                return _drelativeasph;
            }

            set
            {
                _drelativeasph = value;
                // Notifying with the plain name only reaches the AutoPbe branch, fed with the
                // unrounded plain values. No rows are updated and neither Rse nor the density is
                // recomputed, unlike PdRelativeAsph.
                OnDetailPropertyChanged("dRelativeAsph");
            }
        }

        /// <summary>
        /// 是否参考JTGE-20-2011的要求计算RSb和RSa
        /// </summary>
        public bool IndName
        {
            get
            {
                return _indname;
            }

            set
            {
                _indname = value;
                // The plain name reaches AutoPbe and AutoPs with the plain values. The density and
                // Rse branches listen only for PIndName.
                OnDetailPropertyChanged("IndName");
            }
        }

        /// <summary>
        /// 油石比或者油分含量
        /// </summary>
        private decimal? _oilstoneorasph;

        /// <summary>
        /// 油石比或者油分含量
        /// </summary>
        public decimal? OilStoneOrAsph
        {
            get
            {
                return _oilstoneorasph;
            }

            set
            {
                _oilstoneorasph = value;
                // Like IndName, this reaches only AutoPbe and AutoPs with the plain values.
                OnDetailPropertyChanged("OilStoneOrAsph");
            }
        }

        /// <summary>
        /// α矿料油膜厚度计算系数
        /// </summary>
        private decimal? _rsa;

        /// <summary>
        /// α矿料油膜厚度计算系数
        /// </summary>
        public decimal? Rsa
        {
            get
            {
                return _rsa;
            }

            set
            {
                // Silent setter: unlike Rsb, changing Rsa directly recomputes nothing.
                _rsa = value;
            }
        }

        /// <summary>
        /// β矿料油膜厚度计算系数
        /// </summary>
        private decimal? _rsb;

        /// <summary>
        /// β矿料油膜厚度计算系数
        /// </summary>
        public decimal? Rsb
        {
            get
            {
                return _rsb;
            }

            set
            {
                _rsb = value;
                // The plain name reaches only AutoPbe. AutoRse listens for PRsb, so Rse is not
                // re-derived from this assignment.
                OnDetailPropertyChanged("Rsb");
            }
        }

        /// <summary>
        /// 合成理论矿料质量
        /// </summary>
        private decimal? _rse;

        /// <summary>
        /// 合成理论矿料质量
        /// </summary>
        public decimal? Rse
        {
            get
            {
                return _rse;
            }

            set
            {
                _rse = value;
                // Reaches only AutoPbe; the density branches listen for PRse.
                OnDetailPropertyChanged("Rse");
            }
        }

        /// <summary>
        /// 纤维稳定剂
        /// </summary>
        private string _fiberstabilizer;

        /// <summary>
        /// 纤维稳定剂
        /// </summary>
        public string FiberStabilizer
        {
            get
            {
                return _fiberstabilizer;
            }

            set
            {
                _fiberstabilizer = value;
            }
        }

        /// <summary>
        /// 纤维稳定剂的相对密度
        /// </summary>
        private decimal? _drelafiberstabilizer;

        /// <summary>
        /// 纤维稳定剂的相对密度
        /// </summary>
        public decimal? dRelaFiberStabilizer
        {
            get
            {
                return _drelafiberstabilizer;
            }

            set
            {
                _drelafiberstabilizer = value;
            }
        }

        /// <summary>
        /// 纤维稳定剂掺量
        /// </summary>
        private decimal? _fiberstabilizerusage;

        /// <summary>
        /// 纤维稳定剂掺量
        /// </summary>
        public decimal? FiberStabilizerUsage
        {
            get
            {
                return _fiberstabilizerusage;
            }

            set
            {
                _fiberstabilizerusage = value;
            }
        }

        /// <summary>
        /// 拌合温度
        /// </summary>
        private decimal? _mixingt;

        /// <summary>
        /// 拌合温度
        /// </summary>
        public decimal? MixingT
        {
            get
            {
                return _mixingt;
            }

            set
            {
                _mixingt = value;
            }
        }

        /// <summary>
        /// 成型温度
        /// </summary>
        private decimal? _tcomp;

        /// <summary>
        /// 成型温度
        /// </summary>
        public decimal? Tcomp
        {
            get
            {
                return _tcomp;
            }

            set
            {
                _tcomp = value;
            }
        }

        /// <summary>
        /// 击实次数(次)
        /// </summary>
        private int? _comptimes;

        /// <summary>
        /// 击实次数(次)
        /// </summary>
        public int? CompTimes
        {
            get
            {
                return _comptimes;
            }

            set
            {
                _comptimes = value;
            }
        }

        /// <summary>
        /// 毛体积平均值
        /// </summary>
        private decimal? _davgactual;

        /// <summary>
        /// 毛体积平均值
        /// </summary>
        public decimal? dAvgActual
        {
            get
            {
                return _davgactual;
            }

            set
            {
                _davgactual = value;
            }
        }

        /// <summary>
        /// 空隙率平均值
        /// </summary>
        private decimal? _avgvv;

        /// <summary>
        /// 空隙率平均值
        /// </summary>
        public decimal? AvgVv
        {
            get
            {
                return _avgvv;
            }

            set
            {
                _avgvv = value;
            }
        }

        /// <summary>
        /// 饱和度平均值
        /// </summary>
        private decimal? _avgva;

        /// <summary>
        /// 饱和度平均值
        /// </summary>
        public decimal? AvgVa
        {
            get
            {
                return _avgva;
            }

            set
            {
                _avgva = value;
            }
        }

        /// <summary>
        /// 矿料间隙率平均值
        /// </summary>
        private decimal? _avgvma;

        /// <summary>
        /// 矿料间隙率平均值
        /// </summary>
        public decimal? AvgVMA
        {
            get
            {
                return _avgvma;
            }

            set
            {
                _avgvma = value;
            }
        }

        /// <summary>
        /// 有效沥青饱和度平均值
        /// </summary>
        private decimal? _avgvfa;

        /// <summary>
        /// 有效沥青饱和度平均值
        /// </summary>
        public decimal? AvgVFA
        {
            get
            {
                return _avgvfa;
            }

            set
            {
                _avgvfa = value;
            }
        }

        /// <summary>
        /// 稳定度平均值
        /// </summary>
        private decimal? _avgstab;

        /// <summary>
        /// 稳定度平均值
        /// </summary>
        public decimal? AvgStab
        {
            get
            {
                return _avgstab;
            }

            set
            {
                _avgstab = value;
            }
        }

        /// <summary>
        /// 流值平均值
        /// </summary>
        private decimal? _avgflow;

        /// <summary>
        /// 流值平均值
        /// </summary>
        public decimal? AvgFlow
        {
            get
            {
                return _avgflow;
            }

            set
            {
                _avgflow = value;
            }
        }

        /// <summary>
        /// 马歇尔模数平均值
        /// </summary>
        private decimal? _avgmarshallmodulus;

        /// <summary>
        /// 马歇尔模数平均值
        /// </summary>
        public decimal? AvgMarshallModulus
        {
            get
            {
                return _avgmarshallmodulus;
            }

            set
            {
                _avgmarshallmodulus = value;
            }
        }

        /// <summary>
        /// 浸水残留稳定度平均值
        /// </summary>
        private decimal? _avgstab48;
        /// <summary>
        /// 浸水残留稳定度平均值
        /// </summary>
        public decimal? AvgStab48 { get { return _avgstab48; } set { _avgstab48 = value; } }

        /// <summary>
        /// 浸水残留总稳定度平均值
        /// </summary>
        private decimal? _avgresistab48;
        /// <summary>
        /// 浸水残留总稳定度平均值
        /// </summary>
        public decimal? AvgResiStab48 { get { return _avgresistab48; } set { _avgresistab48 = value; } }


        #region 自动计算

        /// <summary>
        /// 矿粉类型
        /// </summary>
        public int PAdmixtureType 
        {
            get
            {
                return _admixturetype;
            }

            set
            {
                _admixturetype = value;
                // Always reruns AutodMaxRelativeTheo and AutoRse. A non-zero type switches the
                // density to the fiber formula and Rse to the Rsa/Rsb formula.
                OnDetailPropertyChanged("PAdmixtureType");
            }
        }

        /// <summary>
        /// 马歇尔试验组数
        /// </summary>
        public int PMarshallGroupType 
        {
            get
            {
                return _marshallgrouptype;
            }

            set
            {
                // No notification; the value is only copied onto rows created later by AddNewRow
                // and AddNewRow2.
                _marshallgrouptype = value;
            }
        }

        /// <summary>
        /// 最大理论密度测定方法
        /// </summary>
        public int PdMethod
        {
            get
            {
                return _dmethod;
            }

            set
            {
                _dmethod = value;
                // Rows receive the new method first. The cascade then clears the wax density, and
                // with it every row's copy, for any method value other than 2.
                SetPdMethod();
                OnDetailPropertyChanged("PdMethod");
            }
        }

        /// <summary>
        /// DCL55-2016新增：蜡的相对密度（d25℃/25℃）
        /// </summary>
        public decimal? PdRelativeWax
        {
            get
            {
                return this._drelativewax;
            }

            set
            {
                this._drelativewax = value;
                // Copies the value into every DetailEntry2 row but starts no recalculation and no
                // RefreshData call of its own.
                this.SetPdRelativeWax();
            }
        }

        /// <summary>
        /// 理论密度
        /// </summary>
        public bool PdTheoMode
        {
            get
            {
                return _dtheomode;
            }

            set
            {
                _dtheomode = value;
                // Turning this on clears a stored density and makes AutodMaxRelativeTheo return
                // without computing. Turning it off computes the density straight away from the
                // current inputs.
                OnDetailPropertyChanged("PdTheoMode");
            }
        }

        /// <summary>
        /// 矿料合成毛体积相对密度[d(m)]
        /// </summary>
        public decimal? PdMaxRelativeTheo
        {
            get
            {
                return _dmaxrelativetheo;
            }

            set
            {
                _dmaxrelativetheo = value;
                // Rows get the new density before the cascade runs. With plain asphalt and no
                // admixture, the cascade back-calculates PRse from this density.
                SetPdMaxRelativeTheo();
                OnDetailPropertyChanged("PdMaxRelativeTheo");
            }
        }

        /// <summary>
        /// 沥青的相对密度[d(b)]
        /// </summary>
        public decimal? PdRelativeAsph
        {
            get
            {
                return _drelativeasph;
            }

            set
            {
                _drelativeasph = value;
                SetPdRelativeAsph();
                // Rows receive the new asphalt density first. The cascade then recomputes the
                // theoretical density (with an admixture or modified asphalt) or Rse (plain case),
                // and then Pbe from the rounded P values.
                OnDetailPropertyChanged("PdRelativeAsph");
            }
        }

        /// <summary>
        /// 是否参考JTGE-20-2011的要求计算RSb和RSa
        /// </summary>
        public bool PIndName
        {
            get
            {
                return _indname;
            }

            set
            {
                _indname = value;
                // Changes how the shared oil-stone/asphalt value is read. It therefore reruns the
                // density, Rse (plain case only), Pbe and Ps calculations.
                OnDetailPropertyChanged("PIndName");
            }
        }

        /// <summary>
        /// 油石比或者油分含量
        /// </summary>
        public decimal? POilStoneOrAsph
        {
            get
            {
                return _oilstoneorasph;
            }

            set
            {
                _oilstoneorasph = value;
                // Reruns the density calculation (with an admixture or modified asphalt), AutoRse
                // (plain case), AutoPbe and AutoPs.
                OnDetailPropertyChanged("POilStoneOrAsph");
            }
        }

        /// <summary>
        /// α矿料油膜厚度计算系数
        /// </summary>
        public decimal? PRsa
        {
            get
            {
                // Read through this getter the value is rounded to 3 decimals by
                // DataConvert.RoundNumeric, whereas Rsa returns the stored value. AutoRse and
                // AutoPbe read this rounded form.
                return _rsa.HasValue ? DataConvert.RoundNumeric(_rsa.Value, 3) : _rsa;
            }

            set
            {
                _rsa = value;
                // Reruns AutoRse only with modified asphalt or a non-zero admixture type, because
                // only those cases derive Rse from Rsa and Rsb.
                OnDetailPropertyChanged("PRsa");
            }
        }

        /// <summary>
        /// [P]β矿料油膜厚度计算系数
        /// </summary>
        public decimal? PRsb
        {
            get
            {
                return _rsb.HasValue ? DataConvert.RoundNumeric(_rsb.Value, 3) : _rsb;
            }

            set
            {
                _rsb = value;
                // Rows get the new value before the cascade. The cascade reruns AutoRse (modified
                // asphalt or admixture) and AutoPbe.
                SetPRsb();
                OnDetailPropertyChanged("PRsb");
            }
        }

        /// <summary>
        /// [P]合成理论矿料质量
        /// </summary>
        public decimal? PRse
        {
            get
            {
                return _rse.HasValue ? DataConvert.RoundNumeric(_rse.Value, 3) : _rse;
            }

            set
            {
                _rse = value;
                // Not copied to rows. With an admixture or modified asphalt, the cascade turns the
                // new Rse into a density, and it always reruns Pbe with the rounded P values.
                OnDetailPropertyChanged("PRse");
            }
        }

        /// <summary>
        /// 纤维稳定剂
        /// </summary>
        public string PFiberStabilizer
        {
            get
            {
                return _fiberstabilizer;
            }

            set
            {
                // Only the fiber name; it feeds no calculation and notifies nothing.
                _fiberstabilizer = value;
            }
        }

        /// <summary>
        /// 纤维稳定剂的相对密度
        /// </summary>
        public decimal? PdRelaFiberStabilizer
        {
            get
            {
                return _drelafiberstabilizer;
            }

            set
            {
                _drelafiberstabilizer = value;
                // Triggers the density recalculation only when the admixture type is non-zero,
                // since only the fiber formula uses this density.
                OnDetailPropertyChanged("PdRelaFiberStabilizer");
            }
        }

        /// <summary>
        /// 纤维稳定剂掺量
        /// </summary>
        public decimal? PFiberStabilizerUsage
        {
            get
            {
                return _fiberstabilizerusage;
            }

            set
            {
                _fiberstabilizerusage = value;
                // Same rule as the fiber density: it is used only when the admixture type is
                // non-zero.
                OnDetailPropertyChanged("PFiberStabilizerUsage");
            }
        }

        /// <summary>
        /// 拌合温度
        /// </summary>
        public decimal? PMixingT
        {
            get
            {
                return _mixingt;
            }

            set
            {
                _mixingt = value;
            }
        }

        /// <summary>
        /// 成型温度
        /// </summary>
        public decimal? PTcomp
        {
            get
            {
                return _tcomp;
            }

            set
            {
                _tcomp = value;
            }
        }

        /// <summary>
        /// 击实次数
        /// </summary>
        public int? PCompTimes
        {
            get
            {
                return _comptimes;
            }

            set
            {
                _comptimes = value;
            }
        }

        /// <summary>
        /// 毛体积平均值
        /// </summary>
        public decimal? PdAvgActual
        {
            get
            {
                return _davgactual;
            }

            set
            {
                // The P average properties are written by AutoAvg and SetStar, already rounded.
                // Their setters do not notify.
                _davgactual = value;
            }
        }

        /// <summary>
        /// 空隙率平均值
        /// </summary>
        public decimal? PAvgVv
        {
            get
            {
                return _avgvv;
            }

            set
            {
                _avgvv = value;
            }
        }

        /// <summary>
        /// 沥青饱和度平均值	
        /// </summary>
        public decimal? PAvgVa
        {
            get
            {
                return _avgva;
            }

            set
            {
                _avgva = value;
            }
        }

        /// <summary>
        /// 矿料间隙率平均值	
        /// </summary>
        public decimal? PAvgVMA
        {
            get
            {
                return _avgvma;
            }

            set
            {
                _avgvma = value;
            }
        }

        /// <summary>
        /// 有效沥青饱和度平均值	
        /// </summary>
        public decimal? PAvgVFA
        {
            get
            {
                return _avgvfa;
            }

            set
            {
                _avgvfa = value;
            }
        }

        /// <summary>
        /// 稳定度平均值	
        /// </summary>
        public decimal? PAvgStab
        {
            get
            {
                return _avgstab;
            }

            set
            {
                _avgstab = value;
            }
        }

        /// <summary>
        /// 流值平均值
        /// </summary>
        public decimal? PAvgFlow
        {
            get
            {
                return _avgflow;
            }

            set
            {
                _avgflow = value;
            }
        }

        /// <summary>
        /// 马歇尔模数平均值
        /// </summary>
        public decimal? PAvgMarshallModulus
        {
            get
            {
                return _avgmarshallmodulus;
            }

            set
            {
                _avgmarshallmodulus = value;
            }
        }

        /// <summary>
        /// 浸水残留稳定度平均值(%)
        /// </summary>
        public decimal? PAvgStab48 { get { return _avgstab48; } set { _avgstab48 = value; } }

        /// <summary>
        /// 浸水残留总稳定度平均值(%)
        /// </summary>
        public decimal? PAvgResiStab48 { get { return _avgresistab48; } set { _avgresistab48 = value; } }

        /// <summary>
        /// 沥青用量
        /// </summary>
        private decimal? PBE;
        public decimal? PPbe
        {
            get { return PBE; }
            set
            {
                // Set by AutoPbe. Each assignment also lands in every DetailEntry2 row, with no
                // further cascade.
                PBE = value;
                SetPPbe();
            }
        }

        /// <summary>
        /// 矿料占混合料总质量的百分率
        /// </summary>
        private decimal? PS;
        public decimal? PPs
        {
            get { return PS; }
            set
            {
                // Set by AutoPs and copied to every DetailEntry2 row, with no cascade.
                PS = value;
                SetPPs();
            }
        }

        /// <summary>
        /// 混合料类型
        /// </summary>
        private string _mixturename;

        /// <summary>
        /// 混合料类型
        /// </summary>
        public string MixtureName
        {
            get
            {
                return _mixturename;
            }

            set
            {
                _mixturename = value;
            }
        }

        /// <summary>
        /// 矿料级配类型
        /// </summary>
        private string _gradationtype;

        /// <summary>
        /// 矿料级配类型
        /// </summary>
        public string GradationType
        {
            get
            {
                return _gradationtype;
            }

            set
            {
                _gradationtype = value;
            }
        }

        public void SetMixtureName(Test090601MixtureNameAndGradationType tmodel)
        {
            this.MixtureName = tmodel.MixtureName;
            this.GradationType = tmodel.GradationType;

            // No branch of OnDetailPropertyChanged matches this name, so the only effect of the
            // notification is the RefreshData call.
            OnDetailPropertyChanged("MixtureName");
        }

        /// <summary>
        /// 沥青类型
        /// </summary>
        private string _asphtype;

        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get
            {
                return _asphtype;
            }

            set
            {
                _asphtype = value;
            }
        }

        public void SetAsphType(string value)
        {
            AsphType = value;
            // Switching to or from modified asphalt reverses the calculation direction. With
            // modified asphalt the density is computed from Rse; otherwise, with no admixture, Rse
            // is back-calculated from the density. Both are rerun here.
            OnDetailPropertyChanged("AsphType");
        }

        /// <summary>
        /// 此技术要求是否从指定数据计算
        /// </summary>
        private bool isD2True;
        public bool IsD2True
        {
            get
            {
                return isD2True;
            }

            set
            {
                // Set by AutoDate1 from the gradation rows. While it is false,
                // AutodMaxRelativeTheo clears the density unless PdTheoMode is on.
                isD2True = value;
                OnDetailPropertyChanged("IsD2True");
            }
        }

        /// <summary>
        /// 对应的矿料级配表数据
        /// </summary>
        private List<Test090201DetailEntry> detailEntry;
        public List<Test090201DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            set
            {
                // The setter only swaps the list; the AutoDate1 hooking and ID stamping done in
                // AddNewRow are not repeated for rows supplied here.
                detailEntry = value;
            }
        }

        /// <summary>
        /// 对应的试验表数据
        /// </summary>
        private List<Test090201DetailEntry2> detailEntry2;
        public List<Test090201DetailEntry2> DetailEntry2
        {
            get
            {
                return detailEntry2;
            }
            set
            {
                detailEntry2 = value;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化检测序列编号（赋值至明细）
        /// </summary>
        private void InitDetailTestSerialID()
        {
            // Both lists are scanned, and only blank IDs are filled.
            try
            {
                //遍历检测序列表集合
                foreach (Test090201DetailEntry detailItem in this.detailEntry)
                {
                    //如果检测序列编号为空
                    if (string.IsNullOrEmpty(detailItem.TestSerialID))
                    {
                        //那么把主表的检测序列编号赋值至第一张明细表
                        detailItem.TestSerialID = this.TestSerialID;
                    }
                }

                //遍历检测序列表2集合
                foreach (Test090201DetailEntry2 detailItem2 in this.detailEntry2)
                {
                    //如果检测序列编号为空
                    if (string.IsNullOrEmpty(detailItem2.TestSerialID))
                    {
                        //那么把主表的检测序列编号赋值至第二张明细表
                        detailItem2.TestSerialID = this.TestSerialID;
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Dispatches on the property name. Several branches assign P properties, which
            // re-enter this method with their own name, so one edit can cascade through density,
            // Rse, Pbe and Ps, with RefreshData called at the end of each nested pass. The cascade
            // does not loop: Rse is derived from the density only with plain asphalt and no
            // admixture, and the density from Rse only in the other cases.
            try
            {
                #region 自动计算
                // Changes that decide whether, and by which formula, the density can be computed.
                if (propertyName == "IsD2True" || propertyName == "PAdmixtureType" || propertyName == "AsphType" || propertyName == "PIndName")
                {
                    AutodMaxRelativeTheo();
                }

                if (propertyName == "PdTheoMode")
                {
                    // Switching on the theoretical mode discards a stored density. That assignment
                    // re-enters with PdMaxRelativeTheo and, in the plain case, sets PRse to null
                    // as well. The following call then returns at once.
                    if (PdTheoMode && dMaxRelativeTheo.HasValue)
                    {
                        PdMaxRelativeTheo = null;
                    }

                    AutodMaxRelativeTheo();
                }
                //矿粉
                if (AdmixtureType != 0)
                {
                    // With an admixture, the fiber formula depends on all five of these inputs.
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PFiberStabilizerUsage" || propertyName == "PRse" || propertyName == "PdRelativeAsph" || propertyName == "PdRelaFiberStabilizer")
                    {
                        AutodMaxRelativeTheo();
                    }
                }
                //改性沥青
                else
                {
                    // Without an admixture, only modified asphalt computes the density from Rse,
                    // so fiber inputs are not listened for here.
                    if (AsphType == AsphTypeValue)
                    {
                        if (propertyName == "POilStoneOrAsph" || propertyName == "PRse" || propertyName == "PdRelativeAsph")
                        {
                            AutodMaxRelativeTheo();
                        }
                    }
                }

                if (propertyName == "AsphType")
                {
                    // AsphType always reruns AutoRse, because it can change which Rse formula
                    // applies.
                    AutoRse();
                }
                // Plain asphalt with no admixture derives Rse from the density and asphalt inputs.
                // Every other case derives Rse from Rsa and Rsb.
                if (AsphType != AsphTypeValue && AdmixtureType == 0)
                {
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PdMaxRelativeTheo" ||
                    propertyName == "PdRelativeAsph" || propertyName == "PIndName" || propertyName == "PAdmixtureType")
                    {
                        AutoRse();
                    }
                }
                else if (propertyName == "PRsa" || propertyName == "PRsb" || propertyName == "PAdmixtureType")
                {
                    AutoRse();
                }

                // Plain names feed AutoPbe with the stored, unrounded values.
                if (propertyName == "Rse" || propertyName == "Rsb" || propertyName == "dRelativeAsph" || propertyName == "OilStoneOrAsph" || propertyName == "IndName")
                {
                    AutoPbe(Rse, Rsb, dRelativeAsph, OilStoneOrAsph, IndName);
                }

                // P names feed AutoPbe through the P getters, so Rse and Rsb arrive rounded to 3
                // decimals.
                if (propertyName == "PRse" || propertyName == "PRsb" || propertyName == "PdRelativeAsph" || propertyName == "POilStoneOrAsph" || propertyName == "PIndName")
                {
                    AutoPbe(PRse, PRsb, PdRelativeAsph, POilStoneOrAsph, PIndName);
                }


                if (propertyName == "OilStoneOrAsph" || propertyName == "IndName")
                {
                    AutoPs(OilStoneOrAsph, IndName);
                }

                if (propertyName == "POilStoneOrAsph" || propertyName == "PIndName")
                {
                    AutoPs(POilStoneOrAsph, PIndName);
                }
                
                //DCL55-2016新增：更改“计算理论最大相对密度”方法时
                if(propertyName == "PdMethod")
                {
                    //如果不是丙法
                    if (PdMethod != 2)
                    {
                        // Clearing goes through PdRelativeWax, so every DetailEntry2 row's copy is
                        // cleared too.
                        PdRelativeWax = null;       //蜡的相对密度清空为空
                    }
                }


                // Runs once per pass, including every nested pass started by the assignments
                // above.
                if (RefreshData != null)
                    RefreshData();


                #endregion 自动计算
            }
            catch (Exception  ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 矿料合成毛体积相对密度[d(m)]
        /// </summary>
        private void AutodMaxRelativeTheo()
        {
            if (PdTheoMode)//理论密度，不自动计算
                return;
            // Without complete gradation data no density is computed and any stored one is
            // cleared. With plain asphalt and no admixture the density is also cleared here, even
            // when IsD2True is true.
            if (IsD2True)
            {
                //矿粉
                if (AdmixtureType != 0)
                {
                     AutodMaxRelativeTheoByMixtureName();              
                }
                else
                {
                    //改性沥青
                    if (AsphType == AsphTypeValue)
                    {
                        AutodMaxRelativeTheoByAsphType();
                    }
                    else
                    {
                        PdMaxRelativeTheo = null;
                    }
                }
            }
            else
            {
                PdMaxRelativeTheo = null;
            }
        }


        /// <summary>
        /// 从混合料类型自动计算
        /// </summary>
        private void AutodMaxRelativeTheoByMixtureName()
        {
            // The fiber formula needs an oil-stone ratio. An asphalt content is converted with
            // GetOilStone unless PIndName marks the value as a ratio already; a content of exactly
            // 100 is left unconverted and the density ends up null.
            decimal? oilstone = null;

            if (PIndName)
                oilstone = POilStoneOrAsph;
            else
            {
                if (POilStoneOrAsph.HasValue && POilStoneOrAsph.Value != 100)
                    oilstone = GetOilStone(POilStoneOrAsph.Value);

            }

            // Every input must be present and every divisor non-zero; otherwise the density is
            // cleared. The result is rounded to 3 decimals.
            if (oilstone.HasValue && PFiberStabilizerUsage.HasValue && PRse.HasValue && PdRelativeAsph.HasValue && PdRelaFiberStabilizer.HasValue &&
                PRse.Value != 0 && PdRelativeAsph.Value != 0 && PdRelaFiberStabilizer.Value != 0 &&
                100 / PRse.Value + oilstone.Value / PdRelativeAsph.Value + PFiberStabilizerUsage.Value * (100 + oilstone.Value) / PdRelaFiberStabilizer.Value != 0)
            {
                PdMaxRelativeTheo = DataConvert.RoundNumeric(GetdMaxRelativeTheo3(oilstone.Value, PFiberStabilizerUsage.Value, PRse.Value, PdRelativeAsph.Value, PdRelaFiberStabilizer.Value), 3);
            }
            else
            {
                PdMaxRelativeTheo = null;
            }
        }

        /// <summary>
        /// 从沥青类型自动计算
        /// </summary>
        private void AutodMaxRelativeTheoByAsphType()
        {
            decimal? oilstone;

            // PIndName picks the formula that matches the input form. For equivalent inputs both
            // give the same density; for example, ratio 5 and content 4.762 both give about 2.507
            // with Rse 2.7 and asphalt density 1.03.
            if (PIndName)
            {
                oilstone = POilStoneOrAsph;
                if (oilstone.HasValue && PRse.HasValue && PdRelativeAsph.HasValue && PRse.Value != 0 && PdRelativeAsph.Value != 0 &&
                    100 / PRse.Value + oilstone.Value / PdRelativeAsph.Value != 0)
                {
                    //试验表2中ＦＬ的计算公式百分比转换后形式
                    PdMaxRelativeTheo = DataConvert.RoundNumeric(GetdMaxRelativeTheo1(oilstone.Value, PRse.Value, PdRelativeAsph.Value), 3);
                }
                else
                {
                    PdMaxRelativeTheo = null;
                }
            }
            else
            {
                oilstone = POilStoneOrAsph;
                // The same guard as the ratio branch, adapted to the content form's (100 −
                // content) term.
                if (oilstone.HasValue && PRse.HasValue && PdRelativeAsph.HasValue && PRse.Value != 0 && PdRelativeAsph.Value != 0 &&
                    (100 - oilstone.Value) / PRse.Value + oilstone.Value / PdRelativeAsph.Value != 0)
                {
                    PdMaxRelativeTheo = DataConvert.RoundNumeric(GetdMaxRelativeTheo2(oilstone.Value, PRse.Value, PdRelativeAsph.Value), 3);
                }
                else
                {
                    PdMaxRelativeTheo = null;
                }
            }
        }

        /// <summary>
        /// 自动计算合成级配有效相对密度 
        /// </summary>
        public void AutoDate1()
        {
            // Only rows with a mineral ratio take part, and their ratios must sum to exactly 100:
            // 60 + 40 passes, 60 + 39.9 clears Rsb and Rsa. Rows with no ratio are ignored rather
            // than treated as incomplete.
            var itemList = DetailEntry.Where(item => item.PMineralRatio.HasValue).ToList();
            decimal sumMineralRatio = itemList.Sum(item => item.PMineralRatio.Value);

            if (sumMineralRatio != 100)
            {
                // An empty list, or one with no ratios, sums to 0 and ends here.
                IsD2True = false;
                PRsb = null;
                PRsa = null;
            }
            else
            {
                // Every participating row needs a non-zero bulk and apparent density; one missing
                // value marks the data incomplete.
                int count = itemList.Where(item => item.PdRelativeBulk.HasValue && item.PdRelativeAprt.HasValue &&
                item.PdRelativeBulk.Value != 0 && item.PdRelativeAprt.Value != 0).Count();
                if (itemList.Count == count)
                {
                    // IsD2True is set before Rsb and Rsa are recomputed, so its cascade runs with
                    // the old values. The assignments in AutoRsaAndRsb then cascade again with the
                    // new ones.
                    IsD2True = true;
                    AutoRsaAndRsb(itemList);
                }
                else
                {
                    IsD2True = false;
                    PRsb = null;
                    PRsa = null;
                }
            }
        }

        /// <summary>
        /// 一条龙逻辑封装
        /// </summary>
        public void AutoDate1ForDomain()
        {
            // Same checks as AutoDate1, but the results go to the plain Rsb and Rsa, and on
            // success to the isD2True field directly, so the P-side cascade does not run.
            // Assigning Rsb still reruns AutoPbe with the plain values. The incomplete-data path
            // goes through IsD2True and does run AutodMaxRelativeTheo.
            var itemList = DetailEntry.Where(item => item.PMineralRatio.HasValue).ToList();
            decimal sumMineralRatio = itemList.Sum(item => item.PMineralRatio.Value);

            if (sumMineralRatio != 100)
            {
                isD2True = false;
                Rsb = null;
                Rsa = null;
            }
            else
            {
                int count = itemList.Where(item => item.PdRelativeBulk.HasValue && item.PdRelativeAprt.HasValue &&
                item.PdRelativeBulk.Value != 0 && item.PdRelativeAprt.Value != 0).Count();
                if (itemList.Count == count)
                {
                    isD2True = true;
                    AutoRsaAndRsbForDomain(itemList);
                }
                else
                {
                    IsD2True = false;
                    Rsb = null;
                    Rsa = null;
                }
            }
        }

        /// <summary>
        /// 自动计算[P]α矿料油膜厚度计算系数和[P]β矿料油膜厚度计算系数
        /// </summary>
        private void AutoRsaAndRsb(List<Test090201DetailEntry> list)
        {

            // Weighted harmonic mean: 100 divided by the sum of ratio/density. Example: 60% at
            // 2.70 and 40% at 2.60 give 22.222 + 15.385 = 37.607, and 100/37.607 ≈ 2.659.
            // AutoDate1 has already ensured that no density is zero.
            decimal pmmbulk = list.Sum(item => item.PMineralRatio.Value / item.PdRelativeBulk.Value);
            if (pmmbulk == 0)
            {
                PRsb = null;
            }
            else
            {
                // PRsb is assigned before PRsa, so the AutoRse rerun here still sees the old PRsa.
                // The later PRsa assignment reruns it with both new values.
                PRsb = 100 / pmmbulk;
            }

            // Apparent density combined the same way.
            decimal pmmaprt = list.Sum(item => item.PMineralRatio.Value / item.PdRelativeAprt.Value);
            if (pmmaprt == 0)
            {
                PRsa = null;
            }
            else
            {
                PRsa = 100 / pmmaprt;
            }
        }

        /// <summary>
        /// 一条龙逻辑封装
        /// </summary>
        /// <param name="list"></param>
        private void AutoRsaAndRsbForDomain(List<Test090201DetailEntry> list)
        {
            // Same arithmetic as AutoRsaAndRsb, written to the plain properties. Of the two, only
            // Rsb's setter notifies.
            decimal pmmbulk = list.Sum(item => item.PMineralRatio.Value / item.PdRelativeBulk.Value);
            if (pmmbulk == 0)
            {
                Rsb = null;
            }
            else
            {
                Rsb = 100 / pmmbulk;
            }

            decimal pmmaprt = list.Sum(item => item.PMineralRatio.Value / item.PdRelativeAprt.Value);
            if (pmmaprt == 0)
            {
                Rsa = null;
            }
            else
            {
                Rsa = 100 / pmmaprt;
            }
        }

        /// <summary>
        /// 自动计算合成理论矿料质量
        /// </summary>
        private void AutoRse()
        {
            if (AsphType != AsphTypeValue && AdmixtureType == 0)
            {
                decimal? arg2 = null;
                // GetRse2 works with asphalt content, so a value marked as an oil-stone ratio by
                // PIndName is converted first.
                if (PIndName && POilStoneOrAsph.HasValue && (POilStoneOrAsph.Value + 100) != 0)
                {
                    arg2 = GetAsph(POilStoneOrAsph.Value);
                }
                else
                {
                    arg2 = POilStoneOrAsph;
                }

                // Any missing input or zero divisor leaves PRse null. That in turn reruns AutoPbe,
                // which then clears PPbe.
                if (arg2.HasValue && PdMaxRelativeTheo.HasValue && PdRelativeAsph.HasValue && PdMaxRelativeTheo.Value != 0 && PdRelativeAsph.Value != 0 && (100 / PdMaxRelativeTheo.Value - arg2 / PdRelativeAsph.Value) != 0)
                {
                    PRse = GetRse2(arg2.Value, PdMaxRelativeTheo.Value, PdRelativeAsph.Value);
                }
                else
                {
                    PRse = null;
                }
            }
            else
            {
                if (PRsa.HasValue && PRsb.HasValue)
                {
                    // Chain of water absorption, then coefficient, then blend, all from the
                    // rounded P values. Example: Rsb 2.65 and Rsa 2.70 give wx ≈ 0.699, c ≈ 0.745
                    // and Rse ≈ 2.687.
                    decimal wx = GetWx(PRsb.Value, PRsa.Value);
                    decimal c = GetC(wx);
                    PRse = GetRse(c, PRsa.Value, PRsb.Value);
                }
                else
                {
                    PRse = null;
                }
            }
        }

        /// <summary>
        /// 自动计算沥青用量
        /// </summary>
        /// <param name="rse"></param>
        /// <param name="rsb"></param>
        /// <param name="dRelativeAsph"></param>
        /// <param name="oilStoneOrAsph"></param>
        /// <param name="indName"></param>
        private void AutoPbe(decimal? rse, decimal? rsb, decimal? dRelativeAsph, decimal? oilStoneOrAsph, bool indName)
        {
            // Called with either the plain values or the P values, depending on which property
            // changed. Both paths write the same PPbe. Any of the four values missing clears it.
            if (rse.HasValue && rsb.HasValue && dRelativeAsph.HasValue && oilStoneOrAsph.HasValue)
            {
                decimal? pba = null;
                decimal? asphcontent = null;

                decimal? temp = rse * rsb;
                // Pba needs a non-zero Rse·Rsb product. Otherwise it stays null and so does Pbe.
                if (temp != 0)
                {
                    pba = GetPba(rse.Value, rsb.Value, dRelativeAsph.Value);
                }

                // GetPbe works with asphalt content, so a ratio is converted. With a ratio of −100
                // the content stays null.
                if (indName)
                {
                    if (100 + oilStoneOrAsph.Value != 0)
                    {
                        asphcontent = GetAsph(oilStoneOrAsph.Value);                        
                    }   
                }
                else
                {
                    asphcontent = oilStoneOrAsph;
                }

                decimal? sub100_1 = asphcontent;
                decimal? sub100_2 = sub100_1.HasValue ? 100 - sub100_1.Value : sub100_1;

                // Example: content 4.762 with Pba 0.404 gives Pbe ≈ 4.377. A content of 100 leaves
                // PPbe null.
                if (asphcontent.HasValue && pba.HasValue && sub100_2 != 0)
                {
                    PPbe = GetPbe(asphcontent.Value, pba.Value);
                }
                else
                {
                    PPbe = null;
                }
            }
            else
            {
                PPbe = null;
            }
        }

        /// <summary>
        /// 自动计算矿料占混合料总质量的百分率
        /// </summary>
        /// <param name="oilStoneOrAsph"></param>
        /// <param name="indName"></param>
        private void AutoPs(decimal? oilStoneOrAsph, bool indName)
        {
            // Example: a ratio of 5 gives PPs = 95.238. A missing value clears PPs and every row's
            // copy.
            if (oilStoneOrAsph.HasValue)
            {
                PPs = GetPs(IndName, oilStoneOrAsph.Value);
            }
            else
            {
                PPs = null;
            }
        }

        /// <summary>
        /// 获取自动计算结果
        /// </summary>
        private void AutoAvg(string pname)
        {
            // Invoked by a DetailEntry2 row through the delegate handed over in AddNewRow2, with a
            // column name. It averages that column over rows that have a value and rounds per
            // column. Unlisted names do nothing, and a null average is stored as null.
            decimal? avg = null;
            switch (pname)
            {
                case "PdActual":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PdActual.HasValue).Select(item => item.PdActual.Value).ToList());
                    PdAvgActual = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 3) : avg;
                    break;

                case "PVv":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PVv.HasValue).Select(item => item.PVv.Value).ToList());
                    PAvgVv = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 1) : avg;
                    break;

                case "PVa":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PVa.HasValue).Select(item => item.PVa.Value).ToList());
                    PAvgVa = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 1) : avg;
                    break;

                case "PVMA":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PVMA.HasValue).Select(item => item.PVMA.Value).ToList());
                    PAvgVMA = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 1) : avg;
                    break;

                case "PVFA":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PVFA.HasValue).Select(item => item.PVFA.Value).ToList());
                    PAvgVFA = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 1) : avg;
                    break;

                case "PStab":
                    //① 试验数据中的稳定度和流值在各自结果≤4个时，不应删除；
                    //ａ 计算平均值
                    //ｂ 如某组数据与平均值之差超过标准差Ｓ的k倍时，应删除该数据，重新计算；
                    //ｃ 如果剩余试验数据数≤3个时，试验应全部重做；
                    //ｄ 当剔除的数据≥ｎ/4个时，则认为该组试验作废，要全部重做。
                    SetStar();
                    break;

                case "PFlow":
                    // Flow shares SetStar with stability because both tests write the same
                    // IsNotStandard flag on a row, so both averages are recomputed together.
                    SetStar();
                    break;

                case "PMarshallModulus":
                    // Marshall modulus is averaged without outlier removal and rounded to 2
                    // decimals.
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PMarshallModulus.HasValue).Select(item => item.PMarshallModulus.Value).ToList());
                    PAvgMarshallModulus = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 2) : avg;
                    break;

                case "PStab48":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PStab48.HasValue).Select(item => item.PStab48.Value).ToList());
                    PAvgStab48 = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 1) : avg;
                    break;

                case "PResiStab48":
                    avg = TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PResiStab48.HasValue).Select(item => item.PResiStab48.Value).ToList());
                    PAvgResiStab48 = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 2) : avg;
                    break;
            }
        }

        private void SetStar()
        {
            // Each sample holds only rows with a value, and k comes from NumAndK by sample size.
            // For example, 4 stabilities give k = 1.46, so a value is flagged when it lies more
            // than 1.46·S from the mean.
            List<Test090201DetailEntry2> entitys = DetailEntry2.Where(item => item.PStab.HasValue).ToList();
            List<decimal> listStab = entitys.Select(item => item.PStab.Value).ToList();
            decimal? avgstab = TestCalculate.AutoAvg(listStab);
            decimal? sstab = TestCalculate.AutoS(listStab);

            List<Test090201DetailEntry2> entitys2 = DetailEntry2.Where(item => item.PFlow.HasValue).ToList();
            List<decimal> listflow = entitys2.Select(item => item.PFlow.Value).ToList();
            decimal? avgflow = TestCalculate.AutoAvg(listflow);
            decimal? sflow = TestCalculate.AutoS(listflow);

            // For sample sizes outside 3 to 6, no row is flagged or removed, and flags set on an
            // earlier pass are left unchanged.
            if (NumAndK.Keys.Contains(entitys.Count))
            {
                //K值
                decimal k = NumAndK[entitys.Count];
                foreach (Test090201DetailEntry2 t2 in entitys)
                {
                    if (IsStar(k, avgstab, sstab, t2.Stab))
                    {
                        t2.IsNotStandard = true;
                        // Removes one matching value per flagged row so the final mean uses the
                        // rest. The mean and S used for flagging come from the full sample and are
                        // not recomputed after each removal.
                        listStab.Remove(t2.PStab.Value);
                    }
                    else
                    {
                        t2.IsNotStandard = false;
                    }
                }
            }

            if (NumAndK.Keys.Contains(entitys2.Count))
            {
                //K值
                decimal k = NumAndK[entitys2.Count];
                // Stability and flow share the IsNotStandard flag, so a row with an outlying
                // stability but a normal flow keeps the flag the stability loop set.
                foreach (Test090201DetailEntry2 t2 in entitys2)
                {
                    if(IsStar(k, avgflow, sflow, t2.Flow))
                    {
                        t2.IsNotStandard = true;
                        listflow.Remove(t2.PFlow.Value);
                    }
                    else
                    {
                        t2.IsNotStandard = NumAndK.Keys.Contains(entitys.Count) && entitys.Contains(t2) && IsStar(NumAndK[entitys.Count], avgstab, sstab, t2.Stab);
                    }
                }
            }

            // Averages of the values that remain: stability rounded to 2 decimals, flow to 1.
            decimal? avgstab2 = TestCalculate.AutoAvg(listStab);
            PAvgStab = avgstab2.HasValue ? DataConvert.RoundNumeric(avgstab2.Value, 2) : avgstab2;
            decimal? avgflow2 = TestCalculate.AutoAvg(listflow);
            PAvgFlow = avgflow2.HasValue ? DataConvert.RoundNumeric(avgflow2.Value, 1) : avgflow2;
        }

        /// <summary>
        /// 判断数据是否异常
        /// </summary>
        /// <param name="k"></param>
        /// <param name="avg"></param>
        /// <param name="s"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsStar(decimal k, decimal? avg, decimal? s, decimal? value)
        {
            // The comparison is strict, so a value exactly k·S from the mean is kept. Any null
            // input means the value is not flagged.
            if (value.HasValue && s.HasValue && avg.HasValue && Math.Abs((value.Value - avg.Value)) > (s.Value * k))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 设置第二个表格DetailEntry2的最大理论相对密度计算值属性值
        /// </summary>
        private void SetPdMaxRelativeTheo()
        {
            // Rows added later take their copy in AddNewRow2.
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                item.PdMaxRelativeTheo = PdMaxRelativeTheo;
            }
        }

        /// <summary>
        ///  设置第二个表格DetailEntry2的沥青相对密度属性值
        /// </summary>
        private void SetPdRelativeAsph()
        {
            // Rows receive the value before the cascade in PdRelativeAsph recomputes anything.
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                item.PdRelativeAsph = PdRelativeAsph;
            }
        }

        /// <summary>
        ///  设置第二个表格DetailEntry2的Prsb属性值
        /// </summary>
        private void SetPRsb()
        {
            // Runs before the PRsb cascade, so rows hold the new Rsb while Rse and Pbe are being
            // recomputed.
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                item.PRsb = PRsb;
            }
        }

        /// <summary>
        /// 设置第二个表格DetailEntry2的PPbe属性值
        /// </summary>
        private void SetPPbe()
        {
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                // Every row receives the same Pbe, including null.
                item.PPbe = PPbe;
            }
        }

        private void SetPPs()
        {
            // Copies the mineral percentage into every row, including null.
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                item.PPs = PPs;
            }
        }

        /// <summary>
        /// 设置第二个表格DetailEntry2的PdMethod属性值
        /// </summary>
        private void SetPdMethod()
        {
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                // Runs before the cascade that may clear the wax density.
                item.PdMethod = PdMethod;
            }
        }

        /// <summary>
        /// 设置修约的蜡的相对密度属性到详细条目中
        /// </summary>
        private void SetPdRelativeWax()
        {
            foreach (Test090201DetailEntry2 item in detailEntry2)
            {
                // Clearing the master value through PdRelativeWax clears every row's copy as well.
                item.PdRelativeWax = PdRelativeWax;
            }
        }

        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            // Adds beyond Detail_count (12) rows are ignored without notice.
            if (DetailEntry.Count >= Detail_count)
                return;

            Test090201DetailEntry sourceEntity = new Test090201DetailEntry()
            {
                MarshallGroupType = this.MarshallGroupType,
                TestSerialID = this.TestSerialID,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };
            sourceEntity.SetNoNull();
            // The row can now call back AutoDate1, so an edit on it recomputes Rsb, Rsa and
            // IsD2True.
            sourceEntity.AutoDate1 += AutoDate1;
            DetailEntry.Add(sourceEntity);

            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// 消除空行
        /// </summary>
        public void RemoveNullRow()
        {

            //遍历一个toList后的detailEntry
            foreach (var detailItem in DetailEntry.ToList())
            {
                //如果是空行
                if (detailItem.IsNullEntry)
                {
                    //就移除这行
                    DetailEntry.Remove(detailItem);
                }
            }

            // Removing rows does not rerun AutoDate1, so Rsb, Rsa and IsD2True keep their values
            // until the next recomputation.
            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// 清空内容
        /// </summary>
        public void ClearDetailContain()
        {

            //遍历DetailEntry
            foreach(Test090201DetailEntry detailItem in DetailEntry)
            {
                // Each row is reset in place by copying the same-named, same-typed properties of a
                // fresh row onto it, keeping its TestSerialID and TestData1ID. The row objects
                // themselves stay in the list.
                Test090201DetailEntry defaultItem = new Test090201DetailEntry() { TestSerialID = detailItem.TestSerialID, TestData1ID = detailItem.TestData1ID };

                //利用函数做深拷贝
                EntityModelUtil.EntityToModel<Test090201DetailEntry, Test090201DetailEntry>(defaultItem, detailItem, (p1, p2) =>
                {
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
                });
            }


            //调用方法重绘界面显示
            AutoDate1();
            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow2()
        {


            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int id = 1;
            // Example: existing serials 1, 2 and 4 give 3.
            while (DetailEntry2.Any(item => item.TestSerial == id))
            {
                id++;
            }
            // A new specimen row starts with the master's current inputs, plus the AutoAvg
            // delegate it uses to request column averages.
            Test090201DetailEntry2 sourceEntity = new Test090201DetailEntry2()
            {
                MarshallGroupType = this.MarshallGroupType,
                TestSerialID = this.TestSerialID,
                TestSerial = id,
                dMaxRelativeTheo = this.dMaxRelativeTheo,
                dRelativeAsph = this.dRelativeAsph,
                Rsb = this.Rsb,
                Pbe = this.PPbe,
                Ps = this.PPs,
                dMethod = this.dMethod,
                dRelativeWax=this.dRelativeWax,
                RefreshData = RefreshData,
                RefreshMsg=RefreshMsg,
                AutoAvg=AutoAvg
            };
            DetailEntry2.Add(sourceEntity);

            // No averages are recomputed here; they change when a row calls AutoAvg.
            if (RefreshData != null)
                RefreshData();
        }

        /// <summary>
        /// 消除空行
        /// </summary>
        public void RemoveNullRow2()
        {


            // Iterates a copy, since removing from a List while enumerating it throws. The
            // averages are not recomputed after removal.
            foreach (var detailItem in DetailEntry2.ToList())
            {
                if (detailItem.CheckNull())
                {                   
                    DetailEntry2.Remove(detailItem);
                }
            }

            if (RefreshData != null)
                RefreshData();
        }
        #endregion

        /// <summary>
        /// 含纤维稳定剂的理论最大相对密度计算公式
        /// </summary>
        private delegate decimal GetdMaxRelativeTheo(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5);
    }
}
