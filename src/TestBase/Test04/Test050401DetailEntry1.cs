/*
 * Holds the inputs and derived results of one concrete mix design, and recomputes a chain of
 * results whenever a watched value changes. The mix can be worked by either a mass method or a
 * volume method. Most values sit in one backing field exposed twice: a plain property that only
 * stores, and a P-prefixed property whose setter also calls OnPropertyChanged with its own name;
 * OnValueChangedCals branches on those same names. The chain runs from design strength and
 * standard deviation to preparation strength, then to the calculated and selected water-cement
 * ratio, water and cement usage, fine and coarse aggregate usage, and the three trial rows in
 * D4List. Results also leave through the SetPrepStrth and SetWater events and into the first
 * D5List row, and RefreshData is invoked at the end of each pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 计算普通混凝土配合比（体积法）d4明细
    /// </summary>
    [Serializable()]
    public class Test050401DetailEntry1 : BaseEntry
    {
        /// <summary>
        /// Row limits: AddNewRowD4 stops at three trial rows, and AutoD4List fills them only when
        /// exactly three exist. AddNewRowD5 stops at two rows.
        /// </summary>
        public const int DETAIL4_COUNT = 3;
        public const int DETAIL5_COUNT = 2;

        #region 函数对象
        /// <summary>
        /// Preparation strength for design strengths below 60 is the design strength plus 1.645
        /// times the standard deviation; for example, 30 and 5 give 38.225 before rounding.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPrepStrth1 = (arg1, arg2) => { return arg1 + 1.645M * arg2; };
        /// <summary>
        /// Takes (A, cement strength, preparation strength, B) and returns A·fce / (fcu0 +
        /// A·B·fce). With A 0.53, B 0.20, fce 49.3 and fcu0 38.2 this is 26.129 / 43.4258, about
        /// 0.6017.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCalcWaterCementRatio = (arg1, arg2, arg3, arg4) => { return arg1 * arg2 / (arg3 + arg1 * arg4 * arg2); };
        /// <summary>
        /// Fine aggregate mass for the volume method. The bracket is the volume left per unit after
        /// water (mass over 1000), cement (mass over its density) and air (percent times 0.01).
        /// That volume is multiplied by dFine·dCoarse / (dFine·(100/sandRate − 1) + dCoarse), which
        /// splits it so that fine over fine plus coarse equals the sand rate. Water 180, cement
        /// 300, cement density 3100, air 1, densities 2650 and 2700 and sand rate 35 give about
        /// 669.6.
        /// </summary>
        internal static decimal GetFineAggrUsage2(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5, decimal arg6, decimal arg7) { return (1 - arg1 / 1000 - arg2 / arg3 - 0.01M * arg4) * arg5 * arg6 / (arg5 * (100 / arg7 - 1) + arg6); }
        /// <summary>
        /// Preparation strength for design strengths of 60 and above is 1.15 times the design
        /// strength; for example, 60 gives 69.
        /// </summary>
        private Func<decimal, decimal> GetPrepStrth2 = (arg1) => { return arg1 * 1.15M; };
        /// <summary>
        /// Estimated cement strength is the grade value times CoefExtra, for example 42.5 × 1.16 =
        /// 49.3. It is used only when no measured strength is set.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCalculateCmprStrth = (arg1, arg2) => { return arg1 * arg2; };
        /// <summary>
        /// Cement usage is water divided by the ratio; for example, 180 / 0.60 = 300. The inverse
        /// helper below multiplies: 300 × 0.60 = 180.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCementUsage = (arg1, arg2) => { return arg1 / arg2; };
        private Func<decimal, decimal, decimal> GetWaterUsage = (arg1, arg2) => { return arg1 * arg2; };
        /// <summary>
        /// Mass-method fine aggregate is the sand-rate percentage of what remains of the assumed
        /// density after water and cement: 35/100 × (2400 − 180 − 300) = 672.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetFineAggrUsage1 = (arg1, arg2, arg3, arg4) => { return arg1 / 100 * (arg2 - arg3 - arg4); };
        /// <summary>
        /// Mass-method coarse aggregate is the remainder, so all four masses sum to the assumed
        /// density: 2400 − 180 − 300 − 672 = 1248.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCoarseAggrUsage1 = (arg1, arg2, arg3, arg4) => { return arg1 - arg2 - arg3 - arg4; };
        /// <summary>
        /// Volume-method coarse aggregate comes from the fine amount and the sand rate, so the fine
        /// share of the total stays at the sand rate: 670 × 65 / 35 ≈ 1244.3.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCoarseAggrUsage2 = (arg1, arg2) => { return arg1 * (100 - arg2) / arg2; };
        #endregion

        #region 自动填写事件
        /// <summary>
        /// 设置配制强度事件
        /// </summary>
        [field: NonSerialized()]
        public event Action<decimal?> SetPrepStrth;

        /// <summary>
        /// 设置水事件
        /// </summary>
        [field: NonSerialized()]
        public event Action<decimal?> SetWater;
        #endregion

        #region 字段
        /// <summary>
        /// _s and _prepstrth, like most fields below, back two properties. S and PrepStrth only
        /// store the value. PS and PPrepStrth also call OnPropertyChanged with the name that
        /// OnValueChangedCals tests for.
        /// </summary>
        private decimal? _s;
        private decimal? _prepstrth;

        /// <summary>
        /// 标准差  可编辑
        /// </summary>
        public decimal? S
        {
            get { return _s; }
            set { _s = value; }
        }

        /// <summary>
        /// 配制强度（单位：Mpa）
        /// </summary>
        public decimal? PrepStrth
        {
            get { return _prepstrth; }
            set { _prepstrth = value; }
        }

        private decimal? _a;

        /// <summary>
        /// 回归系数A  可编辑
        /// </summary>
        public decimal? A
        {
            get { return _a; }
            set { _a = value; }
        }

        private decimal? _b;

        /// <summary>
        /// 回归系数B  可编辑
        /// </summary>
        public decimal? B
        {
            get { return _b; }
            set { _b = value; }
        }

        private decimal? _coefextra;

        /// <summary>
        /// 水泥强度测定值系数  可编辑
        /// </summary>
        public decimal? CoefExtra
        {
            get { return _coefextra; }
            set { _coefextra = value; }
        }

        private decimal? _calcwatercementratio;

        /// <summary>
        /// 计算水灰比  不可编辑
        /// </summary>
        public decimal? CalcWaterCementRatio
        {
            get { return _calcwatercementratio; }
            set { _calcwatercementratio = value; }
        }

        /// <summary>
        /// 4.2.1	标准差
        /// </summary>
        public decimal? PS
        {
            get { return _s; }
            set { _s = value; OnPropertyChanged("PS"); }
        }

        /// <summary>
        /// 4.2.1	配制强度(Mpa)
        /// </summary>
        public decimal? PPrepStrth
        {
            get { return _prepstrth; }
            set { _prepstrth = value; OnPropertyChanged("PPrepStrth"); }
        }

        /// <summary>
        /// 4.2.2	回归系数A
        /// </summary>
        public decimal? PA
        {
            get { return _a; }
            set { _a = value; OnPropertyChanged("PA"); }
        }

        /// <summary>
        /// 4.2.2	回归系数B
        /// </summary>
        public decimal? PB
        {
            get { return _b; }
            set { _b = value; OnPropertyChanged("PB"); }
        }

        /// <summary>
        /// 4.2.2	水泥强度测定值系数
        /// </summary>
        public decimal? PCoefExtra
        {
            get { return _coefextra; }
            set { _coefextra = value; OnPropertyChanged("PCoefExtra"); }
        }

        /// <summary>
        /// 4.2.2	计算水灰比(估算值)	
        /// </summary>
        public decimal? PCalcWaterCementRatio
        {
            get { return _calcwatercementratio; }
            set { _calcwatercementratio = value; OnPropertyChanged("PCalcWaterCementRatio"); }
        }


        private decimal? _selectwatercementratio;

        /// <summary>
        /// 选定水灰比  可编辑
        /// </summary>
        public decimal? SelectWaterCementRatio
        {
            get { return _selectwatercementratio; }
            set { _selectwatercementratio = value; }
        }

        private bool _iswaterorcement = false;

        /// <summary>
        /// 单位用量关联（true 单位用水量 false单位水泥用量）   不可编辑
        /// </summary>
        public bool IsWaterOrCement
        {
            get { return _iswaterorcement; }
            set { _iswaterorcement = value; }
        }

        private decimal? _unitusage;

        /// <summary>
        /// 单位用量   可编辑  （用水量或水泥用量）
        /// </summary>
        public decimal? UnitUsage
        {
            get { return _unitusage; }
            set { _unitusage = value; }
        }

        private decimal? _waterusage;

        /// <summary>
        /// 单位用水量   不可编辑 单位为kg
        /// </summary>
        public decimal? WaterUsage
        {
            get { return _waterusage; }
            set { _waterusage = value; }
        }

        private decimal? _cementusage;

        /// <summary>
        /// 单位水泥用量   不可编辑 单位为kg
        /// </summary>
        public decimal? CementUsage
        {
            get { return _cementusage; }
            set { _cementusage = value; }
        }

        private decimal? _sandrate;

        /// <summary>
        /// 砂率  可编辑   单位为百分数
        /// </summary>
        public decimal? SandRate
        {
            get { return _sandrate; }
            set { _sandrate = value; }
        }

        /// <summary>
        /// False runs the branches of AutoFineAggrUsage and AutoCoarseAggrUsage that treat
        /// dAprtOrAirCont as a total density. True runs the branches that treat it as an air
        /// percentage, multiplied by 0.01.
        /// </summary>
        private bool _method = false;

        public bool Method
        {
            get { return _method; }
            set { _method = value; }
        }

        /// <summary>
        /// One field carries either meaning, chosen by _method, so its value must be re-entered
        /// when the method is switched.
        /// </summary>
        private decimal? _daprtoraircont;

        public decimal? dAprtOrAirCont
        {
            get { return _daprtoraircont; }
            set { _daprtoraircont = value; }
        }

        /// <summary>
        /// The setters of PFineAggrUsage and PCoarseAggrUsage raise no notification, so writing the
        /// aggregate results does not start another recalculation pass.
        /// </summary>
        private decimal? _fineaggrusage;

        /// <summary>
        /// 细骨料用量
        /// </summary>
        public decimal? FineAggrUsage
        {
            get { return _fineaggrusage; }
            set { _fineaggrusage = value; }
        }

        private decimal? _coarseaggrusage;

        /// <summary>
        /// 粗骨料用量
        /// </summary>
        public decimal? CoarseAggrUsage
        {
            get { return _coarseaggrusage; }
            set { _coarseaggrusage = value; }
        }
        /// <summary>
        /// 4.4.3	选定水灰比
        /// </summary>
        public decimal? PSelectWaterCementRatio
        {
            get { return _selectwatercementratio; }
            set { _selectwatercementratio = value; OnPropertyChanged("PSelectWaterCementRatio"); }
        }

        /// <summary>
        /// 4.4.3	单位用量关联（true 单位用水量 false单位水泥用量） 
        /// </summary>
        public bool PIsWaterOrCement
        {
            get { return _iswaterorcement; }
            set { _iswaterorcement = value; OnPropertyChanged("PIsWaterOrCement"); }
        }

        /// <summary>
        /// 4.4.3	单位用量value
        /// </summary>
        public decimal? PUnitUsage
        {
            get { return _unitusage; }
            set { _unitusage = value; OnPropertyChanged("PUnitUsage"); }
        }

        /// <summary>
        /// 4.4.3	单位用水量
        /// </summary>
        public decimal? PWaterUsage
        {
            get { return _waterusage; }
            set { _waterusage = value; OnPropertyChanged("PWaterUsage"); }
        }

        /// <summary>
        /// 4.4.3	单位水泥用量
        /// </summary>
        public decimal? PCementUsage
        {
            get { return _cementusage; }
            set { _cementusage = value; OnPropertyChanged("PCementUsage"); }
        }

        /// <summary>
        /// 4.4.4	砂率
        /// </summary>
        public decimal? PSandRate
        {
            get { return _sandrate; }
            set { _sandrate = value; OnPropertyChanged("PSandRate"); }
        }

        /// <summary>
        ///4.4.6	体积法（true 待定 flase  已知特定）
        /// </summary>
        public bool PMethod
        {
            get { return _method; }
            set { _method = value; OnPropertyChanged("PMethod"); }
        }

        /// <summary>
        /// 4.4.6	待定（4.4.6.1 密度）；已知特定（4.4.6.2含气量）
        /// </summary>
        public decimal? PdAprtOrAirCont
        {
            get { return _daprtoraircont; }
            set { _daprtoraircont = value; OnPropertyChanged("PdAprtOrAirCont"); }
        }

        /// <summary>
        /// 细骨料用量
        /// </summary>
        public decimal? PFineAggrUsage
        {
            get { return _fineaggrusage; }
            set { _fineaggrusage = value; }
        }

        /// <summary>
        /// 粗骨料用量
        /// </summary>
        public decimal? PCoarseAggrUsage
        {
            get { return _coarseaggrusage; }
            set { _coarseaggrusage = value; }
        }

        /// <summary>
        /// Design strength has no P property. SetConcreteDesignStrth calls OnValueChangedCals
        /// itself.
        /// </summary>
        private decimal? _concretedesignstrth;
        /// <summary>
        /// 4.2.1	设计混凝土强度
        /// </summary>
        public decimal? ConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            set { _concretedesignstrth = value; }
        }

        /// <summary>
        /// 4.2.1	设计混凝土强度
        /// </summary>
        public void SetConcreteDesignStrth(decimal? value)
        {
            // Each Set* method below stores through the plain property, then calls
            // OnValueChangedCals directly with a P-style name. This runs the recalculation without
            // going through OnPropertyChanged.
            ConcreteDesignStrth = value;
            OnValueChangedCals("PConcreteDesignStrth");
        }


        private decimal? _cementcmprstrth;
        /// <summary>
        /// 水泥28d抗压强度实测值
        /// </summary>
        public decimal? CementCmprStrth
        {
            get { return _cementcmprstrth; }
            set { _cementcmprstrth = value; }
        }
        /// <summary>
        /// 水泥28d抗压强度实测值
        /// </summary>
        public void SetCementCmprStrth(decimal? value)
        {
            CementCmprStrth = value;
            OnValueChangedCals("PCementCmprStrth");
        }

        private string _cementstrthgrade;
        /// <summary>
        /// 水泥强度等级值
        /// </summary>
        public string CementStrthGrade
        {
            get { return _cementstrthgrade; }
            set { _cementstrthgrade = value; }
        }
        /// <summary>
        /// 水泥强度等级值
        /// </summary>
        public void SetCementStrthGrade(string value)
        {
            CementStrthGrade = value;
            OnValueChangedCals("PCementStrthGrade");
        }
        private decimal? _dcement;
        /// <summary>
        /// 水泥密度
        /// </summary>
        public decimal? dCement
        {
            get { return _dcement; }
            set { _dcement = value; }
        }
        /// <summary>
        /// 水泥密度
        /// </summary>
        public void SetdCement(decimal? value)
        {
            dCement = value;
            OnValueChangedCals("PdCement");
        }

        private decimal? _daprtcoarseaggr;
        /// <summary>
        /// 粗骨料视密度
        /// </summary>
        public decimal? dAprtCoarseAggr
        {
            get { return _daprtcoarseaggr; }
            set { _daprtcoarseaggr = value; }
        }
        /// <summary>
        /// 粗骨料视密度
        /// </summary>
        public void SetdAprtCoarseAggr(decimal? value)
        {
            dAprtCoarseAggr = value;
            OnValueChangedCals("PdAprtCoarseAggr");
        }
        private decimal? _daprtfineaggr;
        /// <summary>
        /// 细骨料视密度
        /// </summary>
        public decimal? dAprtFineAggr
        {
            get { return _daprtfineaggr; }
            set { _daprtfineaggr = value; }
        }
        /// <summary>
        /// 细骨料视密度
        /// </summary>
        public void SetddAprtFineAggr(decimal? value)
        {
            dAprtFineAggr = value;
            OnValueChangedCals("PdAprtFineAggr");
        }



        private string _coarseaggrtype;
        /// <summary>
        /// 粗骨料种类
        /// </summary>
        public string CoarseAggrType
        {
            get { return _coarseaggrtype; }
            set
            {
                _coarseaggrtype = value;
                // No branch of OnValueChangedCals tests the name "CoarseAggrType", so this setter
                // only leads to RefreshData. SetCoarseAggrType passes "PCoarseAggrType", which
                // loads A and B.
                OnValueChangedCals("CoarseAggrType");
            }
        }
        /// <summary>
        /// 粗骨料种类
        /// </summary>
        public void SetCoarseAggrType(string value)
        {
            _coarseaggrtype = value;
            OnValueChangedCals("PCoarseAggrType");
        }

        private List<Test050401DetailE1D4> d4List;
        /// <summary>
        /// D4详细表
        /// </summary>
        public List<Test050401DetailE1D4> D4List
        {
            get { return d4List; }
            set { d4List = value; }
        }
        private List<Test050401DetailE1D5> d5List;
        /// <summary>
        /// D5详细表
        /// </summary>
        public List<Test050401DetailE1D5> D5List
        {
            get { return d5List; }
            set { d5List = value; }
        }
        #endregion

        public Test050401DetailEntry1()
            : base()
        {
            // Both lists start empty; rows are appended only through AddNewRowD4 and AddNewRowD5.
            D4List = new List<Test050401DetailE1D4>();
            D5List = new List<Test050401DetailE1D5>();
        }
        /// <summary>
        /// 添加D4一行
        /// </summary>
        public void AddNewRowD4()
        {
            if (D4List.Count >= DETAIL4_COUNT)
            {
                return;
            }
            // Code numbers rows from 1 in the order they are added, and each row shares this
            // entry's RefreshData callback.
            var entry = new Test050401DetailE1D4()
            {
                Code = D4List.Count + 1,
                RefreshData = RefreshData,
            };
            // Every D4 row reports back through SetDesignAndActual, which acts only for the second
            // row.
            entry.SetDesignAndActual += SetDesignAndActual;
            D4List.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// 设置dDesign 和 dActual
        /// </summary>
        /// <param name="detail"></param>
        private void SetDesignAndActual(Test050401DetailE1D4 detail)
        {
            // Only the second row, the one AutoD4List fills with the selected ratio and sand rate
            // unchanged, forwards its dDesign and dActual to the first D5 row. It expects D5List
            // to hold a row already.
            if (D4List.IndexOf(detail)==1)
			{
                d5List[0].PdDesign = detail.dDesign;
                d5List[0].PdActual = detail.dActual;
			}
        }
        /// <summary>
        /// 添加D5一行
        /// </summary>
        public void AddNewRowD5()
        {
            if (D5List.Count >= DETAIL5_COUNT)
            {
                return;
            }
            // TempWater takes WaterUsage as it is when the row is added, and MixPropCode is 1 or
            // 2.
            var entry = new Test050401DetailE1D5()
            {
                TempWater = WaterUsage,
                MixPropCode = D5List.Count + 1,
                RefreshData = RefreshData,
            };
            D5List.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// 属性发生改变导致的计算
        /// </summary>
        /// <param name="propertyName">属性值</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Design strengths of 60 and above use the 1.15 factor and ignore S. Below 60 the
                // standard deviation must be set. A missing design strength or missing S clears
                // the preparation strength.
                if (propertyName == "PConcreteDesignStrth" || propertyName == "PS")
                {
                    if (ConcreteDesignStrth != null)
                    {
                        if (ConcreteDesignStrth.Value >= 60)
                        {
                            PPrepStrth = DataConvert.RoundNumeric(GetPrepStrth2(ConcreteDesignStrth.Value), 1);
                        }
                        else if (ConcreteDesignStrth.Value < 60 && S != null)
                        {
                            PPrepStrth = DataConvert.RoundNumeric(GetPrepStrth1(ConcreteDesignStrth.Value, PS.Value), 1);
                        }
                        else
                        {
                            PPrepStrth = null;
                        }
                    }
                    else
                    {
                        PPrepStrth = null;
                    }
                }
                // Grade and coefficient changes matter only when no measured cement strength is
                // set, which mirrors the preference order in AutoCalcWaterCementRatio.
                if (propertyName == "PCementCmprStrth" || propertyName == "PA" || propertyName == "PPrepStrth" || propertyName == "PB"
                    || (CementCmprStrth == null && (propertyName == "PCementStrthGrade" || propertyName == "PCoefExtra")))
                {
                    AutoCalcWaterCementRatio();
                }
                if (propertyName == "PCalcWaterCementRatio")
                {
                    // The calculated ratio only seeds an empty selected ratio, so a ratio chosen
                    // by hand is not overwritten when the calculated one changes.
                    if (PSelectWaterCementRatio == null)
                    {
                        PSelectWaterCementRatio = CalcWaterCementRatio;
                    }
                }

                if (propertyName == "PSelectWaterCementRatio")
                {
                    // As in the mass-method row, false keeps the water and derives the cement, and
                    // true keeps the cement and derives the water.
                    if (IsWaterOrCement)
                    {
                        AutoWaterUsage();
                    }
                    else
                    {
                        AutoCementUsage();
                    }
                }

                // A new cement amount derives the water into the field without notification, then
                // hands the new water value to SetWater subscribers.
                if (propertyName == "PCementUsage")
                {
                    AutoWaterUsage();//不需触发PWaterUsage

                    if (SetWater != null)
                    {
                        SetWater(WaterUsage);
                    }
                }
                // A new water amount derives the cement. SetWater still receives the water value,
                // now paired with the updated cement.
                if (propertyName == "PWaterUsage")
                {
                    AutoCementUsage();//不需触发PCementUsage

                    if (SetWater != null)
                    {
                        SetWater(WaterUsage);
                    }
                }

                // AutoFineAggrUsage must run before AutoCoarseAggrUsage, because both coarse
                // formulas read the FineAggrUsage just written.
                if (propertyName == "PSelectWaterCementRatio" || propertyName == "PMethod" || propertyName == "PSandRate" || propertyName == "PdAprtOrAirCont" || propertyName == "PWaterUsage" || propertyName == "PCementUsage" || propertyName == "PdCement" || propertyName == "PdAprtCoarseAggr" || propertyName == "PdAprtFineAggr")
                {
                    AutoFineAggrUsage();
                }
                if (propertyName == "PSelectWaterCementRatio" || propertyName == "PMethod" || propertyName == "PSandRate" || propertyName == "PdAprtOrAirCont" || propertyName == "PWaterUsage" || propertyName == "PCementUsage" || propertyName == "PFineAggrUsage" || propertyName == "PdCement" || propertyName == "PdAprtCoarseAggr" || propertyName == "PdAprtFineAggr")
                {
                    AutoCoarseAggrUsage();
                }
                // The trial rows track the selected ratio, sand rate and water, so they are
                // refreshed after those values settle above.
                if (propertyName == "PSelectWaterCementRatio" || propertyName == "PSandRate" || propertyName == "PWaterUsage" || propertyName == "PCementUsage")
                {
                    AutoD4List();
                }
                // The new preparation strength is passed to SetPrepStrth subscribers.
                if (propertyName == "PPrepStrth")
                {
                    if (SetPrepStrth != null)
                    {
                        SetPrepStrth(PrepStrth);
                    }
                }
                if (propertyName == "PSandRate")
                {
                    // The sand rate is pushed only into the first D5 row, and only if one exists.
                    if (D5List != null && D5List.Count > 0)
                    {
                        D5List[0].SetSandRate(SandRate);
                    }
                }
                if (propertyName == "PCoarseAggrType")
                {
                    // A coarse aggregate type missing from Test050401Entry.DicAB leaves A and B
                    // unchanged. A known type sets PA and PB through their notifying setters.
                    if (Test050401Entry.DicAB.Keys.Contains(CoarseAggrType))
                    {
                        PA = Test050401Entry.DicAB[CoarseAggrType].A;
                        PB = Test050401Entry.DicAB[CoarseAggrType].B;
                    }
                }
                // RefreshData runs once at the end of each pass, whichever branches ran.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged before the exception is thrown again to
                // the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #region 自动计算相应属性
        /// <summary>
        /// 自动计算计算水灰比
        /// </summary>
        private void AutoCalcWaterCementRatio()
        {
            // A, B and the preparation strength are all required; if any is missing, the
            // calculated ratio is cleared.
            if (A != null && PrepStrth != null && B != null)
            {
                decimal? cementStrth = null;
                // The measured 28-day strength is preferred. Otherwise the number parsed from the
                // grade text is multiplied by CoefExtra, and if either is missing the strength
                // stays null.
                if (CementCmprStrth == null)
                {
                    var cementStrthGradeValue = GetCementStrthGradeValue(CementStrthGrade);
                    if (CoefExtra != null && cementStrthGradeValue != null)
                    {
                        cementStrth = GetCalculateCmprStrth(cementStrthGradeValue.Value, CoefExtra.Value);
                    }
                    else
                    {
                        cementStrth = null;
                    }
                }
                else
                {
                    cementStrth = CementCmprStrth.Value;
                }
                if (cementStrth != null)
                {
                    // This checks the same denominator GetCalcWaterCementRatio divides by; a zero
                    // denominator yields null instead of a division.
                    if (PrepStrth.Value + A.Value * B.Value * cementStrth.Value != 0)
                    {
                        // Precision 2 is passed, so about 0.6017 from the example becomes the
                        // ratio shown, 0.60.
                        PCalcWaterCementRatio = DataConvert.RoundNumeric(GetCalcWaterCementRatio(A.Value, cementStrth.Value, PrepStrth.Value, B.Value), 2);
                    }
                    else
                    {
                        PCalcWaterCementRatio = null;
                    }
                }
                else
                {
                    PCalcWaterCementRatio = null;
                }
            }
            else
            {
                PCalcWaterCementRatio = null;
            }
        }

        /// <summary>
        /// 自动计算单位用水量
        /// </summary>
        private void AutoWaterUsage()
        {
            if (SelectWaterCementRatio != null && CementUsage != null)
            {
                // This writes the field directly, so PWaterUsage is not raised. Cement 300 with
                // ratio 0.60 gives 180. A missing ratio or cement clears the water.
                _waterusage = DataConvert.RoundNumeric(GetWaterUsage(CementUsage.Value, SelectWaterCementRatio.Value), 0);
            }
            else
            {
                _waterusage = null;
            }
        }
        /// <summary>
        /// 自动计算单位水泥用量
        /// </summary>
        private void AutoCementUsage()
        {
            // A zero ratio is excluded because it is the divisor; in that case, or with no water,
            // the cement is cleared.
            if (SelectWaterCementRatio != null && SelectWaterCementRatio.Value != 0 && WaterUsage != null)
            {
                _cementusage = DataConvert.RoundNumeric(GetCementUsage(WaterUsage.Value, SelectWaterCementRatio.Value), 0);
            }
            else
            {
                _cementusage = null;
            }
        }
        /// <summary>
        /// 自动计算细骨料用量
        /// </summary>
        private void AutoFineAggrUsage()
        {
            if (!this.Method)//质量法
            {
                // Mass method: the sand rate, assumed density, water and cement are all required,
                // and a zero remainder after water and cement also clears the result.
                if (SandRate != null && dAprtOrAirCont != null
                    && WaterUsage != null && CementUsage != null
                    && dAprtOrAirCont.Value - WaterUsage.Value - CementUsage.Value != 0)
                {
                    PFineAggrUsage = DataConvert.RoundNumeric(
                        GetFineAggrUsage1(SandRate.Value, dAprtOrAirCont.Value, WaterUsage.Value, CementUsage.Value), 0);
                }
                else
                {
                    PFineAggrUsage = null;
                }
            }
            else//体积法
            {
                // Volume method: every input is required, and cement density and sand rate must be
                // nonzero because both are divisors inside GetFineAggrUsage2.
                if (WaterUsage != null && CementUsage != null &&
                    dCement != null && dCement.Value != 0 &&
                    dAprtOrAirCont != null && dAprtCoarseAggr != null
                    && dAprtFineAggr != null && SandRate != null && SandRate.Value != 0 && dAprtFineAggr.Value + (100 / SandRate.Value - 1) + dAprtCoarseAggr.Value != 0)
                {
                    PFineAggrUsage = DataConvert.RoundNumeric(GetFineAggrUsage2(WaterUsage.Value, CementUsage.Value, dCement.Value,
                          dAprtOrAirCont.Value, dAprtFineAggr.Value, dAprtCoarseAggr.Value, SandRate.Value), 0);
                }
                else
                {
                    PFineAggrUsage = null;
                }
            }
        }
        /// <summary>
        /// 自动计算粗骨料
        /// </summary>
        private void AutoCoarseAggrUsage()
        {
            if (!this.Method)//质量法
            {
                // Mass method: the coarse amount is the remainder of the assumed density, so it
                // needs the fine amount already computed.
                if (dAprtOrAirCont != null && WaterUsage != null && CementUsage != null
                    && FineAggrUsage != null)
                {

                    PCoarseAggrUsage = DataConvert.RoundNumeric(
                        GetCoarseAggrUsage1(dAprtOrAirCont.Value, WaterUsage.Value, CementUsage.Value,
                        FineAggrUsage.Value), 0);
                }
                else
                {
                    PCoarseAggrUsage = null;
                }
            }
            else//体积法
            {
                // Volume method: the coarse amount depends only on the fine amount and the sand
                // rate, which must be nonzero since it divides.
                if (FineAggrUsage != null && SandRate != null && SandRate.Value != 0)
                {

                    PCoarseAggrUsage = DataConvert.RoundNumeric(GetCoarseAggrUsage2(FineAggrUsage.Value, SandRate.Value), 0);
                }
                else
                {
                    PCoarseAggrUsage = null;
                }
            }
        }

        /// <summary>
        /// 自动计算D4
        /// </summary>
        private void AutoD4List()
        {
            // The trial rows are filled only when all three exist; fewer rows are left untouched.
            if (this.d4List == null || d4List.Count != DETAIL4_COUNT)
            {
                return;
            }
            // Row 0 lowers the ratio by 0.05 and the sand rate by 1, row 1 keeps both, and row 2
            // raises both. For example, 0.60 and 35 give 0.55/34, 0.60/35 and 0.65/36. A null
            // input stays null in every row.
            if (SelectWaterCementRatio != null)
            {
                d4List[0].PWaterCementRatio = SelectWaterCementRatio.Value - 0.05M;
            }
            else
            {
                d4List[0].PWaterCementRatio = SelectWaterCementRatio;
            }

            if (SandRate != null)
            {
                d4List[0].PSandRate = SandRate.Value - 1;
            }
            else
            {
                d4List[0].PSandRate = SandRate;
            }
            // Water usage is the same in all three rows; only the ratio and sand rate vary.
            d4List[0].PWaterUsage = WaterUsage;

            d4List[1].PWaterCementRatio = SelectWaterCementRatio;
            d4List[1].PSandRate = SandRate;
            d4List[1].PWaterUsage = WaterUsage;

            if (SelectWaterCementRatio != null)
            {
                d4List[2].PWaterCementRatio = SelectWaterCementRatio.Value + 0.05M;
            }
            else
            {
                d4List[2].PWaterCementRatio = SelectWaterCementRatio;
            }

            if (SandRate != null)
            {
                d4List[2].PSandRate = SandRate.Value + 1;
            }
            else
            {
                d4List[2].PSandRate = SandRate;
            }
            d4List[2].PWaterUsage = WaterUsage;
        }
        #endregion



        /// <summary>
        /// Extracts the first number in the grade text, for example "42.5R" gives 42.5. It returns
        /// null for empty text, text without digits, or a match that decimal.TryParse rejects.
        /// </summary>
        private decimal? GetCementStrthGradeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            string valueNum = "";
            Regex regex = new Regex(@"\d+(.\d+)?");
            Match match = regex.Match(value);
            if (match.Success)
            {
                valueNum = match.Value;
            }
            else
            {
                return null;
            }
            decimal result = -1;
            if (decimal.TryParse(valueNum, out result))
            {
                return result;
            }
            else
            {
                return null;
            }
        }
    }
}
