/*
 * Holds a pair of detail rows and derives a coefficient from them. Assigning DetailList, including
 * in the constructor, pads the list to two rows tagged with group ids 3 and 4. It also stamps the
 * serial id on rows lacking one and subscribes to each row's CalCoefSoft event. When a row raises
 * that event, CoefSoft is recalculated as the first row's AvgCmprStrth divided by the second
 * row's.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030101DetailEntry15 : BaseEntry
    {
        public Test030101DetailEntry15()
        {
            DetailList = new List<Test030101DetailEntry11>();
        }

        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        private Decimal? _coefsoft;
        public Decimal? CoefSoft
        {
            get { return _coefsoft; }
            set { _coefsoft = value; }
        }

        /// <summary>
        /// Uses the same backing field as CoefSoft and, unlike the P-prefixed properties elsewhere,
        /// raises no notification.
        /// </summary>
        public Decimal? PCoefSoft
        {
            get { return _coefsoft; }
            set { _coefsoft = value;  }
        }

        private List<Test030101DetailEntry11> detailList;
        public List<Test030101DetailEntry11> DetailList
        {
            get { return detailList; }
            set { detailList = value; InitAllDetails(); }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test030101DetailEntry11 item in this.DetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Maps the number of rows already present to the group id of the next row: 0 gives 3, 1
        /// gives 4, anything else gives null.
        /// </summary>
        private Int32? GetSoftGroupID(Int32 count)
        {
            if (count == 0)
            {
                return 3;
            }
            else if (count == 1)
            { 
                return 4;
            }

            return null;
        }

        private void InitAllDetails()
        { 
            try
            {
                // Example: a list with one row gives addcount 1 and adds a row with id 4; a list
                // with two or more rows gives addcount zero or less, so the loop adds nothing.
                int addcount = 2 - DetailList.Count;
                for (int i = 0; i < addcount; i++)
                { 
                    Int32? softId = GetSoftGroupID(DetailList.Count);
                    DetailList.Add(new Test030101DetailEntry11(softId));
                }

                foreach(var item in DetailList)
                { 
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }

                    item.CalCoefSoft += item_CalCoefSoft;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        void item_CalCoefSoft()
        {
            // Indexes 0 and 1 are present because assigning DetailList padded it to at least two
            // rows.
            var item1 = DetailList[0];
            var item2 = DetailList[1];

            // Example: averages 40 and 50 give 40 / 50 = 0.8, passed to RoundNumeric with 2
            // digits; a missing average or a zero second average clears CoefSoft.
            if (!item1.AvgCmprStrth.HasValue || !item2.AvgCmprStrth.HasValue || item2.AvgCmprStrth.Value == 0)
            {
                CoefSoft = null;
            }
            else
                CoefSoft = Utlity.DataConvert.RoundNumeric(item1.AvgCmprStrth.Value / item2.AvgCmprStrth.Value, 2);
        }
    }
}
