/*
 * Needle and flaky particle content test, with each row's calculation driven from the parent.
 * Assigning DataList attaches CalcDetail to each detail's thisCalc delegate, so a detail row can
 * invoke the parent's calculation. CalcDetail turns each mass pair into a percentage and averages
 * the results. When TestMethod is true it also uses a third run, checks the first two for excess
 * difference, sets OverProofInfo and calls the RefreshGrid callback.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 针片状颗粒含量试验
    /// </summary>
    /// 
    [Serializable]
    public class Test020201Entry : BaseEntry
    {
       
        /// <summary>
        /// Defaults to false, the two-run path. Changing it does not by itself recompute existing
        /// rows.
        /// </summary>
        public bool TestMethod
        {
            get
            {
                return _testmethod;
            }
            set
            {
                _testmethod = value;
            }
        }

        private const string OverInfo = "两次结果超差，请追加一次试验！";

        /// <summary>
        /// Excluded from serialization, so it is null after deserializing or when the parameterless
        /// constructor is used.
        /// </summary>
        [NonSerialized]
        public Test020201EntryRefreshGrid RefreshGrid;

        private List<Test020201DetailEntry> _list;
        private Boolean _overproof;

        public bool OverProof
        {
            get { return _overproof; }
            set { _overproof = value; }
        }

        /// <summary>
        /// The value must not be null, because the setter iterates it. Only rows present at
        /// assignment are wired to CalcDetail; rows added to the list later are not.
        /// </summary>
        public List<Test020201DetailEntry> DataList 
        {
            set 
            {
                _list = value;
                foreach (var item in _list)
                {
                    item.thisCalc = new Test020201DetailEntry.Calcs(CalcDetail);
                }
            }
            get
            {
                return _list;
            }
        }

        /// <summary>
        /// Returns arg1 as a percentage of arg2, rounded to one decimal: 12.34 and 250 give 4.936,
        /// rounded to 4.9. Returns null when either value is missing or arg2 is zero, which avoids
        /// division by zero.
        /// </summary>
        Func<decimal?, decimal?, decimal?> GetSingleCont = (arg1, arg2) =>
        {
            if (arg1.HasValue && arg2.HasValue && arg2 != 0)
            {
                return DataConvert.RoundNumeric(arg1.Value * 100 / arg2.Value,1);
            }
            return null;
        };


        private bool _testmethod = false;
        public Test020201Entry()
        {
            DataList = new List<Test020201DetailEntry>();
        }

        public Test020201Entry(Test020201EntryRefreshGrid refreshGrid)
            : this()
        {
            this.RefreshGrid = refreshGrid;
        }

        private void CalcDetail(Test020201DetailEntry entry)
        {
            entry.NeedleFlakyGrainCont1 = GetSingleCont(entry.mNeedleFlakyGrain1, entry.mSmpl1);
            entry.NeedleFlakyGrainCont2 = GetSingleCont(entry.mNeedleFlakyGrain2, entry.mSmpl2);
            if (TestMethod)
            {
                entry.NeedleFlakyGrainCont3 = GetSingleCont(entry.mNeedleFlakyGrain3, entry.mSmpl3);

                // Over tolerance only blocks the average while the third run is empty. Once the
                // third run has a value, the average of all three is used and the message is
                // cleared.
                if (IsOverProof(entry.NeedleFlakyGrainCont1, entry.NeedleFlakyGrainCont2) 
                    && entry.NeedleFlakyGrainCont3 == null)
                {
                    OverProofInfo = OverInfo;

                    //如果超差去均值
                    entry.AvgNeedleFlakyGrainCont = null;
                }
                else
                {
                    OverProofInfo = string.Empty;
                    entry.AvgNeedleFlakyGrainCont = GetAveCont(entry.NeedleFlakyGrainCont1, entry.NeedleFlakyGrainCont2, entry.NeedleFlakyGrainCont3);
                    
                }
                // Only this branch refreshes the grid.
                if (RefreshGrid != null)
                {
                    RefreshGrid();
                }
            }
            else
            {
                // The two-run path never touches OverProofInfo or RefreshGrid, and the third slot
                // is passed as null.
                entry.AvgNeedleFlakyGrainCont = GetAveCont(entry.NeedleFlakyGrainCont1, entry.NeedleFlakyGrainCont2,null);
            }

        }

        /// <summary>
        /// 计算平均含量
        /// </summary>
        /// <param name="cont1"></param>
        /// <param name="cont2"></param>
        /// <param name="cont3"></param>
        /// <returns></returns>
        private decimal? GetAveCont(decimal? cont1, decimal? cont2, decimal? cont3)
        {
            var avg = TestCalculate.GetAve(new List<decimal?>() { cont1,cont2,cont3});
            if (avg != null)
            {
                return DataConvert.RoundNumeric(avg.Value, 1);
            }
            return null;
        }

        /// <summary>
        /// True when both values exist and their difference exceeds 20% of their mean. For example,
        /// 10.0 and 12.5 differ by 2.5 against 0.2 × 11.25 = 2.25, so the result is true; 10 and 12
        /// differ by 2 against 2.2, so it is false. The comparison is strict, and a missing value
        /// never counts as over.
        /// </summary>
        private bool IsOverProof(decimal? cont1, decimal? cont2)
        {
            if (cont1.HasValue && cont2.HasValue)
            {
                var a = cont1.Value;
                var b = cont2.Value;
                var dif = Math.Abs(a - b);

                var ave = (a + b)/2;

                if (dif > ave*(decimal)0.2)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
