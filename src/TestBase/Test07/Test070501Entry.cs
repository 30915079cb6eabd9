/*
 * Models a test record with three lists of detail rows, shared lab conditions and averaged
 * results. Editing a mass on a fineness row (Test070501DetailEntry) recomputes that row's residue
 * percentage. That setter raises AutoAvg, and the parent's AutoAvgE1 averages the rows and either
 * stores the result or posts MSG1 through SetMsg. Loss-on-ignition rows (Test070501DetailEntry2)
 * take the same path into AutoAvgE2 and MSG2. Rows receive these handlers, the serial ID and the
 * refresh callback in the AddNewRow methods. The P-prefixed parent setters push lab conditions
 * down into every DetailEntry3 row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// Parent record. Plain properties only store values, while P-prefixed properties over the same
    /// fields also cascade changes into the detail rows. The two delegates are NonSerialized, so a
    /// deserialized copy raises no refresh or message callbacks until they are assigned again.
    /// </summary>
    [Serializable]
    public class Test070501Entry : BaseEntry
    {
        /// <summary>
        /// 消息1
        /// </summary>
        private const string MSG1 = "细度试验结果偏差＞5%，请重新试验！";
        /// <summary>
        /// 消息2
        /// </summary>
        private const string MSG2 = "两次烧失量试验结果偏差＞0.15%，请重新试验！";
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test070501EntryRefreshData RefreshData;
        /// <summary>
        /// 刷新信息
        /// </summary>
        [NonSerialized]
        public Test070501EntryShowAvgMessage RefreshMsg;
        #region Private Filed
        private string _testserialid = null;
        /// <summary>
        /// Each of these backing fields is shared by a plain property and a P-prefixed property, so
        /// writing either name changes the same value. Only the P-prefixed setters of the condition
        /// fields copy the value into the DetailEntry3 rows.
        /// </summary>
        private decimal? _avgpct0075 = null;
        private decimal? _avgpct03 = null;
        private decimal? _avgpctburnloss = null;
        private decimal? _t = null;
        private decimal? _d = null;
        private decimal? _vv = null;
        private decimal? _landingtime = null;
        private decimal? _airvisc = null;
        private decimal? _ss = null;

        /// <summary>
        /// Detail lists for the E1 (sieve residue), E2 (loss on ignition) and E3 grids. The Init
        /// methods and AddNewRow methods iterate or append to them directly, so they are expected
        /// to be non-null.
        /// </summary>
        List<Test070501DetailEntry> detailEntry = null;
        List<Test070501DetailEntry2> detailEntry2 = null;
        List<Test070501DetailEntry3> detailEntry3 = null;
        #endregion Private Filed

        #region Construct Method

        /// <summary>
        /// Creating the three lists here lets InitDetailTestSerialID, the InitDetail methods and
        /// AddNewRow run on a fresh instance without null checks.
        /// </summary>
        public Test070501Entry()
        {
            DetailEntry = new List<Test070501DetailEntry>();
            DetailEntry2 = new List<Test070501DetailEntry2>();
            DetailEntry3 = new List<Test070501DetailEntry3>();
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="refreshData">刷新委托</param>
        public Test070501Entry(Test070501EntryRefreshData refreshData)
            :this()
        {
            // Stored before any rows exist, so every row later created by an AddNewRow method
            // copies this callback.
            RefreshData = refreshData;
        }

        #endregion Construct Method

        #region Public Filed

        /// <summary>
        /// 试验流水ID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            // Setting the ID also stamps it onto detail rows that have none yet. Rows that already
            // carry an ID are left as they are.
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// 平均筛余百分数_0.075mm方孔筛
        /// </summary>
        public decimal? AvgPct0075
        {
            // Written by AutoAvgE1 as the rounded mean of the three 0.075 mm residue values, or
            // null when they cannot be averaged.
            get { return _avgpct0075; }
            set
            {
                _avgpct0075 = value;
            }
        }

        /// <summary>
        /// 平均筛余百分数_0.3mm方孔筛
        /// </summary>
        public decimal? AvgPct03
        {
            get { return _avgpct03; }
            set
            {
                _avgpct03 = value;
            }
        }

        /// <summary>
        /// 烧失量百分数
        /// </summary>
        public decimal? AvgPctBurnLoss
        {
            get { return _avgpctburnloss; }
            set
            {
                _avgpctburnloss = value;
            }
        }

        /// <summary>
        /// 试验室温度
        /// </summary>
        /// <remarks>
        /// 本次试验室温度℃
        /// </remarks>
        public decimal? T
        {
            // Plain setter: stores the temperature without updating DetailEntry3 rows, unlike PT.
            get { return _t; }
            set
            {
                _t = value;
            }
        }

        /// <summary>
        /// 试验室相对湿度
        /// </summary>
        /// <remarks>本次试验室相对湿度％</remarks>
        public decimal? d
        {
            get { return _d; }
            set
            {
                _d = value;
            }
        }

        /// <summary>
        /// 装置体积
        /// </summary>
        /// <remarks>装置体积cm3</remarks>
        public decimal? Vv
        {
            get { return _vv; }
            set
            {
                _vv = value;
            }
        }

        /// <summary>
        /// 单次降落时间
        /// </summary>
        /// <remarks>
        /// 单次降落时间s
        /// </remarks>
        public decimal? LandingTime
        {
            get { return _landingtime; }
            set
            {
                _landingtime = value;
            }
        }

        /// <summary>
        /// 空气粘性系数
        /// </summary>
        /// <remarks>
        /// 空气粘性系数×10-3Pa·s
        /// </remarks>
        public decimal? AirVisc
        {
            get { return _airvisc; }
            set
            {
                _airvisc = value;
            }
        }

        /// <summary>
        /// 巴布科克比表面积
        /// </summary>
        /// <remarks>
        /// 巴布科克比表面积cm2/g
        /// </remarks>
        public decimal? SS
        {
            get { return _ss; }
            set
            {
                _ss = value;
            }
        }

        /// <summary>
        /// 平均筛余百分数_0.075mm方孔筛
        /// </summary>
        public decimal? PAvgPct0075
        {
            // Same field as AvgPct0075. No extra work happens on set, so both names behave
            // identically.
            get { return _avgpct0075; }
            set
            {
                _avgpct0075 = value;
            }
        }

        /// <summary>
        /// 平均筛余百分数_0.3mm方孔筛
        /// </summary>
        public decimal? PAvgPct03
        {
            get { return _avgpct03; }
            set
            {
                _avgpct03 = value;
            }
        }

        /// <summary>
        /// 烧失量百分数
        /// </summary>
        public decimal? PAvgPctBurnLoss
        {
            // Same field as AvgPctBurnLoss. AutoAvgE2 writes through this name, and the setter has
            // no side effects.
            get { return _avgpctburnloss; }
            set
            {
                _avgpctburnloss = value;
            }
        }

        /// <summary>
        /// 试验室温度
        /// </summary>
        /// <remarks>
        /// 本次试验室温度℃
        /// </remarks>
        public decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                // Pushes the new temperature into every existing DetailEntry3 row. Rows added
                // later pick it up in AddNewRowE3.
                InitDetailT();
            }
        }

        /// <summary>
        /// 试验室相对湿度
        /// </summary>
        /// <remarks>
        /// 本次试验室相对湿度％
        /// </remarks>
        public decimal? Pd
        {
            get { return _d; }
            set
            {
                _d = value;
                InitDetaild();
            }
        }

        /// <summary>
        /// 装置体积
        /// </summary>
        /// <remarks>
        /// 装置体积cm3
        /// </remarks>
        public decimal? PVv
        {
            get { return _vv; }
            set
            {
                _vv = value;
                InitDetailVv();
            }
        }

        /// <summary>
        /// 单次降落时间
        /// </summary>
        /// <remarks>
        /// 单次降落时间s
        /// </remarks>
        public decimal? PLandingTime
        {
            get { return _landingtime; }
            set
            {
                _landingtime = value;
                InitDetailLandingTime();
            }
        }

        /// <summary>
        /// 空气粘性系数
        /// </summary>
        /// <remarks>
        /// 空气粘性系数×10-3Pa·s
        /// </remarks>
        public decimal? PAirVisc
        {
            get { return _airvisc; }
            set
            {
                _airvisc = value;
                InitDetailAirVisc();
            }
        }

        /// <summary>
        /// 巴布科克比表面积
        /// </summary>
        /// <remarks>
        /// 巴布科克比表面积cm2/g
        /// </remarks>
        public decimal? PSS
        {
            get { return _ss; }
            set
            {
                _ss = value;
                InitDetailSS();
            }
        }

        /// <summary>
        /// 明细_E1
        /// </summary>
        public List<Test070501DetailEntry> DetailEntry
        {
            // Assigning a new list bypasses AddNewRow, so its rows keep whatever AutoAvg, SetMsg
            // and RefreshData handlers they already have. InitDetailTestSerialID will not have run
            // for them.
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// 明细_E2
        /// </summary>
        public List<Test070501DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }


        /// <summary>
        /// 明细_E3
        /// </summary>
        public List<Test070501DetailEntry3> DetailEntry3
        {
            get { return detailEntry3; }
            set { detailEntry3 = value; }
        }

        #endregion Public Filed

        #region Public Event

        #region InitDetailTestSerialID
        /// <summary>
        /// 初始化明细的试验流水ID
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Fills in the ID only on rows where it is null or empty. Example: a row holding
                // an ID from earlier loading keeps it even if TestSerialID changes.
                foreach (var item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }

                foreach (var item in detailEntry2)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }

                foreach (var item in detailEntry3)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the exception rethrown, so a failure still reaches the
                // property setter's caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetailTestSerialID

        #region SetMsg
        /// <summary>
        /// 设置消息
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // OverProofInfo is shared by all three averagings and by the DetailEntry3 rows, so a
            // later successful average clears a message raised by another averaging, but a
            // DetailEntry3 row that still fails keeps its warning shown.
            if (string.IsNullOrEmpty(value))
            {
                // An empty value does not simply clear the message. The first non-empty
                // OverProofInfo among the DetailEntry3 rows is shown instead, and a row later in
                // the list is never consulted once one is found.
                foreach (var item in DetailEntry3)
                {
                    if (!string.IsNullOrEmpty(item.OverProofInfo))
                    {
                        value = item.OverProofInfo;
                        break;
                    }
                }
            }
            // The chosen text is stored in OverProofInfo, then the attached RefreshMsg callback,
            // if any, lets the view redraw it.
            OverProofInfo = value;
            if (RefreshMsg != null)
            {
                RefreshMsg();
            }
        }
        #endregion SetMsg

        #region InitDetailT
        /// <summary>
        /// 初始化明细的试验室温度
        /// </summary>
        private void InitDetailT()
        {
            try
            {
                // Every row's PT is overwritten, including one set individually on that row
                // before.
                foreach (var item in detailEntry3)
                {
                    item.PT = PT;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetailT

        #region InitDetaild
        /// <summary>
        /// 初始化明细的试验室相对潮度
        /// </summary>
        private void InitDetaild()
        {
            try
            {
                foreach (var item in detailEntry3)
                {
                    // Same pattern as InitDetailT: each DetailEntry3 row receives the parent's
                    // humidity.
                    item.Pd = Pd;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetaild

        #region InitDetailVv
        /// <summary>
        /// 初始化明细的装置体积
        /// </summary>
        private void InitDetailVv()
        {
            try
            {
                foreach (var item in detailEntry3)
                {
                    // Each DetailEntry3 row receives the parent's apparatus volume.
                    item.PVv = PVv;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetailVv

        #region InitDetailLandingTime
        /// <summary>
        /// 初始化明细的单次降落时间
        /// </summary>
        private void InitDetailLandingTime()
        {
            try
            {
                foreach (var item in detailEntry3)
                {
                    // Each DetailEntry3 row receives the parent's single fall time.
                    item.PLandingTime = PLandingTime;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetailLandingTime

        #region InitDetailAirVisc
        /// <summary>
        /// 初始化明细的空气粘性系数
        /// </summary>
        private void InitDetailAirVisc()
        {
            try
            {
                foreach (var item in detailEntry3)
                {
                    // Each DetailEntry3 row receives the parent's air viscosity.
                    item.PAirVisc = PAirVisc;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetailAirVisc

        #region InitDetailSS
        /// <summary>
        /// 初始化明细的巴布科克比表面积
        /// </summary>
        private void InitDetailSS()
        {
            try
            {
                foreach (var item in detailEntry3)
                {
                    // Each DetailEntry3 row receives the parent's specific surface value.
                    item.PSS = PSS;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion InitDetailSS

        #region AutoAvgE1
        /// <summary>
        /// 自动平均
        /// </summary>
        /// <param name="pname">属性名</param>
        public void AutoAvgE1(string pname)
        {
            // Called from a row's AutoAvg event with the name of the changed percentage property.
            // Any other name, including the mass property names, is ignored.
            if (string.IsNullOrEmpty(pname))
            {
                return;
            }
            List<decimal> list = null;
            decimal? arg = null;
            switch (pname)
            {
                case "PPct0075":
                    {
                        // Rows whose percentage is still null are left out, so the count passed to
                        // GetAvgE1 is the number of filled rows, not the row count.
                        list = (from item in DetailEntry where item.PPct0075 != null select item.PPct0075.Value).ToList();
                        arg = GetAvgE1(list);
                        // A null from GetAvgE1 clears the stored average. Otherwise the mean is
                        // rounded to two places before being stored.
                        AvgPct0075 = arg == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(arg.Value, 2);
                        return;
                    }
                case "PPct03":
                    {
                        // Same flow as the 0.075 mm case, but for the 0.3 mm residue values,
                        // writing AvgPct03.
                        list = (from item in DetailEntry where item.PPct03 != null select item.PPct03.Value).ToList();
                        arg = GetAvgE1(list);
                        AvgPct03 = arg == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(arg.Value, 2);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// 平均方法1
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private decimal? GetAvgE1(List<decimal> list)
        {
            // Averaging needs exactly three values. With two or four filled rows the result is
            // null and the message is left untouched.
            if (list == null || list.Count != 3)
            {
                return null;
            }
            // Range check across the three results. Example: 2.0, 4.0, 7.5 give 7.5 − 2.0 = 5.5 >
            // 5, so MSG1 is posted and the average is null.
            if (Math.Abs(list.Max() - list.Min()) > 5)
            {
                SetMsg(MSG1);
                return null;
            }
            // A passing set clears the message. Through SetMsg this may instead surface a pending
            // DetailEntry3 warning.
            SetMsg(string.Empty);
            // Example: 4.2, 6.0, 8.1 have range 3.9 ≤ 5, so the mean is 18.3 / 3 = 6.1.
            return list.Sum() / list.Count;
        }
        #endregion AutoAvgE1

        #region AutoAvgE2
        /// <summary>
        /// 自动平均
        /// </summary>
        /// <param name="pname">属性名</param>
        public void AutoAvgE2(string pname)
        {
            if (string.IsNullOrEmpty(pname))
            {
                return;
            }
            List<decimal> list = null;
            decimal? arg = null;
            switch (pname)
            {
                case "PPctBurnLoss":
                    {
                        // Collects the non-null burn-loss percentages from the E2 rows. Any number
                        // of them is accepted.
                        list = (from item in DetailEntry2 where item.PPctBurnLoss != null select item.PPctBurnLoss.Value).ToList();
                        arg = GetAvgE2(list);
                        // Written through PAvgPctBurnLoss, which shares its field with
                        // AvgPctBurnLoss and triggers nothing further.
                        PAvgPctBurnLoss = arg == null ? (decimal?)null : Utlity.DataConvert.RoundNumeric(arg.Value, 2);
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// 平均方法2
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private decimal? GetAvgE2(List<decimal> list)
        {
            // No filled rows yields null without touching the message.
            if (list == null || list.Count == 0)
            {
                return null;
            }
            // A single value is returned as is. No range check is made and the current message is
            // not cleared.
            if (list.Count == 1)
            {
                return list[0];
            }
            // Example: 3.20 and 3.40 differ by 0.20 > 0.15, so MSG2 is posted and the average
            // becomes null.
            if (Math.Abs(list.Max() - list.Min()) > 0.15M)
            {
                SetMsg(MSG2);
                return null;
            }
            SetMsg(string.Empty);
            // Example: 3.20 and 3.30 differ by 0.10, so the mean is 6.50 / 2 = 3.25.
            return list.Sum() / list.Count;
        }
        #endregion AutoAvgE2

        #region AddNewRowE1
        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRowE1()
        {
            // The serial number is the list size plus one at the time of adding. Example: with two
            // rows present the new row gets 3.
            int arg = DetailEntry.Count + 1;
            Test070501DetailEntry item = new Test070501DetailEntry()
            {
                TestSerialID = TestSerialID
                ,
                TestSerial = arg
                ,
                RefreshData = RefreshData
            };
            // This subscription is what makes edits on the row recompute AvgPct0075 and AvgPct03.
            item.AutoAvg += new Test070501EntryAutoAvg(AutoAvgE1);
            DetailEntry.Add(item);
            // The view is refreshed after the row is in the list, so the new row is visible
            // immediately.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion AddNewRowE1

        #region AddNewRowE2
        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRowE2()
        {
            int arg = DetailEntry2.Count + 1;
            Test070501DetailEntry2 item = new Test070501DetailEntry2()
            {
                TestSerialID = TestSerialID
                ,
                TestSerial = arg
                ,
                RefreshData = RefreshData
            };
            // Links the row's burn-loss changes to AutoAvgE2.
            item.AutoAvg += new Test070501EntryAutoAvg(AutoAvgE2);
            DetailEntry2.Add(item);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion AddNewRowE2

        #region AddNewRowE3
        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRowE3()
        {
            int arg = DetailEntry3.Count + 1;
            // The new row starts with the current lab conditions. Later P-prefixed changes on the
            // parent reach it through the InitDetail methods.
            Test070501DetailEntry3 item = new Test070501DetailEntry3()
            {
                TestSerialID = TestSerialID
                ,
                RefreshData = RefreshData
                ,
                PT = PT
                ,
                Pd = Pd
                ,
                PVv = PVv
                ,
                PLandingTime = PLandingTime
                ,
                PAirVisc = PAirVisc
                ,
                PSS = PSS
            };
            // Lets the row report its own warning through the parent's SetMsg, which feeds the
            // shared OverProofInfo.
            item.SetMsg += new Test070501EntrySetStr(SetMsg);
            DetailEntry3.Add(item);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion AddNewRowE3

        #region RemoveNullRow
        /// <summary>
        /// 移除空行
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterating a ToList copy allows removing from DetailEntry inside the loop without
            // invalidating the enumerator. Only the E1 list is filtered here.
            foreach (var item in DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    // IsNullEntry is true for a row whose four masses are all null, or one never
                    // edited since construction.
                    DetailEntry.Remove(item);
                }
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion RemoveNullRow

        #endregion Public Event
    }

    /// <summary>
    /// One sieve-residue row. Each pair of masses yields a percentage, and a changed percentage is
    /// reported to the parent through AutoAvg. Plain properties store values silently, while
    /// P-prefixed properties over the same fields run OnDetailPropertyChanged.
    /// </summary>
    [Serializable]
    public class Test070501DetailEntry : BaseEntry
    {
        #region 消息

        /// <summary>
        /// 消息
        /// </summary>
        private const string Msg = "两个含水率的平行差值超限，请重新试验！";

        #endregion 消息

        #region 刷新数据
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test070501EntryRefreshData RefreshData;
        #endregion 刷新数据

        #region 自动平均
        /// <summary>
        /// Explicit add/remove accessors let the NonSerialized attribute sit on the backing
        /// delegate field, keeping the parent's handler out of serialization.
        /// </summary>
        [NonSerialized]
        private Test070501EntryAutoAvg _autoAvg;
        /// <summary>
        /// 自动平均
        /// </summary>
        public event Test070501EntryAutoAvg AutoAvg
        {
            add
            {
                _autoAvg += value;
            }
            remove
            {
                _autoAvg -= value;
            }
        }
        #endregion 自动平均

        /// <summary>
        /// Marks a row with no entered masses. RemoveNullRow on the parent drops such rows.
        /// </summary>
        private bool _isNullEntry;
        /// <summary>
        /// 判断明细是否为空行
        /// </summary>
        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        #region public filed

        #region private filed

        private int _testdata1id;
        private string _testserialid;
        private int? _testserial;// 序号，例如1，2，4，10等
        private decimal? _m1; // 试样筛前的质量g
        private decimal? _m0075; // 筛余物的质量g
        private decimal? _pct0075; // 0.075mm方孔筛筛余量%
        private decimal? _m2; // 试样筛前的质量g
        private decimal? _m03; // 筛余物的质量g
        private decimal? _pct03; // 0.3mm方孔筛筛余量%
        private string _overProofInfo;

        #endregion private filed

        #region 非持久属性

        /// <summary>
        /// 表ID
        /// </summary>
        public int TestData1ID
        {
            // Plain storage with no side effects, like the other non-P properties of this row.
            get { return _testdata1id; }
            set
            {
                _testdata1id = value;
            }
        }

        /// <summary>
        /// 试验流水ID--关联ID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 序号.例如1，2，4，10等
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 试样筛前的质量.g.
        /// </summary>
        public decimal? m1
        {
            // Setting m1 stores the mass without recomputing Pct0075. Pm1 over the same field does
            // recompute it.
            get { return _m1; }
            set
            {
                _m1 = value;
            }
        }

        /// <summary>
        /// 筛余物的质量.g.
        /// </summary>
        public decimal? m0075
        {
            get { return _m0075; }
            set
            {
                _m0075 = value;
            }
        }

        /// <summary>
        /// 0.075mm方孔筛筛余量.%.
        /// </summary>
        public decimal? Pct0075
        {
            get { return _pct0075; }
            set
            {
                _pct0075 = value;
            }
        }

        /// <summary>
        /// 试样筛前的质量.g.
        /// </summary>
        public decimal? m2
        {
            get { return _m2; }
            set
            {
                _m2 = value;
            }
        }

        /// <summary>
        /// 筛余物的质量.g.
        /// </summary>
        public decimal? m03
        {
            get { return _m03; }
            set
            {
                _m03 = value;
            }
        }

        /// <summary>
        /// 0.3mm方孔筛筛余量.%.
        /// </summary>
        public decimal? Pct03
        {
            get { return _pct03; }
            set
            {
                _pct03 = value;
            }
        }

        /// <summary>
        /// 序号.例如1，2，4，10等
        /// </summary>
        public int? PTestSerial
        {
            // Shares _testserial with TestSerial. No side effects.
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 试样筛前的质量.g.
        /// </summary>
        public decimal? Pm1
        {
            get { return _m1; }
            set
            {
                _m1 = value;
                // Starts the recompute chain: new percentage, then parent average, then refresh
                // and CheckNull.
                OnDetailPropertyChanged("Pm1");
            }
        }

        /// <summary>
        /// 筛余物的质量.g.
        /// </summary>
        public decimal? Pm0075
        {
            get { return _m0075; }
            set
            {
                _m0075 = value;
                OnDetailPropertyChanged("Pm0075");
            }
        }

        /// <summary>
        /// 0.075mm方孔筛筛余量.%.
        /// </summary>
        public decimal? PPct0075
        {
            get { return _pct0075; }
            set
            {
                _pct0075 = value;
                // Setting the percentage re-enters OnDetailPropertyChanged with "PPct0075", which
                // is what raises AutoAvg. A mass edit therefore reaches the parent average through
                // this nested call.
                OnDetailPropertyChanged("PPct0075");
            }
        }

        /// <summary>
        /// 试样筛前的质量.g.
        /// </summary>
        public decimal? Pm2
        {
            get { return _m2; }
            set
            {
                _m2 = value;
                OnDetailPropertyChanged("Pm2");
            }
        }

        /// <summary>
        /// 筛余物的质量.g.
        /// </summary>
        public decimal? Pm03
        {
            get { return _m03; }
            set
            {
                _m03 = value;
                OnDetailPropertyChanged("Pm03");
            }
        }

        /// <summary>
        /// 0.3mm方孔筛筛余量.%.
        /// </summary>
        public decimal? PPct03
        {
            get { return _pct03; }
            set
            {
                _pct03 = value;
                OnDetailPropertyChanged("PPct03");
            }
        }

        /// <summary>
        /// 超限信息
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                // Runs the change handler only for the refresh and CheckNull. The name matches
                // none of the recompute branches.
                OnDetailPropertyChanged("OverProofInfo");
            }
        }

        #endregion

        #endregion public properties

        #region GetPct0075
        /// <summary>
        /// 获取筛余百分数
        /// </summary>
        private Func<decimal, decimal, decimal> GetPct0075 = (arg1, arg2) =>
        {
            // Residue percentage = residue mass / mass before × 100; callers guarantee arg1 ≠ 0.
            // Example: arg1 = 50, arg2 = 2.5 gives (2.5 / 50) × 100 = 5.
            return arg2 / arg1 * 100;
        };
        #endregion GetPct0075

        #region GetPct03
        /// <summary>
        /// 获取筛余百分数
        /// </summary>
        private Func<decimal, decimal, decimal> GetPct03 = (arg1, arg2) =>
        {
            // Same formula as GetPct0075, applied to Pm2 and Pm03. Example: arg1 = 200, arg2 = 12
            // gives 6.
            return arg2 / arg1 * 100;
        };
        #endregion GetPct03

        #region Construct Method

        public Test070501DetailEntry()
        {
            // A new row counts as empty until CheckNull runs after its first P-prefixed edit.
            IsNullEntry = true;
        }
        #endregion Construct Method

        #region OnDetailPropertyChanged
        /// <summary>
        /// 属性发生改变后响应
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Only the masses that feed the 0.075 mm percentage trigger its recompute. Editing
                // one mass while the other is null sets the percentage to null.
                if (propertyName == "Pm1" || propertyName == "Pm0075")
                {
                    // A zero or missing sample mass gives null instead of dividing by zero.
                    // Example: Pm1 = 200, Pm0075 = 7 gives 7 / 200 × 100 = 3.50 after rounding to
                    // two places.
                    PPct0075 = Pm1 != null && Pm0075 != null && Pm1 != 0 ? Utlity.DataConvert.RoundNumeric(GetPct0075(Pm1.Value, Pm0075.Value), 2) : (decimal?)null;
                }
                if (propertyName == "Pm2" || propertyName == "Pm03")
                {
                    PPct03 = Pm2 != null && Pm03 != null && Pm2 != 0 ? Utlity.DataConvert.RoundNumeric(GetPct03(Pm2.Value, Pm03.Value), 2) : (decimal?)null;
                }
                // Only percentage changes are forwarded to the parent's averaging. Mass changes
                // reach it through the nested PPct setter call above.
                if (propertyName == "PPct0075" || propertyName == "PPct03")
                {
                    if (_autoAvg != null)
                    {
                        _autoAvg(propertyName);
                    }
                }
                // A mass edit triggers this refresh twice: once in the nested percentage call and
                // once here.
                if (RefreshData != null)
                {
                    RefreshData();
                }
                // Runs after every handled change, so IsNullEntry always reflects the masses at
                // the end of an edit.
                CheckNull();
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion OnDetailPropertyChanged

        #region CheckNull
        /// <summary>
        /// 检查
        /// </summary>
        private void CheckNull()
        {
            // Only the four masses count. A row holding a percentage but no masses is still
            // treated as empty.
            IsNullEntry = Pm1 == null && Pm0075 == null && Pm2 == null && Pm03 == null;
        }
        #endregion CheckNull

        #region SetNoNull
        /// <summary>
        /// 设置为非空行
        /// </summary>
        public void SetNoNull()
        {
            // Sets IsNullEntry to true, so the row is removed by RemoveNullRow unless a later edit
            // runs CheckNull.
            IsNullEntry = true;
        }
        #endregion SetNoNull
    }

    /// <summary>
    /// One loss-on-ignition row. Pm and Pmn produce PPctBurnLoss, whose change is reported to the
    /// parent's AutoAvgE2 through AutoAvg. Pm1 and Pm2 are stored without recomputation.
    /// </summary>
    [Serializable]
    public class Test070501DetailEntry2 : BaseEntry
    {
        #region 消息

        /// <summary>
        /// 消息
        /// </summary>
        private const string Msg = "两个含水率的平行差值超限，请重新试验！";

        #endregion 消息

        #region 刷新数据
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test070501EntryRefreshData RefreshData;
        #endregion 刷新数据

        #region 自动平均
        /// <summary>
        /// As in the sieve row, explicit accessors keep the handler field out of serialization.
        /// </summary>
        [NonSerialized]
        private Test070501EntryAutoAvg _autoAvg;
        /// <summary>
        /// 自动平均
        /// </summary>
        public event Test070501EntryAutoAvg AutoAvg
        {
            add
            {
                _autoAvg += value;
            }
            remove
            {
                _autoAvg -= value;
            }
        }
        #endregion 自动平均

        /// <summary>
        /// Set true by the constructor and by SetNoNull. The CheckNull body in this class does not
        /// change it.
        /// </summary>
        private bool _isNullEntry;
        /// <summary>
        /// 判断明细是否为空行
        /// </summary>
        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        #region public filed

        #region private filed

        private int _testdata2id;
        private string _testserialid;
        private int? _testserial;// 序号，例如1，2，4，10等
        /// <summary>
        /// Pm over this field and Pmn are the only inputs to the burn-loss formula.
        /// </summary>
        private decimal? _m; // 瓷坩埚的质量加试样质量g
        private decimal? _m1; // 试验前瓷坩埚的质量g
        private decimal? _m2; // 试验前瓷坩埚的质量g
        private decimal? _mn; // 灼烧后瓷坩埚的质量g
        private decimal? _pctburnloss; // 烧失量%
        private string _overProofInfo;

        #endregion private filed

        #region 非持久属性

        /// <summary>
        /// 表ID
        /// </summary>
        public int TestData2ID
        {
            get { return _testdata2id; }
            set
            {
                _testdata2id = value;
            }
        }

        /// <summary>
        /// 试验流水ID--关联ID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 序号.例如1，2，4，10等
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 瓷坩埚的质量加试样质量.g.
        /// </summary>
        public decimal? m
        {
            get { return _m; }
            set
            {
                _m = value;
            }
        }

        /// <summary>
        /// 试验前瓷坩埚的质量.g.
        /// </summary>
        public decimal? m1
        {
            get { return _m1; }
            set
            {
                _m1 = value;
            }
        }

        /// <summary>
        /// 试验前瓷坩埚的质量.g.
        /// </summary>
        public decimal? m2
        {
            get { return _m2; }
            set
            {
                _m2 = value;
            }
        }

        /// <summary>
        /// 灼烧后瓷坩埚的质量.g.
        /// </summary>
        public decimal? mn
        {
            get { return _mn; }
            set
            {
                _mn = value;
            }
        }

        /// <summary>
        /// 烧失量.%.
        /// </summary>
        public decimal? PctBurnLoss
        {
            get { return _pctburnloss; }
            set
            {
                _pctburnloss = value;
            }
        }

        /// <summary>
        /// 序号.例如1，2，4，10等
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 瓷坩埚的质量加试样质量.g.
        /// </summary>
        public decimal? Pm
        {
            get { return _m; }
            set
            {
                _m = value;
                // Triggers the burn-loss recompute, then the average, then refresh.
                OnDetailPropertyChanged("Pm");
            }
        }

        /// <summary>
        /// 试验前瓷坩埚的质量.g.
        /// </summary>
        public decimal? Pm1
        {
            get { return _m1; }
            set
            {
                // Stores the crucible mass only. It takes no part in the percentage and triggers
                // no recompute or refresh.
                _m1 = value;
            }
        }

        /// <summary>
        /// 试验前瓷坩埚的质量.g.
        /// </summary>
        public decimal? Pm2
        {
            get { return _m2; }
            set
            {
                _m2 = value;
            }
        }

        /// <summary>
        /// 灼烧后瓷坩埚的质量.g.
        /// </summary>
        public decimal? Pmn
        {
            get { return _mn; }
            set
            {
                _mn = value;
                OnDetailPropertyChanged("Pmn");
            }
        }

        /// <summary>
        /// 烧失量.%.
        /// </summary>
        public decimal? PPctBurnLoss
        {
            get { return _pctburnloss; }
            set
            {
                _pctburnloss = value;
                // Re-entering the change handler with this name is what calls AutoAvgE2 on the
                // parent.
                OnDetailPropertyChanged("PPctBurnLoss");
            }
        }

        /// <summary>
        /// 超限信息
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }
        }

        #endregion

        #endregion public properties

        #region GetPctBurnLoss
        /// <summary>
        /// 获取烧失量
        /// </summary>
        private Func<decimal, decimal, decimal> GetPctBurnLoss = (arg1, arg2) =>
        {
            // Mass lost on ignition as a percentage of arg1. Example: arg1 = 20, arg2 = 19.5 gives
            // 0.5 / 20 × 100 = 2.5.
            return (arg1 - arg2) / arg1 * 100;
        };
        #endregion GetPctBurnLoss

        #region Construct Method

        public Test070501DetailEntry2()
        {
            // Starts as empty, like the sieve row.
            IsNullEntry = true;
        }
        #endregion Construct Method

        #region OnDetailPropertyChanged
        /// <summary>
        /// 属性发生改变后响应
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "Pm" || propertyName == "Pmn")
                {
                    // A zero or missing Pm gives null and avoids division by zero. The result is
                    // rounded to two places, which re-enters this method as "PPctBurnLoss".
                    PPctBurnLoss = Pm != null && Pmn != null && Pm != 0 ? Utlity.DataConvert.RoundNumeric(GetPctBurnLoss(Pm.Value, Pmn.Value), 2) : (decimal?)null;
                }
                // Only a burn-loss change is forwarded to the parent's averaging.
                if (propertyName == "PPctBurnLoss")
                {
                    if (_autoAvg != null)
                    {
                        _autoAvg(propertyName);
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
                // Called on every handled change. Its body leaves IsNullEntry as it was.
                CheckNull();
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion OnDetailPropertyChanged

        #region CheckNull
        /// <summary>
        /// 检查
        /// </summary>
        private void CheckNull()
        {
        }
        #endregion CheckNull

        #region SetNoNull
        /// <summary>
        /// 设置为非空行
        /// </summary>
        public void SetNoNull()
        {
            // Sets IsNullEntry to true, matching the state from the constructor.
            IsNullEntry = true;
        }
        #endregion SetNoNull
    }
}
