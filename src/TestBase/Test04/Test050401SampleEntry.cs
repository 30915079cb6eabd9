/*
 * Holds one concrete-mix sample record: cement, coarse aggregate, fine aggregate, up to four
 * admixtures and water, with every value kept in a nullable private field. Each field has two
 * public properties that read and write that same field. The plain-named properties only get and
 * set. The P-prefixed display properties add behaviour: ten of their setters call
 * OnPropertyChanged with their own name, one converts the production date to and from text, and
 * one maps the admixture unit code to a label. OnValueChangedCals, overriding the base entry's
 * hook, checks for those same ten names. For nine of them it forwards the stored value through a
 * matching Action event; for the cement type it clears the strength grade when the type is
 * emptied; it always finishes by calling RefreshData. The events' backing fields are excluded from
 * serialization, so a deserialized instance starts with no subscribers.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// T050401样本入口类
    /// </summary>
    [Serializable]
    public class Test050401SampleEntry : BaseEntry
    {
        /// <summary>
        /// 设置粗骨料类型
        /// </summary>
        [field: NonSerialized]
        public event Action<String> SetCAT;

        /// <summary>
        /// 设置水泥强度
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetCCS;

        /// <summary>
        /// 设置水泥强度等级
        /// </summary>
        [field: NonSerialized]
        public event Action<String> SetCSG;

        /// <summary>
        /// 设置水泥密度
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetdC;

        /// <summary>
        /// 设置粗骨料吸水率
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetdACA;

        /// <summary>
        /// 设置细骨料吸水率
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetdAFA;

        /// <summary>
        /// 设置外加剂减水率
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetdARW;

        /// <summary>
        /// 设置外加剂掺量1
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetdAU1;

        /// <summary>
        /// 设置外加剂掺量2
        /// </summary>
        [field: NonSerialized]
        public event Action<Decimal?> SetdAU2;

        #region 原地址变量

        /// <summary>
        /// Index 0 is the percentage label and index 1 the kilogram label. PAdmixtureUsageUnit
        /// relies on this order to translate between the stored unit code (0 or 1) and the text
        /// shown, so reordering or inserting items changes which code a label maps to. It is an
        /// instance field without NonSerialized, so it travels with the object when serialized.
        /// </summary>
        private List<String> AdmixtureUsageUnitItem = new List<String>() { "用量(%)", "用量(kg)" };  //增剂用量单位

        #endregion 原地址变量

        #region 原属性数据字段

        /// <summary>
        /// 水泥种类与代号
        /// </summary>
        private String _cementtype;

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        private String _cementstrthgrade;

        /// <summary>
        /// 水泥生产日期
        /// </summary>
        private DateTime? _cementproddate;

        /// <summary>
        /// 水泥的密度(kg/m3)
        /// </summary>
        private Decimal? _dcement;

        /// <summary>
        /// 水泥28d抗压强度
        /// </summary>
        private Decimal? _cementcmprstrth;

        /// <summary>
        /// 水泥生产厂家
        /// </summary>
        private String _cementorigin;

        /// <summary>
        /// 粗骨料种类
        /// </summary>
        private String _coarseaggrtype;

        /// <summary>
        /// 粗骨料用量
        /// </summary>
        private Decimal? _wcoarseaggr;

        /// <summary>
        /// 粗骨料表干密度
        /// </summary>
        private Decimal? _daprtcoarseaggr;

        /// <summary>
        /// 粗骨料总级配
        /// </summary>
        private String _coarseaggroverallspcf;

        /// <summary>
        /// 粗骨料产地
        /// </summary>
        private String _coarseaggrorigin;

        /// <summary>
        /// 粗骨料级配1
        /// </summary>
        private String _coarseaggrspcf1;

        /// <summary>
        /// 粗骨料比例1
        /// </summary>
        private Decimal? _coarseaggrratio1;

        /// <summary>
        /// 粗骨料级配2
        /// </summary>
        private String _coarseaggrspcf2;

        /// <summary>
        /// 粗骨料比例2
        /// </summary>
        private Decimal? _coarseaggrratio2;

        /// <summary>
        /// 粗骨料级配3
        /// </summary>
        private String _coarseaggrspcf3;

        /// <summary>
        /// 粗骨料比例3
        /// </summary>
        private Decimal? _coarseaggrratio3;

        /// <summary>
        /// 粗骨料级配4
        /// </summary>
        private String _coarseaggrspcf4;

        /// <summary>
        /// 粗骨料比例4
        /// </summary>
        private Decimal? _coarseaggrratio4;

        /// <summary>
        /// 细骨料种类
        /// </summary>
        private String _fineaggrtype;

        /// <summary>
        /// 细骨料用量
        /// </summary>
        private Decimal? _wfineaggr;

        /// <summary>
        /// 细骨料表干密度
        /// </summary>
        private Decimal? _daprtfineaggr;

        /// <summary>
        /// 细骨料的细度模数
        /// </summary>
        private Decimal? _finemodulus;

        /// <summary>
        /// 细骨料产地
        /// </summary>
        private String _fineaggrorigin;

        /// <summary>
        /// 外加剂种类1
        /// </summary>
        private String _admixturetype1;

        /// <summary>
        /// 外加剂用量1
        /// </summary>
        private Decimal? _admixtureusage1;

        /// <summary>
        /// 外加剂生产厂家1
        /// </summary>
        private String _admixtureorigin1;

        /// <summary>
        /// 外加剂种类2
        /// </summary>
        private String _admixturetype2;

        /// <summary>
        /// 外加剂用量2
        /// </summary>
        private Decimal? _admixtureusage2;

        /// <summary>
        /// 外加剂生产厂家2
        /// </summary>
        private String _admixtureorigin2;

        /// <summary>
        /// 外加剂种类3
        /// </summary>
        private String _admixturetype3;

        /// <summary>
        /// 外加剂用量3
        /// </summary>
        private Decimal? _admixtureusage3;

        /// <summary>
        /// 外加剂生产厂家3
        /// </summary>
        private String _admixtureorigin3;

        /// <summary>
        /// 外加剂的减水率
        /// </summary>
        private Decimal? _admixturereducewater;

        /// <summary>
        /// 外加剂种类4
        /// </summary>
        private String _admixturetype4;

        /// <summary>
        /// 外加剂用量4
        /// </summary> 
        private Decimal? _admixtureusage4;

        /// <summary>
        /// 外加剂生产厂家4
        /// </summary>
        private String _admixtureorigin4;

        /// <summary>
        /// 水种类
        /// </summary>
        private String _watertype;

        /// <summary>
        /// 水生产厂家
        /// </summary>
        private String _waterorigin;

        /// <summary>
        /// 外加剂用量单位 0 - % 1 -  kg
        /// </summary>
        private Int32? _admixtureusageunit;

        #endregion 原属性数据字段

        #region 原属性数据访问

        /// <summary>
        /// 水泥种类与代号
        /// </summary>
        /// <value>水泥种类与代号</value>
        public String CementType
        {
            // Plain accessors like this one read and write the backing field directly with no
            // notification. Assigning CementType rather than PCementType changes the stored value
            // without any OnPropertyChanged call, so the cement-type branch in OnValueChangedCals
            // is never reached through it.
            get
            {
                return this._cementtype;
            }
            // Any string is accepted, including null and empty. The empty-type rule that clears
            // the strength grade is applied only in OnValueChangedCals, not here.
            set
            {
                this._cementtype = value;
            }
        }

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        /// <value>水泥强度等级</value>
        public String CementStrthGrade
        {
            get
            {
                return this._cementstrthgrade;
            }
            set
            {
                this._cementstrthgrade = value;
            }
        }

        /// <summary>
        /// 水泥生产日期
        /// </summary>
        /// <value>水泥生产日期</value>
        public DateTime? CementProdDate
        {
            get
            {
                // Returns the raw nullable date. PCementProdDate reads and writes this same field
                // as text, so a value set here shows up there formatted as year-month-day.
                return this._cementproddate;
            }
            set
            {
                this._cementproddate = value;
            }
        }

        /// <summary>
        /// 水泥的密度(kg/m3)
        /// </summary>
        /// <value>水泥的密度(kg/m3)</value>
        public Decimal? dCement
        {
            // This field is shared with PdCement. OnValueChangedCals reads this plain getter when
            // it forwards the value to SetdC, so subscribers receive whatever is stored here at
            // that moment.
            get
            {
                return this._dcement;
            }
            set
            {
                this._dcement = value;
            }
        }

        /// <summary>
        /// 水泥28d抗压强度
        /// </summary>
        /// <value>水泥28d抗压强度</value>
        public Decimal? CementCmprStrth
        {
            // Read by the PCementCmprStrth branch of OnValueChangedCals and passed to SetCCS.
            get
            {
                return this._cementcmprstrth;
            }
            set
            {
                this._cementcmprstrth = value;
            }
        }

        /// <summary>
        /// 水泥生产厂家
        /// </summary>
        /// <value>水泥生产厂家</value>
        public String CementOrigin
        {
            get
            {
                return this._cementorigin;
            }
            set
            {
                this._cementorigin = value;
            }
        }

        /// <summary>
        /// 粗骨料种类
        /// </summary>
        /// <value>粗骨料种类</value>
        public String CoarseAggrType
        {
            // Read by the PCoarseAggrType branch of OnValueChangedCals and passed to SetCAT.
            get
            {
                return this._coarseaggrtype;
            }
            set
            {
                this._coarseaggrtype = value;
            }
        }

        /// <summary>
        /// 粗骨料用量
        /// </summary>
        /// <value>粗骨料用量</value>
        public Decimal? wCoarseAggr
        {
            get
            {
                return this._wcoarseaggr;
            }
            // No range check is made: zero, negative or null amounts are stored as given, and
            // nothing here relates this amount to the ratios or densities.
            set
            {
                this._wcoarseaggr = value;
            }
        }

        /// <summary>
        /// 粗骨料表干密度
        /// </summary>
        /// <value>粗骨料表干密度</value>
        public Decimal? dAprtCoarseAggr
        {
            // Read by the PdAprtCoarseAggr branch of OnValueChangedCals and passed to SetdACA.
            get
            {
                return this._daprtcoarseaggr;
            }
            set
            {
                this._daprtcoarseaggr = value;
            }
        }

        /// <summary>
        /// 粗骨料总级配
        /// </summary>
        /// <value>粗骨料总级配</value>
        public String CoarseAggrOverallSpcf
        {
            get
            {
                return this._coarseaggroverallspcf;
            }
            set
            {
                this._coarseaggroverallspcf = value;
            }
        }

        /// <summary>
        /// 粗骨料产地
        /// </summary>
        /// <value>粗骨料产地</value>
        public String CoarseAggrOrigin
        {
            get
            {
                return this._coarseaggrorigin;
            }
            set
            {
                this._coarseaggrorigin = value;
            }
        }

        /// <summary>
        /// 粗骨料级配1
        /// </summary>
        /// <value>粗骨料级配1</value>
        public String CoarseAggrSpcf1
        {
            get
            {
                return this._coarseaggrspcf1;
            }
            // Gradation strings are free text. Nothing in this class parses them or ties the four
            // slots to CoarseAggrOverallSpcf.
            set
            {
                this._coarseaggrspcf1 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例1
        /// </summary>
        /// <value>粗骨料比例1</value>
        public Decimal? CoarseAggrRatio1
        {
            // Each of the four ratio fields is stored independently. Nothing here checks that the
            // ratios add up to any total, or that a ratio has a matching gradation string.
            get
            {
                return this._coarseaggrratio1;
            }
            set
            {
                this._coarseaggrratio1 = value;
            }
        }

        /// <summary>
        /// 粗骨料级配2
        /// </summary>
        /// <value>粗骨料级配2</value>
        public String CoarseAggrSpcf2
        {
            get
            {
                return this._coarseaggrspcf2;
            }
            set
            {
                this._coarseaggrspcf2 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例2
        /// </summary>
        /// <value>粗骨料比例2</value>
        public Decimal? CoarseAggrRatio2
        {
            get
            {
                return this._coarseaggrratio2;
            }
            set
            {
                this._coarseaggrratio2 = value;
            }
        }

        /// <summary>
        /// 粗骨料级配3
        /// </summary>
        /// <value>粗骨料级配3</value>
        public String CoarseAggrSpcf3
        {
            get
            {
                return this._coarseaggrspcf3;
            }
            set
            {
                this._coarseaggrspcf3 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例3
        /// </summary>
        /// <value>粗骨料比例3</value>
        public Decimal? CoarseAggrRatio3
        {
            get
            {
                return this._coarseaggrratio3;
            }
            set
            {
                this._coarseaggrratio3 = value;
            }
        }

        /// <summary>
        /// 粗骨料级配4
        /// </summary>
        /// <value>粗骨料级配4</value>
        public String CoarseAggrSpcf4
        {
            get
            {
                return this._coarseaggrspcf4;
            }
            set
            {
                this._coarseaggrspcf4 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例4
        /// </summary>
        /// <value>粗骨料比例4</value>
        public Decimal? CoarseAggrRatio4
        {
            get
            {
                return this._coarseaggrratio4;
            }
            set
            {
                this._coarseaggrratio4 = value;
            }
        }

        /// <summary>
        /// 细骨料种类
        /// </summary>
        /// <value>细骨料种类</value>
        public String FineAggrType
        {
            get
            {
                return this._fineaggrtype;
            }
            set
            {
                this._fineaggrtype = value;
            }
        }

        /// <summary>
        /// 细骨料用量
        /// </summary>
        /// <value>细骨料用量</value>
        public Decimal? wFineAggr
        {
            get
            {
                return this._wfineaggr;
            }
            set
            {
                this._wfineaggr = value;
            }
        }

        /// <summary>
        /// 细骨料表干密度
        /// </summary>
        /// <value>细骨料表干密度</value>
        public Decimal? dAprtFineAggr
        {
            // Read by the PdAprtFineAggr branch of OnValueChangedCals and passed to SetdAFA.
            get
            {
                return this._daprtfineaggr;
            }
            set
            {
                this._daprtfineaggr = value;
            }
        }

        /// <summary>
        /// 细骨料的细度模数
        /// </summary>
        /// <value>细骨料的细度模数</value>
        public Decimal? FineModulus
        {
            // The fineness modulus is stored without any range check, and no code in this class
            // derives it from other fields.
            get
            {
                return this._finemodulus;
            }
            set
            {
                this._finemodulus = value;
            }
        }

        /// <summary>
        /// 细骨料产地
        /// </summary>
        /// <value>细骨料产地</value>
        public String FineAggrOrigin
        {
            get
            {
                return this._fineaggrorigin;
            }
            set
            {
                this._fineaggrorigin = value;
            }
        }

        /// <summary>
        /// 外加剂种类1
        /// </summary>
        /// <value>外加剂种类1</value>
        public String AdmixtureType1
        {
            get
            {
                return this._admixturetype1;
            }
            set
            {
                this._admixturetype1 = value;
            }
        }

        /// <summary>
        /// 外加剂用量1
        /// </summary>
        /// <value>外加剂用量1</value>
        public Decimal? AdmixtureUsage1
        {
            // Admixture usage slots 1 and 2 raise no event. Only slots 3 and 4 are forwarded,
            // through SetdAU1 and SetdAU2 respectively.
            get
            {
                return this._admixtureusage1;
            }
            set
            {
                this._admixtureusage1 = value;
            }
        }

        /// <summary>
        /// 外加剂生产厂家1
        /// </summary>
        /// <value>外加剂生产厂家1</value>
        public String AdmixtureOrigin1
        {
            get
            {
                return this._admixtureorigin1;
            }
            set
            {
                this._admixtureorigin1 = value;
            }
        }

        /// <summary>
        /// 外加剂种类2
        /// </summary>
        /// <value>外加剂种类2</value>
        public String AdmixtureType2
        {
            get
            {
                return this._admixturetype2;
            }
            set
            {
                this._admixturetype2 = value;
            }
        }

        /// <summary>
        /// 外加剂用量2
        /// </summary>
        /// <value>外加剂用量2</value>
        public Decimal? AdmixtureUsage2
        {
            get
            {
                return this._admixtureusage2;
            }
            set
            {
                this._admixtureusage2 = value;
            }
        }

        /// <summary>
        /// 外加剂生产厂家2
        /// </summary>
        /// <value>外加剂生产厂家2</value>
        public String AdmixtureOrigin2
        {
            get
            {
                return this._admixtureorigin2;
            }
            set
            {
                this._admixtureorigin2 = value;
            }
        }

        /// <summary>
        /// 外加剂种类3
        /// </summary>
        /// <value>外加剂种类3</value>
        public String AdmixtureType3
        {
            get
            {
                return this._admixturetype3;
            }
            set
            {
                this._admixturetype3 = value;
            }
        }

        /// <summary>
        /// 外加剂用量3
        /// </summary>
        /// <value>外加剂用量3</value>
        public Decimal? AdmixtureUsage3
        {
            // Read by the PAdmixtureUsage3 branch of OnValueChangedCals and passed to SetdAU1.
            get
            {
                return this._admixtureusage3;
            }
            set
            {
                this._admixtureusage3 = value;
            }
        }

        /// <summary>
        /// 外加剂生产厂家3
        /// </summary>
        /// <value>外加剂生产厂家3</value>
        public String AdmixtureOrigin3
        {
            get
            {
                return this._admixtureorigin3;
            }
            set
            {
                this._admixtureorigin3 = value;
            }
        }

        /// <summary>
        /// 外加剂的减水率
        /// </summary>
        /// <value>外加剂的减水率</value>
        public Decimal? AdmixtureReduceWater
        {
            // Read by the PAdmixtureReduceWater branch of OnValueChangedCals and passed to
            // SetdARW.
            get
            {
                return this._admixturereducewater;
            }
            set
            {
                this._admixturereducewater = value;
            }
        }

        /// <summary>
        /// 外加剂种类4
        /// </summary>
        /// <value>外加剂种类4</value>
        public String AdmixtureType4
        {
            get
            {
                return this._admixturetype4;
            }
            set
            {
                this._admixturetype4 = value;
            }
        }

        /// <summary>
        /// 外加剂用量4
        /// </summary>
        /// <value>外加剂用量4</value>
        public Decimal? AdmixtureUsage4
        {
            // Read by the PAdmixtureUsage4 branch of OnValueChangedCals and passed to SetdAU2.
            get
            {
                return this._admixtureusage4;
            }
            set
            {
                this._admixtureusage4 = value;
            }
        }

        /// <summary>
        /// 外加剂生产厂家4
        /// </summary>
        /// <value>外加剂生产厂家4</value>
        public String AdmixtureOrigin4
        {
            get
            {
                return this._admixtureorigin4;
            }
            set
            {
                this._admixtureorigin4 = value;
            }
        }

        /// <summary>
        /// 水种类
        /// </summary>
        /// <value>水种类</value>
        public String WaterType
        {
            get
            {
                return this._watertype;
            }
            set
            {
                this._watertype = value;
            }
        }

        /// <summary>
        /// 水生产厂家
        /// </summary>
        /// <value>水生产厂家</value>
        public String WaterOrigin
        {
            get
            {
                return this._waterorigin;
            }
            set
            {
                this._waterorigin = value;
            }
        }

        /// <summary>
        /// 外加剂用量单位 0 - % 1 -  kg
        /// </summary>
        /// <value>外加剂用量单位 0 - % 1 -  kg</value>
        public Int32? AdmixtureUsageUnit
        {
            // This is the raw code behind PAdmixtureUsageUnit. Setting it here accepts any integer
            // or null, while the display setter only ever stores 0 or 1. The display getter treats
            // null and 0 alike and every other value as the kilogram unit.
            get
            {
                return this._admixtureusageunit;
            }
            set
            {
                this._admixtureusageunit = value;
            }
        }

        #endregion 原属性数据访问

        #region 窗体显示字段

        /// <summary>
        /// 水泥种类与代号
        /// </summary>
        /// <value>水泥种类与代号</value>
        public String PCementType
        {
            // Shares _cementtype with CementType. Only writes through this setter make the
            // OnPropertyChanged call.
            get
            {
                return this._cementtype;
            }
            set
            {
                this._cementtype = value;
                // The name passed here is exactly the string OnValueChangedCals compares against
                // before clearing the strength grade. Renaming the property without updating both
                // strings would silently drop that branch.
                OnPropertyChanged("PCementType");
            }
        }

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        /// <value>水泥强度等级</value>
        public String PCementStrthGrade
        {
            get
            {
                return this._cementstrthgrade;
            }
            set
            {
                this._cementstrthgrade = value;
                // When OnValueChangedCals clears the grade after an empty cement type, it assigns
                // through this setter, so this call is made for that cleared value as well. The
                // name also matches the branch that forwards CementStrthGrade to SetCSG.
                OnPropertyChanged("PCementStrthGrade");
            }
        }

        /// <summary>
        /// 水泥生产日期
        /// </summary>
        /// <value>水泥生产日期</value>
        public String PCementProdDate
        {
            get
            {
                // A missing date becomes an empty string rather than null. A stored date is shown
                // as four-digit year, two-digit month and two-digit day, with the time of day
                // dropped.
                return this._cementproddate == null ? String.Empty : this._cementproddate.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                // The initial value is only a placeholder for the out argument; TryParse always
                // overwrites it.
                DateTime dateTime = new DateTime();

                // DateTime.TryParse uses the current culture, so which texts parse depends on the
                // machine's settings. Null, empty or unreadable text returns false and goes to the
                // else branch.
                if (DateTime.TryParse(value, out dateTime))
                {
                    this._cementproddate = dateTime;
                }
                else
                {
                    // Unparseable input clears the stored date instead of keeping the previous
                    // one. Unlike the notifying display setters, this setter makes no
                    // OnPropertyChanged call.
                    this._cementproddate = null;
                }
            }
        }

        /// <summary>
        /// 水泥的密度(kg/m3)
        /// </summary>
        /// <value>水泥的密度(kg/m3)</value>
        public Decimal? PdCement
        {
            get
            {
                return this._dcement;
            }
            set
            {
                this._dcement = value;
                // Matches the PdCement branch in OnValueChangedCals, which forwards dCement to
                // SetdC.
                OnPropertyChanged("PdCement");
            }
        }

        /// <summary>
        /// 水泥28d抗压强度
        /// </summary>
        /// <value>水泥28d抗压强度</value>
        public Decimal? PCementCmprStrth
        {
            get
            {
                return this._cementcmprstrth;
            }
            set
            {
                this._cementcmprstrth = value;
                // Matches the PCementCmprStrth branch, which forwards CementCmprStrth to SetCCS.
                OnPropertyChanged("PCementCmprStrth");
            }
        }

        /// <summary>
        /// 水泥生产厂家
        /// </summary>
        /// <value>水泥生产厂家</value>
        public String PCementOrigin
        {
            get
            {
                return this._cementorigin;
            }
            set
            {
                // This setter, like every display setter without an OnPropertyChanged call, only
                // stores the value. None of their names appears in OnValueChangedCals, so no event
                // is raised for them.
                this._cementorigin = value;
            }
        }

        /// <summary>
        /// 粗骨料种类
        /// </summary>
        /// <value>粗骨料种类</value>
        public String PCoarseAggrType
        {
            get
            {
                return this._coarseaggrtype;
            }
            set
            {
                this._coarseaggrtype = value;
                // Matches the PCoarseAggrType branch, which forwards CoarseAggrType to SetCAT.
                OnPropertyChanged("PCoarseAggrType");
            }
        }

        /// <summary>
        /// 粗骨料用量
        /// </summary>
        /// <value>粗骨料用量</value>
        public Decimal? PwCoarseAggr
        {
            get
            {
                return this._wcoarseaggr;
            }
            set
            {
                // Coarse aggregate amount is stored without notification, so changes here reach no
                // subscriber through this class.
                this._wcoarseaggr = value;
            }
        }

        /// <summary>
        /// 粗骨料表干密度
        /// </summary>
        /// <value>粗骨料表干密度</value>
        public Decimal? PdAprtCoarseAggr
        {
            get
            {
                return this._daprtcoarseaggr;
            }
            set
            {
                this._daprtcoarseaggr = value;
                // Matches the PdAprtCoarseAggr branch, which forwards dAprtCoarseAggr to SetdACA.
                OnPropertyChanged("PdAprtCoarseAggr");
            }
        }

        /// <summary>
        /// 粗骨料总级配
        /// </summary>
        /// <value>粗骨料总级配</value>
        public String PCoarseAggrOverallSpcf
        {
            get
            {
                return this._coarseaggroverallspcf;
            }
            set
            {
                this._coarseaggroverallspcf = value;
            }
        }

        /// <summary>
        /// 粗骨料产地
        /// </summary>
        /// <value>粗骨料产地</value>
        public String PCoarseAggrOrigin
        {
            get
            {
                return this._coarseaggrorigin;
            }
            set
            {
                this._coarseaggrorigin = value;
            }
        }

        /// <summary>
        /// 粗骨料级配1
        /// </summary>
        /// <value>粗骨料级配1</value>
        public String PCoarseAggrSpcf1
        {
            get
            {
                return this._coarseaggrspcf1;
            }
            set
            {
                this._coarseaggrspcf1 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例1
        /// </summary>
        /// <value>粗骨料比例1</value>
        public Decimal? PCoarseAggrRatio1
        {
            get
            {
                return this._coarseaggrratio1;
            }
            set
            {
                // The ratio display setters store without notification, so editing a ratio raises
                // no event from this class.
                this._coarseaggrratio1 = value;
            }
        }

        /// <summary>
        /// 粗骨料级配2
        /// </summary>
        /// <value>粗骨料级配2</value>
        public String PCoarseAggrSpcf2
        {
            get
            {
                return this._coarseaggrspcf2;
            }
            set
            {
                this._coarseaggrspcf2 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例2
        /// </summary>
        /// <value>粗骨料比例2</value>
        public Decimal? PCoarseAggrRatio2
        {
            get
            {
                return this._coarseaggrratio2;
            }
            set
            {
                this._coarseaggrratio2 = value;
            }
        }

        /// <summary>
        /// 粗骨料级配3
        /// </summary>
        /// <value>粗骨料级配3</value>
        public String PCoarseAggrSpcf3
        {
            get
            {
                return this._coarseaggrspcf3;
            }
            set
            {
                this._coarseaggrspcf3 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例3
        /// </summary>
        /// <value>粗骨料比例3</value>
        public Decimal? PCoarseAggrRatio3
        {
            get
            {
                return this._coarseaggrratio3;
            }
            set
            {
                this._coarseaggrratio3 = value;
            }
        }

        /// <summary>
        /// 粗骨料级配4
        /// </summary>
        /// <value>粗骨料级配4</value>
        public String PCoarseAggrSpcf4
        {
            get
            {
                return this._coarseaggrspcf4;
            }
            set
            {
                this._coarseaggrspcf4 = value;
            }
        }

        /// <summary>
        /// 粗骨料比例4
        /// </summary>
        /// <value>粗骨料比例4</value>
        public Decimal? PCoarseAggrRatio4
        {
            get
            {
                return this._coarseaggrratio4;
            }
            set
            {
                this._coarseaggrratio4 = value;
            }
        }

        /// <summary>
        /// 细骨料种类
        /// </summary>
        /// <value>细骨料种类</value>
        public String PFineAggrType
        {
            get
            {
                return this._fineaggrtype;
            }
            set
            {
                this._fineaggrtype = value;
            }
        }

        /// <summary>
        /// 细骨料用量
        /// </summary>
        /// <value>细骨料用量</value>
        public Decimal? PwFineAggr
        {
            get
            {
                return this._wfineaggr;
            }
            set
            {
                // Fine aggregate amount is stored without notification, like the coarse aggregate
                // amount.
                this._wfineaggr = value;
            }
        }

        /// <summary>
        /// 细骨料表干密度
        /// </summary>
        /// <value>细骨料表干密度</value>
        public Decimal? PdAprtFineAggr
        {
            get
            {
                return this._daprtfineaggr;
            }
            set
            {
                this._daprtfineaggr = value;
                // Matches the PdAprtFineAggr branch, which forwards dAprtFineAggr to SetdAFA.
                OnPropertyChanged("PdAprtFineAggr");
            }
        }

        /// <summary>
        /// 细骨料的细度模数
        /// </summary>
        /// <value>细骨料的细度模数</value>
        public Decimal? PFineModulus
        {
            get
            {
                return this._finemodulus;
            }
            set
            {
                this._finemodulus = value;
            }
        }

        /// <summary>
        /// 细骨料产地
        /// </summary>
        /// <value>细骨料产地</value>
        public String PFineAggrOrigin
        {
            get
            {
                return this._fineaggrorigin;
            }
            set
            {
                this._fineaggrorigin = value;
            }
        }

        /// <summary>
        /// 外加剂种类1
        /// </summary>
        /// <value>外加剂种类1</value>
        public String PAdmixtureType1
        {
            get
            {
                return this._admixturetype1;
            }
            set
            {
                this._admixturetype1 = value;
            }
        }

        /// <summary>
        /// 外加剂用量1
        /// </summary>
        /// <value>外加剂用量1</value>
        public Decimal? PAdmixtureUsage1
        {
            get
            {
                return this._admixtureusage1;
            }
            set
            {
                // Usage slot 1 is stored without notification and has no event of its own.
                this._admixtureusage1 = value;
            }
        }

        /// <summary>
        /// 外加剂生产厂家1
        /// </summary>
        /// <value>外加剂生产厂家1</value>
        public String PAdmixtureOrigin1
        {
            get
            {
                return this._admixtureorigin1;
            }
            set
            {
                this._admixtureorigin1 = value;
            }
        }

        /// <summary>
        /// 外加剂种类2
        /// </summary>
        /// <value>外加剂种类2</value>
        public String PAdmixtureType2
        {
            get
            {
                return this._admixturetype2;
            }
            set
            {
                this._admixturetype2 = value;
            }
        }

        /// <summary>
        /// 外加剂用量2
        /// </summary>
        /// <value>外加剂用量2</value>
        public Decimal? PAdmixtureUsage2
        {
            get
            {
                return this._admixtureusage2;
            }
            set
            {
                this._admixtureusage2 = value;
            }
        }

        /// <summary>
        /// 外加剂生产厂家2
        /// </summary>
        /// <value>外加剂生产厂家2</value>
        public String PAdmixtureOrigin2
        {
            get
            {
                return this._admixtureorigin2;
            }
            set
            {
                this._admixtureorigin2 = value;
            }
        }

        /// <summary>
        /// 外加剂种类3
        /// </summary>
        /// <value>外加剂种类3</value>
        public String PAdmixtureType3
        {
            get
            {
                return this._admixturetype3;
            }
            set
            {
                this._admixturetype3 = value;
            }
        }

        /// <summary>
        /// 外加剂用量3
        /// </summary>
        /// <value>外加剂用量3</value>
        public Decimal? PAdmixtureUsage3
        {
            get
            {
                return this._admixtureusage3;
            }
            set
            {
                this._admixtureusage3 = value;
                // Usage slot 3 is forwarded through SetdAU1, not through an event numbered 3.
                OnPropertyChanged("PAdmixtureUsage3");
            }
        }

        /// <summary>
        /// 外加剂生产厂家3
        /// </summary>
        /// <value>外加剂生产厂家3</value>
        public String PAdmixtureOrigin3
        {
            get
            {
                return this._admixtureorigin3;
            }
            set
            {
                this._admixtureorigin3 = value;
            }
        }

        /// <summary>
        /// 外加剂的减水率
        /// </summary>
        /// <value>外加剂的减水率</value>
        public Decimal? PAdmixtureReduceWater
        {
            get
            {
                return this._admixturereducewater;
            }
            set
            {
                this._admixturereducewater = value;
                // Matches the PAdmixtureReduceWater branch, which forwards AdmixtureReduceWater to
                // SetdARW.
                OnPropertyChanged("PAdmixtureReduceWater");
            }
        }

        /// <summary>
        /// 外加剂种类4
        /// </summary>
        /// <value>外加剂种类4</value>
        public String PAdmixtureType4
        {
            get
            {
                return this._admixturetype4;
            }
            set
            {
                this._admixturetype4 = value;
            }
        }

        /// <summary>
        /// 外加剂用量4
        /// </summary>
        /// <value>外加剂用量4</value>
        public Decimal? PAdmixtureUsage4
        {
            get
            {
                return this._admixtureusage4;
            }
            set
            {
                this._admixtureusage4 = value;
                // Usage slot 4 is forwarded through SetdAU2.
                OnPropertyChanged("PAdmixtureUsage4");
            }
        }

        /// <summary>
        /// 外加剂生产厂家4
        /// </summary>
        /// <value>外加剂生产厂家4</value>
        public String PAdmixtureOrigin4
        {
            get
            {
                return this._admixtureorigin4;
            }
            set
            {
                this._admixtureorigin4 = value;
            }
        }

        /// <summary>
        /// 水种类
        /// </summary>
        /// <value>水种类</value>
        public String PWaterType
        {
            get
            {
                return this._watertype;
            }
            set
            {
                // Water fields are stored without notification and are not read anywhere else in
                // this class.
                this._watertype = value;
            }
        }

        /// <summary>
        /// 水生产厂家
        /// </summary>
        /// <value>水生产厂家</value>
        public String PWaterOrigin
        {
            get
            {
                return this._waterorigin;
            }
            set
            {
                this._waterorigin = value;
            }
        }

        /// <summary>
        /// 外加剂用量单位 0 - % 1 -  kg
        /// </summary>
        /// <value>外加剂用量单位 0 - % 1 -  kg</value>
        public String PAdmixtureUsageUnit
        {
            // A stored code of null or 0 returns item 0, the percentage label. A code of 1, or any
            // other number such as 5, returns item 1, the kilogram label.
            get
            {
                //0 - %  1 - kg
                if (this._admixtureusageunit == null || this._admixtureusageunit.Value == 0)
                {
                    return AdmixtureUsageUnitItem[0];
                }
                else
                {
                    return AdmixtureUsageUnitItem[1];
                }
            }
            set
            {
                // Null, an empty string, or an exact match of the percentage label stores 0. Every
                // other string stores 1, including the kilogram label and any unrecognised text.
                // The == comparison is ordinal and case-sensitive, so a percentage label with an
                // extra space counts as kilograms.
                if (String.IsNullOrEmpty(value) || value == AdmixtureUsageUnitItem[0])
                {
                    // Storing 0 here reads back as item 0, so a null or empty input round-trips to
                    // the percentage label.
                    this._admixtureusageunit = 0;
                }
                else
                {
                    // No OnPropertyChanged call is made for a unit change, so no event here reacts
                    // to it.
                    this._admixtureusageunit = 1;
                }
            }
        }

        #endregion 窗体显示字段

        /// <summary>
        /// Takes the name of a changed property and runs the reactions tied to that name. Nine
        /// names each forward one stored value to a subscriber. PCementType may clear the strength
        /// grade. Whatever the name, RefreshData is then called if set. Any exception is logged and
        /// rethrown.
        /// </summary>
        public override void OnValueChangedCals(String propertyName)
        {
            try
            {
                // The base handling runs first, before any event here is raised. If it throws,
                // every branch below is skipped and control goes straight to the catch.
                base.OnValueChangedCals(propertyName);

                // The branches are separate ifs, not else-if, but each compares against a
                // different name, so at most one of them matches in a single call. An unknown name
                // matches none and only reaches RefreshData.
                if (propertyName == "PCoarseAggrType")
                {
                    // Each event field is null when no handler is attached. That includes a
                    // freshly deserialized instance, because the NonSerialized backing fields are
                    // not restored. Handlers must be reattached after deserializing.
                    if (null != SetCAT)
                        SetCAT(CoarseAggrType);
                }

                if (propertyName == "PCementCmprStrth")
                {
                    if (null != SetCCS)
                        SetCCS(CementCmprStrth);
                }

                if (propertyName == "PCementStrthGrade")
                {
                    if (null != SetCSG)
                        SetCSG(CementStrthGrade);
                }

                if (propertyName == "PdCement")
                {
                    if (null != SetdC)
                        SetdC(dCement);
                }

                if (propertyName == "PdAprtCoarseAggr")
                {
                    if (null != SetdACA)
                        SetdACA(dAprtCoarseAggr);
                }

                if (propertyName == "PdAprtFineAggr")
                {
                    if (null != SetdAFA)
                        SetdAFA(dAprtFineAggr);
                }

                // Handlers run synchronously inside the try, so an exception thrown by a
                // subscriber is logged and rethrown like any other failure here.
                if (propertyName == "PAdmixtureUsage3")
                {
                    if (null != SetdAU1)
                        SetdAU1(AdmixtureUsage3);
                }

                if (propertyName == "PAdmixtureUsage4")
                {
                    if (null != SetdAU2)
                        SetdAU2(AdmixtureUsage4);
                }

                if (propertyName == "PAdmixtureReduceWater")
                {
                    if (null != SetdARW)
                        SetdARW(AdmixtureReduceWater);
                }

                // Only an emptied cement type, meaning null or an empty string, triggers this. A
                // non-empty type leaves the existing strength grade unchanged, even if the two no
                // longer fit together.
                if (propertyName == "PCementType")
                {
                    if (String.IsNullOrEmpty(CementType))
                    {
                        // Assigning through the display property rather than the plain one is what
                        // makes the OnPropertyChanged call for PCementStrthGrade happen from
                        // inside this method.
                        this.PCementStrthGrade = String.Empty;
                    }
                }

                // Runs after the name checks for every property name, including names this class
                // does not handle. It is skipped only when no handler is set.
                if (null != RefreshData)
                {
                    RefreshData();
                }
            }
            catch (Exception e)
            {
                // Logs the message and stack trace through the log manager before rethrowing. The
                // failure is both recorded and still passed to the caller, which has to handle it.
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
    }
}
