/*
 * Holds one asphalt mixture test record: header values, two lists of detail rows, and the chain of
 * calculations that links them. Most P-prefixed properties share a backing field with a plain
 * twin. Several P setters also push their value to every second-list row and call
 * OnValueChangedCals, which dispatches by property name to AutodMaxRelativeTheo, AutoRse, AutoPbe
 * and AutoPs. Those methods assign further P properties, so one edit can cascade through several
 * nested dispatches. AutoDate1 turns first-list mineral ratios and densities into PRsb and PRsa
 * and sets IsD2True, which gates the theoretical density step. SetStar, attached to each
 * second-list row, averages stability values per group after dropping outlying values.
 */
using System.Collections.Generic;
using System.Linq;
using Utlity;
using System;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// //Mixture_Test090202 混合料试验table//密级程度
    ///1046	试验编号	TestSerialID	string	U	15
    ///1071	油石比	OilStoneOrAsph	decimal	U	8,3*
    ///1121	最大理论相对密度	dMaxRelativeTheo	decimal	U	8,3*
    ///1157	沥青相对密度	dRelativeAsph	decimal	U	8,3
    ///1196	湿重	dRelativeWax	decimal	U	8,3*
    ///1176	毛体积相对密度	Rsa	decimal	U	8,3
    ///1177	表干体积相对密度	Rsb	decimal	U	8,3​
    ///1216	有效沥青含量	Rse	decimal	U	8,3*
    ///1246	纤维稳定剂名称	FiberStabilizer	string	U	30
    ///1271	纤维稳定剂相对密度	dRelaFiberStabilizer	decimal	U	8,3
    ///1296	纤维稳定剂用量	FiberStabilizerUsage	decimal	U	8,3
    ///1332	拌和温度	MixingT	decimal	U	8,1​
    ///1362	击实温度	Tcomp	decimal	U	8,1​
    ///1392	击实次数	CompTimes	int	D	4​
    ///1412	60℃静置30-40min的稳定度	AvgStab1	decimal	U	10,2​
    ///1432	60℃静置24h的稳定度	AvgStab2	decimal	U	10,2​
    ///1447	残留稳定度	AvgStabRatio	decimal	U	5,2
    /// </summary>
    [Serializable]
    public class Test090202Entry : BaseEntry
    {
        #region 细节模板1
        /// <summary>
        /// AddNewRow1 stops adding first-list rows once this many exist.
        /// </summary>
        public const int DETAIL1_COUNT = 12;
        public const int DETAIL2_COUNT = 8;
        /// <summary>
        /// Maps a stability group size to the multiplier k used by SetStar: a value is flagged when
        /// its distance from the group mean exceeds k times the group standard deviation. Group
        /// sizes without an entry are averaged without any screening.
        /// </summary>
        private Dictionary<int, decimal> NumAndK = new Dictionary<int, decimal>();
        #endregion

        #region 字段定义
        #region 级配类型
        /// <summary>
        /// AsphType is compared against AsphTypeValue to choose the modified-binder formulas in
        /// OnValueChangedCals, AutodMaxRelativeTheo and AutoRse.
        /// </summary>
        public const string MixtureNameValue = "沥青玛蹄脂碎石";
        public const string AsphTypeValue = "改性沥青";
        #endregion

        /// <summary>
        /// Invoked at the end of each OnValueChangedCals dispatch and after row changes. It is
        /// excluded from serialization, so after deserializing it is null until reassigned; the
        /// null check before each call covers that case.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;

        [NonSerialized]
        public Action RefreshMsg;

        private decimal? _oilstoneorasph;
        private decimal? _dmaxrelativetheo;
        private decimal? _drelativeasph;
        private decimal? _drelativewax;
        private decimal? _rsa;
        private decimal? _rsb;
        private decimal? _rse;
        private string _fiberstabilizer;
        private decimal? _drelafiberstabilizer;
        private decimal? _fiberstabilizerusage;
        private decimal? _mixingt;
        private decimal? _tcomp;
        private int? _comptimes;
        private decimal? _avgstab1;
        private decimal? _avgstab2;
        private decimal? _avgstabratio;
        private decimal? pbe;
        private decimal? ps;
        private string _mixturename;
        private string _gradationtype;
        private string _asphtype;
        private bool isD2True;
        private List<Test090202DetailEntry1> detailEntry1;
        private List<Test090202DetailEntry2> detailEntry2;
      
        /// <summary>
        /// 密度计算方式
        /// </summary>
        private int _dmethod = 0;

        /// <summary>
        /// dMaxRelativeTheo真空法最大理论相对密度
        /// </summary>
        private bool _dtheomode = false;

        /// <summary>
        /// 非标准/标准（是否非标准）
        /// </summary>
        private bool _indname = false;

        /// <summary>
        /// 是否添加外加剂：0：否，1：木质素纤维，2：聚合物纤维
        /// </summary>
        private int _admixturetype = 0;

        /// <summary>
        /// Starts with empty detail lists and fills the group-size table used by SetStar. The
        /// callbacks stay null, so this form runs calculations without refreshing any view.
        /// </summary>
        public Test090202Entry()
        {
            detailEntry1 = new List<Test090202DetailEntry1>();
            detailEntry2 = new List<Test090202DetailEntry2>();
            
            // Groups of three are screened with k = 1.15 and groups of four with k = 1.46. For
            // example, in a group of three with standard deviation 0.40, a value more than 0.46
            // from the mean is flagged.
            NumAndK.Add(3, 1.15m);
            NumAndK.Add(4, 1.46m);

            #region 是否标准稳定度检查存在应该的组数和应有的倍数关系
            //对应几组检查是否非标准稳定度存在的倍数，几组每个样品数据与组平均值的差的绝对值要小于这个对应组数的浮点值与s的乘积
            #endregion
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the lists and table exist before the
        /// callbacks are stored. Rows created later by AddNewRow1 and AddNewRow2 receive these same
        /// callbacks.
        /// </summary>
        public Test090202Entry(Action refreshData, Action refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }
        #endregion

        #region 属性相关

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID { get; set; }

        /// <summary>
        /// 0：改性沥青、SBS类聚合物改性沥青，测毛体积密度
        /// 1：改性沥青、SBS类聚合物改性沥青，测表干法
        /// 2：非改性沥青，测真空法
        /// </summary>
        public int dMethod
        {
            get { return _dmethod; }
            set { _dmethod = value; }
        }

        public bool dTheoMode
        {
            get { return _dtheomode; }
            set { _dtheomode = value; }
        }

        /// <summary>
        /// IndName, OilStoneOrAsph, Rsb and Rse dispatch under their own plain names, so
        /// OnValueChangedCals recomputes PPbe and PPs from the unrounded plain values. The other
        /// plain setters only store.
        /// </summary>
        public bool IndName
        {
            get { return _indname; }
            set
            {
                _indname = value;
                OnValueChangedCals("IndName");
            }
        }

        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set
            {
                _oilstoneorasph = value;
                OnValueChangedCals("OilStoneOrAsph");
            }
        }

        public decimal? dMaxRelativeTheo { get { return _dmaxrelativetheo; } set { _dmaxrelativetheo = value; } }

        public decimal? dRelativeAsph { get { return _drelativeasph; } set { _drelativeasph = value; OnPropertyChanged("dRelativeAsph"); } }

        public decimal? dRelativeWax { get { return _drelativewax; } set { _drelativewax = value; } }

        public decimal? Rsa { get { return _rsa; } set { _rsa = value; } }

        public decimal? Rsb
        {
            get { return _rsb; }
            set
            {
                _rsb = value;
                OnValueChangedCals("Rsb");
            }
        }

        public decimal? Rse
        {
            get { return _rse; }
            set
            {
                _rse = value;
                OnValueChangedCals("Rse");
            }
        }

        public int AdmixtureType
        {
            get { return _admixturetype; }
            set { _admixturetype = value; }
        }

        public string FiberStabilizer { get { return _fiberstabilizer; } set { _fiberstabilizer = value; } }

        public decimal? dRelaFiberStabilizer { get { return _drelafiberstabilizer; } set { _drelafiberstabilizer = value; } }

        public decimal? FiberStabilizerUsage { get { return _fiberstabilizerusage; } set { _fiberstabilizerusage = value; } }

        public decimal? MixingT { get { return _mixingt; } set { _mixingt = value; } }

        public decimal? Tcomp { get { return _tcomp; } set { _tcomp = value; } }

        public int? CompTimes { get { return _comptimes; } set { _comptimes = value; } }

        private string _soakingmethod1 = "浸水30-40min";
        public string SoakingMethod1
        {
            get { return _soakingmethod1; }
            set { _soakingmethod1 = value; }
        }

        private string _soakingmethod2 = "浸水48h";
        public string SoakingMethod2
        {
            get { return _soakingmethod2; }
            set { _soakingmethod2 = value; }
        }

        public decimal? AvgStab1 { get { return _avgstab1; } set { _avgstab1 = value; } }

        public decimal? AvgStab2 { get { return _avgstab2; } set { _avgstab2 = value; } }

        public decimal? AvgStabRatio { get { return _avgstabratio; } set { _avgstabratio = value; } }

        /// <summary>
        /// Writes the same field as dMethod, copies it to every second-list row, then dispatches.
        /// In OnValueChangedCals, any value other than 2 clears PdRelativeWax.
        /// </summary>
        public int PdMethod
        {
            get { return _dmethod; }
            set
            {
                _dmethod = value;
                SetPdMethod();
                OnValueChangedCals("PdMethod");
            }
        }

        /// <summary>
        /// Turning this on clears an existing theoretical density once and then leaves the value to
        /// be entered by hand, because AutodMaxRelativeTheo does nothing while the flag is set.
        /// </summary>
        public bool PdTheoMode
        {
            get { return _dtheomode; }
            set
            {
                _dtheomode = value;
                OnValueChangedCals("PdTheoMode");
            }
        }

        public bool PIndName
        {
            get { return _indname; }
            set
            {
                _indname = value;
                OnValueChangedCals("PIndName");
            }
        }

        public decimal? POilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set
            {
                _oilstoneorasph = value;
                OnValueChangedCals("POilStoneOrAsph");
            }
        }

        /// <summary>
        /// Copies the value to every second-list row, then dispatches under its own name. On the
        /// non-modified path (AsphType not AsphTypeValue and no admixture), that dispatch
        /// recomputes PRse from it.
        /// </summary>
        public decimal? PdMaxRelativeTheo
        {
            get { return _dmaxrelativetheo; }
            set
            {
                _dmaxrelativetheo = value;
                SetPdMaxRelativeTheo();
                OnValueChangedCals("PdMaxRelativeTheo");
            }
        }

        public decimal? PdRelativeAsph { get { return _drelativeasph; } set { _drelativeasph = value; SetPdRelativeAsph(); OnPropertyChanged("PdRelativeAsph"); } }

        /// <summary>
        /// 湿重相对密度
        /// </summary>
        public decimal? PdRelativeWax { get { return _drelativewax; } set { _drelativewax = value; SetPdRelativeWax(); OnPropertyChanged("PdRelativeWax"); } }

        /// <summary>
        /// The getters of PRsa, PRsb and PRse return the stored value passed through
        /// DataConvert.RoundNumeric with 3 decimals, while the field keeps what was assigned.
        /// Formulas reading the P names therefore get processed inputs, and those reading Rsa, Rsb
        /// or Rse get the stored ones.
        /// </summary>
        public decimal? PRsa { get { return _rsa.HasValue ? DataConvert.RoundNumeric(_rsa.Value, 3) : _rsa; } set { _rsa = value; OnPropertyChanged("PRsa"); } }

        /// <summary>
        /// Also copies the assigned value to every second-list row. The setter raises only a
        /// property notification and does not call OnValueChangedCals itself.
        /// </summary>
        public decimal? PRsb { get { return _rsb.HasValue ? DataConvert.RoundNumeric(_rsb.Value, 3) : _rsb; } set { _rsb = value; SetPRsb(); OnPropertyChanged("PRsb"); } }

        public decimal? PRse { get { return _rse.HasValue ? DataConvert.RoundNumeric(_rse.Value, 3) : _rse; } set { _rse = value; OnPropertyChanged("PRse"); } }

        public int PAdmixtureType { get { return _admixturetype; } set { _admixturetype = value; OnPropertyChanged("PAdmixtureType"); } }

        public string PFiberStabilizer { get { return _fiberstabilizer; } set { _fiberstabilizer = value; OnPropertyChanged("PFiberStabilizer"); } }

        public decimal? PdRelaFiberStabilizer { get { return _drelafiberstabilizer; } set { _drelafiberstabilizer = value; OnPropertyChanged("PdRelaFiberStabilizer"); } }

        public decimal? PFiberStabilizerUsage { get { return _fiberstabilizerusage; } set { _fiberstabilizerusage = value; OnPropertyChanged("PFiberStabilizerUsage"); } }

        public decimal? PMixingT { get { return _mixingt; } set { _mixingt = value; OnPropertyChanged("PMixingT"); } }

        public decimal? PTcomp { get { return _tcomp; } set { _tcomp = value; OnPropertyChanged("PTcomp"); } }

        public int? PCompTimes { get { return _comptimes; } set { _comptimes = value; OnPropertyChanged("PCompTimes"); } }

        public string PSoakingMethod1 { get { return _soakingmethod1; } set { _soakingmethod1 = value; OnPropertyChanged("PSoakingMethod1"); } }

        public string PSoakingMethod2 { get { return _soakingmethod2; } set { _soakingmethod2 = value; OnPropertyChanged("PSoakingMethod2"); } }

        public decimal? PAvgStab1 { get { return _avgstab1; } set { _avgstab1 = value; OnPropertyChanged("PAvgStab1"); } }

        public decimal? PAvgStab2 { get { return _avgstab2; } set { _avgstab2 = value; OnPropertyChanged("PAvgStab2"); } }

        public decimal? PAvgStabRatio { get { return _avgstabratio; } set { _avgstabratio = value; OnPropertyChanged("PAvgStabRatio"); } }

        /// <summary>
        /// Assigned by AutoPbe. It copies the result to every second-list row and dispatches, but
        /// no branch tests this name, so the dispatch only reaches the RefreshData call.
        /// </summary>
        public decimal? PPbe
        {
            get { return pbe; }
            set
            {
                pbe = value;
                SetPPbe();
                OnValueChangedCals("PPbe");
            }
        }

        public decimal? PPs
        {
            get { return ps; }
            set
            {
                ps = value;
                SetPPs();
                OnValueChangedCals("PPs");
            }
        }

        /// <summary>
        /// 级配类型
        /// </summary>
        public string MixtureName
        {
            get { return _mixturename; }
            set
            {
                _mixturename = value;
                OnValueChangedCals("MixtureName");
            }
        }

        public string GradationType
        {
            get { return _gradationtype; }
            set
            {
                _gradationtype = value;
                OnValueChangedCals("GradationType");
            }
        }

        /// <summary>
        /// tmodel must not be null. Both names are assigned through setters that each dispatch, and
        /// then MixtureName is dispatched once more. No branch in OnValueChangedCals tests either
        /// name, so these calls end in RefreshData.
        /// </summary>
        public void SetMixtureName(Test090601MixtureNameAndGradationType tmodel)
        {
            MixtureName = tmodel.MixtureName;
            GradationType = tmodel.GradationType;
            OnValueChangedCals("MixtureName");
        }

        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set
            {
                _asphtype = value;
            }
        }

        /// <summary>
        /// Assigning AsphType directly only stores the value. This method adds the dispatch that
        /// recomputes the theoretical density and PRse for the new asphalt type.
        /// </summary>
        public void SetAsphType(string value)
        {
            AsphType = value;
            OnValueChangedCals("AsphType");
        }

        /// <summary>
        /// Set by AutoDate1 from the first list. Every assignment, even of the same value,
        /// recomputes the theoretical density, which is cleared while this is false and manual mode
        /// is off.
        /// </summary>
        public bool IsD2True
        {
            get { return isD2True; }
            set { isD2True = value; OnValueChangedCals("IsD2True"); }
        }

        public List<Test090202DetailEntry1> DetailEntry1
        {
            get { return detailEntry1; }
            set { detailEntry1 = value; }
        }

        public List<Test090202DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }
        #endregion

        #region 计算方法
        #region 动态计算

        /// <summary>
        /// Runs after a property change and fans out by name: first the theoretical density, then
        /// PRse, then PPbe and PPs. Each of their setters may call back in here under another name.
        /// Which names trigger the first two steps depends on the current AdmixtureType and
        /// AsphType, so the same edit can recompute different values for different mixtures.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "IsD2True" || propertyName == "PAdmixtureType" || propertyName == "AsphType"
                    || propertyName == "PIndName")
                {
                    AutodMaxRelativeTheo();
                }

                // When manual mode is switched on, a density set earlier is cleared. The nested
                // PdMaxRelativeTheo dispatch runs with the flag already true, so
                // AutodMaxRelativeTheo leaves the value empty.
                if (propertyName == "PdTheoMode")
                {
                    if (PdTheoMode && dMaxRelativeTheo != null)
                    {
                        PdMaxRelativeTheo = null;
                    }
                    AutodMaxRelativeTheo();
                }

                // With an admixture, the fiber inputs also affect the density. With modified
                // asphalt and no admixture, only the binder amount, PRse and binder density do.
                // For any other combination, none of these names recompute it here.
                if (AdmixtureType != 0)
                {
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PFiberStabilizerUsage" ||
                        propertyName == "PRse" || propertyName == "PdRelativeAsph" || propertyName == "PdRelaFiberStabilizer")
                    {
                        AutodMaxRelativeTheo();
                    }
                }
                else
                {
                    if (AsphType == AsphTypeValue)
                    {
                        if (propertyName == "POilStoneOrAsph" || propertyName == "PRse" || propertyName == "PdRelativeAsph")
                        {
                            AutodMaxRelativeTheo();
                        }
                    }
                }

                // A change of asphalt type recomputes PRse whichever branch below applies.
                if (propertyName == "AsphType")
                {
                    AutoRse();
                }
                // A non-modified binder without admixture derives PRse from the theoretical
                // density and binder data; otherwise PRse comes from PRsa and PRsb. PAdmixtureType
                // appears in both name lists, so switching admixture recomputes PRse either way.
                if (AsphType != AsphTypeValue && AdmixtureType == 0)
                {
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PdMaxRelativeTheo" || propertyName == "PdRelativeAsph"
                        || propertyName == "PIndName" || propertyName == "PAdmixtureType")
                    {
                        AutoRse();
                    }
                }
                else
                {
                    if (propertyName == "PRsa" || propertyName == "PRsb" || propertyName == "PAdmixtureType")
                    {
                        AutoRse();
                    }
                }

                // Plain names feed the plain values and P names feed the P getters. Both paths
                // write PPbe, so whichever ran last decides its value.
                if (propertyName == "Rse" || propertyName == "Rsb" || propertyName == "dRelativeAsph" || propertyName == "OilStoneOrAsph" || propertyName == "IndName")
                {
                    AutoPbe(Rse, Rsb, dRelativeAsph, OilStoneOrAsph, IndName);
                }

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
                // Only method 2 keeps a wet weight value. Choosing any other method clears it here
                // and, through its setter, on every second-list row.
                if (propertyName == "PdMethod")
                {
                    if (PdMethod != 2)
                    {
                        PdRelativeWax = null;
                    }
                }
                
                // Runs once per dispatch, so a cascade of nested assignments refreshes the view
                // several times.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows the same exception object, so
                // the property assignment that started the dispatch fails.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 计算dMaxRelativeTheo(PdMaxRelativeTheo)
        /// </summary>
        private void AutodMaxRelativeTheo()
        {
            // Manual mode: the density is left as entered.
            if (PdTheoMode)
            {
            }
            else
            {
                // Automatic mode needs IsD2True. Without it, or for a non-modified binder without
                // admixture, the density is cleared.
                if (IsD2True)
                {
                    if (AdmixtureType != 0)
                    {
                        AutodMaxRelativeTheoByMixtureName();
                    }
                    else
                    {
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
        }

        #region dMaxRelativeTheo

        /// <summary>
        /// 算dMaxRelativeTheo的委托
        /// </summary>
        private delegate decimal GetdMaxRelativeTheo(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5);

        /// <summary>
        /// Admixture case. The binder amount is first expressed as an oil-stone ratio: taken as
        /// entered when PIndName is set, otherwise converted from a content with GetOilStone. A
        /// content of exactly 100 is skipped, where that division would fail, and a null ratio
        /// clears the density.
        /// </summary>
        private void AutodMaxRelativeTheoByMixtureName()
        {
            decimal? d;
            d = null;
            if (PIndName)
            {
                d = POilStoneOrAsph;
            }
            else
            {
                if (POilStoneOrAsph != null && POilStoneOrAsph.Value != 100)
                {
                    d = GetOilStone(POilStoneOrAsph.Value);
                }
            }
            // Every input must be present and the divisors nonzero before GetdMaxRelativeTheo3 is
            // applied. Example: ratio 6, fiber usage 0.3, PRse 2.75, binder density 1.03 and fiber
            // density 1.2 give 106.318 / (36.364 + 5.825 + 0.265) ≈ 2.5043, which is stored with 3
            // decimals as 2.504.
            if (d != null
                && (PFiberStabilizerUsage != null && PRse != null && PdRelativeAsph != null && PdRelaFiberStabilizer != null)
                && PRse != 0 && PdRelativeAsph != 0 && PdRelaFiberStabilizer != 0
                && (100 / PRse.Value + d.Value / PdRelativeAsph.Value + PFiberStabilizerUsage.Value * (100 + d.Value) / PdRelaFiberStabilizer.Value) != 0)
            {
                //((100 + Wt + a * (100 + Wt) / 100) / (100 / ρt + Wt / ρa + a * (100 + Wt) / 100 / ρa1))
                PdMaxRelativeTheo = (GetdMaxRelativeTheo3(d.Value, PFiberStabilizerUsage.Value, PRse.Value, PdRelativeAsph.Value, PdRelaFiberStabilizer.Value)).RoundNumeric(3);
            }
            else
            {
                PdMaxRelativeTheo = null;
            }
        }

        /// <summary>
        /// Oil-stone-ratio form: (100 + ratio) / (100 / effective density + ratio / binder
        /// density).
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdMaxRelativeTheo1 = (arg1, arg2, arg3) =>
        {
            return (100 + arg1) / (100 / arg2 + arg1 / arg3);
        };

        /// <summary>
        /// Content form: 100 / ((100 − content) / effective density + content / binder density).
        /// Example: content 5, effective density 2.700 and binder density 1.03 give 100 / (35.185 +
        /// 4.854) ≈ 2.4975.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdMaxRelativeTheo2 = (arg1, arg2, arg3) =>
        {
            return 100 / ((100 - arg1) / arg2 + arg1 / arg3);
        };

        GetdMaxRelativeTheo GetdMaxRelativeTheo3 = (arg1, arg2, arg3, arg4, arg5) =>
        {
            return (100 + arg1 + arg2 * (100 + arg1) / 100) / (100 / arg3 + arg1 / arg4 + arg2 * (100 + arg1) / 100 / arg5);
        };

        /// <summary>
        /// Turns a binder content into an oil-stone ratio: content 5 gives 500 / 95 ≈ 5.263.
        /// GetAsph below is its inverse and turns 5.263 back into about 5.
        /// </summary>
        Func<decimal, decimal> GetOilStone = (arg1) =>
        {
            return arg1 * 100 / (100 - arg1);
        };


        /// <summary>
        /// Modified binder without admixture. The input is used as an oil-stone ratio with
        /// GetdMaxRelativeTheo1 when PIndName is set, and as a content with GetdMaxRelativeTheo2
        /// otherwise, so no conversion is needed. Each branch checks its own divisor and clears the
        /// density on missing or zero inputs.
        /// </summary>
        private void AutodMaxRelativeTheoByAsphType()
        {
            if (PIndName)
            {
                if (POilStoneOrAsph != null && PRse != null && PdRelativeAsph != null && PRse != 0 && PdRelativeAsph != 0
                    && (100 / PRse.Value + POilStoneOrAsph.Value / PdRelativeAsph.Value) != 0)
                {
                    PdMaxRelativeTheo =
                        GetdMaxRelativeTheo1(POilStoneOrAsph.Value, PRse.Value, PdRelativeAsph.Value)
                            .RoundNumeric(3);
                }
                else
                {
                    PdMaxRelativeTheo = null;
                }
            }
            else
            {
                if (POilStoneOrAsph != null && PRse != null && PdRelativeAsph != null && PRse != 0 && PdRelativeAsph != 0
                    && ((100 - POilStoneOrAsph.Value) / PRse.Value + POilStoneOrAsph.Value / PdRelativeAsph.Value) != 0)
                {
                    PdMaxRelativeTheo =
                        GetdMaxRelativeTheo2(POilStoneOrAsph.Value, PRse.Value, PdRelativeAsph.Value)
                            .RoundNumeric(3);
                }
                else
                {
                    PdMaxRelativeTheo = null;
                }

            }
        }

        #endregion

        /// <summary>
        /// Recomputes the aggregate densities from the first list. Only rows with a mineral ratio
        /// count. Their ratios must sum to exactly 100, and each row must have nonzero bulk and
        /// apparent densities; otherwise IsD2True is cleared and PRsb and PRsa become null. An
        /// empty list sums to 0 and takes the clearing path.
        /// </summary>
        public void AutoDate1()
        {

            var list = DetailEntry1.Where(item => item.PMineralRatio != null).ToList();

            //判定line1所有填写项目标准掺配比的和不等于100，（需要还原控件1，2原始状态），对应的gap1计算为null    
            if (list.Select(item => item.PMineralRatio.Value).Sum() != 100)
            {
                //std line1 cals
                IsD2True = false;
                PRsb = null;
                PRsa = null;
            }
            else
            {
                //复核列1的所有表干法相对毛体积相对质量都不为0,and真空法相对密度不等于零，计算出Rsa,Rsb.否（不需要还原）
                var i = list
                    .Where(item => (item.PdRelativeBulk != null && item.PdRelativeAprt != null && item.PdRelativeBulk.Value != 0 && item.PdRelativeAprt.Value != 0)).Count();

                // Setting IsD2True dispatches first, so the theoretical density is recomputed with
                // whatever PRse holds at that moment. PRsb and PRsa are assigned afterwards
                // through setters that do not call OnValueChangedCals.
                if (list.Count == i)
                {
                    IsD2True = true;

                    AutoRsaAndRsb(list);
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
        /// Applies the same checks as AutoDate1 but writes the plain Rsb and Rsa. When the checks
        /// pass, it sets the isD2True field without its setter, so the theoretical density step is
        /// not triggered. Assigning Rsb still dispatches under its plain name and recomputes PPbe.
        /// </summary>
        public void AutoDate1ForDomain()
        {

            var list = DetailEntry1.Where(item => item.PMineralRatio != null).ToList();

            //判定line1所有填写项目标准掺配比的和不等于100，（需要还原控件1，2原始状态），对应的gap1计算为null    
            if (list.Select(item => item.PMineralRatio.Value).Sum() != 100)
            {
                //std line1 cals
                isD2True = false;
                Rsb = null;
                Rsa = null;
            }
            else
            {
                //复核列1的所有表干法相对毛体积相对质量都不为0,and真空法相对密度不等于零，计算出Rsa,Rsb.否（不需要还原）
                var i = list
                    .Where(item => (item.PdRelativeBulk != null && item.PdRelativeAprt != null && item.PdRelativeBulk.Value != 0 && item.PdRelativeAprt.Value != 0)).Count();

                if (list.Count == i)
                {
                    isD2True = true;

                    AutoRsaAndRsbForDomain(list);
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
        /// Each density is a ratio-weighted harmonic mean, 100 / Σ(ratio ÷ density). Example: 60 at
        /// 2.70 and 40 at 2.80 give 100 / (22.222 + 14.286) ≈ 2.739. The caller has already checked
        /// that no density is null or zero.
        /// </summary>
        private void AutoRsaAndRsb(List<Test090202DetailEntry1> list)
        {
            var result = list.Select(item => item.PMineralRatio.Value / item.PdRelativeBulk.Value).Sum();

            if (result == 0)
            {
                PRsb = null;
            }
            else
            {
                PRsb = 100 / result;
            }

            result = list.Select(item => item.PMineralRatio.Value / item.PdRelativeAprt.Value).Sum();

            if (result == 0)
            {
                PRsa = null;
            }
            else
            {
                PRsa = 100 / result;
            }
        }

        /// <summary>
        /// Plain-property variant of AutoRsaAndRsb, using the same harmonic mean.
        /// </summary>
        private void AutoRsaAndRsbForDomain(List<Test090202DetailEntry1> list)
        {
            decimal? result;
            result = list.Select(item => item.PMineralRatio.Value / item.PdRelativeBulk.Value).Sum();

            if (result == 0)
            {
                Rsb = null;
            }
            else
            {
                Rsb = 100 / result;
            }

            result = list.Select(item => item.PMineralRatio.Value / item.PdRelativeAprt.Value).Sum();

            if (result == 0)
            {
                Rsa = null;
            }
            else
            {
                Rsa = 100 / result;
            }
        }

        /// <summary>
        /// Computes the effective aggregate density PRse by one of two methods and assigns it
        /// through the PRse setter.
        /// </summary>
        private void AutoRse()
        {
            if (AsphType != AsphTypeValue && AdmixtureType == 0)//非改性
            {
                // The non-modified path works from binder content, so an oil-stone ratio
                // (PIndName) is converted with GetAsph first.
                decimal? oilstone=null;
                if (PIndName)
                {
                    if (POilStoneOrAsph!=null && POilStoneOrAsph.Value + 100 != 0)
                    {
                        oilstone = GetAsph(POilStoneOrAsph.Value);
                    }
                }
                else
                {
                    oilstone = POilStoneOrAsph;
                }

                // GetRse2 gives (100 − content) / (100 / theoretical density − content / binder
                // density). Example: content 5, theoretical density 2.498 and binder density 1.03
                // give 95 / (40.032 − 4.854) ≈ 2.701.
                if (oilstone != null
                    && PdMaxRelativeTheo != null && PdRelativeAsph != null && PdMaxRelativeTheo.Value != 0 && PdRelativeAsph.Value != 0
                    && (100 / PdMaxRelativeTheo.Value - oilstone / PdRelativeAsph.Value) != 0
                    )
                {
                    PRse =
                     (GetRse2(oilstone.Value, PdMaxRelativeTheo.Value, PdRelativeAsph.Value));
                }
                else
                {
                    PRse = null;
                }
            }
            else//改性沥青
            {
                // The modified or admixture path needs both aggregate densities. A zero PRsb would
                // break the 1 / γsb term in GetWx, so it yields null.
                if (PRsa != null && PRsb != null)
                {
                    if (PRsb!=0)
                    {
                        // Modified path: Wx = (1/γsb − 1/γsa)·100, C = 0.033Wx² − 0.2936Wx +
                        // 0.9339, and γse = C·γsa + (1−C)·γsb. Example: γsb 2.700 and γsa 2.750
                        // give Wx ≈ 0.673 and C ≈ 0.751.
                        var Wx = GetWx(PRsb.Value, PRsa.Value);

                        var C = GetC(Wx);

                        PRse = GetRse(C, PRsa.Value, PRsb.Value);
                    }
                    else
                    {
                        PRse = null;
                    }
                }
                else
                {
                    PRse = null;
                }
             
            }
        }

        /// <summary>
        /// Derives the effective binder content PPbe in two steps: absorbed binder from the two
        /// densities, then Pbe from the total binder content. Any missing input clears PPbe. A zero
        /// density product leaves Pba null, which also clears it.
        /// </summary>
        private void AutoPbe(decimal? rse, decimal? rsb, decimal? dRelativeAsph, decimal? oilStoneOrAsph, bool indName)
        {
            if (rse != null && rsb != null && dRelativeAsph != null && oilStoneOrAsph != null)
            {
                decimal? Pba = null;
                if (rse * rsb != 0)
                {
                    Pba = GetPba(rse.Value, rsb.Value, dRelativeAsph.Value);
                }

                decimal? Pb = null;

                // Pbe is expressed against the mix, so an oil-stone ratio is converted to a
                // content first, and a plain content is used as is.
                if (indName)
                {
                    if (100 + oilStoneOrAsph.Value != 0)
                    {
                        Pb = GetAsph(oilStoneOrAsph.Value);
                    }
                }
                else
                {
                    Pb = oilStoneOrAsph;
                }

                if (Pb != null && Pba != null && 100 - Pb.Value != 0)
                {
                    // Example: rse 2.701, rsb 2.690 and binder density 1.03 give Pba = 0.011 ×
                    // 1.03 × 100 / 7.266 ≈ 0.156. With content 5, Pbe = 5 − 0.00156 × 95 ≈ 4.852.
                    PPbe = GetPbe(Pb.Value, Pba.Value);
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
        /// Sets the aggregate content PPs from the binder amount, or clears it when the amount is
        /// null.
        /// </summary>
        private void AutoPs(decimal? oilStoneOrAsph, bool indName)
        {
            if (oilStoneOrAsph != null)
            {
                PPs = GetPs(IndName, oilStoneOrAsph.Value);
            }
            else
            {
                PPs = null;
            }
        }

        #region Func

        Func<decimal, decimal, decimal, decimal> GetRse2 = (arg1, arg2, arg3) =>
        {
            return (100 - arg1) / (100 / arg2 - arg1 / arg3);
        };

        /// <summary>
        /// Turns an oil-stone ratio into a binder content by dividing by 100 plus the ratio. Both
        /// callers check that this divisor is not zero.
        /// </summary>
        Func<decimal, decimal> GetAsph = (arg1) =>
        {
            return arg1 * 100 / (100 + arg1);
        };

        Func<decimal, decimal, decimal> GetWx = (arg1, arg2) =>
        {
            return ((1 / arg1 - 1 / arg2) * 100);
        };

        Func<decimal, decimal> GetC = (arg1) =>
        {
            return 0.033m * arg1 * arg1 - 0.2936m * arg1 + 0.9339m;
        };

        Func<decimal, decimal, decimal, decimal> GetRse = (arg1, arg2, arg3) =>
        {
            return arg1 * arg2 + (1 - arg1) * arg3;
        };

        Func<decimal, decimal, decimal, decimal> GetPba = (arg1, arg2, arg3) =>
        {/* + 沥青吸收量(Pba)

：Pba=(Rse-Rsb)×ρt×100/(Rse×Rsb)，取3位小数*/
            return (arg1 - arg2) * arg3 * 100 / (arg1 * arg2);
        };

        Func<decimal, decimal, decimal> GetPbe = (arg1, arg2) =>
        {
            /* + 沥青含量(沥青主览界面)(Pbe)
                ：Pbe=Pb-Pba/100*（100-Pb），取3位小数
             */
            return arg1 - arg2 / 100 * (100 - arg1);
        };

        /// <summary>
        /// Example: with the flag set, 5.263 is treated as an oil-stone ratio and gives 100 − 5.000
        /// = 95.000. Without the flag, 5 is a content and gives 95.
        /// </summary>
        Func<bool, decimal, decimal?> GetPs = (arg1, arg2) =>
        {
            /*1、当使用标准级配，级配改性，Ps=(100-PMixWt)；
2、当使用非标准级配名称，Ps=100-（PMixWt*100/(100+PMixWt)）；
3、无效的情形：使用非标准级配，PMixWt空，或者PMixWt=-100；使用标准级配，PMixWt空。
由于是物理量，结果保留3位小数，第三方试验馆审核要求。*/


            if (arg1)
            {
                if ((100 + arg2) != 0)
                {
                    return (100 - ((arg2 * 100) / (100 + arg2)));
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return (100 - arg2);
            }
        };

        /// <summary>
        /// Example: a second average of 8.50 over a first of 10.00 gives 85. SetStar checks that
        /// the first average is nonzero before calling.
        /// </summary>
        Func<decimal, decimal, decimal> GetAvgStabRatio = (arg1, arg2) =>
        {
            //残留稳定度(AvgStabRatio) ：AvgStab2*100/AvgStab1
            return arg2 * 100 / arg1;
        };

        #endregion

        /// <summary>
        /// Recomputes both stability averages and their ratio from the second list. Rows with
        /// TestSerial 1 to 4 form the first group and 5 onward the second; rows without a stability
        /// value are left out. A group is screened with IsStar only when its size has a k in
        /// NumAndK. Flagged rows are marked IsNotStandard and their values dropped, and the rest
        /// are averaged and stored with 2 decimals.
        /// </summary>
        private void SetStar()
        {
            var list = DetailEntry2.Where(item =>
            {
                if (item.PStab != null && item.TestSerial < 5 && item.TestSerial != null)
                {
                    return true;
                }
                return false;
            }).ToList();
            var l = list.Select((item =>
            {
                return item.PStab.Value;
            })).ToList();

            var avgtemp = l.AutoAvg();
            var stemp = l.AutoS();

            if (NumAndK.Keys.Contains(list.Count))
            {
                var k = NumAndK[list.Count];

                // Screening uses the mean and deviation of the full group, computed before any
                // removal. List.Remove drops one matching value per flagged row, so two flagged
                // rows with equal stability remove two entries.
                foreach (var item in list)
                {
                    var temp = item as Test090202DetailEntry2;

                    if (IsStar(k, avgtemp, stemp, temp.Stab))
                    {
                        temp.IsNotStandard = true;
                        l.Remove(temp.PStab.Value);
                    }
                }
            }

            var avg1 = l.AutoAvg();
            PAvgStab1 = avg1!=null? avg1.Value.RoundNumeric(2):avg1;

            var list2 = DetailEntry2.Where(item =>
            {
                if (item.PStab != null && item.TestSerial > 4 && item.TestSerial != null)
                {
                    return true;
                }
                return false;
            }).ToList();
            var l2 = list2.Select((item =>
            {
                return item.PStab.Value;
            })).ToList();

            var avg2 = l2.AutoAvg();
            var s2 = l2.AutoS();

            if (NumAndK.Keys.Contains(list2.Count))
            {
                var k = NumAndK[list2.Count];

                foreach (var item in list2)
                {
                    var temp = item as Test090202DetailEntry2;

                    if (IsStar(k, avg2, s2, temp.Stab))
                    {
                        temp.IsNotStandard = true;
                        l2.Remove(temp.PStab.Value);
                    }
                }
            }

            var avg3 = l2.AutoAvg();

            PAvgStab2 = avg3!=null?avg3.Value.RoundNumeric(2):avg3;

            // The ratio needs both averages and a nonzero first average; otherwise it is cleared.
            if (PAvgStab1!=null&& PAvgStab2!=null && PAvgStab1 != 0)
            {
                PAvgStabRatio = (GetAvgStabRatio(PAvgStab1.Value, PAvgStab2.Value).RoundNumeric(2));
            }
            else
            {
                PAvgStabRatio = null;
            }
        }

        /// <summary>
        /// 根据下列公式筛掉非标准稳定度
        /// </summary>
        /// <param name="k">由小组数查表得到</param>
        /// <param name="avg">平均稳定度</param>
        /// <param name="s">标准差</param>
        /// <param name="value">检查值</param>
        /// <returns>检查值与avg的差的绝对值是否大于k*s，大于返回true，否则返回false</returns>
        private bool IsStar(decimal k, decimal? avg, decimal? s, decimal? value)
        {
            // A missing value, mean or deviation means the value is not flagged.
            if (value==null||s==null||avg==null)
            {
                return false;
            }
            else
            {
                // The difference goes through double for Math.Abs and back to decimal. A value
                // exactly k·s from the mean is kept, because only a strictly larger gap returns
                // true.
                if ((decimal)Math.Abs((double)(value - avg).Value) > (s.Value * k))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region 公有方法
        #region 公有类
        /// <summary>
        /// 将列一个公有属性传递给详细模板2
        /// </summary>
        private void SetPdMaxRelativeTheo()
        {
            // Each of these Set methods copies one header value into every existing second-list
            // row. Rows created later get their copies in AddNewRow2.
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PdMaxRelativeTheo = PdMaxRelativeTheo;
            }
        }

        /// <summary>
        /// 将列一个公有属性传递给详细模板2
        /// </summary>
        private void SetPdRelativeAsph()
        {
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PdRelativeAsph = PdRelativeAsph;
            }
        }

        /// <summary>
        /// 将列一个公有属性传递给详细模板2
        /// </summary>
        private void SetPRsb()
        {
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PRsb = PRsb;
            }
        }

        /// <summary>
        /// 将列一个公有属性传递给详细模板2
        /// </summary>
        private void SetPPbe()
        {
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PPbe = PPbe;
            }
        }

        /// <summary>
        /// 将列一个公有属性传递给详细模板2
        /// </summary>
        private void SetPPs()
        {
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PPs = PPs;
            }
        }
        private void SetPdMethod()
        {
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PdMethod = PdMethod;
            }
        }
        private void SetPdRelativeWax()
        {
            foreach (Test090202DetailEntry2 item in detailEntry2)
            {
                item.PdRelativeWax = PdRelativeWax;
            }
        }
        #endregion

        #region 行操作
        /// <summary>
        /// Appends an empty first-list row unless DETAIL1_COUNT rows already exist. The row is
        /// wired so that its own AutoDate1 callback reruns this record's AutoDate1 and uses the
        /// same refresh callbacks.
        /// </summary>
        public void AddNewRow1()
        {
            if (DetailEntry1.Count >= DETAIL1_COUNT)
            {
                return;
            }

            int i = DetailEntry1.Count + 1;

            Test090202DetailEntry1 t = new Test090202DetailEntry1();
            
            t.AutoDate1 += AutoDate1;
            t.RefreshData = RefreshData;
            t.RefreshMsg = RefreshMsg;
            DetailEntry1.Add(t);
            if(RefreshData!=null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// For each first-list row, EntityModelUtil.EntityToModel is called with a fresh row,
        /// matching properties of identical name and type. AutoDate1 then recomputes from the rows
        /// as they stand, and the view is refreshed.
        /// </summary>
        public void ClearDetailContain()
        {
            foreach (var item in DetailEntry1)
            {
                var temp = new Test090202DetailEntry1();
                EntityModelUtil.EntityToModel(temp,
                    item, (p1, p2) => p1.Name == p2.Name && p1.PropertyType == p2.PropertyType);
            }
            AutoDate1();

            if(RefreshData!=null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Appends a second-list row numbered one past the current count, so the first four rows
        /// fall into SetStar's first group and later ones into the second. It copies the current
        /// header values and hooks SetStar as the row's AutoAvg callback.
        /// </summary>
        public void AddNewRow2()
        {
            var temp = new Test090202DetailEntry2
                       {
                           TestSerial = DetailEntry2.Count + 1,
                           dMaxRelativeTheo = this.dMaxRelativeTheo,
                           dRelativeAsph = this.dRelativeAsph,
                           Rsb = this.Rsb,
                           Pbe = this.PPbe,
                           Ps = this.PPs,
                           dMethod = this.dMethod,
                           dRelativeWax=this.dRelativeWax,
                           RefreshData = RefreshData,
                           RefreshMsg = RefreshMsg,
                           AutoAvg=SetStar
                       };

            DetailEntry2.Add(temp);

            if(RefreshData!=null)
            {
                RefreshData();
            }

        }
        #endregion
        #endregion
        #endregion
    }
}
