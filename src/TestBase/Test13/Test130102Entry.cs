/*
 * Holds one joint tensile test record and its list of Test130102DetailEntry rows, and derives the
 * header results from those rows. The plain and P-prefixed properties share the same backing
 * fields, so a write through either is seen by both; only PClamType raises a change notification.
 * OnValueChangedCals, when given "PClamType", pushes the type to every row, empties the fields the
 * type does not use and then calls SetColumns. AutoAccess recomputes the averaged joint strength,
 * S, Cv and joint efficiency from the rows, and AddNewRow appends a numbered row that shares the
 * refresh callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test130102Entry : BaseEntry
    {
        public const int DETAIL1_COUNT = 10;

        /// <summary>
        /// Kept out of serialization, so it is null after deserialization and after the
        /// parameterless constructor; each call site checks for null before invoking it.
        /// </summary>
        [NonSerialized]
        private Action SetColumns;

        private string _testserialid;

        /// <summary>
        /// New records start with this sample type, and OnValueChangedCals compares PClamType
        /// against the same literal, so the two must stay identical for the row-clearing branch to
        /// match.
        /// </summary>
        private string _clamtype = "土工织物或类似小孔结构材料";

        private decimal? _tensstrth;

        private decimal? _avgjoinstrth;

        private decimal? _s;

        private decimal? _cv;

        private decimal? _joineffi;
        
        private List<Test130102DetailEntry> detailEntry;

        public Test130102Entry()
        {
            // The row list exists from construction on; AutoAccess, AddNewRow and
            // OnValueChangedCals iterate or count it without a null check.
            detailEntry = new List<Test130102DetailEntry>();
        }

        public Test130102Entry(Action refreshData,Action setColumns)
            : this()
        {
            RefreshData = refreshData;
            SetColumns = setColumns;
        }

        #region 主表

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 试样类别
        /// </summary>
        public string ClamType 
        {
            get { return _clamtype; }
            set { _clamtype = value; }
        }

        /// <summary>
        /// 试样抗拉强度
        /// </summary>
        public decimal? TensStrth
        {
            get { return _tensstrth; }
            set { _tensstrth = value; }
        }
        /// <summary>
        /// 接头抗拉强度
        /// </summary>
        public decimal? AvgJoinStrth
        {
            get { return _avgjoinstrth; }
            set { _avgjoinstrth = value; }
        }
        /// <summary>
        /// 标准偏差
        /// </summary>
        public decimal? S
        {
            get { return _s; }
            set { _s = value; }
        }
        /// <summary>
        /// 变异系数
        /// </summary>
        public decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; }
        }
        /// <summary>
        /// 接头效率
        /// </summary>
        public decimal? JoinEffi
        {
            get { return _joineffi; }
            set { _joineffi = value; }
        }
        #endregion


        #region 供Intercation使用

        //实体均设置为允许为空，以供界面控制交互使用，保存数据时转采用TsetEntry获取数据，不从UI获取

        /// <summary>
        /// 试样类别
        /// </summary>
        public string PClamType
        {
            get { return _clamtype; }
            set { _clamtype = value; OnPropertyChanged("PClamType"); }
        }

        /// <summary>
        /// 试样抗拉强度
        /// </summary>
        public decimal? PTensStrth
        {
            get { return _tensstrth; }
            set { _tensstrth = value; }
        }
        /// <summary>
        /// 接头抗拉强度
        /// </summary>
        public decimal? PAvgJoinStrth
        {
            get { return _avgjoinstrth; }
            set { _avgjoinstrth = value; }
        }
        /// <summary>
        /// 标准偏差
        /// </summary>
        public decimal? PS
        {
            get { return _s; }
            set { _s = value; }
        }
        /// <summary>
        /// 变异系数
        /// </summary>
        public decimal? PCv
        {
            get { return _cv; }
            set { _cv = value; }
        }
        /// <summary>
        /// 接头效率
        /// </summary>
        public decimal? PJoinEffi
        {
            get { return _joineffi; }
            set { _joineffi = value; }
        }

        /// <summary>
        /// 从表
        /// </summary>
        public List<Test130102DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion


        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only a sample-type change is handled. Rows set to the default type have
                // PSmplTensUnits1m and PTestTensUnits cleared, and any other type clears PWidth
                // instead, so the fields of the other type are emptied.
                if (propertyName == "PClamType")
                {
                    foreach (var entry in DetailEntry)
                    {
                        entry.PClamType = PClamType;
                        if (PClamType == "土工织物或类似小孔结构材料")
                        {
                            entry.PSmplTensUnits1m = null;
                            entry.PTestTensUnits = null;
                        }
                        else
                        {
                            entry.PWidth = null;
                        }
                    }
                    // The callback runs only after every row is updated, so whatever it does sees
                    // rows that already carry the new type.
                    if (SetColumns != null)
                        SetColumns();
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then thrown again, so the caller
                // still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// A public delegate field, so the formula can be replaced per instance. A zero divisor
        /// throws, which is why AutoAccess checks TensStrth first. Example: 45 and 50 give 0.9 *
        /// 100 = 90.
        /// </summary>
        public Func<decimal, decimal, decimal> GetJoinEffi = (arg1, arg2) =>
        {
            return ((decimal)(arg1 / arg2)) * 100;
        };

        public void AutoAccess()
        {
            //接头抗拉强度 = 所有接头抗拉强度的均值。
            List<decimal> nums = (from o in DetailEntry
                                  where o.PJoinStrth != null 
                                  select o.PJoinStrth.Value).ToList();
            // Only rows with a PJoinStrth value count. With none, all four derived results are
            // cleared rather than left stale.
            if (nums.Count == 0)
            {
                AvgJoinStrth = null;
                S = null;
                Cv = null;
                JoinEffi = null;
            }
            else
            {
                AvgJoinStrth = DataConvert.RoundNumricEffective(Convert.ToDecimal(TestCalculate.AutoAvg(nums)), 3);
                //标准偏差 = 当接头抗拉强度非空的时候，所有接头抗拉强度的标准偏差
                var stemp = TestCalculate.AutoS(nums);
                // S is kept only when both the AutoS result and the rounded average exist, and Cv
                // below in turn needs S, so a missing S also clears Cv.
                S = stemp != null && AvgJoinStrth != null ? DataConvert.RoundNumeric(stemp.Value, 2) : (decimal?)null;

                //变异系数 = 当标准偏差非空的时候，所有接头抗拉强度的变异系数
                var cvtemp = TestCalculate.AutoCv(nums);
                Cv = cvtemp != null && S != null ? DataConvert.RoundNumeric(cvtemp.Value, 2) : (decimal?)null;
                //接头效率 = 接头抗拉强度 / 试样抗拉强度 * 100
                if (AvgJoinStrth != null && TensStrth != null && TensStrth.Value != 0)
                    JoinEffi = DataConvert.RoundNumeric(GetJoinEffi(AvgJoinStrth.Value, TensStrth.Value), 1);
                else
                    JoinEffi = null;
            }
        }
        /// <summary>
        /// 添加新的一行
        /// </summary>
        public void AddNewRow()
        {
            // Serial numbers are one-based and follow the current row count, e.g. a list of three
            // rows gives the new row 4. The row takes the sample type and refresh callback before
            // it is added, and the callback then runs once.
            int num = DetailEntry.Count + 1;
            Test130102DetailEntry entry = new Test130102DetailEntry();
            entry.TestSerial = num;
            entry.ClamType = ClamType;
            entry.RefreshData = RefreshData;
            DetailEntry.Add(entry);
            if (RefreshData != null)
                RefreshData();
        }
    }


}
