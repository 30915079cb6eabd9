/*
 * Holds the header values and two lists of detail rows for one asphalt mixture test record, and
 * keeps the derived values consistent whenever an input changes. Most values have two properties
 * over one backing field. The P-prefixed setters, and a few plain ones, send their change through
 * OnDetailPropertyChanged. That method uses the property name, AdmixtureType and AsphType to rerun
 * the derivations of dMaxRelativeTheo, Rse, SpliTensStrthRatio, PPbe and PPs, then raises
 * RefreshData. Derived results are written back through the same P setters, so one edit can
 * cascade through several steps and refresh each time. Several header values are copied into every
 * DetailEntry2 row, while rows hold delegates back into AutoDate1 and AutoAvg so that row edits
 * recompute header aggregates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// The serializer keeps the fields, but the two callback fields are NonSerialized, so a
    /// deserialized copy has them null; that is why every invocation checks for null first.
    /// </summary>
    [Serializable()]
    public class Test090801Entry : BaseEntry
    {
        /// <summary>
        /// Both lists are created first because the TestSerialID setter and several P setters walk
        /// detailEntry or detailEntry2 and would throw NullReferenceException on a null list.
        /// </summary>
        public Test090801Entry()
        {
            detailEntry = new List<Test090801DetailEntry>();
            detailEntry2 = new List<Test090801DetailEntry2>();
        }

        /// <summary>
        /// Stores the callbacks; AddNewRow and AddNewRow2 hand these same two delegates to every
        /// row they create.
        /// </summary>
        public Test090801Entry(Test090801EntryRefreshData refreshData, Test090801EntryShowAvgMessage refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }
        /// <summary>
        /// 明细1数量
        /// </summary>
        public const int Detail_count = 12;

        /// <summary>
        /// 明细2数量
        /// </summary>
        public const int Detail2_count = 8;


        /// <summary>
        /// 混合料名称值
        /// </summary>
        public const string MixtureNameValue = "沥青玛蹄脂碎石";

        /// <summary>
        /// 沥青类型值
        /// </summary>
        public const string AsphTypeValue = "改性沥青";

        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized()]
        public Test090801EntryRefreshData RefreshData;


        /// <summary>
        /// 提示数据
        /// </summary>
        [NonSerialized()]
        public Test090801EntryShowAvgMessage RefreshMsg;

        #region 属性

        /// <summary>
        /// Setting TestSerialID also stamps it onto detail rows that have none yet, through
        /// InitDetailTestSerialID; rows that already carry an ID keep it.
        /// </summary>
        private string _testserialid = null;
        /// <summary>
        /// 检测流水号
        /// </summary>
        public string TestSerialID { 
            get { return _testserialid; }
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        /// <summary>
        /// Shared by AdmixtureType and PAdmixtureType, but only the P setter triggers
        /// recalculation. A nonzero value selects GetdMaxRelativeTheo3 in AutodMaxRelativeTheo and
        /// the PRsa/PRsb route in AutoRse.
        /// </summary>
        private int _admixturetype = 0;
        /// <summary>
        /// 掺加类型，0是未掺加；1是添加剂；2是外掺剂；
        /// </summary>
        public int AdmixtureType
        {
            get { return _admixturetype; }
            set { _admixturetype = value; }
        }

        /// <summary>
        /// Shared with PdTheoMode. While true, AutodMaxRelativeTheo returns without touching the
        /// stored value, so the value is kept as entered by hand.
        /// </summary>
        private bool _dtheomode = false;
        /// <summary>
        /// 是否计算dMaxRelativeTheo
        /// </summary>
        public bool dTheoMode
        {
            get { return _dtheomode; }
            set { _dtheomode = value; }
        }

        /// <summary>
        /// Backing field for both dMaxRelativeTheo and PdMaxRelativeTheo. The plain setter changes
        /// it silently, while the P setter also copies it into every DetailEntry2 row and reruns
        /// the derivations.
        /// </summary>
        private decimal? _dmaxrelativetheo = null;
        /// <summary>
        /// 最大理论相对密度实测
        /// </summary>
        public decimal? dMaxRelativeTheo
        {
            get { return _dmaxrelativetheo; }
            set { _dmaxrelativetheo = value; }
        }

        /// <summary>
        /// The plain setter raises "dRelativeAsph", which feeds AutoPbe with the raw fields.
        /// PdRelativeAsph raises its own name instead and also pushes the value to the DetailEntry2
        /// rows.
        /// </summary>
        private decimal? _drelativeasph = null;
        /// <summary>
        /// 改性沥青的相对密度非实测
        /// </summary>
        public decimal? dRelativeAsph
        {
            get { return _drelativeasph; }
            set { _drelativeasph = value; OnDetailPropertyChanged("dRelativeAsph"); }
        }

        /// <summary>
        /// When true, the OilStoneOrAsph value is used as-is where GetdMaxRelativeTheo3 needs it
        /// and converted by GetAsph in AutoRse, AutoPbe and GetPs. When false, it is used as-is
        /// there and converted by GetOilStone for GetdMaxRelativeTheo3.
        /// </summary>
        private bool _indname = false;
        /// <summary>
        /// 是否是沥青玛蹄脂碎石 
        /// </summary>
        public bool IndName
        {
            get { return _indname; }
            set { _indname = value; OnDetailPropertyChanged("IndName"); }
        }

        /// <summary>
        /// The plain setter reruns AutoPbe and AutoPs on raw fields. POilStoneOrAsph reruns the
        /// same two on the P getters and also reruns AutodMaxRelativeTheo and AutoRse where the
        /// current mode lists it as a trigger.
        /// </summary>
        private decimal? _oilstoneorasph = null;
        /// <summary>
        /// 沥青混合料中油石比  改性沥青表示沥青占沥青混合料级配的质量比
        /// </summary>
        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; OnDetailPropertyChanged("OilStoneOrAsph"); }
        }

        private decimal? _rsa = null;
        /// <summary>
        /// 集料的表观相对密度
        /// </summary>
        public decimal? Rsa
        {
            get { return _rsa; }
            set { _rsa = value; }
        }

        /// <summary>
        /// The plain Rsb setter only reruns AutoPbe; unlike PRsb, it neither copies the value to
        /// DetailEntry2 rows nor reruns AutoRse.
        /// </summary>
        private decimal? _rsb = null;
        /// <summary>
        /// 集料的毛体积相对密度
        /// </summary>
        public decimal? Rsb
        {
            get { return _rsb; }
            set { _rsb = value; OnDetailPropertyChanged("Rsb"); }
        }

        /// <summary>
        /// The plain Rse setter only reruns AutoPbe; AutoRse writes through PRse instead.
        /// </summary>
        private decimal? _rse = null;
        /// <summary>
        /// 集料的有效相对密度
        /// </summary>
        public decimal? Rse
        {
            get { return _rse; }
            set { _rse = value; OnDetailPropertyChanged("Rse"); }
        }

        private string _fiberstabilizer = null;
        /// <summary>
        /// 纤维穩定剂
        /// </summary>
        public string FiberStabilizer
        {
            get { return _fiberstabilizer; }
            set { _fiberstabilizer = value; }
        }

        private decimal? _drelafiberstabilizer = null;
        /// <summary>
        /// 纤维的相对密度非实测
        /// </summary>
        public decimal? dRelaFiberStabilizer
        {
            get { return _drelafiberstabilizer; }
            set { _drelafiberstabilizer = value; }
        }

        private decimal? _fiberstabilizerusage = null;
        /// <summary>
        /// 纤维穩定剂用量
        /// </summary>
        public decimal? FiberStabilizerUsage
        {
            get { return _fiberstabilizerusage; }
            set { _fiberstabilizerusage = value; }
        }

        private decimal? _mixingt = null;
        /// <summary>
        /// 拌和温度
        /// </summary>
        public decimal? MixingT
        {
            get { return _mixingt; }
            set { _mixingt = value; }
        }

        private decimal? _tcomp = null;
        /// <summary>
        /// 成型温度
        /// </summary>
        public decimal? Tcomp
        {
            get { return _tcomp; }
            set { _tcomp = value; }
        }

        private int? _comptimes = null;
        /// <summary>
        /// 压实次数
        /// </summary>
        public int? CompTimes
        {
            get { return _comptimes; }
            set { _comptimes = value; }
        }

        /// <summary>
        /// Written by AutoAvg through PAvgSpliTensStrth1; a change there recomputes
        /// PSpliTensStrthRatio.
        /// </summary>
        private decimal? _avgsplitensstrth1 = null;
        /// <summary>
        /// 饱水（浸水）马歇尔劈裂抗拉强度平均值组数1
        /// </summary>
        public decimal? AvgSpliTensStrth1
        {
            get { return _avgsplitensstrth1; }
            set { _avgsplitensstrth1 = value; }
        }

        private decimal? _avgsplitensstrth2 = null;
        /// <summary>
        /// 饱水（浸水）马歇尔劈裂抗拉强度平均值组数2
        /// </summary>
        public decimal? AvgSpliTensStrth2
        {
            get { return _avgsplitensstrth2; }
            set { _avgsplitensstrth2 = value; }
        }

        /// <summary>
        /// Derived only, from the two averages in OnDetailPropertyChanged; setting it through
        /// either property starts nothing further.
        /// </summary>
        private decimal? _splitensstrthratio = null;
        /// <summary>
        /// 冻融劈裂抗拉强度比
        /// </summary>
        public decimal? SpliTensStrthRatio
        {
            get { return _splitensstrthratio; }
            set { _splitensstrthratio = value; }
        }

        /// <summary>
        /// 沥青类型界面值
        /// </summary>
        public int PAdmixtureType
        {
            // Reads the same field as AdmixtureType; the setter here is the one that reruns
            // AutodMaxRelativeTheo and AutoRse.
            get { return _admixturetype; }
            set { _admixturetype = value; OnDetailPropertyChanged("PAdmixtureType"); }
        }

        /// <summary>
        /// 是否计算dMaxRelativeTheo界面值
        /// </summary>
        public bool PdTheoMode
        {
            get { return _dtheomode; }
            set { _dtheomode = value; OnDetailPropertyChanged("PdTheoMode"); }
        }

        /// <summary>
        /// 最大理论相对密度实测界面值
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
                // The field is written first because SetPdMaxRelativeTheo reads the value back
                // through the getter when it copies it to each DetailEntry2 row.
                SetPdMaxRelativeTheo();
                OnDetailPropertyChanged("PdMaxRelativeTheo");
            }
        }

        /// <summary>
        /// 改性沥青的相对密度非实测界面值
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
                // Same order as PdMaxRelativeTheo: store, copy to every DetailEntry2 row, then
                // recalculate.
                SetPdRelativeAsph();
                OnDetailPropertyChanged("PdRelativeAsph");
            }
        }

        /// <summary>
        /// 是否是沥青玛蹄脂碎石混合料界面值
        /// </summary>
        public bool PIndName
        {
            get { return _indname; }
            set { _indname = value; OnDetailPropertyChanged("PIndName"); }
        }

        /// <summary>
        /// 沥青混合料中油石比  改性沥青表示沥青占沥青混合料级配的质量比界面值
        /// </summary>
        public decimal? POilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; OnDetailPropertyChanged("POilStoneOrAsph"); }
        }

        /// <summary>
        /// 集料的表观相对密度界面值
        /// </summary>
        public decimal? PRsa
        {
            // PRsa, PRsb and PRse pass the stored value through RoundNumeric with 3, while the
            // field and the plain getters keep the raw value, so the P route computes with
            // processed values.
            get { return _rsa == null ? _rsa : Utlity.DataConvert.RoundNumeric(_rsa.Value, 3); }
            set { _rsa = value; OnDetailPropertyChanged("PRsa"); }
        }

        /// <summary>
        /// 集料的毛体积相对密度界面值
        /// </summary>
        public decimal? PRsb
        {
            get { return _rsb == null ? _rsb : Utlity.DataConvert.RoundNumeric(_rsb.Value, 3); }
            // Stores the value, copies the PRsb getter result to every DetailEntry2 row, then
            // reruns AutoRse outside plain mode and reruns AutoPbe.
            set { _rsb = value; SetPRsb(); OnDetailPropertyChanged("PRsb"); }
        }

        /// <summary>
        /// 集料的有效相对密度界面值
        /// </summary>
        public decimal? PRse
        {
            get { return _rse == null ? _rse : Utlity.DataConvert.RoundNumeric(_rse.Value, 3); }
            set { _rse = value; OnDetailPropertyChanged("PRse"); }
        }

        /// <summary>
        /// 纤维穩定剂界面值
        /// </summary>
        public string PFiberStabilizer
        {
            // PFiberStabilizer, PMixingT, PTcomp, PCompTimes and PSpliTensStrthRatio only store
            // their value; they start no recalculation and no RefreshData.
            get { return _fiberstabilizer; }
            set { _fiberstabilizer = value; }
        }

        /// <summary>
        /// 纤维的相对密度非实测界面值
        /// </summary>
        public decimal? PdRelaFiberStabilizer
        {
            get { return _drelafiberstabilizer; }
            set { _drelafiberstabilizer = value; OnDetailPropertyChanged("PdRelaFiberStabilizer"); }
        }

        /// <summary>
        /// 纤维穩定剂用量界面值
        /// </summary>
        public decimal? PFiberStabilizerUsage
        {
            get { return _fiberstabilizerusage; }
            set { _fiberstabilizerusage = value; OnDetailPropertyChanged("PFiberStabilizerUsage"); }
        }

        /// <summary>
        /// 拌和温度界面值
        /// </summary>
        public decimal? PMixingT
        {
            get { return _mixingt; }
            set { _mixingt = value; }
        }

        /// <summary>
        /// 成型温度界面值
        /// </summary>
        public decimal? PTcomp
        {
            get { return _tcomp; }
            set { _tcomp = value; }
        }

        /// <summary>
        /// 压实次数
        /// </summary>
        public int? PCompTimes
        {
            get { return _comptimes; }
            set { _comptimes = value; }
        }

        /// <summary>
        /// 饱水（浸水）马歇尔劈裂抗拉强度平均值组数1界面值
        /// </summary>
        public decimal? PAvgSpliTensStrth1
        {
            get
            {
                return _avgsplitensstrth1;
            }
            set
            {
                _avgsplitensstrth1 = value;
                OnDetailPropertyChanged("PAvgSpliTensStrth1");
            }
        }

        /// <summary>
        /// 饱水（浸水）马歇尔劈裂抗拉强度平均值组数2界面值
        /// </summary>
        public decimal? PAvgSpliTensStrth2
        {
            get
            {
                return _avgsplitensstrth2;
            }
            set
            {
                _avgsplitensstrth2 = value;
                OnDetailPropertyChanged("PAvgSpliTensStrth2");
            }
        }

        /// <summary>
        /// 冻融劈裂抗拉强度比界面值
        /// </summary>
        public decimal? PSpliTensStrthRatio
        {
            get { return _splitensstrthratio; }
            set { _splitensstrthratio = value; }
        }

        /// <summary>
        /// Written by AutoPbe. The setter copies the value to every DetailEntry2 row but raises no
        /// OnDetailPropertyChanged, so nothing else is derived from it and no refresh follows.
        /// </summary>
        private decimal? pbe = null;
        /// <summary>
        /// 有效沥青的体积百分率界面值
        /// </summary>
        public decimal? PPbe
        {
            get { return pbe; }
            set
            {
                pbe = value;
                SetPPbe();
            }
        }

        /// <summary>
        /// Written by AutoPs from GetPs and copied to every DetailEntry2 row; like PPbe, it raises
        /// no further recalculation.
        /// </summary>
        private decimal? ps = null;
        /// <summary>
        /// 矿料间隙率界面值
        /// </summary>
        public decimal? PPs
        {
            get { return ps; }
            set
            {
                ps = value;
                SetPPs();
            }
        }

        private string _mixturename = null;
        /// <summary>
        /// 混合料名称
        /// </summary>
        public string MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; }
        }

        private string _gradationtype = null;
        /// <summary>
        /// 级配类型
        /// </summary>
        public string GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }

        /// <summary>
        /// 设置沥青混合料名称和类型
        /// </summary>
        /// <param name="tmodel"></param>
        public void SetMixtureName(Test090601MixtureNameAndGradationType tmodel)
        {
            // tmodel must be non-null. "MixtureName" matches no derivation branch in
            // OnDetailPropertyChanged, so only RefreshData follows.
            MixtureName = tmodel.MixtureName;
            GradationType = tmodel.GradationType;
            OnDetailPropertyChanged("MixtureName");
        }

        private string _asphtype = null;
        /// <summary>
        /// 沥青类型
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; }
        }

        /// <summary>
        /// 设置沥青类型
        /// </summary>
        public void SetAsphType(string value)
        {
            // Unlike the plain AsphType setter, raising "AsphType" reruns AutodMaxRelativeTheo and
            // AutoRse, because equality with AsphTypeValue switches which formulas apply.
            AsphType = value;
            OnDetailPropertyChanged("AsphType");
        }

        /// <summary>
        /// Set to true only by AutoDate1 after the mineral ratios total 100 with usable densities.
        /// While false, AutodMaxRelativeTheo clears PdMaxRelativeTheo. AutoDate1ForDomain writes
        /// the field directly on success and so skips that rerun.
        /// </summary>
        private bool isD2True = false;
        /// <summary>
        /// D2数据是否正确
        /// </summary>
        public bool IsD2True
        {
            get { return isD2True; }
            set { isD2True = value; OnDetailPropertyChanged("IsD2True"); }
        }

        #region 明细1和明细2

        /// <summary>
        /// Up to Detail_count rows. Each row added by AddNewRow calls back into AutoDate1;
        /// assigning a list through the setter hooks nothing.
        /// </summary>
        private List<Test090801DetailEntry> detailEntry = null;
        /// <summary>
        /// 明细1合集
        /// </summary>
        public List<Test090801DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// Up to Detail2_count rows holding copies of header values. TestSerial 1 to 4 and 5 upward
        /// form the two groups that AutoAvg averages.
        /// </summary>
        private List<Test090801DetailEntry2> detailEntry2 = null;
        /// <summary>
        /// 明细2合集
        /// </summary>
        public List<Test090801DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// 初始化明细数据的流水号
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Only rows with a null or empty TestSerialID are filled, so rows loaded with
                // their own ID are never overwritten.
                foreach (Test090801DetailEntry item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
                foreach (Test090801DetailEntry2 item in detailEntry2)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace through LogManage, then rethrows so the caller
                // still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        //用于处理通过界面，改变了属性后，自动计算相关的属性值
        private delegate decimal GetdMaxRelativeTheo(decimal arg1, decimal arg2, decimal arg3, decimal arg4, decimal arg5);
        /// <summary>
        /// (100+a)/(100/b+a/c) with a POilStoneOrAsph, b PRse and c PdRelativeAsph; the oil is
        /// added on top of 100 parts aggregate. Example 5, 2.7, 1.03: 105/(37.037+4.854) = 2.5065
        /// before RoundNumeric with 3.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdMaxRelativeTheo1 = (arg1, arg2, arg3) => (100 + arg1) / (100 / arg2 + arg1 / arg3);
        /// <summary>
        /// 100/((100-a)/b+a/c), where the oil is part of the 100. The same inputs give
        /// 100/(35.185+4.854) = 2.4975.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdMaxRelativeTheo2 = (arg1, arg2, arg3) => 100 / ((100 - arg1) / arg2 + arg1 / arg3);
        /// <summary>
        /// Arguments are oil stone, PFiberStabilizerUsage, PRse, PdRelativeAsph and
        /// PdRelaFiberStabilizer. The fiber mass f*(100+a)/100 joins the numerator and, divided by
        /// its density, the denominator. Example 5.263, 0.3, 2.76, 1.03, 1.2:
        /// 105.579/(36.232+5.110+0.263) = 2.5377.
        /// </summary>
        private GetdMaxRelativeTheo GetdMaxRelativeTheo3 = (arg1, arg2, arg3, arg4, arg5) => (100 + arg1 + arg2 * (100 + arg1) / 100) / (100 / arg3 + arg1 / arg4 + arg2 * (100 + arg1) / 100 / arg5);
        /// <summary>
        /// x*100/(100-x), so 5 becomes 5.263; the caller excludes 100, where this would divide by
        /// zero.
        /// </summary>
        private Func<decimal, decimal> GetOilStone = arg1 => arg1 * 100 / (100 - arg1);
        /// <summary>
        /// Called as GetWx(PRsb, PRsa). With 2.7 and 2.8: (0.37037-0.35714)*100 = 1.3228.
        /// </summary>
        private Func<decimal, decimal, decimal> GetWx = (arg1, arg2) => (1 / arg1 - 1 / arg2) * 100;
        /// <summary>
        /// The quadratic turns the GetWx result into a weight; 1.3228 gives 0.0577-0.3884+0.9339 =
        /// 0.6033.
        /// </summary>
        private Func<decimal, decimal> GetC = arg1 => 0.033m * arg1 * arg1 - 0.2936m * arg1 + 0.9339m;
        /// <summary>
        /// GetRse(c, PRsa, PRsb) = c*PRsa+(1-c)*PRsb. With 0.6033, 2.8 and 2.7: 1.6892+1.0712 =
        /// 2.7603, which lies between the two densities when c is between 0 and 1.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetRse = (arg1, arg2, arg3) => arg1 * arg2 + (1 - arg1) * arg3;
        /// <summary>
        /// GetRse2(oil, PdMaxRelativeTheo, PdRelativeAsph) = (100-a)/(100/b-a/c). With 5, 2.498 and
        /// 1.03: 95/(40.032-4.854) = 2.7006.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetRse2 = (arg1, arg2, arg3) => (100 - arg1) / (100 / arg2 - arg1 / arg3);
        /// <summary>
        /// Inverse of GetOilStone, x*100/(100+x); 5.263 gives 526.3/105.263 = 5.000.
        /// </summary>
        private Func<decimal, decimal> GetAsph = arg1 => arg1 * 100 / (100 + arg1);
        /// <summary>
        /// GetPba(rse, rsb, asph density) = (rse-rsb)*c*100/(rse*rsb). With 2.76, 2.7 and 1.03:
        /// 6.18/7.452 = 0.8293; the result is negative when rse is below rsb.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetPba = (arg1, arg2, arg3) => (arg1 - arg2) * arg3 * 100 / (arg1 * arg2);
        /// <summary>
        /// a - pba/100*(100-a). With 5 and 0.8293: 5-0.7878 = 4.212.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPbe = (arg1, arg2) => arg1 - arg2 / 100 * (100 - arg1);
        /// <summary>
        /// When the flag is true, the input is converted first as in GetAsph, and the result is
        /// null only when 100+x is zero. For example, 5.263 gives 95.0 with the flag true, and 5
        /// gives 95 with it false.
        /// </summary>
        private Func<bool, decimal, decimal?> GetPs = (arg1, arg2) =>
        {
            if (arg1)
            {
                if (100 + arg2 == 0)
                {
                    return null;
                }
                else
                {
                    return 100 - arg2 * 100 / (100 + arg2);
                }
            }
            else
            {
                return 100 - arg2;
            }
        };


        /// <summary>
        /// 明细属性发生变化
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Works by exact string match on the names the setters raise, so a renamed property
            // that keeps an old literal silently skips its recalculation. Nested setter calls
            // re-enter this method, which is how one edit cascades.
            try
            {
                #region 自动生成

                //自动生成dMaxRelativeTheo(最大理论相对密度实测)
                if (propertyName == "IsD2True" || propertyName == "PAdmixtureType" || propertyName == "AsphType" || propertyName == "PIndName")
                {
                    // These four change which formula applies or whether any applies, so they
                    // always rerun AutodMaxRelativeTheo.
                    AutodMaxRelativeTheo();
                }
                if (propertyName == "PdTheoMode")
                {
                    // Manual mode clears the stored value, and the rows with it.
                    // AutodMaxRelativeTheo then returns at once in manual mode.
                    if (this.PdTheoMode == true && dMaxRelativeTheo != null)
                    {
                        this.PdMaxRelativeTheo = null;
                    }
                    AutodMaxRelativeTheo();
                }
                // In admixture mode the fiber inputs also feed GetdMaxRelativeTheo3. With
                // AsphTypeValue and no admixture, only the asphalt inputs matter. In plain mode no
                // input here reruns it, because AutodMaxRelativeTheo there only clears the value
                // or keeps a hand-entered one.
                if (AdmixtureType != 0)
                {
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PFiberStabilizerUsage" || propertyName == "PRse" || propertyName == "PdRelativeAsph" || propertyName == "PdRelaFiberStabilizer")
                    {
                        AutodMaxRelativeTheo();
                    }
                }
                else if (AsphType == AsphTypeValue)
                {
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PRse" || propertyName == "PdRelativeAsph")
                    {
                        AutodMaxRelativeTheo();
                    }
                }

                //自动生成Rse(集料的有效相对密度)
                if (propertyName == "AsphType")
                {
                    // AsphType always reruns AutoRse, since it can switch between GetRse2 and the
                    // GetWx/GetC route.
                    AutoRse();
                }
                // Plain mode derives PRse back from PdMaxRelativeTheo, so that value is a trigger
                // here. Other modes derive PRse from PRsa and PRsb, and PRse then feeds
                // PdMaxRelativeTheo. Because the direction never reverses within one mode, the
                // cascade ends instead of looping.
                if (AsphType != AsphTypeValue && AdmixtureType == 0)
                {
                    if (propertyName == "POilStoneOrAsph" || propertyName == "PdMaxRelativeTheo" || propertyName == "PdRelativeAsph" || propertyName == "PIndName" || propertyName == "PAdmixtureType")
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

                //SpliTensStrthRatio(冻融劈裂抗拉强度比)
                if (propertyName == "PAvgSpliTensStrth1" || propertyName == "PAvgSpliTensStrth2")
                {
                    // Ratio is avg2/avg1*100, passed to RoundNumeric with 2; 0.80 and 0.68 give
                    // 85. It is cleared when either average is missing or avg1 is zero, which
                    // would divide by zero.
                    if (this.PAvgSpliTensStrth1 != null && this.PAvgSpliTensStrth2 != null && this.PAvgSpliTensStrth1 != 0)
                    {
                        PSpliTensStrthRatio = Utlity.DataConvert.RoundNumeric(this.PAvgSpliTensStrth2.Value / this.PAvgSpliTensStrth1.Value * 100, 2);
                    }
                    else
                    {
                        PSpliTensStrthRatio = null;
                    }
                }

                //Pbe(每个试件的有效沥青的体积百分率)，每个试件的矿料间隙率(VMA)
                //PPbe(有效沥青的体积百分率)，PPs(矿料间隙率)
                if (propertyName == "Rse" || propertyName == "Rsb" || propertyName == "dRelativeAsph"
                    || propertyName == "OilStoneOrAsph" || propertyName == "IndName")
                {
                    // Plain names pass the raw fields, while the P names below pass the getters,
                    // where Rse and Rsb go through RoundNumeric. The same data can therefore give
                    // a slightly different PPbe depending on which setter ran.
                    AutoPbe(Rse, Rsb, dRelativeAsph, OilStoneOrAsph, IndName);
                }
                if (propertyName == "PRse" || propertyName == "PRsb" || propertyName == "PdRelativeAsph"
                    || propertyName == "POilStoneOrAsph" || propertyName == "PIndName")
                {
                    AutoPbe(PRse, PRsb, PdRelativeAsph, POilStoneOrAsph, PIndName);
                }
                // AutoPs needs only the oil value and the flag.
                if (propertyName == "OilStoneOrAsph" || propertyName == "IndName")
                {
                    AutoPs(OilStoneOrAsph, IndName);
                }
                if (propertyName == "POilStoneOrAsph" || propertyName == "PIndName")
                {
                    AutoPs(POilStoneOrAsph, PIndName);
                }

                #endregion


                //触发刷新数据
                if (this.RefreshData != null)
                {
                    // Runs after the derivations on every call, including each nested call started
                    // by the setters above.
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动生成dMaxRelativeTheo(最大理论相对密度实测)
        /// </summary>
        private void AutodMaxRelativeTheo()
        {
            // Checks run in this order: manual mode wins, then D2 validity, then mode selection.
            // For example, AdmixtureType 2 with IsD2True false gives null.
            if (this.PdTheoMode)
            {
                return;
            }
            if (isD2True == false)
            {
                this.PdMaxRelativeTheo = null;
                return;
            }
            if (AdmixtureType != 0)
            {
                AutodMaxRelativeTheoByMixtureName();
            }
            else if (AsphType == AsphTypeValue)
            {
                AutodMaxRelativeTheoByAsphType();
            }
            else
            {
                this.PdMaxRelativeTheo = null;
            }
        }

        /// <summary>
        /// 自动生成dMaxRelativeTheo(最大理论相对密度实测)根据MixtureName
        /// </summary>
        private void AutodMaxRelativeTheoByMixtureName()
        {
            decimal? oilStone = null;
            // GetdMaxRelativeTheo3 takes oil stone. When PIndName is false, POilStoneOrAsph is
            // converted by GetOilStone, skipping 100, so 5 becomes 5.263.
            if (PIndName)
            {
                oilStone = POilStoneOrAsph;
            }
            else
            {
                if (POilStoneOrAsph != null && POilStoneOrAsph != 100)
                {
                    oilStone = GetOilStone(POilStoneOrAsph.Value);
                }
            }

            // Any missing input, or a zero density that would divide by zero, clears
            // PdMaxRelativeTheo instead of leaving an old value behind.
            if (oilStone != null && PFiberStabilizerUsage != null && PRse != null && PdRelativeAsph != null && PdRelaFiberStabilizer != null)
            {
                if (PRse != 0 && PdRelativeAsph != 0 && PdRelaFiberStabilizer != 0 && (100 / PRse.Value + oilStone.Value / PdRelativeAsph.Value + PFiberStabilizerUsage.Value * (100 + oilStone.Value) / PdRelaFiberStabilizer.Value) != 0)
                {
                    PdMaxRelativeTheo = Utlity.DataConvert.RoundNumeric(GetdMaxRelativeTheo3(oilStone.Value, PFiberStabilizerUsage.Value, PRse.Value, PdRelativeAsph.Value, PdRelaFiberStabilizer.Value), 3);
                }
                else
                {
                    this.PdMaxRelativeTheo = null;
                }
            }
            else
            {
                this.PdMaxRelativeTheo = null;
            }
            return;
        }

        /// <summary>
        /// 自动生成dMaxRelativeTheo(最大理论相对密度实测)根据AsphType
        /// </summary>
        private void AutodMaxRelativeTheoByAsphType()
        {
            // PIndName picks GetdMaxRelativeTheo1 (oil on top of 100) or GetdMaxRelativeTheo2 (oil
            // within 100), and each branch has its own zero-divisor guard.
            if (PIndName)
            {
                if (POilStoneOrAsph != null && PRse != null && PdRelativeAsph != null)
                {
                    if (PRse != 0 && PdRelativeAsph != 0 && (100 / PRse.Value + POilStoneOrAsph.Value / PdRelativeAsph.Value) != 0)
                    {
                        PdMaxRelativeTheo = Utlity.DataConvert.RoundNumeric(GetdMaxRelativeTheo1(POilStoneOrAsph.Value, PRse.Value, PdRelativeAsph.Value), 3);
                    }
                    else
                    {
                        this.PdMaxRelativeTheo = null;
                    }
                }
                else
                {
                    this.PdMaxRelativeTheo = null;
                }
            }
            else
            {
                if (POilStoneOrAsph != null && PRse != null && PdRelativeAsph != null)
                {
                    if (PRse != 0 && PdRelativeAsph != 0 && ((100 - POilStoneOrAsph.Value) / PRse.Value + POilStoneOrAsph.Value / PdRelativeAsph.Value) != 0)
                    {
                        PdMaxRelativeTheo = Utlity.DataConvert.RoundNumeric(GetdMaxRelativeTheo2(POilStoneOrAsph.Value, PRse.Value, PdRelativeAsph.Value), 3);
                    }
                    else
                    {
                        this.PdMaxRelativeTheo = null;
                    }
                }
                else
                {
                    this.PdMaxRelativeTheo = null;
                }
            }
        }

        /// <summary>
        /// 根据（配合比设计试验）生成属性值
        /// </summary>
        public void AutoDate1()
        {
            // Only rows with PMineralRatio count. Their ratios must total exactly 100 by decimal
            // equality, so 99.9 fails, and an empty list sums to 0 and fails too. Each counted row
            // also needs nonzero PdRelativeBulk and PdRelativeAprt. For example, 60 and 40 pass,
            // while 60 and 39 clear PRsa, PRsb and IsD2True.
            List<Test090801DetailEntry> dlist = DetailEntry.Where(item => item.PMineralRatio != null).ToList();
            if (dlist.Select(item => item.PMineralRatio.Value).Sum() != 100)
            {
                this.IsD2True = false;
                this.PRsb = null;
                this.PRsa = null;
                return;
            }
            else
            {
                int count = dlist.Where(item => item.PdRelativeBulk != null && item.PdRelativeAprt != null && item.PdRelativeBulk.Value != 0 && item.PdRelativeAprt.Value != 0).Count();
                if (dlist.Count == count)
                {
                    // IsD2True is set before the densities so AutodMaxRelativeTheo sees D2 as
                    // valid. Outside plain mode, PRsb and then PRsa each rerun AutoRse, and the
                    // resulting PRse change reruns AutodMaxRelativeTheo, so the values settle only
                    // after PRsa is written.
                    this.IsD2True = true;
                    AutoRsaAndRsb(dlist);
                }
                else
                {
                    this.IsD2True = false;
                    this.PRsb = null;
                    this.PRsa = null;
                }
            }
        }

        /// <summary>
        /// 根据（配合比设计试验）生成属性值
        /// </summary>
        public void AutoDate1ForDomain()
        {
            // Same checks, but success writes isD2True and the plain Rsb and Rsa. Only the Rsb
            // setter starts recalculation (AutoPbe), so PRse and PdMaxRelativeTheo are not
            // recomputed and DetailEntry2 rows are not updated. The failing-density branch uses
            // the IsD2True property, which does rerun AutodMaxRelativeTheo.
            List<Test090801DetailEntry> dlist = DetailEntry.Where(item => item.PMineralRatio != null).ToList();
            if (dlist.Select(item => item.PMineralRatio.Value).Sum() != 100)
            {
                this.isD2True = false;
                this.Rsb = null;
                this.Rsa = null;
                return;
            }
            else
            {
                int count = dlist.Where(item => item.PdRelativeBulk != null && item.PdRelativeAprt != null && item.PdRelativeBulk.Value != 0 && item.PdRelativeAprt.Value != 0).Count();
                if (dlist.Count == count)
                {
                    this.isD2True = true;
                    AutoRsaAndRsbForDomain(dlist);
                }
                else
                {
                    this.IsD2True = false;
                    this.Rsb = null;
                    this.Rsa = null;
                }
            }
        }

        /// <summary>
        /// 自动生成PRsa和PRsb
        /// </summary>
        /// <param name="list"></param>
        private void AutoRsaAndRsb(List<Test090801DetailEntry> list)
        {
            // Local rsa holds the sum of ratio/bulk, which gives PRsb, and aprt holds the sum of
            // ratio/apparent, which gives PRsa. For example, 60 at 2.70 and 40 at 2.65 give
            // 22.222+15.094 = 37.317, so PRsb = 2.6798.
            decimal rsa = list.Select(item => item.PMineralRatio.Value / item.PdRelativeBulk.Value).Sum();
            if (rsa == 0)
            {
                this.PRsb = null;
            }
            else
            {
                this.PRsb = 100 / rsa;
            }

            decimal aprt = list.Select(item => item.PMineralRatio.Value / item.PdRelativeAprt.Value).Sum();
            if (aprt == 0)
            {
                this.PRsa = null;
            }
            else
            {
                this.PRsa = 100 / aprt;
            }
            return;
        }

        /// <summary>
        /// 自动生成Rsa和Rsb
        /// </summary>
        /// <param name="list"></param>
        private void AutoRsaAndRsbForDomain(List<Test090801DetailEntry> list)
        {
            // Same formulas written through the plain Rsb and Rsa; of the two, only the Rsb setter
            // starts recalculation.
            decimal rsa = list.Select(item => item.PMineralRatio.Value / item.PdRelativeBulk.Value).Sum();
            if (rsa == 0)
            {
                this.Rsb = null;
            }
            else
            {
                this.Rsb = 100 / rsa;
            }

            decimal aprt = list.Select(item => item.PMineralRatio.Value / item.PdRelativeAprt.Value).Sum();
            if (aprt == 0)
            {
                this.Rsa = null;
            }
            else
            {
                this.Rsa = 100 / aprt;
            }
        }

        /// <summary>
        /// 自动生成Rse
        /// </summary>
        private void AutoRse()
        {
            // Plain mode computes PRse from PdMaxRelativeTheo with GetRse2, using oil as asphalt
            // content: when PIndName is true, GetAsph converts it, so 5.263 becomes 5.
            if (AsphType != AsphTypeValue && AdmixtureType == 0)
            {
                decimal? oilStoneAsph = null;
                if (PIndName)
                {
                    if (POilStoneOrAsph != null && POilStoneOrAsph.Value + 100 != 0)
                    {
                        oilStoneAsph = GetAsph(POilStoneOrAsph.Value);
                    }
                }
                else
                {
                    oilStoneAsph = POilStoneOrAsph;
                }

                if (oilStoneAsph != null && this.PdMaxRelativeTheo != null && this.PdRelativeAsph != null)
                {
                    // Guards every divisor in GetRse2; a zero or missing value clears PRse.
                    if (this.PdMaxRelativeTheo != 0 && this.PdRelativeAsph != 0 && (100 / this.PdMaxRelativeTheo.Value - oilStoneAsph / this.PdRelativeAsph) != 0)
                    {
                        this.PRse = GetRse2(oilStoneAsph.Value, this.PdMaxRelativeTheo.Value, this.PdRelativeAsph.Value);
                    }
                    else
                    {
                        this.PRse = null;
                    }
                }
                else
                {
                    this.PRse = null;
                }
            }
            else
            {
                // Other modes go from PRsa and PRsb through GetWx, GetC and GetRse, using the
                // RoundNumeric-processed getters. For example, 2.8 and 2.7 give 2.7603.
                if (this.PRsa != null && this.PRsb != null)
                {
                    decimal drc = GetWx(this.PRsb.Value, this.PRsa.Value);
                    decimal c = GetC (drc);
                    this.PRse = GetRse(c, this.PRsa.Value, this.PRsb.Value);
                }
                else
                {
                    this.PRse = null;
                }
            }
        }

        /// <summary>
        /// 自动生成Pbe和VMA
        /// </summary>
        /// <param name="rse"></param>
        /// <param name="rsb"></param>
        /// <param name="dRelativeAsph"></param>
        /// <param name="oilStoneOrAsph"></param>
        /// <param name="indName"></param>
        private void AutoPbe(decimal? rse, decimal? rsb, decimal? dRelativeAsph, decimal? oilStoneOrAsph, bool indName)
        {
            // Computes pba only when rse*rsb is nonzero, converts the oil value by GetAsph when
            // indName is true, and clears PPbe if any step fails or the oil is 100. Example 2.76,
            // 2.7, 1.03 with oil 5 and indName false: pba 0.8293, PPbe 4.212.
            if (rse != null && rsb != null && dRelativeAsph != null && oilStoneOrAsph != null)
            {
                decimal? pba = null;
                if (rse * rsb != 0)
                {
                    pba = GetPba(rse.Value, rsb.Value, dRelativeAsph.Value);
                }

                decimal? oilStoneAsph = null;
                if (indName)
                {
                    if (100 + oilStoneOrAsph.Value != 0)
                    {
                        oilStoneAsph = GetAsph(oilStoneOrAsph.Value);
                    }
                }
                else
                {
                    oilStoneAsph = oilStoneOrAsph;
                }

                if (oilStoneAsph != null && pba != null && (100 - oilStoneAsph) != 0)
                {
                    PPbe = GetPbe(oilStoneAsph.Value, pba.Value);
                }
                else
                {
                    this.PPbe = null;
                }
            }
            else
            {
                this.PPbe = null;
            }
        }

        /// <summary>
        /// 自动生成PPs
        /// </summary>
        /// <param name="oilStoneOrAsph"></param>
        /// <param name="indName"></param>
        private void AutoPs(decimal? oilStoneOrAsph, bool indName)
        {
            if (oilStoneOrAsph != null)
            {
                // The flag is read through IndName, which reads the same field as PIndName.
                PPs = GetPs(IndName, oilStoneOrAsph.Value);
            }
            else
            {
                PPs = null;
            }
        }

        /// <summary>
        /// 自动生成平均值
        /// </summary>
        private void AutoAvg()
        {
            // Group 1 is rows with TestSerial below 5 (1 to 4) and group 2 is rows above 4; rows
            // without a value or serial are skipped. Results go through RoundNumeric with 2 into
            // the P setters, which recompute the ratio. Rows reach this method through the
            // delegate set in AddNewRow2.
            decimal? val = Utlity.TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PSpliTensStrth != null && item.TestSerial != null && item.TestSerial.Value < 5).Select(item => item.PSpliTensStrth.Value).ToList());
            PAvgSpliTensStrth1 = val == null ? val : Utlity.DataConvert.RoundNumeric(val.Value, 2);
            
            decimal? val2 = Utlity.TestCalculate.AutoAvg(DetailEntry2.Where(item => item.PSpliTensStrth != null && item.TestSerial != null && item.TestSerial.Value > 4).Select(item => item.PSpliTensStrth.Value).ToList());
            PAvgSpliTensStrth2 = val2 == null ? val2 : Utlity.DataConvert.RoundNumeric(val2.Value, 2);
        }

        /// <summary>
        /// 设置PdMaxRelativeTheo(最大理论相对密度实测界面值)
        /// </summary>
        private void SetPdMaxRelativeTheo()
        {
            foreach (Test090801DetailEntry2 item in detailEntry2)
            {
                // Each Set method copies the current P getter value to every existing row; for
                // PRsb that is the RoundNumeric-processed value. Rows added later take their
                // starting values from AddNewRow2.
                item.PdMaxRelativeTheo = PdMaxRelativeTheo;
            }
        }

        /// <summary>
        /// 设置PdRelativeAsph(改性沥青的相对密度非实测界面值)
        /// </summary>
        private void SetPdRelativeAsph()
        {
            foreach (Test090801DetailEntry2 item in detailEntry2)
            {
                item.PdRelativeAsph = PdRelativeAsph;
            }
        }

        /// <summary>
        /// 设置PRsb(集料的毛体积相对密度界面值)
        /// </summary>
        private void SetPRsb()
        {
            foreach (Test090801DetailEntry2 item in detailEntry2)
            {
                item.PRsb = PRsb;
            }
        }

        /// <summary>
        /// 设置PPbe(有效沥青的体积百分率界面值)
        /// </summary>
        private void SetPPbe()
        {
            foreach (Test090801DetailEntry2 item in detailEntry2)
            {
                item.PPbe = PPbe;
            }
        }

        /// <summary>
        /// 设置PPs(矿料间隙率界面值)
        /// </summary>
        private void SetPPs()
        {
            foreach (Test090801DetailEntry2 item in detailEntry2)
            {
                item.PPs = PPs;
            }
        }

        /// <summary>
        /// 追加行
        /// </summary>
        public void AddNewRow()
        {
            //次数不能超过12个"Detail_count"
            if (this.DetailEntry.Count >= Detail_count)
            {
                // At the cap the call does nothing: no row is added and no refresh runs.
                return;
            }
            int curCount = this.DetailEntry.Count + 1;
            Test090801DetailEntry newDetail = new Test090801DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                RefreshData = this.RefreshData,
                RefreshMsg = this.RefreshMsg,
            };
            // Subscribing AutoDate1 lets an edit in this row recompute PRsa, PRsb and IsD2True for
            // the header.
            newDetail.AutoDate1 += new Test090801EntryAutoDate1(AutoDate1);
            this.detailEntry.Add(newDetail);
            //触发刷新数据
            if (this.RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 移除空NA行
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates a copy so that Remove on detailEntry does not break the enumeration.
            List<Test090801DetailEntry> removeList = this.detailEntry.ToList();
            foreach (Test090801DetailEntry item in removeList)
            {
                if (item.IsNullEntry == true)
                {
                    this.detailEntry.Remove(item);
                }
            }

            //触发刷新数据
            if (this.RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 清空明细内容
        /// </summary>
        public void ClearDetailContain()
        {
            foreach (Test090801DetailEntry item in DetailEntry)
            {
                // Builds a fresh entry that keeps only TestSerialID and TestData1ID and hands it
                // with the row to EntityToModel, which matches properties by name and type.
                // AutoDate1 then recomputes the header values from the rows.
                Test090801DetailEntry newEntry = new Test090801DetailEntry() { TestSerialID = item.TestSerialID, TestData1ID = item.TestData1ID };
                Utlity.EntityModelUtil.EntityToModel<Test090801DetailEntry, Test090801DetailEntry>(newEntry, item,
                    (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
            }
            AutoDate1();

            //触发刷新数据
            if (this.RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 追加行
        /// </summary>
        public void AddNewRow2()
        {
            //次数不能超过8个"Detail2_count"
            if (this.DetailEntry2.Count >= Detail2_count)
            {
                // At the cap of Detail2_count rows, the call does nothing.
                return;
            }
            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            // It decides the averaging group in AutoAvg; a removed row's number is given again.
            int curCount = 1;
            while (this.DetailEntry2.Any(item => item.TestSerial == curCount))
            {
                curCount++;
            }
            // The new row takes dMaxRelativeTheo, dRelativeAsph and Rsb from the raw fields, where
            // SetPRsb would later push the processed PRsb, plus the current PPbe and PPs. The
            // AutoAvg delegate lets the row trigger averaging.
            Test090801DetailEntry2 newDetail = new Test090801DetailEntry2()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = curCount,
                dMaxRelativeTheo = this.dMaxRelativeTheo,
                dRelativeAsph = this.dRelativeAsph,
                Rsb = this.Rsb,
                Pbe = this.PPbe,
                Ps = this.PPs,
                RefreshData = this.RefreshData,
                RefreshMsg = this.RefreshMsg,
                AutoAvg = new Test090801EntryAutoAvg(AutoAvg),
            };
            this.detailEntry2.Add(newDetail);
            //触发刷新数据
            if (this.RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 移除空NA行
        /// </summary>
        public void RemoveNullRow2()
        {
            // Works on a copy so removal is safe during iteration; removed rows leave gaps in
            // TestSerial that AddNewRow2 fills again.
            List<Test090801DetailEntry2> removeList = this.detailEntry2.ToList();
            foreach (Test090801DetailEntry2 item in removeList)
            {
                if (item.IsNullEntry == true)
                {
                    this.detailEntry2.Remove(item);
                }
            }

            //触发刷新数据
            if (this.RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
