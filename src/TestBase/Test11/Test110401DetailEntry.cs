/*
 * A detail row for anchorage, connector or clamp tests that derives strain and an efficiency
 * coefficient from entered measurements. Each plain property has a P-prefixed twin over the same
 * field. Only the twin's setter calls OnValueChangedCals with its own name, so calculations run
 * only for writes through the P properties. OnValueChangedCals computes strain from gauge length
 * and displacements. It picks the coefficient dηp from the steel count and computes the efficiency
 * coefficient according to the sample type. It then invokes RefreshData when set. CheckIsNull
 * reports whether a row holds any of the measured inputs.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 锚具或连接器细节试验
    /// </summary>
    [Serializable]
    public class Test110401DetailEntry : BaseEntry
    {
        /// <summary>
        /// 试样类型锚具
        /// </summary>
        public const string STYPE = "锚具";

        /// <summary>
        /// 试样类型连接器
        /// </summary>
        public const string STYPE2 = "连接器";

        /// <summary>
        /// 试样类型夹具
        /// </summary>
        public const string STYPE3 = "夹具";

        /// <summary>
        /// Integer fields start at 0; nullable fields start as null.
        /// </summary>
        private int _testdata1id = 0;
        /// <summary>
        /// 关联的试验原始记录信息编号
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;
        /// <summary>
        /// 试验启动时产生，代表本次试验的唯一编码
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private string _operator;
        /// <summary>
        /// 试验人员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Defaults to the time this instance was created.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// 试验时间
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _testtime;
        /// <summary>
        /// 试验时间
        /// </summary>
        public decimal? TestTime
        {
            get { return _testtime; }
            set { _testtime = value; }
        }

        private decimal? _fdraw;
        public decimal? Fdraw
        {
            get { return _fdraw; }
            set { _fdraw = value; }
        }

        private decimal? _gauge;
        /// <summary>
        /// 标距A
        /// </summary>
        public decimal? Gauge
        {
            get { return _gauge; }
            set { _gauge = value; }
        }

        private decimal? _initdpmt;
        /// <summary>
        /// 初始位移
        /// </summary>
        public decimal? InitDpmt
        {
            get { return _initdpmt; }
            set { _initdpmt = value; }
        }

        private decimal? _jackdpmt;
        /// <summary>
        /// 千斤顶活塞伸长值
        /// </summary>
        public decimal? JackDpmt
        {
            get { return _jackdpmt; }
            set { _jackdpmt = value; }
        }

        private decimal? _steelbardpmt;
        /// <summary>
        /// 钢丝伸长值
        /// </summary>
        public decimal? SteelBarDpmt
        {
            get { return _steelbardpmt; }
            set { _steelbardpmt = value; }
        }

        private decimal? _anchordpmt;
        /// <summary>
        /// 锚固时钢丝回缩值
        /// </summary>
        public decimal? AnchorDpmt
        {
            get { return _anchordpmt; }
            set { _anchordpmt = value; }
        }

        private decimal? _strain;
        /// <summary>
        /// 应力应变
        /// </summary>
        public decimal? Strain
        {
            get { return _strain; }
            set { _strain = value; }
        }

        private decimal? _coefeffi;
        /// <summary>
        /// 锚具效率系数
        /// </summary>
        public decimal? CoefEffi
        {
            get { return _coefeffi; }
            set { _coefeffi = value; }
        }

        /// <summary>
        /// Upload and Download are non-nullable and start at 0, so CheckIsNull cannot tell whether
        /// they were entered.
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// 上行时应变差
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        private int _download = 0;
        /// <summary>
        /// 下行时应变差
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        private decimal? _dηp;
        /// <summary>
        /// 钢绞线内合力不均匀系数及偏差
        /// </summary>
        public decimal? dηp
        {
            get { return _dηp; }
            set { _dηp = value; }
        }


        #region 显示帮助属性
        
        /// <summary>
        /// From here on each P setter stores the value and then calls OnValueChangedCals with its
        /// own property name. That name decides which calculation block runs.
        /// </summary>
        public int PTestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; OnValueChangedCals("PTestData1ID"); }
        }

        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; OnValueChangedCals("PTestSerialID"); }
        }

        public string POperator
        {
            get { return _operator; }
            set { _operator = value; OnValueChangedCals("POperator"); }
        }

        public DateTime POperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; OnValueChangedCals("POperateTime"); }
        }

        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("PTestSerial"); }
        }

        public decimal? PTestTime
        {
            get { return _testtime; }
            set { _testtime = value; OnValueChangedCals("PTestTime"); }
        }

        public decimal? PFdraw
        {
            get { return _fdraw; }
            set { _fdraw = value; OnValueChangedCals("PFdraw"); }
        }

        public decimal? PGauge
        {
            get { return _gauge; }
            set { _gauge = value; OnValueChangedCals("PGauge"); }
        }

        public decimal? PInitDpmt
        {
            get { return _initdpmt; }
            set { _initdpmt = value; OnValueChangedCals("PInitDpmt"); }
        }

        public decimal? PJackDpmt
        {
            get { return _jackdpmt; }
            set { _jackdpmt = value; OnValueChangedCals("PJackDpmt"); }
        }

        public decimal? PSteelBarDpmt
        {
            get { return _steelbardpmt; }
            set { _steelbardpmt = value; OnValueChangedCals("PSteelBarDpmt"); }
        }

        public decimal? PAnchorDpmt
        {
            get { return _anchordpmt; }
            set { _anchordpmt = value; OnValueChangedCals("PAnchorDpmt"); }
        }

        public decimal? PStrain
        {
            get { return _strain; }
            set { _strain = value; OnValueChangedCals("PStrain"); }
        }

        public decimal? PCoefEffi
        {
            get { return _coefeffi; }
            set { _coefeffi = value; OnValueChangedCals("PCoefEffi"); }
        }

        public int PUpload
        {
            get { return _upload; }
            set { _upload = value; OnValueChangedCals("PUpload"); }
        }

        public int PDownload
        {
            get { return _download; }
            set { _download = value; OnValueChangedCals("PDownload"); }
        }

        public decimal? Pdηp
        {
            get { return _dηp; }
            set { _dηp = value; OnValueChangedCals("Pdηp"); }
        }

        /// <summary>
        /// The plain setter only stores. Writing PSampleType also recomputes the efficiency
        /// coefficient.
        /// </summary>
        private string _sampletype;
        /// <summary>
        /// 试样类型
        /// </summary>
        public string SampleType
        {
            get { return _sampletype; }
            set { _sampletype = value; }
        }

        /// <summary>
        /// 试样类型
        /// </summary>
        public string PSampleType
        {
            get { return _sampletype; }
            set { _sampletype = value; OnValueChangedCals("PSampleType"); }
        }

        private int? _steelquantity;
        /// <summary>
        /// 钢材根数
        /// </summary>
        public int? SteelQuantity
        {
            get { return _steelquantity; }
            set { _steelquantity = value; }
        }

        /// <summary>
        /// 钢材根数
        /// </summary>
        public int? PSteelQuantity
        {
            get { return _steelquantity; }
            set { _steelquantity = value; OnValueChangedCals("PSteelQuantity"); }
        }

        private decimal? _favg;
        /// <summary>
        /// 钢材平均极限
        /// </summary>
        public decimal? Favg
        {
            get { return _favg; }
            set { _favg = value; }
        }

        /// <summary>
        /// 钢材平均极限
        /// </summary>
        public decimal? PFavg
        {
            get { return _favg; }
            set { _favg = value; OnValueChangedCals("PFavg"); }
        }

        #endregion

        #region 检验逻辑

        /// <summary>
        /// 应变计算公式
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetStrain =
            (arg1, arg2, arg3, arg4) =>
                { return (arg1 - arg2 - arg3) * 100 / arg4; };

        /// <summary>
        /// 锚具效率系数计算公式
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal> GetCoefEffi =
            (arg1, arg2, arg3) =>
                { return arg1 / (arg2 * arg3); };

        /// <summary>
        /// 锚具效率系数计算公式2
        /// </summary>
        public static Func<decimal, decimal, decimal> GetCoefEffi2 =
            (arg1, arg2) =>
                { return arg1 / (arg2); };

        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs first. Setting a derived P property below re-enters this method
            // with a name that matches no block, so the nested call only runs base handling and
            // RefreshData.
            base.OnValueChangedCals(propertyName);
            #region 计算应变字段
            if (propertyName == "PGauge" || propertyName == "PInitDpmt"
                || propertyName == "PJackDpmt" || propertyName == "PSteelBarDpmt")
            {
                // All four inputs must be present and the gauge non-zero; otherwise the strain is
                // cleared.
                if (PGauge != null && PInitDpmt != null
                    && PJackDpmt != null && PSteelBarDpmt != null
                    && PGauge != 0)
                {
                    // Computes (jack − initial − steel bar) × 100 / gauge, rounded to one decimal.
                    // For example, jack 20, initial 2, steel bar 3 and gauge 500 give 15 × 100 /
                    // 500 = 3.0.
                    PStrain = (GetStrain(PJackDpmt.Value, PInitDpmt.Value, PSteelBarDpmt.Value, PGauge.Value).RoundNumeric(1));
                }
                else
                {
                    PStrain = null;
                }
            }
            #endregion

            #region 计算锚具效率系数
            if (propertyName == "PSampleType" || propertyName == "PSteelQuantity"
                || propertyName == "PFdraw" || propertyName == "PFavg")
            {
                // Bands for dηp: 1–5 gives 1.0, 6–12 gives 0.99, 13–19 gives 0.98, and 20 or more
                // gives 0.97. A count of zero or below matches no band and leaves the previous dηp
                // in place.
                if (PSteelQuantity != null)
                {
                    if (PSteelQuantity >= 1 && PSteelQuantity <= 5)
                    {
                        Pdηp = 1.0M;
                    }
                    if (PSteelQuantity >= 6 && PSteelQuantity <= 12)
                    {
                        Pdηp = 0.99M;
                    }
                    if (PSteelQuantity >= 13 && PSteelQuantity <= 19)
                    {
                        Pdηp = 0.98M;
                    }
                    if (PSteelQuantity >= 20)
                    {
                        Pdηp = 0.97M;
                    }

                    // A null or empty sample type clears the coefficient. A type other than the
                    // three constants matches neither branch and leaves it unchanged.
                    if (!string.IsNullOrEmpty(PSampleType))
                    {
                        // Anchorage and connector samples use the dηp-weighted formula. Comparison
                        // uses Equals, so the text must match the constant exactly.
                        if (PSampleType.Equals(Test110401DetailEntry.STYPE)
                        || PSampleType.Equals(Test110401DetailEntry.STYPE2))
                        {
                            // The product check prevents division by zero when dηp or the average
                            // limit is zero.
                            if (Pdηp != null && PFdraw != null && PFavg != null
                                && (Pdηp * PFavg) != 0)
                            {
                                // Computes Fdraw / (dηp × Favg), rounded to one decimal. For
                                // example, 8 steels give dηp 0.99, and Fdraw 1980 with Favg 2000
                                // gives 1980 / 1980 = 1.0.
                                PCoefEffi = (GetCoefEffi(PFdraw.Value, Pdηp.Value, PFavg.Value).RoundNumeric(1));
                            }
                            else
                            {
                                PCoefEffi = null;
                            }
                        }
                        else if (PSampleType.Equals(Test110401DetailEntry.STYPE3))
                        {
                            // Clamps ignore dηp. Example: Fdraw 1900 and Favg 2000 give 0.95
                            // before rounding to one decimal.
                            if (PFdraw != null && PFavg != null && PFavg != 0)
                            {
                                PCoefEffi = (GetCoefEffi2(PFdraw.Value, PFavg.Value).RoundNumeric(1));
                            }
                            else
                            {
                                PCoefEffi = null;
                            }
                        }
                    }
                    else
                    {
                        PCoefEffi = null;
                    }
                }
                else
                {
                    PCoefEffi = null;
                }
            }
            #endregion

            // Runs after every P-property write, including the nested ones, so one edit can invoke
            // RefreshData more than once.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion

        /// <summary>
        /// 验证实体是否为空【为空时明细页面上数据会丢弃】
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // Only these seven inputs count. For example, a row with just the steel count, sample
            // type or Favg filled in is still reported as empty.
            if (this.PTestTime.HasValue
                || this.PFdraw.HasValue
                || this.PGauge.HasValue
                || this.PInitDpmt.HasValue
                || this.PJackDpmt.HasValue
                || this.PSteelBarDpmt.HasValue
                || this.PAnchorDpmt.HasValue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
