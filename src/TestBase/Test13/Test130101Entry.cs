/*
 * Holds a textile tensile test made of a clamp type, per-specimen rows in DetailEntry and
 * per-group summary rows in DetailEntry2. AddNewRow numbers specimen rows in groups of five, and
 * AddNewRow2 appends summary rows indexed by group. When PClamType changes, OnValueChangedCals
 * pushes the new type to every specimen row and clears the inputs that type does not use. It then
 * asks the view to rebuild its columns. AutoAccess reduces the specimen values of groups 0 and 1
 * to averages and the results of TestCalculate.AutoS and AutoCv on the matching summary rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using System.Timers;
namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 纺织品和机织物拉伸性能测定试验
    /// </summary>
    [Serializable]
    public class Test130101Entry : BaseEntry
    {
        private string _testserialid;
        /// <summary>
        /// 测试序列ID
        /// </summary>
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        /// <summary>
        /// 夹样方式
        /// </summary>
        private string _clamtype = "非纺织品、高密织物";
        /// <summary>
        /// ClamType and PClamType share one field; only PClamType raises OnPropertyChanged, so
        /// setting ClamType changes the value silently.
        /// </summary>
        public string ClamType { get { return _clamtype; } set { _clamtype = value; } }
        public string PClamType
        {
            get { return _clamtype; }
            set
            {
                _clamtype = value;
                this.OnPropertyChanged("PClamType");
            }
        }


        /// <summary>
        /// Specimen rows; their GroupID and TestSerial are assigned by AddNewRow.
        /// </summary>
        private List<Test130101DetailEntry> detailEntry;
        public List<Test130101DetailEntry> DetailEntry { get { return detailEntry; } set { detailEntry = value; } }
        /// <summary>
        /// Summary rows; AutoAccess needs entries at indices 0 and 1, and AddNewRow2 sets each
        /// row's GroupID to its index.
        /// </summary>
        private List<Test130101DetailEntry2> detailEntry2;
        public List<Test130101DetailEntry2> DetailEntry2 { get { return detailEntry2; } set { detailEntry2 = value; } }

        /// <summary>
        /// Both lists start empty rather than null, so Count, Add and the foreach over DetailEntry
        /// work on a fresh entry.
        /// </summary>
        public Test130101Entry()
        {
            detailEntry = new List<Test130101DetailEntry>();
            detailEntry2 = new List<Test130101DetailEntry2>();
        }

        /// <summary>
        /// Either callback may be null; each use checks first.
        /// </summary>
        public Test130101Entry(Action refreshData, Action setColumns)
            :this()
        {
          
            this.RefreshData = refreshData;
            this.SetColumns = setColumns;
        }
        /// <summary>
        /// NonSerialized keeps the delegate out of the serialized entry; it is invoked once all
        /// rows have taken a new clamp type.
        /// </summary>
        [NonSerialized]
        private Action SetColumns;


        /// <summary>
        /// Only PClamType is handled; this override calls neither the base method nor RefreshData,
        /// so other property names do nothing here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName=="PClamType")
                {
                    foreach (var item in DetailEntry)
                    {
                        item.PClamType = PClamType;
                        // With the default clamp type, PSmplTensUnits1m and PTestTensUnits are
                        // cleared; any other type clears PWidth instead.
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
                    // Runs after every row is updated, so the rebuilt columns see rows that
                    // already match the new type.
                    if (SetColumns != null)
                    {
                        SetColumns.Invoke();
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
        /// Covers groups 0 and 1 only and needs DetailEntry2 to hold at least two rows, or indexing
        /// throws. For each of five measures it collects that group's non-null values; an empty
        /// list clears the average and both statistics.
        /// </summary>
        public void AutoAccess()
        {
 
            List<decimal> tempList = new List<decimal>();
            decimal? tempValue;
            for (int i = 0; i < 2; i++)
            {
                //伸长率
                tempList = DetailEntry.Where(o => o.ElonRate.HasValue && o.GroupID == i).Select(o => o.ElonRate.Value).ToList();
                if (tempList.Count == 0)
                {
                    DetailEntry2[i].AvgElonRate = null;
                    DetailEntry2[i].SElonRate = null;
                    DetailEntry2[i].CvElonRate = null;
                }
                else
                {
                    // The elongation average is rounded with RoundNumeric and argument 1; the
                    // force and strength averages below use RoundNumricEffective with 3.
                    DetailEntry2[i].AvgElonRate = DataConvert.RoundNumeric(
                        Convert.ToDecimal(TestCalculate.AutoAvg(tempList))
                        , 1);
                    tempValue = TestCalculate.AutoS(tempList);
                    // Each statistic depends on the one before it: S is kept only when the average
                    // exists, and Cv only when S exists, so a null from AutoS also leaves Cv null.
                    DetailEntry2[i].SElonRate = tempValue.HasValue && DetailEntry2[i].AvgElonRate.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                    tempValue = TestCalculate.AutoCv(tempList);
                    DetailEntry2[i].CvElonRate = tempValue.HasValue && DetailEntry2[i].SElonRate.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                }


                //10%实际力值
                tempList = DetailEntry.Where(o => o.F10.HasValue && o.GroupID == i).Select(o => o.F10.Value).ToList();
                if (tempList.Count == 0)
                {
                    DetailEntry2[i].AvgF10 = null;
                    DetailEntry2[i].SF10 = null;
                    DetailEntry2[i].CvF10 = null;
                }
                else
                {
                    // F10 follows the elongation pattern; only the rounding of the average
                    // differs.
                    DetailEntry2[i].AvgF10 = DataConvert.RoundNumricEffective(
                        Convert.ToDecimal(TestCalculate.AutoAvg(tempList))
                        , 3);
                    tempValue = TestCalculate.AutoS(tempList);
                    DetailEntry2[i].SF10 = tempValue.HasValue && DetailEntry2[i].AvgF10.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                    tempValue = TestCalculate.AutoCv(tempList);
                    DetailEntry2[i].CvF10 = tempValue.HasValue && DetailEntry2[i].SF10.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                }

                //2%实际力值
                tempList = DetailEntry.Where(o => o.F2.HasValue && o.GroupID == i).Select(o => o.F2.Value).ToList();
                if (tempList.Count == 0)
                {
                    DetailEntry2[i].AvgF2 = null;
                    DetailEntry2[i].SF2 = null;
                    DetailEntry2[i].CvF2 = null;
                }
                else
                {
                    DetailEntry2[i].AvgF2 = DataConvert.RoundNumricEffective(
                        Convert.ToDecimal(TestCalculate.AutoAvg(tempList))
                        , 3);
                    tempValue = TestCalculate.AutoS(tempList);
                    DetailEntry2[i].SF2 = tempValue.HasValue && DetailEntry2[i].AvgF2.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                    tempValue = TestCalculate.AutoCv(tempList);
                    DetailEntry2[i].CvF2 = tempValue.HasValue && DetailEntry2[i].SF2.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                }

                //5%实际力值
                tempList = DetailEntry.Where(o => o.F5.HasValue && o.GroupID == i).Select(o => o.F5.Value).ToList();
                if (tempList.Count == 0)
                {
                    DetailEntry2[i].AvgF5 = null;
                    DetailEntry2[i].SF5 = null;
                    DetailEntry2[i].CvF5 = null;
                }
                else
                {

                    DetailEntry2[i].AvgF5 = DataConvert.RoundNumricEffective(
                        Convert.ToDecimal(TestCalculate.AutoAvg(tempList))
                        , 3);
                    tempValue = TestCalculate.AutoS(tempList);
                    DetailEntry2[i].SF5 = tempValue.HasValue && DetailEntry2[i].AvgF5.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                    tempValue = TestCalculate.AutoCv(tempList);
                    DetailEntry2[i].CvF5 = tempValue.HasValue && DetailEntry2[i].SF5.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                }


                //抗拉强度
                tempList = DetailEntry.Where(o => o.TensStrth.HasValue && o.GroupID == i).Select(o => o.TensStrth.Value).ToList();
                if (tempList.Count == 0)
                {
                    DetailEntry2[i].AvgTensStrth = null;
                    DetailEntry2[i].STensStrth = null;
                    DetailEntry2[i].CvTensStrth = null;
                }
                else
                {
                    // Tensile strength uses the same pattern; each block reassigns tempList, so no
                    // values carry over between measures.
                    DetailEntry2[i].AvgTensStrth = DataConvert.RoundNumricEffective(
                        Convert.ToDecimal(TestCalculate.AutoAvg(tempList))
                        , 3);
                    tempValue = TestCalculate.AutoS(tempList);
                    DetailEntry2[i].STensStrth = tempValue.HasValue && DetailEntry2[i].AvgTensStrth.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                    tempValue = TestCalculate.AutoCv(tempList);
                    DetailEntry2[i].CvTensStrth = tempValue.HasValue && DetailEntry2[i].STensStrth.HasValue
                        ? DataConvert.RoundNumeric(tempValue.Value, 1) : null;
                }


            }

        }



        public void AddNewRow()
        {
            // Example: with 7 existing rows, the new row gets GroupID 1 and TestSerial 3. Rows 1–5
            // form group 0 and rows 6–10 form group 1; an eleventh row opens group 2, which
            // AutoAccess does not read.
            int groupID = this.DetailEntry.Count / 5;
            int testSerial = this.DetailEntry.Count % 5 + 1;

            Test130101DetailEntry entry = new Test130101DetailEntry();
            entry.GroupID = groupID;
            entry.TestSerial = testSerial;
            // The row takes the clamp type and the same refresh callback, so changes inside it can
            // refresh the view this entry uses.
            entry.ClamType = ClamType;
            entry.RefreshData = this.RefreshData;
            DetailEntry.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }


        public void AddNewRow2()
        {
            // GroupID equals the row's index, so the first two rows match the indices AutoAccess
            // writes to.
            int groupID = DetailEntry2.Count;
            Test130101DetailEntry2 entry = new Test130101DetailEntry2();
            entry.GroupID = groupID;
            entry.RefreshData = this.RefreshData;
            DetailEntry2.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }


        /// <summary>
        /// 10 equals two groups of five specimen rows as AddNewRow numbers them; 2 equals the
        /// summary rows AutoAccess fills.
        /// </summary>
        public const int DETAIL1_COUNT = 10;
        public const int DETAIL2_COUNT = 2;

    }
}
