/*
 * Derives two results of a methylene-blue test record from the values typed into it. A colour-halo
 * answer gives a pass/fail fast-method result, and sample mass with volume give a methylene-blue
 * value. Plain Model properties and P-prefixed PModel properties read and write the same private
 * fields. Only the P setters for the inputs call OnPropertyChanged with their own name.
 * OnValueChangedCals matches those names and writes each derived value back through a P setter
 * that does not notify, so one calculation never starts another.
 */
using System;
using System.Windows.Forms;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 亚甲蓝试验
    /// 对应表格:Test02160101
    /// </summary>		
    [Serializable]
    public class Test021601DetailEntry : BaseEntry
    {
        #region 常量

        /// <summary>
        /// GetMBFastResult returns RESULT_REGULAR only for the halo answer "是", and
        /// RESULT_NOT_REGULAR for any other non-empty answer.
        /// </summary>
        public const string RESULT_REGULAR = "合格";
        public const string RESULT_NOT_REGULAR = "不合格";

        #endregion 常量

        /// <summary>
        /// The NonSerialized attribute keeps this field out of serialization.
        /// </summary>
        [NonSerialized]
        public Test021601EntryRefreshData RefreshData;

        #region Model
        /// <summary>
        /// Each field backs both a Model property and its P counterpart, so a value set through one
        /// is read back through the other.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        private string _ischromatichalo;
        private string _mbfastresult;
        private decimal? _msmpl;
        private decimal? _vsmpl;
        private decimal? _methyleneblue;

        public int TestData1ID
        {
            set { _testdata1id = value; }
            get { return _testdata1id; }
        }
        /// <summary>
        /// TestSerialID
        /// </summary>
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// 1、显色环  “是” “否”
        /// </summary>
        public string isChromaticHalo
        {
            set { _ischromatichalo = value; }
            get { return _ischromatichalo; }
        }
        /// <summary>
        /// 1快速法结果 “合格” “不合格”
        /// </summary>
        public string MBFastResult
        {
            set { _mbfastresult = value; }
            get { return _mbfastresult; }
        }
        /// <summary>
        /// 2试样质量
        /// </summary>
        public decimal? mSmpl
        {
            set { _msmpl = value; }
            get { return _msmpl; }
        }
        /// <summary>
        /// 3V1 试样质量
        /// </summary>
        public decimal? VSmpl
        {
            set { _vsmpl = value; }
            get { return _vsmpl; }
        }
        /// <summary>
        /// 亚甲蓝
        /// </summary>
        public decimal? MethyleneBlue
        {
            set { _methyleneblue = value; }
            get { return _methyleneblue; }
        }


        #endregion Model

        #region PModel
        /// <summary>
        /// 1、显色环  “是” “否”
        /// </summary>
        public string PisChromaticHalo
        {
            set { _ischromatichalo = value; OnPropertyChanged("PisChromaticHalo"); }
            get { return _ischromatichalo; }
        }
        /// <summary>
        /// 1快速法结果 “合格” “不合格”
        /// </summary>
        public string PMBFastResult
        {
            set { _mbfastresult = value; }
            get { return _mbfastresult; }
        }
        /// <summary>
        /// 2试样质量
        /// </summary>
        public decimal? PmSmpl
        {
            set
            {
                _msmpl = value;
                OnPropertyChanged("PmSmpl");
            }
            get { return _msmpl; }
        }
        /// <summary>
        /// 3V1 试样质量
        /// </summary>
        public decimal? PVSmpl
        {
            set
            {
                _vsmpl = value;
                OnPropertyChanged("PVSmpl");
            }
            get { return _vsmpl; }
        }
        /// <summary>
        /// 1快速法评定值
        /// </summary>
        public decimal? PMethyleneBlue
        {
            set { _methyleneblue = value; }
            get { return _methyleneblue; }
        }
        #endregion PModel

        #region 自动计算

        /// <summary>
        /// 值改变时连带计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // Each branch returns after its one calculation; any other property name falls through
            // and changes nothing.
            try
            {
                //显色环
                if (propertyName == "PisChromaticHalo")
                {
                    AutoMBFastResult();
                    return;
                }
                //2试样质量/3 试样体积
                if (propertyName == "PmSmpl" || propertyName == "PVSmpl")
                {
                    AutoMethyleneBlue();
                    return;
                }
            }
            catch (Exception ex)
            {
                // A failed calculation is logged with its message and stack trace, then thrown on
                // to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 快速法结果
        /// </summary>
        private void AutoMBFastResult()
        {
            // A null or empty halo answer clears the result to an empty string rather than
            // defaulting to a fail.
            if (string.IsNullOrEmpty(PisChromaticHalo))
            {
                PMBFastResult = string.Empty;
            }
            else
            {
                PMBFastResult = GetMBFastResult(PisChromaticHalo);
            }
        }
        /// <summary>
        /// 计算亚甲蓝
        /// </summary>
        private void AutoMethyleneBlue()
        {
            // A missing mass or volume clears the value to null, and so does a zero mass, which
            // would otherwise divide by zero.
            if (!PmSmpl.HasValue || !PVSmpl.HasValue || PmSmpl.Value == 0)
            {
                PMethyleneBlue = null;
            }
            else
            {
                // Example: volume 30 and mass 200 give 30 * 10 / 200 = 1.5, which is then rounded
                // to one decimal by DataConvert.RoundNumeric.
                PMethyleneBlue = DataConvert.RoundNumeric(GetMethyleneBlue(PVSmpl.Value, PmSmpl.Value), 1);
            }
        }

        /// <summary>
        /// The whole string is compared exactly, so any answer other than "是" itself, even one with
        /// extra spaces, yields 不合格.
        /// </summary>
        private Func<string, string> GetMBFastResult = new Func<string, string>(ich => ich == "是" ? RESULT_REGULAR : RESULT_NOT_REGULAR);

        /// <summary>
        /// Volume comes first and mass second, the order in which AutoMethyleneBlue passes them;
        /// swapping them would invert the ratio.
        /// </summary>
        private Func<decimal, decimal, decimal> GetMethyleneBlue = new Func<decimal, decimal, decimal>((vs, ms) => vs * 10 / ms);


        #endregion 自动计算
    }
}
