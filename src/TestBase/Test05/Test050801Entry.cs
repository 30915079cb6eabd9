/*
 * Holds one specimen's water-permeability result and up to 14 detail rows, and derives an
 * S-prefixed grade from them. AddNewRow numbers each new row, passes it the shared RefreshData
 * callback and subscribes this entry's GetGrade to the row's GetGrade, so a row can ask the parent
 * to regrade. GetGrade scans the rows in order and writes the grade text through
 * PPermResistanceGradeStr, whose setter also parses the number into PermResistanceGrade.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050801Entry : BaseEntry
    {
        /// <summary>
        /// Upper bound on rows; AddNewRow ignores calls once 14 rows exist.
        /// </summary>
        private const int DETAIL_COUNT = 14;
        /// <summary>
        /// MAXPERMCOUNT is the minimum count of cells equal to HAS that selects the formula and S11
        /// branches. MAXPERM times 0.1 gives 1.2, the same threshold as MAXPWATER, and LIMITPERM is
        /// the grade used at exactly that threshold.
        /// </summary>
        public const int MAXPERMCOUNT = 3;
        public const string PREFIX = "S";
        public const string HAS = "有";
        public const int MAXPERM = 12;
        public const int LIMITPERM = 11;
        /// <summary>
        /// GetPerm maps a water value x to x*10-1; for x = 0.8 that is 8 - 1 = 7, which gives grade
        /// S7 after whole-number rounding.
        /// </summary>
        public const decimal MAXPWATER = 1.2m;
        /// <summary>
        /// 等级评定的参数x值，计算x值乘以10减1
        /// </summary>
        public static Func<decimal, decimal> GetPerm = x => x * 10 - 1;


        private string _testserialid;
        /// <summary>
        /// 试样编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private decimal? _permresistancegrade;
        /// <summary>
        /// 水渗透等级
        /// </summary>
        public decimal? PermResistanceGrade
        {
            get { return _permresistancegrade; }
            set { _permresistancegrade = value; }
        }

        private string _permresistancegradestr;
        /// <summary>
        /// 水渗透等级
        /// </summary>
        public string PermResistanceGradeStr
        {
            get { return _permresistancegradestr; }
            set { _permresistancegradestr = value; }
        }
        /// <summary>
        /// 渗水等级说明
        /// </summary>
        public string PPermResistanceGradeStr
        {
            get { return _permresistancegradestr; }
            set
            {
                _permresistancegradestr = value;
                // The pattern accepts one or more s or S letters followed by a positive integer
                // without leading zeros, such as S11 or s7; every s and S is stripped and the rest
                // is converted. S0, an empty string or any other text leaves PermResistanceGrade
                // null, and a null value would make Match throw.
                var n = new System.Text.RegularExpressions.Regex(@"^[sS]+[1-9]\d*$");
                if (n.Match(_permresistancegradestr).Success)
                {
                    PermResistanceGrade = Convert.ToDecimal(_permresistancegradestr.Replace("s", "").Replace("S", ""));
                }
                else
                {
                    PermResistanceGrade = null;
                }
            }
        }


        private List<Test050801DetailEntry> detailEntry;
        public List<Test050801DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        public Test050801Entry()
        {
            this.detailEntry = new List<Test050801DetailEntry>();
        }

        /// <summary>
        /// Stores the callback in RefreshData before any row exists, so AddNewRow can hand it to
        /// each row.
        /// </summary>
        public Test050801Entry(Action refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        /// <summary>
        /// 获取渗水等级
        /// </summary>
        public void GetGrade()
        {
            // Rows without PpWater are skipped. For every other row, the HAS marks in PPerm1 to
            // PPerm6 are counted, and the first matching rule sets the grade and returns, so later
            // rows are ignored. A row with fewer than 3 marks and water below 1.2 matches nothing,
            // and the scan moves on. If no row matches, the grade text becomes empty and
            // PermResistanceGrade null. Example: 4 marks and 0.85 give 7.5 before rounding; 2
            // marks and 1.2 give S12.
            int permCount;
            foreach (Test050801DetailEntry item in this.DetailEntry)
            {
                permCount = 0;//重置个数
                if (item.PpWater != null)
                {
                    if (item.PPerm1 == Test050801Entry.HAS)
                    {
                        permCount++;
                    }
                    if (item.PPerm2 == Test050801Entry.HAS)
                    {
                        permCount++;
                    }
                    if (item.PPerm3 == Test050801Entry.HAS)
                    {
                        permCount++;
                    }
                    if (item.PPerm4 == Test050801Entry.HAS)
                    {
                        permCount++;
                    }
                    if (item.PPerm5 == Test050801Entry.HAS)
                    {
                        permCount++;
                    }
                    if (item.PPerm6 == Test050801Entry.HAS)
                    {
                        permCount++;
                    }
                    /*
                    * 渗水等级说明
                    1、个数大于等于3时
                    （1）小于1.2  S=（x*10-1）四舍五入，注：x单位为ml，S为整数
                    （2）等于1.2 S=11
                    2、个数小于3时
                    （1）等于1.2 S=12
                    （2）大于1.2 S=12
                    */
                    if (permCount >= Test050801Entry.MAXPERMCOUNT && item.PpWater < Test050801Entry.MAXPWATER)
                    {
                        this.PPermResistanceGradeStr = PREFIX + DataConvert.RoundNumeric(GetPerm(item.PpWater.Value), 0).ToString();
                        return;
                    }
                    else if (permCount >= Test050801Entry.MAXPERMCOUNT && item.PpWater == Test050801Entry.MAXPERM * 0.1m)
                    {
                        this.PPermResistanceGradeStr = PREFIX + Test050801Entry.LIMITPERM.ToString();
                        return;
                    }
                    else if (permCount < Test050801Entry.MAXPERMCOUNT && item.PpWater == Test050801Entry.MAXPERM * 0.1m)
                    {
                        this.PPermResistanceGradeStr = PREFIX + Test050801Entry.MAXPERM.ToString();
                        return;
                    }
                    else if (item.PpWater > Test050801Entry.MAXPERM * 0.1m)
                    {
                        this.PPermResistanceGradeStr = PREFIX + Test050801Entry.MAXPERM.ToString();
                        return;
                    }
                }
            }
            this.PPermResistanceGradeStr = string.Empty;
        }

        public void AddNewRow()
        {
            // At 14 rows the call returns without creating a row or refreshing.
            if (this.DetailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }
            Test050801DetailEntry detail = new Test050801DetailEntry();
            // Serials are 1-based: the first row gets 1, and each later row gets the current count
            // plus one.
            detail.TestSerial = this.DetailEntry.Count + 1;
            // Only rows created here are wired to GetGrade and RefreshData; rows added to
            // DetailEntry directly are not.
            detail.GetGrade += this.GetGrade;
            detail.RefreshData = this.RefreshData;
            this.DetailEntry.Add(detail);
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
    }
}
