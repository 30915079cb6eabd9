/*
 * Aggregates a group of compressive strength detail rows into summary statistics and pass/fail
 * messages. AutoAssess collects each row's PRc and derives max, min, mean, standard deviation and
 * Cv. It then works out R'c0.95 and a calculated Rd from design strength, Cv and the road grade's
 * Za, and writes the messages into OverProofInfo. AddNewRow creates rows that carry this entry's
 * serial ID, specimen type and refresh callback, and it wires each row's AutoAvg event to
 * AutoAssess. Setting TestSerialID fills blank row IDs, and setting SpecType or PSpecType pushes
 * the value to every row. Design strength, road grade and specimen type must be set before a
 * reassessment for the result to use them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 抗压强度试验Entry
    /// </summary>
    [Serializable]
    public class Test070201Entry : BaseEntry
    {
        /// <summary>
        /// Coefficient of variation as a percentage, S / mean × 100; e.g. S 0.35 over mean 3.5
        /// gives 10.
        /// </summary>
        private Func<decimal, decimal, decimal> GetCv = (arg1, arg2) =>
             {
                 return arg1 / arg2 * 100;
             };

        /// <summary>
        /// R'c0.95 = mean − 1.645 × S, with 1.645 fixed whatever the road grade; mean 3.5 and S
        /// 0.35 give 2.92425.
        /// </summary>
        private Func<decimal, decimal, decimal> GetRC95 = (arg1, arg2) =>
            {
                return arg1 - 1.645M * arg2;
            };

        /// <summary>
        /// Returns null for an empty or unknown road grade. Otherwise Rd = design strength / (1 −
        /// Za × Cv / 100); e.g. 3.0, Cv 10 and Za 1.645 give 3.0 / 0.8355 ≈ 3.5907.
        /// </summary>
        private Func<decimal, decimal, string, decimal?> GetCalcRd = (arg1, arg2, arg3) =>
            {
                if (string.IsNullOrEmpty(arg3) || !DicRoadZa.Keys.Contains(arg3))
                {
                    return null;
                }
                decimal za = DicRoadZa[arg3];
                if (za * arg2 == 1)
                {
                    return null;
                }
                else
                {
                    return arg1 / (1 - za * arg2 / 100);
                }
            };

        /// <summary>
        /// 其他公路
        /// </summary>
        public const string ROADGRADE_OTHERS = "其他公路";
        /// <summary>
        /// 高速公路、一级公路
        /// </summary>
        public const string ROADGRADE_ADVANCED = "高速公路、一级公路";
        /// <summary>
        /// 判定时使用的值
        /// </summary>
        public const string SPECTYPE_B = "大试件";
        public const string SPECTYPE_N = "中试件";
        public const string SPECTYPE_S = "小试件";
        public const int D_B = 150;
        public const int D_N = 100;
        public const int D_S = 50;
        /// <summary>
        /// These match the literals put into DicRoadZa, but the dictionary does not read them, so
        /// changing one does not change the other.
        /// </summary>
        public static readonly decimal ZA_OTHERS = 1.282M;
        public static readonly decimal ZA_ADVANCED = 1.645M;
        public const string MSG1 = "试验结果的变异系数大于规范规定值，请增加试件数量并另做新试验。";
        public const string MSG2 = "R(平均)≥ Rd/(1-ZaCv)，符合设计要求。";
        public const string MSG3 = "R(平均)＜ Rd/(1-ZaCv)，不符合设计要求。";
        /// <summary>
        /// 明细的个数
        /// </summary>
        private const int Detail_count = 26;
        /// <summary>
        /// Kept out of serialization and null after deserialization. It is invoked after rows are
        /// added or removed and is handed to each new row.
        /// </summary>
        [NonSerialized]
        public Test070201EntryRefreshData RefreshData;
        private static Dictionary<string, decimal> dicRoadZa;

        /// <summary>
        /// key:高速公路、一级公路  value:1.645
        /// key:其他公路  value:1.282
        /// </summary>
        public static Dictionary<string, decimal> DicRoadZa
        {
            // Built on first access and reused afterwards; the keys are the road grade constants,
            // so a grade string must match them exactly for GetCalcRd to find a Za.
            get
            {
                if (dicRoadZa == null)
                {
                    dicRoadZa = new Dictionary<string, decimal>();
                    dicRoadZa.Add(ROADGRADE_ADVANCED, 1.645M);
                    dicRoadZa.Add(ROADGRADE_OTHERS, 1.282M);
                }
                return Test070201Entry.dicRoadZa;
            }
        }

        private static Dictionary<string, int> dicSpecTypeD;

        /// <summary>
        /// key:大试件  value:150
        /// key:中试件  value:100
        /// key:小试件  value:50
        /// </summary>
        public static Dictionary<string, int> DicSpecTypeD
        {
            get
            {
                // Built once on first access; maps each specimen type constant to D_B, D_N or D_S.
                if (dicSpecTypeD == null)
                {
                    dicSpecTypeD = new Dictionary<string, int>();
                    dicSpecTypeD.Add(SPECTYPE_B, Test070201Entry.D_B);
                    dicSpecTypeD.Add(SPECTYPE_N, Test070201Entry.D_N);
                    dicSpecTypeD.Add(SPECTYPE_S, Test070201Entry.D_S);
                }
                return Test070201Entry.dicSpecTypeD;
            }
        }


        private string _testserialid;
        private decimal? _maxvalue;
        private decimal? _minvalue;
        private decimal? _avgvalue;
        private decimal? _s;
        private decimal? _cv;
        private decimal? _rc095;
        private decimal? _calcrd;
        private string _spectype;
        private decimal? _designstrth;
        private string _roadgrade;

        private List<Test070201DetailEntry> detailEntry;

        /// <summary>
        /// 试验编号
        /// </summary>
        public  string TestSerialID
        {
            get { return _testserialid; }
            // Setting through this property also stamps the ID onto rows whose ID is null or
            // empty; PTestSerialID stores the field only.
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public  decimal? MaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public  decimal? MinValue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }

        /// <summary>
        /// 平均值
        /// </summary>
        public  decimal? AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        /// <summary>
        /// S
        /// </summary>
        public  decimal? S
        {
            get { return _s; }
            set { _s = value; }
        }

        /// <summary>
        /// Cv
        /// </summary>
        public  decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; }
        }

        /// <summary>
        /// 全部
        /// R'c0.95
        /// </summary>
        public  decimal? Rc095
        {
            get { return _rc095; }
            set { _rc095 = value; }
        }

        /// <summary>
        /// 全部
        /// 计算的Rd
        /// </summary>
        public  decimal? CalcRd
        {
            get { return _calcrd; }
            set { _calcrd = value; }
        }

        /// <summary>
        /// 规格类型
        /// 大试件、中试件、小试件
        /// </summary>
        public  string SpecType
        {
            get { return _spectype; }
            // Also copies the type into every row's SpecType; PSpecType instead propagates to the
            // rows' PSpecType.
            set { _spectype = value; SetSpecType(); }
        }

        /// <summary>
        /// 全部
        /// 设计抗压强度
        /// </summary>
        public  decimal? DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; }
        }

        /// <summary>
        /// 全部
        /// 公路等级
        /// 高速公路、一级公路
        /// 其他公路
        /// </summary>
        public  string RoadGrade
        {
            get { return _roadgrade; }
            set { _roadgrade = value; }
        }


        /// <summary>
        /// 试验编号
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public decimal? PMaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public decimal? PMinValue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }

        /// <summary>
        /// 平均值
        /// </summary>
        public decimal? PAvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        /// <summary>
        /// S
        /// </summary>
        public decimal? PS
        {
            get { return _s; }
            set { _s = value; }
        }

        /// <summary>
        /// Cv
        /// </summary>
        public decimal? PCv
        {
            get { return _cv; }
            set { _cv = value; }
        }

        /// <summary>
        /// 全部
        /// R'c0.95
        /// </summary>
        public decimal? PRc095
        {
            get { return _rc095; }
            set { _rc095 = value; }
        }

        /// <summary>
        /// 全部
        /// 计算的Rd
        /// </summary>
        public decimal? PCalcRd
        {
            get { return _calcrd; }
            set { _calcrd = value; }
        }

        /// <summary>
        /// 规格类型
        /// 大试件、中试件、小试件
        /// </summary>
        public string PSpecType
        {
            get { return _spectype; }
            set { _spectype = value; SetPSpecType(); }
        }

        /// <summary>
        /// Method form of the PSpecType setter, so it also pushes the value to every row.
        /// </summary>
        public void SetPSpecType(string value)
        {
            PSpecType = value;
        }

        /// <summary>
        /// 全部
        /// 设计抗压强度
        /// </summary>
        public decimal? PDesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; }
        }

        /// <summary>
        /// Method form of the PDesignStrth setter; it does not trigger a reassessment.
        /// </summary>
        public void SetPDesignStrth(decimal? value)
        {
            PDesignStrth = value;
        }

        /// <summary>
        /// 全部
        /// 公路等级
        /// 高速公路、一级公路
        /// 其他公路
        /// </summary>
        public string PRoadGrade
        {
            get { return _roadgrade; }
            set { _roadgrade = value; }
        }

        /// <summary>
        /// Method form of the PRoadGrade setter; the new grade takes effect at the next AutoAssess.
        /// </summary>
        public void SetPRoadGrade(string value)
        {
            PRoadGrade = value;
        }

        /// <summary>
        /// 抗压强度试验明细
        /// </summary>
        public List<Test070201DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set
            {
                detailEntry = value;
            }
        }

        public Test070201Entry()
        {
            // Starts with an empty list, so DetailEntry is non-null unless it is later assigned
            // null.
            detailEntry = new List<Test070201DetailEntry>();
        }

        public Test070201Entry(Test070201EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test070201DetailEntry entry in detailEntry)
                {
                    // Rows that already have an ID keep it; only blank ones take the group's ID.
                    if (string.IsNullOrEmpty(entry.TestSerialID))
                    {
                        entry.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算
        /// </summary>
        public void AutoAssess()
        {
            // Cleared first, so stale messages disappear even when no row has a value. With an
            // empty list nothing else is touched, and the statistics keep their previous values.
            this.OverProofInfo = string.Empty;
            // Only rows whose PRc has a value take part; rows still being filled in are ignored.
            List<decimal> list = (from item in DetailEntry where item.PRc.HasValue select item.PRc.Value).ToList();
            if (list.Count > 0)
            {
                PMaxValue = list.Max();
                PMinValue = list.Min();
                decimal? avg = TestCalculate.AutoAvg(list);
                // Each later step uses the rounded value before it: the mean is rounded to 1
                // place, S is computed from that mean and rounded to 2, and Cv comes from the
                // rounded S and mean and is rounded to 2.
                PAvgValue = avg == null ? avg : DataConvert.RoundNumeric(avg.Value, 1);
                decimal? s = TestCalculate.AutoS(list, PAvgValue);
                PS = s == null ? s : DataConvert.RoundNumeric(s.Value, 2);
                decimal? cv = TestCalculate.AutoCv(PS, PAvgValue);
                PCv = cv == null ? cv : DataConvert.RoundNumeric(cv.Value, 2);
                // Rounded to 1 place, so the 2.92425 of the example above is stored as 2.9.
                Rc095 = AutoRc095(PAvgValue, PS);
                // Null when design strength or Cv is missing or the road grade is not in
                // DicRoadZa; with the example figures it gives 3.6.
                PCalcRd = AutoCalcRd(PDesignStrth, PCv, PRoadGrade);
                // Either message may be empty; the line break is added only between two non-empty
                // parts, so the result is MSG1, MSG3, both, or empty.
                OverProofInfo = ShowMsg1(PSpecType, PCv);
                if (!string.IsNullOrEmpty(OverProofInfo))
                {
                    OverProofInfo += "\r\n";
                }
                OverProofInfo += ShowMsg2(PAvgValue, PCalcRd);
            }
        }


        private decimal? AutoS(List<decimal> list, decimal? avg)
        {
            if (avg == null || list == null || list.Count() < 2)
            {
                return null;
            }
            decimal s = (decimal)Math.Sqrt(list.Select(item => Math.Pow((double)(item - avg), 2)).Sum() / (list.Count - 1));
            return DataConvert.RoundNumeric(s, 2);
        }

        private decimal? AutoCv(decimal? s, decimal? avg)
        {
            if (s != null && avg != null && avg.Value != 0)
            {
                return DataConvert.RoundNumeric(GetCv(s.Value, avg.Value), 2);
            }
            return null;
        }

        private decimal? AutoRc095(decimal? avg, decimal? s)
        {
            if (avg != null && s != null)
            {
                return DataConvert.RoundNumeric(GetRC95(avg.Value, s.Value), 1);
            }
            return null;
        }

        private decimal? AutoCalcRd(decimal? designStrth, decimal? cv, string roadGrade)
        {
            if (designStrth != null && cv != null)
            {
                // The null check and the rounded value come from separate calls with the same
                // arguments, so they agree; the result is rounded to 1 place.
                return GetCalcRd(designStrth.Value, cv.Value, roadGrade) == null ? GetCalcRd(designStrth.Value, cv.Value, roadGrade) : DataConvert.RoundNumeric(GetCalcRd(designStrth.Value, cv.Value, roadGrade).Value, 1);
            }
            return null;
        }

        private string ShowMsg1(string specType, decimal? cv)
        {
            // Without a Cv there is nothing to judge, so no message is produced.
            if(cv==null)
            {
                return string.Empty;
            }

            bool isOK = false;
            // Limits are 6 for small, 10 for medium and 15 for large specimens; Cv 12 gives MSG1
            // for 中试件 and nothing for 大试件. Any other type, including null, leaves isOK false, so
            // MSG1 is returned.
            switch (specType)
            {
                case Test070201Entry.SPECTYPE_S:
                    if (cv.Value <= 6)
                    {
                        isOK = true;
                    }
                    break;
                case Test070201Entry.SPECTYPE_N:
                    if (cv.Value <= 10)
                    {
                        isOK = true;
                    }
                    break;
                case Test070201Entry.SPECTYPE_B:
                    if (cv.Value <= 15)
                    {
                        isOK = true;
                    }
                    break;
            }
            if (isOK)
            {
                return string.Empty;
            }
            return MSG1;
        }

        private string ShowMsg2(decimal? avg, decimal? calcRd)
        {
            if (avg != null && calcRd != null)
            {
                // Only a mean strictly below the calculated Rd yields MSG3; a mean equal to it or
                // above gives an empty string.
                if (avg < calcRd)
                {
                    return MSG3;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        public void AddNewRow()
        {
            // Rows are numbered one past the current count, so the third row added to a list of
            // two gets TestSerial 3.
            int index = DetailEntry.Count + 1;
            Test070201DetailEntry entry = new Test070201DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = index,
                SpecType = this.SpecType,
                RefreshData = this.RefreshData

            };
            // A new load on the row reassesses the group.
            entry.AutoAvg += AutoAssess;
            DetailEntry.Add(entry);
            // Invoked after the row is in the list so the refreshed view includes it.
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        public void RemoveNullRow()
        {
            // Iterates a copy because removing from DetailEntry while enumerating it directly
            // would throw.
            foreach (Test070201DetailEntry entry in DetailEntry.ToList())
            {
                if (entry.CheckNull())
                {
                    DetailEntry.Remove(entry);
                }
            }
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        public void SetPSpecType()
        {
            foreach (Test070201DetailEntry entry in DetailEntry.ToList())
            {
                // Overwrites every row's type, including rows that had their own value.
                entry.PSpecType = PSpecType;
            }
        }

        public void SetSpecType()
        {
            foreach (Test070201DetailEntry entry in DetailEntry.ToList())
            {
                entry.SpecType = SpecType;
            }
        }
    }
}
