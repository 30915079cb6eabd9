/*
 * Holds a test record with two row lists: at most one row in DetailEntry and at most two in
 * DetailEntry2. The entry's specimen shape is copied to every DetailEntry2 row, through either
 * SpecShape or PSpecShape, and new rows start with it. Each DetailEntry2 row subscribes
 * AutoCoefFreezeThawing, which divides the first row's AvgCmprStrth by the second's and stores the
 * rounded ratio. Both AddNewRow methods hand the constructor's callbacks to every new row.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030201Entry : BaseEntry
    {
        //附录D  冻融劈裂试样
        public const int Detail_count = 1;
        //附录E  非冻融劈裂试样
        public const int Detail2_count = 2;

        /// <summary>
        /// NonSerialized, as is RefreshMsg, so both are null after deserialization. The RefreshData
        /// calls in this class check for null.
        /// </summary>
        [NonSerialized]
        public Test030201EntryRefreshData RefreshData;
        [NonSerialized]
        public Test030201EntryShowAvgMessage RefreshMsg;


        public Test030201Entry() {
            detailEntry = new List<Test030201DetailEntry>();
            detailEntry2 = new List<Test030201DetailEntry2>();
        }

        public Test030201Entry(Test030201EntryRefreshData refreshData, Test030201EntryShowAvgMessage refreshMsg) 
            : this() {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        private string _testserialid;
        public string TestSerialID {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private decimal? _coeffreezethawing;
        public decimal? CoefFreezeThawing {
            get { return _coeffreezethawing; }
            set { _coeffreezethawing = value; }
        }


        /// <summary>
        /// This setter copies the value into every DetailEntry2 row's SpecShape, which is the
        /// silent path. PSpecShape below copies through the rows' PSpecShape instead.
        /// </summary>
        private string _specshape;
        public string SpecShape {
            get { return _specshape; }
            set {
                _specshape = value;
                InitDetailSpecShape();
            }
        }





        /// <summary>
        /// Shares its field with CoefFreezeThawing and raises no change notification, even when
        /// AutoCoefFreezeThawing writes to it.
        /// </summary>
        public decimal? PCoefFreezeThawing {
            get { return _coeffreezethawing; }
            set { _coeffreezethawing = value; }
        }

        public string PSpecShape {
            get { return _specshape; }
            set {
                _specshape = value;
                InitDetailPSpecShape();
            }
        }
        /// <summary>
        /// Routes through PSpecShape, so rows receive the value via their PSpecShape setters.
        /// </summary>
        public void SetSpecShape(string value) {
            PSpecShape = value;
        }


        private List<Test030201DetailEntry> detailEntry;
        public List<Test030201DetailEntry> DetailEntry {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test030201DetailEntry2> detailEntry2;
        public List<Test030201DetailEntry2> DetailEntry2 {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }

        //冻融劈裂试样、非冻融劈裂试样试样特征
        private void InitDetailSpecShape() {
            try {
                // Only DetailEntry2 rows receive the shape. The DetailEntry row is not touched.
                foreach (Test030201DetailEntry2 o in detailEntry2) {
                    o.SpecShape = SpecShape;
                }
            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void InitDetailPSpecShape() {
            try {
                foreach (Test030201DetailEntry2 o in detailEntry2) {
                    o.PSpecShape = PSpecShape;
                }
            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }


        /// <summary>
        /// Returns the first argument divided by the second. Averages of 7.5 and 9.0 give
        /// 0.8333..., which is kept to 2 decimals as 0.83.
        /// </summary>
        private Func<decimal,decimal,decimal> GetCoefFreezeThawing = ( arg1,  arg2) => arg1 / arg2;

        /// <summary>
        /// This reads rows [0] and [1], and it clears the coefficient until both rows exist. A
        /// null average or a zero divisor clears the coefficient instead of dividing.
        /// </summary>
        private void AutoCoefFreezeThawing() {
            if (DetailEntry2.Count > 1
                && DetailEntry2[0].AvgCmprStrth != null && DetailEntry2[1].AvgCmprStrth != null
                && DetailEntry2[1].AvgCmprStrth != 0) {
                // Row order matters. The first appended row, with GroupID 1, is the numerator, and
                // the second, with GroupID 2, is the divisor.
                PCoefFreezeThawing = DataConvert.RoundNumeric(
                    GetCoefFreezeThawing(DetailEntry2[0].AvgCmprStrth.Value,
                    DetailEntry2[1].AvgCmprStrth.Value), 2);
            } else {
                PCoefFreezeThawing = null;
            }
        } 

        public void AddNewRow() {
            // Detail_count is 1, so a second call returns without adding a row or refreshing. This
            // row also gets no calculation handler.
            if (DetailEntry.Count >= Test030201Entry.Detail_count)
                return;

            Test030201DetailEntry entity = new Test030201DetailEntry() {
                TestSerialID = TestSerialID,
                RefreshData = RefreshData,
                RefreshMsg=RefreshMsg,
            };
            

            DetailEntry.Add(entity);

            if (RefreshData != null)
                RefreshData();
        }

        public void AddNewRow2() {
            if (DetailEntry2.Count >= Test030201Entry.Detail2_count)
                return;

            // GroupID is the 1-based position, so the two rows get 1 and 2.
            int detailCount = DetailEntry2.Count + 1;

            Test030201DetailEntry2 entity = new Test030201DetailEntry2 {
                GroupID = detailCount,
                TestSerialID = TestSerialID,
                SpecShape=SpecShape,
                RefreshData=RefreshData,
                RefreshMsg=RefreshMsg,
            };
            // Lets either row trigger the ratio recalculation on this entry.
            entity.AutoCoefFreezeThawing += new Test030201EntryAutoAvg(AutoCoefFreezeThawing);

            DetailEntry2.Add(entity);

            if (RefreshData != null)
                RefreshData();
        }
    }
}
