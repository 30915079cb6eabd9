/*
 * Keeps the cube detail rows of one test group and their average AvgCmprStrth. The row count
 * depends on GroupID: 6 for Indistinct, L1D and L2D, 4 for L1S and L2S, and 0 otherwise. Setting
 * CubeDetailList pads the list to that count, fills each row's missing serial ID, group and
 * position, and subscribes to its CmprStrthChanged event. On each row change, the
 * Indistinct/L1D/L2D groups take a plain mean of the filled values. The L1S/L2S groups apply a
 * spread rule over three or four values and then raise CalCoefSoft and RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030101DetailEntry11 : BaseEntry
    {
        /// <summary>
        /// Row counts returned by GetDetailCount for each kind of group.
        /// </summary>
        private const int INDISTINCT_DETAIL_COUNT = 6;
        private const int DISTINCT_DETAIL_COUNT = 6;
        private const int SOFT_DETAIL_COUNT = 4;

        /// <summary>
        /// field: NonSerialized keeps subscribers out of the serialized state. The event is raised
        /// only for the L1S and L2S groups.
        /// </summary>
        [field: NonSerialized]
        public event Action CalCoefSoft;

        private int _testdata1id;
        private string _testserialid;
        private int? _groupid;
        private decimal? _avgcmprstrth;

        List<Test030101DetailEntry2> cubeDetailList;

        /// <summary>
        /// GroupID must be set before CubeDetailList, because the CubeDetailList setter calls
        /// InitAllCubeDetails, which reads GroupID to decide how many rows to create. TestSerialID
        /// is still null at this point, so padded rows receive their ID later from the TestSerialID
        /// setter.
        /// </summary>
        public Test030101DetailEntry11(int? iGroupID)
        {
            GroupID = iGroupID;
            CubeDetailList = new List<Test030101DetailEntry2>();
        }

        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }

        public String TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                // Only rows with an empty TestSerialID receive the new value; rows that already
                // carry one keep it.
                InitDetailTestSerialID();
            }
        }

        public Int32? GroupID
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }

        public Decimal? AvgCmprStrth
        {
            get
            {
                return _avgcmprstrth;
            }
            set
            {
                _avgcmprstrth = value;
            }
        }

        /// <summary>
        /// Alias of AvgCmprStrth on the same field; neither setter raises OnPropertyChanged.
        /// </summary>
        public Decimal? PAvgCmprStrth
        {
            get
            {
                return _avgcmprstrth;
            }
            set
            {
                _avgcmprstrth = value;
            }
        }

        public List<Test030101DetailEntry2> CubeDetailList
        {
            get
            {
                return cubeDetailList;
            }
            set
            {
                cubeDetailList = value;
                // Every assignment pads and wires up the new list, so a list loaded from elsewhere
                // still ends with the group's row count and event subscriptions.
                InitAllCubeDetails();
            }
        }


        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in CubeDetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception oe)
            {
                Utlity.LogManage.GetInstance().WriteError(oe.Message + "\n" + oe.StackTrace);
                throw oe;

            }
        }

        private int GetDetailCount()
        {
            // A null or unlisted GroupID falls through to the default and yields 0, so no rows are
            // padded.
            switch (GroupID)
            {
                case (int)GroupEnum.Indistinct:
                    return INDISTINCT_DETAIL_COUNT;

                case (int)GroupEnum.L1D:
                    return DISTINCT_DETAIL_COUNT;

                case (int)GroupEnum.L2D:
                    return DISTINCT_DETAIL_COUNT;

                case (int)GroupEnum.L1S:
                    return SOFT_DETAIL_COUNT;

                case (int)GroupEnum.L2S:
                    return SOFT_DETAIL_COUNT;

                default:
                    break;
            }
            return 0;
        }
        private void InitAllCubeDetails()
        {
            try
            {
                // This count is negative when the list already holds more rows than the group
                // needs; the loop then adds nothing and removes nothing. Example: L1S with 1 row
                // gives 4 − 1 = 3 new rows.
                int createCount = GetDetailCount() - CubeDetailList.Count;
                for (int i = 0; i < createCount; i++)
                {
                    CubeDetailList.Add(new Test030101DetailEntry2());
                }
                foreach (var item in CubeDetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                    if (!item.GroupID.HasValue)
                    {
                        item.GroupID = GroupID;
                    }
                    if (!item.TestSerial.HasValue)
                    {
                        // Position is 1-based, so the third row gets TestSerial 3; rows that
                        // already have a value keep it.
                        item.TestSerial = CubeDetailList.IndexOf(item) + 1;
                    }
                    // Every row, whether new or loaded, reports its changes to
                    // item_CmprStrthChanged.
                    item.CmprStrthChanged += new Action(item_CmprStrthChanged);
                }
            }
            catch (Exception oe)
            {
                Utlity.LogManage.GetInstance().WriteError(oe.Message + "\n" + oe.StackTrace);
                throw oe;

            }
        }

        void item_CmprStrthChanged()
        {
            // The two group sets do not overlap, so at most one branch runs. For a null or
            // unlisted GroupID neither runs, and AvgCmprStrth is left as it was.
            if (GroupID == (int)GroupEnum.Indistinct || GroupID == (int)GroupEnum.L1D || GroupID == (int)GroupEnum.L2D)
            {
                AutoCmprAvgCmprStrth();
            }
            if (GroupID == (int)GroupEnum.L1S || GroupID == (int)GroupEnum.L2S)
            {
                AutoSoftAvgCmprStrth();
                if (null != CalCoefSoft)
                {
                    CalCoefSoft();

                }
                // For the other three groups, RefreshData is raised inside AutoCmprAvgCmprStrth
                // instead.
                if (null != RefreshData)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Needs at least four rows. Padding through CubeDetailList provides exactly four for L1S
        /// and L2S.
        /// </summary>
        private void AutoSoftAvgCmprStrth()
        {
            Decimal? l1 = CubeDetailList[0].CmprStrth;
            Decimal? l2 = CubeDetailList[1].CmprStrth;
            Decimal? l3 = CubeDetailList[2].CmprStrth;
            Decimal? l4 = CubeDetailList[3].CmprStrth;

            // The first three values are all required; the fourth is read only when their spread
            // is too wide.
            if (!l1.HasValue || !l2.HasValue || !l3.HasValue)
            {
                AvgCmprStrth = null;
            }
            else
            {
                decimal tempAvg = (l1.Value + l2.Value + l3.Value) / 3;
                List<decimal> list1 = new List<decimal>() { l1.Value, l2.Value, l3.Value };
                list1 = list1.OrderBy<decimal, decimal>(item => item).ToList();
                // The spread is max minus min of the first three values, and it is accepted when
                // it is at most 20% of their mean. Example: 30, 32 and 34 give a mean of 32 and a
                // spread of 4 ≤ 6.4, so the result is RoundNumeric(32, 1).
                decimal diff = Math.Abs(list1[2] - list1[0]);
                decimal tempData = tempAvg * 0.2m;
                if (diff <= tempData)
                {
                    AvgCmprStrth = Utlity.DataConvert.RoundNumeric(tempAvg, 1);
                }
                else
                {
                    if (!l4.HasValue)
                    {
                        AvgCmprStrth = null;
                    }
                    else
                    {
                        // With a wide spread, all four values are averaged and the one farthest
                        // from that average is dropped. Example: 20, 30, 40 and 32 average 30.5,
                        // with distances 10.5, 0.5, 9.5 and 1.5. The 20 is dropped, and (30 + 40 +
                        // 32) / 3 = 34 is rounded to 1 digit.
                        decimal tempAvg1 = (l1.Value + l2.Value + l3.Value + l4.Value) / 4;
                        List<Item> temp = new List<Item>();
                        temp.Add(new Item(l1.Value, Math.Abs(l1.Value - tempAvg1)));
                        temp.Add(new Item(l2.Value, Math.Abs(l2.Value - tempAvg1)));
                        temp.Add(new Item(l3.Value, Math.Abs(l3.Value - tempAvg1)));
                        temp.Add(new Item(l4.Value, Math.Abs(l4.Value - tempAvg1)));
                        // OrderBy is stable, so when two distances are equal the value earlier in
                        // row order sorts first.
                        List<Item> list4 = temp.OrderBy<Item, decimal>(item => item.Diff).ToList();

                        AvgCmprStrth = Utlity.DataConvert.RoundNumeric((list4[0].Value + list4[1].Value + list4[2].Value) / 3, 1);
                    }

                }
            }
        }

        /// <summary>
        /// Mean of every non-null CmprStrth in the list, however many rows are filled; null rows
        /// are skipped. Example: 30, 31 and four empty rows give 30.5.
        /// </summary>
        private void AutoCmprAvgCmprStrth()
        {
            int count = 0;
            decimal tempValue = 0;
            foreach (var item in CubeDetailList)
            {
                if (null != item && item.CmprStrth.HasValue)
                {
                    tempValue = tempValue + item.CmprStrth.Value;
                    count++;
                }
            }
            // With no values the average is cleared to null; RefreshData is raised in both
            // branches.
            if (count == 0)
            {
                AvgCmprStrth = null;
                if (null != RefreshData)
                {
                    RefreshData();
                }
            }
            else
            {
                AvgCmprStrth = Utlity.DataConvert.RoundNumeric(tempValue / count, 1);
                if (null != RefreshData)
                {
                    RefreshData();
                }
            }
        }
    }

    /// <summary>
    /// Pairs a value with its distance from the four-value mean so the values can be sorted by that
    /// distance.
    /// </summary>
    public class Item
    {
        decimal value;
        decimal diff;

        public Decimal Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public Decimal Diff
        {
            get { return diff; }
            set { this.diff = value; }
        }

        public Item(decimal value, decimal diff)
        {
            Value = value;
            Diff = diff;
        }
    }
}
