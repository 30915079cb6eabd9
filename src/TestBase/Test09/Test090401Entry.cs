/*
 * A header entry for the dynamic stability test that owns up to six detail rows and keeps them in
 * step with the header. AddNewRow creates each row and copies onto it the header's serial ID,
 * maximum theoretical relative density and callbacks. It also subscribes the private AutoAvg to
 * the row's AutoAvg event, so edits in a row recompute the header average. AutoAvg averages the
 * rows' non-null DynaStab values once there are at least three. It stores the rounded result
 * through PAvgDynaStab, which rebuilds the display string, and raises a warning when the
 * coefficient of variation exceeds 20. Setting the serial ID or the density on the header pushes
 * the value down to existing rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 沥青混合料试验
    /// </summary>
    [Serializable]
    public class Test090401Entry : BaseEntry
    {

        /// <summary>
        /// Warning text placed in OverProofInfo by AutoAvg when the coefficient of variation of the
        /// row values is above 20.
        /// </summary>
        private const string MSG1 = "变异系数＞20%，请追加试验！";

        /// <summary>
        /// Row cap: AddNewRow returns without adding once the list holds six rows.
        /// </summary>
        public const int Detail_count = 6;

        /// <summary>
        /// 属性变更时候发生
        /// </summary>
        [NonSerialized]
        public Test090401EntryRefreshData RefreshData;

        [NonSerialized]
        public Test090401EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// The list is created here so that AddNewRow and the sync loops have something to walk;
        /// both constructors go through this one.
        /// </summary>
        public Test090401Entry()
        {
            this.detailEntry = new List<Test090401DetailEntry>();
        }

        public Test090401Entry(Test090401EntryRefreshData refreshData,Test090401EntryShowAvgMessage refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }

        private string _testserialid;
        /// <summary>
        /// 试验启动时产生，代表本次试验的唯一编码
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            // Besides storing the value, this fills in TestSerialID on every row whose ID is null
            // or empty. Rows that already carry an ID keep it.
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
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

        #region 设计信息

        private bool _indname = false;
        /// <summary>
        /// 减压法
        /// </summary>
        public bool IndName
        {
            get { return _indname; }
            set { _indname = value; }
        }

        private decimal? _oilstoneorasph;
        /// <summary>
        /// 石油沥青或改性沥青名称
        /// </summary>
        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; }
        }

        private decimal? _pwheel;
        /// <summary>
        /// 试验轮接地压强
        /// </summary>
        public decimal? pWheel
        {
            get { return _pwheel; }
            set { _pwheel = value; }
        }

        private decimal? _dspecmaxtheorelative;
        /// <summary>
        /// 最大理论相对密度
        /// </summary>
        public decimal? dSpecMaxTheoRelative
        {
            get { return _dspecmaxtheorelative; }
            // Also writes the new value onto every existing row's dSpecMaxTheoRelative. Rows added
            // later get it from AddNewRow.
            set { _dspecmaxtheorelative = value; SetdSpecMaxTheoRelative(); }
        }

        private string _specsize;
        /// <summary>
        /// 试件尺寸
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; }
        }

        private string _moldmethod;
        /// <summary>
        /// 成型方法
        /// </summary>
        public string MoldMethod
        {
            get { return _moldmethod; }
            set { _moldmethod = value; }
        }

        private decimal? _avgdynastab;
        /// <summary>
        /// 平均动稳定度
        /// </summary>
        public decimal? AvgDynaStab
        {
            get { return _avgdynastab; }
            set { _avgdynastab = value; }
        }

        /// <summary>
        /// The plain setter stores the text as given. Only the PAvgDynaStab setter derives it from
        /// the number.
        /// </summary>
        private string _avgdynastabstr;
        /// <summary>
        /// 平均动稳定度
        /// </summary>
        public string AvgDynaStabStr
        {
            get { return _avgdynastabstr; }
            set { _avgdynastabstr = value; }
        }
        #endregion

        #region 显示帮助属性

        public bool PIndName
        {
            get { return _indname; }
            set { _indname = value; }
        }

        public decimal? POilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; }
        }

        public decimal? PpWheel
        {
            get { return _pwheel; }
            set { _pwheel = value; }
        }

        public decimal? PdSpecMaxTheoRelative
        {
            get { return _dspecmaxtheorelative; }
            // Sends the header value to each row's PdSpecMaxTheoRelative, whereas the plain setter
            // above writes the rows' plain dSpecMaxTheoRelative.
            set { _dspecmaxtheorelative = value; SetPdSpecMaxTheoRelative(); }
        }

        public string PSpecSize
        {
            get { return _specsize; }
            set { _specsize = value; }
        }

        public string PMoldMethod
        {
            get { return _moldmethod; }
            set { _moldmethod = value; }
        }

        public decimal? PAvgDynaStab
        {
            get { return _avgdynastab; }
            // Setting the average here also rebuilds PAvgDynaStabStr. Setting AvgDynaStab leaves
            // the text untouched.
            set { _avgdynastab = value;SetPAvgDynaStabStr(); }
        }

        public string PAvgDynaStabStr
        {
            get { return _avgdynastabstr; }
            // Private setter: outside code cannot write the display text directly; it changes only
            // through SetPAvgDynaStabStr.
            private set { _avgdynastabstr = value; }
        }

        /// <summary>
        /// Only rows created by AddNewRow are subscribed to AutoAvg by this class. A list assigned
        /// through the setter keeps whatever wiring its rows already have.
        /// </summary>
        private List<Test090401DetailEntry> detailEntry;
        public List<Test090401DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 表头计算部分用到了皮重字段
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // If the list has been set to null, the loop throws; the exception is logged and
                // rethrown like any other.
                foreach (Test090401DetailEntry item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void SetPAvgDynaStabStr()
        {
            // Worked cases: 6500 gives "> 6000", exactly 6000 gives "6000", and null gives an
            // empty string.
            if (PAvgDynaStab != null)
            {
                if (PAvgDynaStab.Value > 6000M)
                {
                    PAvgDynaStabStr = "> 6000";
                }
                else
                {
                    PAvgDynaStabStr = PAvgDynaStab.Value.ToString();
                }
            }
            else
            {
                PAvgDynaStabStr = string.Empty;
            }
        }

        /// <summary>
        /// 同步实体最大理论相对密度
        /// </summary>
        private void SetdSpecMaxTheoRelative()
        {
            try
            {
                // Every row is overwritten, including with null when the header value is cleared.
                foreach (Test090401DetailEntry item in detailEntry)
                {
                    item.dSpecMaxTheoRelative = this.dSpecMaxTheoRelative;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 同步实体最大理论相对密度
        /// </summary>
        private void SetPdSpecMaxTheoRelative()
        {
            try
            {
                foreach (Test090401DetailEntry item in detailEntry)
                {
                    item.PdSpecMaxTheoRelative = this.dSpecMaxTheoRelative;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动处理平均值
        /// </summary>
        private void AutoAvg()
        {
            try
            {
                // Cleared first so a warning from an earlier calculation does not linger when the
                // new data no longer exceeds the limit.
                OverProofInfo = string.Empty;
                if (detailEntry == null)
                {
                    PAvgDynaStab = null;
                    return;
                }
                // Rows without a DynaStab value are skipped rather than counted as zero.
                List<decimal> datas = detailEntry.Where(item => item.DynaStab != null).Select(item => item.DynaStab.Value).ToList();
                // Fewer than three values clears the average. For example, two filled rows out of
                // six show no result.
                if (datas.Count < 3)
                {
                    PAvgDynaStab = null;
                }
                else
                {
                    decimal? avgvalue = datas.AutoAvg();
                    decimal? cv = datas.AutoCv();
                    if (avgvalue == null)
                    {
                        PAvgDynaStab = null;
                    }
                    else
                    {
                        // The average is rounded to zero decimals and assigned through
                        // PAvgDynaStab so the display string is rebuilt in the same step.
                        PAvgDynaStab = avgvalue.Value.RoundNumeric(0);
                        // The limit is strict: a coefficient of variation of exactly 20 raises no
                        // warning.
                        if (cv != null && cv.Value > 20M)
                        {
                            OverProofInfo = MSG1;
                            // The message callback fires only when a warning has just been set,
                            // not on every recalculation.
                            if (RefreshMsg != null)
                            {
                                RefreshMsg();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 业务方法

        /// <summary>
        /// Adds one row, then invokes RefreshData so the display can pick up the new row.
        /// </summary>
        public void AddNewRow()
        {
            if (this.DetailEntry.Count >= Test090401Entry.Detail_count)
            {
                return;
            }
            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int testserial = 1;
            // Example: with rows holding serials 1 and 3 the loop stops at 2; with rows 1 and 2 it
            // stops at 3.
            while (this.DetailEntry.Any(item => item.TestSerial == testserial))
            {
                testserial++;
            }
            Test090401DetailEntry item = new Test090401DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = testserial,
                dSpecMaxTheoRelative = this.dSpecMaxTheoRelative,
                RefreshData = this.RefreshData,
                RefreshMsg = this.RefreshMsg
            };
            // This subscription is what makes edits in the row recompute the header average.
            item.AutoAvg += new Test090401EntryAutoAvg(AutoAvg);
            DetailEntry.Add(item);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void RemoveNullRow()
        {
            // Iterates over a ToList copy because removing items from a List while enumerating it
            // directly throws InvalidOperationException.
            foreach (Test090401DetailEntry item in DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    DetailEntry.Remove(item);
                }
            }
            // RefreshData is invoked even when no row was removed.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #endregion
    }
}
