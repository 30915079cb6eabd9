using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
namespace Entry.TestBase.Test14
{
    /// <summary>
    /// <Test140203 - 连续(Ddc)击实试验(灌砂法）>
    ///  试验编号	TestSerialID	varchar(20) no
    ///  工程名称	附加数据	附加数据 no
    ///  合同编号A  附加数据	附加数据 no
    ///  试验日期	附加数据	附加数据 no
    ///  试验人员	附加数据	附加数据 no
    ///  试配号	附加数据	附加数据 no
    ///  工程部位	附加数据	附加数据 no
    ///  试验方法	TestMethod	int	yes
    ///  σd	dWaxRelative	decimal	yes
    ///  t水	tWater	decimal	yes
    ///  σdw	dWater	decimal	yes
    ///  保证率Zα	GuarRatio	varchar	yes
    ///  平均值	AvgValue	decimal	yes
    ///  S	S	decimal	yes
    ///  Cv	Cv	decimal	yes
    ///  代表值Rα	ReprValue	decimal	yes
    /// </summary>
    [Serializable]
    public class Test140203Entry : BaseEntry
    {
        /// <summary>
        /// GuarRatio is compared against these exact strings; any other text, including null, maps
        /// to GuarRatioType.None.
        /// </summary>
        private const string GUARD_RATIO_VALUE_90 = "90%";
        private const string GUARD_RATIO_VALUE_95 = "95%";
        private const string GUARD_RATIO_VALUE_99 = "99%";
        /// <summary>
        ///  试验编号 
        /// </summary>
        private string _testserialid;
        /// <summary>
        ///  试验方法 
        /// </summary>
        private int _testmethod = 0;

        /// <summary>
        ///  σd 
        /// </summary>
        private decimal? _dwaxrelative;

        /// <summary>
        ///  t水 
        /// </summary>
        private decimal? _twater;
        /// <summary>
        ///  σdw 
        /// </summary>
        private decimal? _dwater;
        /// <summary>
        ///  保证率Zα 
        /// </summary>
        private string _guarratio;
        /// <summary>
        ///  平均值 
        /// </summary>
        private decimal? _avgvalue;
        /// <summary>
        ///  S 
        /// </summary>
        private decimal? _s;
        /// <summary>
        ///  Cv 
        /// </summary>
        private decimal? _cv;
        /// <summary>
        ///  代表值Rα 
        /// </summary>
        private decimal? _reprvalue;
        private decimal? _dstd;
        private List<Test140203DetailEntry> detailList;

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        /// <summary>
        /// 试验方法
        /// </summary>
        public int TestMethod { get { return _testmethod; } set { _testmethod = value; } }
        /// <summary>
        /// σd
        /// </summary>
        public decimal? dWaxRelative { get { return _dwaxrelative; } set { _dwaxrelative = value; } }
        /// <summary>
        /// t水
        /// </summary>
        public decimal? tWater { get { return _twater; } set { _twater = value; } }
        /// <summary>
        /// σdw
        /// </summary>
        public decimal? dWater { get { return _dwater; } set { _dwater = value; } }
        /// <summary>
        /// 保证率Zα
        /// </summary>
        public string GuarRatio { get { return _guarratio; } set { _guarratio = value; } }
        /// <summary>
        /// 平均值
        /// </summary>
        public decimal? AvgValue { get { return _avgvalue; } set { _avgvalue = value; } }
        /// <summary>
        /// S
        /// </summary>
        public decimal? S { get { return _s; } set { _s = value; } }
        /// <summary>
        /// Cv
        /// </summary>
        public decimal? Cv { get { return _cv; } set { _cv = value; } }
        /// <summary>
        /// 代表值Rα
        /// </summary>
        public decimal? ReprValue { get { return _reprvalue; } set { _reprvalue = value; } }

        /// <summary>
        /// The P-prefixed properties share the same backing fields as the plain ones, so both names
        /// always read the same value; only the P setters raise change notifications.
        /// </summary>
        public string PTestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        public int PTestMethod { get { return _testmethod; } set { _testmethod = value; OnPropertyChanged("PTestMethod"); } }
        public decimal? PdWaxRelative { get { return _dwaxrelative; } set { _dwaxrelative = value; OnPropertyChanged("PdWaxRelative"); } }
        public decimal? PtWater { get { return _twater; } set { _twater = value; OnPropertyChanged("PtWater"); } }
        public decimal? PdWater { get { return _dwater; } set { _dwater = value; OnPropertyChanged("PdWater"); } }
        public string PGuarRatio { get { return _guarratio; } set { _guarratio = value; OnPropertyChanged("PGuarRatio"); } }
        public decimal? PAvgValue { get { return _avgvalue; } set { _avgvalue = value; OnPropertyChanged("PAvgValue"); } }
        public decimal? PS { get { return _s; } set { _s = value; OnPropertyChanged("PS"); } }
        public decimal? PCv { get { return _cv; } set { _cv = value; OnPropertyChanged("PCv"); } }
        public decimal? PReprValue { get { return _reprvalue; } set { _reprvalue = value; OnPropertyChanged("PReprValue"); } }
        /// <summary>
        /// Both dStd and PdStd call OnValueChangedCals directly instead of OnPropertyChanged, so
        /// setting either one pushes the value into every detail row straight away.
        /// </summary>
        public decimal? dStd { get { return _dstd; } set { _dstd = value; OnValueChangedCals("dStd"); } }
        public decimal? PdStd { get { return _dstd; } set { _dstd = value; OnValueChangedCals("PdStd"); } }
        public List<Test140203DetailEntry> DetailList { get { return detailList; } set { detailList = value; } }
        /// <summary>
        /// Handles recalculation when a field changes. A water temperature change sets PdWater
        /// through its own setter, which then runs InitDetailEntry, so the detail rows receive the
        /// new σdw.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PtWater")
            {
                if (PtWater != null)
                {
                    CorrectCache010102 gmap = new CorrectCache010102();
                    // When the temperature is cleared, σdw is cleared too, so the detail rows
                    // never keep a density that belongs to a different temperature.
                    PdWater = gmap.GetSGwMap((decimal)PtWater);
                }
                else
                    PdWater = null;
            }
            // dStd (not PdStd) raises "dStd", which this method ignores, so only PdStd pushes the
            // value down to the rows.
            if (propertyName == "PdStd" || propertyName == "PdWaxRelative" || propertyName == "PdWater" || propertyName == "PTestMethod")
            {
                InitDetailEntry();
            }
            if(propertyName == "PGuarRatio")
            {
                AutoAccess();
            }
        }
        /// <summary>
        /// Rebuilds the average, S, Cv and representative value from the PComp of every detail row,
        /// skipping rows whose PComp is null. DetailList must not be null; any failure is logged
        /// and shown as a tip rather than thrown.
        /// </summary>
        public void AutoAccess()
        {
            try
            {
                List<decimal> dlist = new List<decimal>();
                for (int i = 0; i < DetailList.Count; i++)
                {
                    if (DetailList[i].PComp != null)
                    {
                        dlist.Add(Convert.ToDecimal(DetailList[i].PComp));
                    }
                }
                // When no row has a value, all four results are cleared through the P setters so
                // that the screen is notified.
                if (dlist.Count == 0)
                {
                    PAvgValue = null;
                    PS = null;
                    PCv = null;
                    PReprValue = null;
                    return;
                }
                // The values that are computed next go through the P setters, so the screen is
                // notified. The average is rounded to 1 decimal place and the others to 2;
                // AutoAvg returning null would throw in Convert and land in the catch.
                PAvgValue = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(dlist)), 1);
                decimal? s = TestCalculate.AutoS(dlist);
                PS = s != null && AvgValue != null ? (decimal?)DataConvert.RoundNumeric((decimal)s, 2) : null;
                decimal? cv = TestCalculate.AutoCv(dlist);
                // Cv is kept only when S survived, and S only when the average exists, so a
                // missing earlier result also blanks the later ones.
                PCv = cv != null && S != null ? (decimal?)DataConvert.RoundNumeric((decimal)cv, 2) : null;
                GuarRatioType ratioType = this.SetGuarRatioType();
                // The representative value uses the rounded average and the rounded S, not the raw
                // values, so rounding carries into it.
                decimal? reprValue = TestCalculate.AutoRepr(AvgValue, dlist.Count, ratioType, S);
                PReprValue = reprValue == null ? null : (decimal?)DataConvert.RoundNumeric((decimal)reprValue, 2);
                
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                MessageDxUtil.ShowTips(ex.Message);
            }
        }
        /// <summary>
        /// Copies σd, the test method, σd-wax and σdw into every row. A null is copied as null so
        /// rows never keep stale values; DetailList must not be null.
        /// </summary>
        public void InitDetailEntry()
        {
            for (int i = 0; i < DetailList.Count; i++)
            {
                if(PdStd != null)
                {
                    DetailList[i].PdStd = (decimal)PdStd;
                }
                else
                {
                    DetailList[i].PdStd = null;
                }
                DetailList[i].PTestMethod = PTestMethod;
                if(PdWaxRelative != null)
                {
                    DetailList[i].PdWaxRelative = (decimal)PdWaxRelative;
                }
                else
                {
                    DetailList[i].PdWaxRelative = null;
                }
                if(PdWater != null)
                {
                    DetailList[i].PdWater = (decimal)PdWater;
                }
                else
                {
                    DetailList[i].PdWater = null;
                }
            }
        }
        /// <summary>
        /// Despite its name, this only maps the GuarRatio string to an enum and changes no state.
        /// </summary>
        public GuarRatioType SetGuarRatioType()
        {
            switch (GuarRatio)
            {
                case GUARD_RATIO_VALUE_90:
                    return GuarRatioType.Ninety;
                case GUARD_RATIO_VALUE_95:
                    return GuarRatioType.NinetyFive;
                case GUARD_RATIO_VALUE_99:
                    return GuarRatioType.NinetyNine;
                default:
                    return GuarRatioType.None;
            }
        }
    }
}
