/*
 * Holds data-entry models for several field tests: row lists with per-row recalculation, header
 * objects that summarise or create rows, and notifications back to a parent. The row classes
 * override OnValueChangedCals so that setting an input property recomputes the values that depend
 * on it. Each computed value is itself assigned through a property setter, so one edit can ripple
 * through several derived fields within the same call. Test141001DetailEntry_4 builds one row per
 * stage string and forwards row changes through its RefreshData delegate. Test140601Entry reduces
 * its rows' AvgStruDepth values to a mean, S and Cv, Test140301Entry appends numbered rows, and
 * Test140201DetailEntry derives moisture, densities and compaction from weighings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 透明管量测法试验条件（标准高程、镜中线偏差）
    /// </summary>
    [Serializable]
    public class Test141001DetailEntry_4 : BaseEntry
    {
        /// <summary>
        /// Backing field for StageList; assigning the property also runs SetDetails, so the stage
        /// strings and the rows' Stake values stay aligned by index.
        /// </summary>
        List<string> stageList;

        /// <summary>
        /// 分层起止
        /// </summary>
        public List<string> StageList { get { return stageList; } set { stageList = value; SetDetails(value); } }

        List<Test141001DetailList_4> detailList;

        /// <summary>
        /// 试验数据Table
        /// </summary>
        public List<Test141001DetailList_4> DetailList { get { return detailList; } set { detailList = value; } }

        /// <summary>
        /// Parent callback handed to each row that SetDetails creates; being NonSerialized, it is
        /// not stored with the entry and must be assigned again after the entry is restored.
        /// </summary>
        [NonSerialized]
        public Test141001EntryRefreshData RefreshData;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test141001DetailEntry_4()
        {          
            // The list is empty at this point, so this loop never subscribes anything; SetDetails
            // wires the rows it adds to RefreshData.
            detailList = new List<Test141001DetailList_4>();
            foreach(Test141001DetailList_4 item in detailList)
            {
                item.RefreshData += RefreshData;
            }
        }

        /// <summary>
        /// Runs the parameterless constructor first so detailList exists, then stores the callback;
        /// it has to be set before StageList is assigned if the new rows are to be wired to it.
        /// </summary>
        public Test141001DetailEntry_4(Test141001EntryRefreshData refreshData):this()
        {          
                RefreshData = refreshData;
        }

        /// <summary>
        /// Grows DetailList to at least one row per stage, copies each stage into the matching
        /// row's Stake, then raises RefreshData once. Rows beyond stageList.Count are left as they
        /// are, so a shorter stage list does not remove rows. Example: three existing rows and
        /// stages A, B, C, D give one new row with TestSerial 4, and Stake A to D on rows 1 to 4.
        /// </summary>
        private void SetDetails(List<string> stageList)
        {
            // A null list leaves the rows untouched and raises no refresh.
            if (stageList == null)
                return;
            for (int i = 0; i < stageList.Count; i++)
            {
                if (DetailList.Count <= i)
                {
                    Test141001DetailList_4 item = new Test141001DetailList_4();
                    item.TestSerial = (i + 1);
                    // Adds whatever delegate RefreshData holds at this moment; a callback assigned
                    // later is not picked up by rows already created, and a null here subscribes
                    // nothing.
                    item.RefreshData += RefreshData;
                    DetailList.Add(item);
                }
                // Existing rows keep their TestSerial and other values; only Stake is overwritten.
                DetailList[i].Stake = stageList[i];
            }
            if (RefreshData != null)
                RefreshData();
        }
    }

    /// <summary>
    /// 透明管量测法试验条件Detail（标准高程、镜中线偏差）
    /// </summary>
    [Serializable]
    public class Test141001DetailList_4 : BaseEntry
    {
        /// <summary>
        /// 镜中线偏差刷新
        /// </summary>
        [field: NonSerialized]
        public event Test141001EntryRefreshData RefreshData;

        int? _testserial;
        /// <summary>
        /// 序号
        /// </summary>
        public int? TestSerial { get { return _testserial; } set { _testserial = value; OnValueChangedCals("TestSerial"); } }

        string _stake;
        /// <summary>
        /// 桩号
        /// </summary>
        public string Stake { get { return _stake; } set { _stake = value; OnValueChangedCals("Stake"); } }

        /// <summary>
        /// Changing this value is the only edit that raises the row's RefreshData event.
        /// </summary>
        decimal? _midlinedeviation;
        /// <summary>
        /// 镜中线偏差(cm)
        /// </summary>
        public decimal? MidlineDeviation { get { return _midlinedeviation; } set { _midlinedeviation = value; OnValueChangedCals("MidlineDeviation"); } }

        /// <summary>
        /// 判断镜中线偏差是否未null
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // A row counts as empty when it has neither a stake nor a deviation; TestSerial is
            // ignored, so an auto-numbered row can still be empty.
            if (string.IsNullOrEmpty(Stake) && !MidlineDeviation.HasValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs for every property first, and only a MidlineDeviation change
            // then notifies the parent.
            base.OnValueChangedCals(propertyName);
            if (propertyName == "MidlineDeviation")
            {
                if (RefreshData != null)
                    RefreshData();
            }
        }
    }
    /// <summary>
    /// Summary of a layer-thickness test: AutoAcess reduces the rows' AvgStruDepth values into
    /// AvgValue, S and Cv, and each of these raises OnPropertyChanged when assigned.
    /// </summary>
    [Serializable]
    public class Test140601Entry : BaseEntry
    {
        decimal? _avgvalue;
        /// <summary>
        /// 结构层总厚度
        /// </summary>
        public decimal? AvgValue { get { return _avgvalue; } set { _avgvalue = value; OnPropertyChanged("AvgValue"); } }

        decimal? _s;
        /// <summary>
        /// 标准差
        /// </summary>
        public decimal? S { get { return _s; } set { _s = value; OnPropertyChanged("S"); } }

        decimal? _cv;
        /// <summary>
        /// 变异系数
        /// </summary>
        public decimal? Cv { get { return _cv; } set { _cv = value; OnPropertyChanged("Cv"); } }


        List<Test140601DetailEntry> detailList;
        /// <summary>
        /// 试验数据Table
        /// </summary>
        public List<Test140601DetailEntry> DetailList { get { return detailList; } set { detailList = value; } }


        /// <summary>
        /// Recomputes all three statistics from scratch on each call; DetailList must already be
        /// assigned, because nothing in this class creates it.
        /// </summary>
        public void AutoAcess()
        {
            List<decimal> testList = new List<decimal>();
            for (int i = 0; i < DetailList.Count; i++)
            {
                // Rows without a value are skipped, so only filled-in depths are used; for
                // example, depths 10, null and 12 feed the list {10, 12}.
                if (DetailList[i].AvgStruDepth != null)
                {
                    testList.Add(Convert.ToDecimal(DetailList[i].AvgStruDepth));
                }
            }

            //判断是否有值被输入
            if (testList.Count == 0)
            {
                // With no values, all three results are cleared rather than left holding the
                // previous figures.
                AvgValue = null;
                S = null;
                Cv = null;
            }
            else
            {
                AvgValue = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(testList)), 2);
                decimal? v_S = TestCalculate.AutoS(testList);
                // S is kept only when a mean exists, and Cv in turn only when S exists, so a
                // missing earlier statistic blanks the later ones.
                S = (v_S != null && AvgValue != null) ? (decimal?)DataConvert.RoundNumeric((decimal)v_S, 2) : null;
                decimal? v_Cv = TestCalculate.AutoCv(testList);
                Cv = (v_Cv != null && S != null) ? (decimal?)DataConvert.RoundNumeric((decimal)v_Cv, 2) : null;
            }
        }
    }
    /// <summary>
    /// Header for a test whose rows take PermitDevi when AddNewRow creates them; the two header
    /// properties raise no change notification.
    /// </summary>
    [Serializable]
    public class Test140301Entry : BaseEntry
    {
        string _testserialid;

        /// <summary>
        /// 试验编号序号
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        decimal? _permitdevi;
        /// <summary>
        /// 标定偏差
        /// </summary>
        public decimal? PermitDevi { get { return _permitdevi; } set { _permitdevi = value; } }


        List<Test140301DetailEntry> detailList;
        /// <summary>
        /// 试验数据Table
        /// </summary>
        public List<Test140301DetailEntry> DetailList { get { return detailList; } set { detailList = value; } }

        public Test140301Entry()
        {
            DetailList = new List<Test140301DetailEntry>();
        }

        /// <summary>
        /// 增加行
        /// </summary>
        public void AddNewRow()
        {
            // Stops adding once the row count reaches MAX_DETAIL, so repeated calls cannot grow
            // the table past that limit.
            if (DetailList.Count >= MAX_DETAIL)
                return;
            Test140301DetailEntry item = new Test140301DetailEntry();
            // The row copies PermitDevi as it is now; changing PermitDevi later does not update
            // rows already added.
            item.PermitDevi = PermitDevi;
            // Serial numbers run from 1 in insertion order; for example, the third added row gets
            // 3.
            item.TestSerial = DetailList.Count + 1;
            DetailList.Add(item);
            // The refresh is raised only when a row was actually added.
            if (RefreshData != null)
                RefreshData();
        }
    }
    /// <summary>
    /// 杯振法击实
    /// </summary>
    [Serializable]
    public class Test140201DetailEntry : BaseEntry
    {
        /// <summary>
        /// Reference maximum dry density; changing it recomputes Comp against the current dDry.
        /// </summary>
        decimal? _dmaxdry;
        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? dMaxDry { get { return _dmaxdry; } set { _dmaxdry = value; OnValueChangedCals("dMaxDry"); } }

        int? _testserial;
        /// <summary>
        /// 序号
        /// </summary>
        public int? TestSerial { get { return _testserial; } set { _testserial = value; OnValueChangedCals("TestSerial"); } }

        string _stake;
        /// <summary>
        /// 桩号
        /// </summary>
        public string Stake { get { return _stake; } set { _stake = value; OnValueChangedCals("Stake"); } }

        string _position;
        /// <summary>
        /// 距中桩距离
        /// </summary>
        public string Position { get { return _position; } set { _position = value; OnValueChangedCals("Position"); } }



        string _ringcode;
        /// <summary>
        /// 环刀号
        /// </summary>
        public string RingCode { get { return _ringcode; } set { _ringcode = value; OnValueChangedCals("RingCode"); } }

        decimal? _ringvol;
        /// <summary>
        /// 环刀体积：
        /// </summary>
        public decimal? RingVol { get { return _ringvol; } set { _ringvol = value; OnValueChangedCals("RingVol"); } }

        decimal? _mring;
        /// <summary>
        /// 环刀质量：
        /// </summary>
        public decimal? mRing { get { return _mring; } set { _mring = value; OnValueChangedCals("mRing"); } }

        decimal? _msoilring;
        /// <summary>
        /// 湿土+环刀质量：
        /// </summary>
        public decimal? mSoilRing { get { return _msoilring; } set { _msoilring = value; OnValueChangedCals("mSoilRing"); } }

        string _box1st;
        /// <summary>
        /// 第一次 盒号
        /// </summary>
        public string Box1st { get { return _box1st; } set { _box1st = value; OnValueChangedCals("Box1st"); } }

        decimal? _m1_1st;
        /// <summary>
        /// 第一次 盒质量/高度
        /// </summary>
        public decimal? m1_1st { get { return _m1_1st; } set { _m1_1st = value; OnValueChangedCals("m1_1st"); } }

        decimal? _m2_1st;
        /// <summary>
        /// 第一次 盒+湿土质量
        /// </summary>
        public decimal? m2_1st { get { return _m2_1st; } set { _m2_1st = value; OnValueChangedCals("m2_1st"); } }

        decimal? _m3_1st;
        /// <summary>
        /// 第一次盒+干土质量
        /// </summary>
        public decimal? m3_1st { get { return _m3_1st; } set { _m3_1st = value; OnValueChangedCals("m3_1st"); } }

        decimal? _w1st;
        /// <summary>
        /// 第一次 含水量
        /// </summary>
        public decimal? w1st { get { return _w1st; } set { _w1st = value; OnValueChangedCals("w1st"); } }

        string _box2nd;
        /// <summary>
        /// 第二次 盒号
        /// </summary>
        public string Box2nd { get { return _box2nd; } set { _box2nd = value; OnValueChangedCals("Box2nd"); } }

        decimal? _m1_2nd;
        /// <summary>
        /// 第二次 盒质量/高度
        /// </summary>
        public decimal? m1_2nd { get { return _m1_2nd; } set { _m1_2nd = value; OnValueChangedCals("m1_2nd"); } }

        decimal? _m2_2nd;
        /// <summary>
        /// 第二次 盒+湿土质量
        /// </summary>
        public decimal? m2_2nd { get { return _m2_2nd; } set { _m2_2nd = value; OnValueChangedCals("m2_2nd"); } }

        decimal? _m3_2nd;
        /// <summary>
        /// 第二次 盒+干土质量
        /// </summary>
        public decimal? m3_2nd { get { return _m3_2nd; } set { _m3_2nd = value; OnValueChangedCals("m3_2nd"); } }

        decimal? _w2nd;
        /// <summary>
        /// 第二次 含水量
        /// </summary>
        public decimal? w2nd { get { return _w2nd; } set { _w2nd = value; OnValueChangedCals("w2nd"); } }

        decimal? _wavg;
        /// <summary>
        /// 含水量平均
        /// </summary>
        public decimal? wAvg { get { return _wavg; } set { _wavg = value; OnValueChangedCals("wAvg"); } }

        decimal? _dwet;
        /// <summary>
        /// 湿密度
        /// </summary>
        public decimal? dWet { get { return _dwet; } set { _dwet = value; OnValueChangedCals("dWet"); } }

        decimal? _ddry;
        /// <summary>
        /// 干密度
        /// </summary>
        public decimal? dDry { get { return _ddry; } set { _ddry = value; OnValueChangedCals("dDry"); } }

        decimal? _comp;
        /// <summary>
        /// 压实度
        /// </summary>
        public decimal? Comp { get { return _comp; } set { _comp = value; OnValueChangedCals("Comp"); } }

        /// <summary>
        /// Each branch recomputes one derived value from its inputs, and assigning that value
        /// through its setter re-enters this method under the derived name, so changes cascade from
        /// a weighing to w1st or w2nd, then wAvg, then dDry, then Comp. Example: m1_1st 20, m2_1st
        /// 60 and m3_1st 52 give w1st (60-52)/(52-20)*100 = 25, and wAvg is 25 when it is the only
        /// moisture. mSoilRing 250, mRing 50 and RingVol 100 give dWet 2, so dDry is 2/1.25 = 1.6,
        /// and with dMaxDry 2, Comp is 80.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "m1_1st" || propertyName == "m2_1st" || propertyName == "m3_1st")
            {
                // Water content needs all three weighings and a non-zero dry-soil mass (m3 minus
                // m1); otherwise it is cleared.
                if (m1_1st != null && m2_1st != null && m3_1st != null && m3_1st - m1_1st != 0)
                {
                    w1st = DataConvert.RoundNumeric((((decimal)m2_1st - (decimal)m3_1st) / ((decimal)m3_1st - (decimal)m1_1st)) * 100, 1);
                }
                else
                {
                    w1st = null;
                }
                // The average is refreshed even when w1st keeps its old value, and that assignment
                // in turn drives dDry and Comp.
                wAvg = GetAvg(w1st, w2nd, 1);
            }

            if (propertyName == "m1_2nd" || propertyName == "m2_2nd" || propertyName == "m3_2nd")
            {
                if (m1_2nd != null && m2_2nd != null && m3_2nd != null && m3_2nd - m1_2nd != 0)
                {
                    w2nd = DataConvert.RoundNumeric((((decimal)m2_2nd - (decimal)m3_2nd) / ((decimal)m3_2nd - (decimal)m1_2nd)) * 100, 1);
                }
                else
                {
                    w2nd = null;
                }
                wAvg = GetAvg(w1st, w2nd, 1);
            }

            // Wet density is soil mass divided by ring volume; a missing or zero volume clears it.
            if (propertyName == "mSoilRing" || propertyName == "mRing" || propertyName == "RingVol")
            {
                if (mSoilRing != null && mRing != null && RingVol != null && RingVol != 0)
                {
                    dWet = DataConvert.RoundNumeric(((decimal)mSoilRing - (decimal)mRing) / (decimal)RingVol, 2);
                }
                else
                {
                    dWet = null;
                }
            }

            if (propertyName == "dWet" || propertyName == "wAvg")
            {
                // The guard excludes a wAvg of -100, where 1 + wAvg/100 would be zero.
                if (dWet != null && wAvg != null && ((new decimal(0.01) * (decimal)wAvg) + 1) != 0)
                {
                    dDry = DataConvert.RoundNumeric((decimal)dWet / ((new decimal(0.01) * (decimal)wAvg) + 1), 2);
                }
                else
                {
                    dDry = null;
                }
            }

            // Compaction is dDry as a percentage of dMaxDry, cleared when either is missing or
            // dMaxDry is zero.
            if (propertyName == "dDry" || propertyName == "dMaxDry")
            {
                if (dDry != null && dMaxDry != null && dMaxDry != 0)
                {
                    Comp = DataConvert.RoundNumeric(((decimal)dDry * new decimal(100)) / (decimal)dMaxDry, 1);
                }
                else
                {
                    Comp = null;
                }
            }
        }

        /// <summary>
        /// Averages two optional values: if both are present it takes their mean, if one is present
        /// it takes that one, and if neither is present it returns null. For example, 25.0 and 26.0
        /// give 25.5, and 25.0 with null gives 25.0; the result passes through RoundNumeric with
        /// len places.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? exp3 = null;
            if (exp1 != null && exp2 != null)
            {
                exp3 = DataConvert.RoundNumeric(((decimal)exp1 + (decimal)exp2) / 2, len);
            }
            else if (exp1 == null && exp2 != null)
            {
                exp3 = DataConvert.RoundNumeric((decimal)exp2, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                exp3 = DataConvert.RoundNumeric((decimal)exp1, len);
            }

            return exp3;
        }

        /// <summary>
        /// 判断一行是否为空行
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // dMaxDry and TestSerial are not checked, so a row holding only those still counts as
            // empty.
            if (string.IsNullOrEmpty(Stake) &&
                 string.IsNullOrEmpty(Position) &&
                 string.IsNullOrEmpty(RingCode) &&
                 RingVol == null &&
                 mRing == null &&
                 mSoilRing == null &&
                 string.IsNullOrEmpty(Box1st) &&
                 m1_1st == null &&
                 m2_1st == null &&
                 m3_1st == null &&
                 w1st == null &&
                 string.IsNullOrEmpty(Box2nd) &&
                 m1_2nd == null &&
                 m2_2nd == null &&
                 m3_2nd == null &&
                 w2nd == null &&
                 wAvg == null &&
                 dWet == null &&
                 dDry == null &&
                 Comp == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
