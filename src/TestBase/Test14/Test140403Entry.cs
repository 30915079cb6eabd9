/*
 * Holds the grab test header: ten first-detail rows split into two groups of five, and two
 * second-detail rows that hold each group's statistics. Changing PClamType pushes the type to
 * every first-detail row, clears the inputs that do not apply to it and calls SetColumns.
 * AutoAccess reads the first-detail rows group by group. It writes the average, S and CV for five
 * measures into the matching second-detail row. AddNewRow and AddNewRow2 assign group numbers from
 * the current row counts, and AutoAccess relies on that numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 测试准备_抓铲抓口紧握力测试 参数入口
    /// </summary>
    [Serializable]
    public class Test140403Entry : BaseEntry
    {
        /// <summary>
        /// 明细1行数固定为10行
        /// </summary>
        public const int DETAIL1_COUNT = 10;

        /// <summary>
        /// 明细2行数固定为2行
        /// </summary>
        public const int DETAIL2_COUNT = 2;

        /// <summary>
        /// Supplied by the second constructor and called after a type change. It is excluded from
        /// serialization, so it is null after deserialization until set again.
        /// </summary>
        [NonSerialized]
        private Action SetColumns;

        /// <summary>
        /// 测试单ID
        /// </summary>
        private string _testserialid;

        /// <summary>
        /// 明细1入口值
        /// </summary>
        private List<Test140403DetailEntry> detailEntry;

        /// <summary>
        /// 明细2入口值
        /// </summary>
        private List<Test140403DetailEntry2> detailEntry2;

        /// <summary>
        /// 样品类型
        /// </summary>
        private string _clamtype = "非纺织品、高密织物";

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test140403Entry()
        {
            // Both lists start empty; AddNewRow and AddNewRow2 fill them.
            detailEntry = new List<Test140403DetailEntry>();
            detailEntry2 = new List<Test140403DetailEntry2>();
        }

        public Test140403Entry(Action refreshData, Action setColumns)
            : this()
        {
            // Stores the refresh callback that AddNewRow and AddNewRow2 hand to each new row and
            // call after adding.
            RefreshData = refreshData;
            SetColumns = setColumns;
        }

        /// <summary>
        /// 样品ID，固定Guid(32)
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }

            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 样品类型
        /// </summary>
        public string ClamType
        {
            get
            {
                return _clamtype;
            }

            set
            {
                // ClamType stores without notification, while PClamType below stores the value and
                // reports the change.
                _clamtype = value;
            }
        }

        /// <summary>
        /// 样品类形属性
        /// </summary>
        public string PClamType
        {
            get
            {
                return _clamtype;
            }

            set
            {
                _clamtype = value;
                // The name passed here is the one OnValueChangedCals checks for.
                OnPropertyChanged("PClamType");
            }
        }

        /// <summary>
        /// 明细1 类型
        /// </summary>
        public List<Test140403DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }

            set
            {
                detailEntry = value;
            }
        }

        /// <summary>
        /// 明细2 类型
        /// </summary>
        public List<Test140403DetailEntry2> DetailEntry2
        {
            get
            {
                return detailEntry2;
            }

            set
            {
                detailEntry2 = value;
            }
        }

        /// <summary>
        /// 记录各相关值修改事件
        /// </summary>
        /// <param name="propertyName">值属性的名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Other property names pass through without effect.
                if (propertyName == "PClamType")
                {
                    foreach (Test140403DetailEntry item in DetailEntry)
                    {
                        // Each row receives the header's type before its fields are cleared.
                        item.PClamType = PClamType;

                        // The default type clears PSmplTensUnits1m and PTestTensUnits; any other
                        // type clears PWidth instead, so each row keeps only the inputs that
                        // belong to one type.
                        if (PClamType == "非纺织品、高密织物")
                        {
                            item.PSmplTensUnits1m = null;
                            item.PTestTensUnits = null;
                        }
                        else
                        {
                            item.PWidth = null;
                        }
                    }

                    // Called once after all rows are updated, and only for a type change.
                    if (SetColumns != null)
                    {
                        SetColumns();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so rows updated before the failure keep their
                // new type.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 单据自动运算
        /// </summary>
        public void AutoAccess()
        {
            List<Decimal> aryCalAll;
            Decimal? calRs;

            // i is both the group number matched against GroupID and the index into DetailEntry2.
            // DetailEntry2 must therefore already hold DETAIL2_COUNT rows ordered by group, or the
            // indexer throws ArgumentOutOfRangeException.
            for (int i = 0; i < Test140403Entry.DETAIL2_COUNT; i++)
            {
                // Takes the elongation rates of the rows in group i that have a value; each block
                // below repeats this pattern for its own measure.
                aryCalAll = (from o in DetailEntry
                             where o.ElonRate.HasValue && o.GroupID == i
                             select o.ElonRate.Value).ToList();

                // A group with no values clears all three statistics.
                if (aryCalAll.Count == 0)
                {
                    DetailEntry2[i].AvgElonRate = null;
                    DetailEntry2[i].SElonRate = null;
                    DetailEntry2[i].CvElonRate = null;
                }
                else
                {
                    // The average here uses RoundNumeric with 1, while the other four measures use
                    // RoundNumricEffective with 3.
                    DetailEntry2[i].AvgElonRate = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(aryCalAll)), 1);
                    calRs = TestCalculate.AutoS(aryCalAll);
                    // S is set only when both it and the average exist, and CV below only when S
                    // exists, so a missing earlier statistic clears the later ones.
                    DetailEntry2[i].SElonRate = calRs == null || DetailEntry2[i].AvgElonRate == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                    calRs = TestCalculate.AutoCv(aryCalAll);
                    DetailEntry2[i].CvElonRate = calRs == null || DetailEntry2[i].SElonRate == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                }

                //10%定负荷延伸率
                aryCalAll = (from o in DetailEntry
                             where o.F10.HasValue && o.GroupID == i
                             select o.F10.Value).ToList();

                if (aryCalAll.Count == 0)
                {
                    DetailEntry2[i].AvgF10 = null;
                    DetailEntry2[i].SF10 = null;
                    DetailEntry2[i].CvF10 = null;
                }
                else
                {
                    DetailEntry2[i].AvgF10 = DataConvert.RoundNumricEffective(Convert.ToDecimal(TestCalculate.AutoAvg(aryCalAll)),3);
                    calRs = TestCalculate.AutoS(aryCalAll);
                    DetailEntry2[i].SF10 = calRs == null || DetailEntry2[i].AvgF10 == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                    calRs = TestCalculate.AutoCv(aryCalAll);
                    DetailEntry2[i].CvF10 = calRs == null || DetailEntry2[i].SF10 == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                }

                //2%定负荷延伸率
                aryCalAll = (from o in DetailEntry
                             where o.F2.HasValue && o.GroupID == i
                             select o.F2.Value).ToList();

                if (aryCalAll.Count == 0)
                {
                    DetailEntry2[i].AvgF2 = null;
                    DetailEntry2[i].SF2 = null;
                    DetailEntry2[i].CvF2 = null;
                }
                else
                {
                    DetailEntry2[i].AvgF2 = DataConvert.RoundNumricEffective(Convert.ToDecimal(TestCalculate.AutoAvg(aryCalAll)),3);
                    calRs = TestCalculate.AutoS(aryCalAll);
                    DetailEntry2[i].SF2 = calRs == null || DetailEntry2[i].AvgF2 == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                    calRs = TestCalculate.AutoCv(aryCalAll);
                    DetailEntry2[i].CvF2 = calRs == null || DetailEntry2[i].SF2 == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                }

                //5%定负荷延伸率
                aryCalAll = (from o in DetailEntry
                             where o.F5.HasValue && o.GroupID == i
                             select o.F5.Value).ToList();

                if (aryCalAll.Count == 0)
                {
                    DetailEntry2[i].AvgF5 = null;
                    DetailEntry2[i].SF5 = null;
                    DetailEntry2[i].CvF5 = null;
                }
                else
                {
                    DetailEntry2[i].AvgF5 = DataConvert.RoundNumricEffective(Convert.ToDecimal(TestCalculate.AutoAvg(aryCalAll)),3);
                    calRs = TestCalculate.AutoS(aryCalAll);
                    DetailEntry2[i].SF5 = calRs == null || DetailEntry2[i].AvgF5 == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                    calRs = TestCalculate.AutoCv(aryCalAll);
                    DetailEntry2[i].CvF5 = calRs == null || DetailEntry2[i].SF5 == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                }

                //抓口紧握力	
                aryCalAll = (from o in DetailEntry
                             where o.TensStrth.HasValue && o.GroupID == i
                             select o.TensStrth.Value).ToList();

                if (aryCalAll.Count == 0)
                {
                    DetailEntry2[i].AvgTensStrth = null;
                    DetailEntry2[i].STensStrth = null;
                    DetailEntry2[i].CvTensStrth = null;
                }
                else
                {
                    // Grip strength follows the same chain; its S and CV are still passed to
                    // RoundNumeric with 1.
                    DetailEntry2[i].AvgTensStrth = DataConvert.RoundNumricEffective(Convert.ToDecimal(TestCalculate.AutoAvg(aryCalAll)),3);
                    calRs = TestCalculate.AutoS(aryCalAll);
                    DetailEntry2[i].STensStrth = calRs == null || DetailEntry2[i].AvgTensStrth == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                    calRs = TestCalculate.AutoCv(aryCalAll);
                    DetailEntry2[i].CvTensStrth = calRs == null || DetailEntry2[i].STensStrth == null ? (Decimal?)null : DataConvert.RoundNumeric(calRs.Value, 1);
                }
            }
        }

        /// <summary>
        /// 增加明细1新行，与其它顺序时间行顺序保持相同
        /// </summary>
        public void AddNewRow()
        {
            // Rows are numbered in groups of five. With seven rows present, the new row gets
            // GroupID 7 / 5 = 1 and TestSerial 7 % 5 + 1 = 3. Ten rows fill groups 0 and 1, the
            // only groups AutoAccess reads.
            int groupID = DetailEntry.Count / 5;

            int testSerial = (DetailEntry.Count % 5) + 1;

            // This local named DetailEntry2 is a first-detail row; inside this method the name
            // refers to it, not to the DetailEntry2 property.
            Test140403DetailEntry DetailEntry2 = new Test140403DetailEntry()
                {
                    GroupID = groupID,
                    TestSerial = testSerial,
                    ClamType = ClamType,
                    RefreshData = RefreshData
                };

            DetailEntry.Add(DetailEntry2);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 增加明细2新行，固定2行，与明细2行序保持相同
        /// </summary>
        public void AddNewRow2()
        {
            // GroupID equals the row's position in DetailEntry2, so the first row is group 0 and
            // the second is group 1, which matches how AutoAccess indexes them.
            int groupID = DetailEntry2.Count;

            Test140403DetailEntry2 entry = new Test140403DetailEntry2()
            {
                GroupID = groupID,
                RefreshData = RefreshData
            };

            DetailEntry2.Add(entry);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
