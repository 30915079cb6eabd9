/*
 * Collects up to two detail rows of an asphalt content test and keeps the averages of their
 * asphalt content and oil-stone ratio. AddNewRow gives each row the parent's TestSerialID, formula
 * and RefreshData/RefreshMsg callbacks. It also subscribes the parent's AutoAvgAsphCont and
 * AutoAvgOilStoneRatio to the row's events, so a row can trigger recomputation of the averages,
 * rounded to two decimals. Setting TestSerialID fills in blank row ids. Setting CalcFormula or
 * PCalcFormula pushes the formula into each row's PCalcFormula. The P-prefixed properties read and
 * write the same fields as their plain twins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090502Entry : BaseEntry
    {
        private const string MSG1 = "变异系数＞20%，请追加试验";
        /// <summary>
        /// The three formula names are also the non-blank entries of CalcFormulaList.
        /// </summary>
        public const string FormulaName1 = "软件默认公式";
        public const string FormulaName2 = "北京航天航宇型号JTRS-8SP设备公式";
        public const string FormulaName3 = "北京航天航宇型号HYRS-6设备公式";
        /// <summary>
        /// AddNewRow refuses to add beyond this count.
        /// </summary>
        public const int Detail_count = 2;
        /// <summary>
        /// Static cache shared by every instance. It is built on the first read of CalcFormulaList.
        /// </summary>
        private static List<string> calcFormulaList = null;

        /// <summary>
        /// Not serialized, so after deserialization these callbacks are null until they are
        /// assigned again.
        /// </summary>
        [NonSerialized]
        public Test090502EntryRefreshData RefreshData;
        [NonSerialized]
        public Test090502EntryShowAvgMessage RefreshMsg;
        private String _testserialid;
        private String _calcformula;
        private Decimal? _avgasphcont;
        private Decimal? _avgoilstoneratio;

        private List<Test090502DetailEntry> detailEntry;

        public Test090502Entry() :base()
        {
            // Starts with an empty list so AddNewRow and the propagation loops can run right after
            // construction. The DetailEntry setter can still replace the list.
            detailEntry = new List<Test090502DetailEntry>();
        }

        public Test090502Entry(Test090502EntryRefreshData refreshData,Test090502EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        /// <summary>
        /// 试验标识
        /// </summary>
        public String TestSerialID
        {
            get { return _testserialid; }
            // Assigning the id also copies it into rows whose TestSerialID is null or empty. Rows
            // that already have an id keep it.
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        public String CalcFormula
        {
            get { return _calcformula; }
            // Calls SetPCalcFormula, so each row receives the value through its PCalcFormula
            // property rather than CalcFormula.
            set { _calcformula = value; SetPCalcFormula(); }
        }



        /// <summary>
        /// 平均沥青含量
        /// </summary>
        public Decimal? AvgAsphCont
        {
            get { return _avgasphcont; }
            set { _avgasphcont = value; }
        }

        /// <summary>
        /// 平均油石比
        /// </summary>
        public Decimal? AvgOilStoneRatio
        {
            get { return _avgoilstoneratio; }
            set { _avgoilstoneratio = value; }
        }


        #region && Proerpty

        /// <summary>
        /// Built lazily and returned as the same mutable list on every call. The first element is
        /// String.Empty, which gives a blank choice before the three named formulas.
        /// </summary>
        public static List<string> CalcFormulaList
        {
            get
            {
                if (calcFormulaList==null)
                {
                    calcFormulaList = new List<string>();

                    calcFormulaList.Add(String.Empty);
                    calcFormulaList.Add(Test090502Entry.FormulaName1);
                    calcFormulaList.Add(Test090502Entry.FormulaName2);
                    calcFormulaList.Add(Test090502Entry.FormulaName3);
                }

                return calcFormulaList;
            }
        }

        /// <summary>
        /// Shares _calcformula with CalcFormula and propagates to rows in the same way.
        /// </summary>
        public String PCalcFormula
        {
            get { return _calcformula; }
            set { _calcformula = value; SetPCalcFormula();}
        }

        public Decimal? PAvgAsphCont
        {
            get { return _avgasphcont; }
            set { _avgasphcont = value; }
        }

        public Decimal? PAvgOilStoneRatio
        {
            get { return _avgoilstoneratio; }
            set { _avgoilstoneratio = value; }
        }

        public List<Test090502DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #endregion

        public void AddNewRow()
        {
            // Returns silently once two rows exist, with no refresh.
            if (DetailEntry.Count >= Test090502Entry.Detail_count)
            {
                return;
            }

            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            Int32 testserial = 1;
            while (this.DetailEntry.Any(item => item.TestSerial == testserial))
            {
                testserial++;
            }

            // The row's own CalcFormula is set, not PCalcFormula, so the value is copied into the
            // row.
            Test090502DetailEntry detail = new Test090502DetailEntry();
            detail.TestSerialID = TestSerialID;
            detail.TestSerial = testserial;
            detail.CalcFormula = CalcFormula;
            detail.RefreshData = RefreshData;
            detail.RefreshMsg = RefreshMsg;
            // The parent's handlers are attached once per row. That lets any row's change
            // recompute averages over all rows.
            detail.AutoAvgAsphCont += AutoAvgAsphCont;
            detail.AutoAvgOilStoneRatio += AutoAvgOilStoneRatio;

            DetailEntry.Add(detail);

            // Fires only after the row is in the list, so a refresh sees it.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Drops every row whose IsNullEntry is true, then refreshes. The averages are not
        /// recomputed here.
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates over a ToList copy, because removing from the list while enumerating it
            // directly would throw InvalidOperationException.
            foreach (Test090502DetailEntry item in this.DetailEntry.ToList())
            {
                if (item.IsNullEntry == true)
                {
                    DetailEntry.Remove(item);
                }
            }

            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        ///<summary>自动填充明细试验标识</summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Walks the field, not the property. A null list throws, and the exception is
                // logged and rethrown.
                foreach (Test090502DetailEntry item in detailEntry)
                {
                    if (String.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }

            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        ///<summary>计算公式</summary>
        private void SetCalcFormula()
        {
            try
            {
                foreach (Test090502DetailEntry item in DetailEntry)
                {
                    item.CalcFormula = CalcFormula;
                }

            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        ///<summary>计算公式</summary>
        private void SetPCalcFormula()
        {
            try
            {
                foreach (Test090502DetailEntry item in DetailEntry)
                {
                    item.PCalcFormula = CalcFormula;
                }

            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        ///<summary>计算平均沥青含量</summary>
        private void AutoAvgAsphCont()
        {
            try
            {
                if (this.DetailEntry == null)
                {
                    AvgAsphCont = null;
                    return;
                }

                List<decimal> list = DetailEntry.Where(item => item.PAsphCont.HasValue == true).Select(item => item.PAsphCont.Value).ToList();

                Decimal? avg = Utlity.TestCalculate.AutoAvg(list);

                if (avg == null)
                {
                    AvgAsphCont = null;
                }
                else
                {
                    AvgAsphCont = avg.Value.RoundNumeric(2);
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        ///<summary>计算平均油石比</summary>
        private void AutoAvgOilStoneRatio()
        {
            try
            {
                if (this.DetailEntry == null)
                {
                    AvgOilStoneRatio = null;
                    return;
                }

                List<decimal> list = DetailEntry.Where(item => item.POilStoneRatio.HasValue == true).Select(item => item.POilStoneRatio.Value).ToList();

                Decimal? avg = Utlity.TestCalculate.AutoAvg(list);

                if (avg == null)
                {
                    AvgOilStoneRatio = null;
                }
                else
                {
                    AvgOilStoneRatio = avg.Value.RoundNumeric(2);
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
