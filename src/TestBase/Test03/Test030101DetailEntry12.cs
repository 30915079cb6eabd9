/*
 * Keeps a set of cylinder specimen records (Test030101DetailEntry3) and a rounded average of their
 * converted compressive strength. GroupID sets both how many records are needed (six for groups
 * 0–2, four for groups 3 and 4, none otherwise) and which averaging rule runs. Assigning
 * CylinderDetailList pads the list, fills in missing serial IDs, group IDs and 1-based positions,
 * and subscribes to each record's CmprStrthConvChanged. That handler recomputes AvgCmprStrth and
 * then raises CalCoefSoft and RefreshData as the group requires. Setting TestSerialID copies the
 * new value into records that have none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test03
{
    ///<summary>  
    /// 吸收性騁ịch木組合牀板檢測試樣敍列
    ///</summary>  
    [Serializable()]
    public class Test030101DetailEntry12 : BaseEntry
    {
        #region 常量
        private const int INDISTINCT_DETAIL_COUNT = 6;
        private const int DISTINCT_DETAIL_COUNT = 6;
        private const int SOFT_DETAIL_COUNT = 4;
        #endregion

        #region 屬性

        private int _testdata1id;
        /// <summary>
        /// 試樣序號編碼
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;
        /// <summary>
        /// 試樣序號
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                // Runs on every assignment, but only records whose TestSerialID is null or empty
                // take the new value, so records that already carry an ID keep it.
                InitDetailTestSerialID();
            }
        }

        private Nullable<int> _groupid;
        /// <summary>
        /// 組別 1:軟質 2:硬質
        /// </summary>
        public Nullable<int> GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        /// <summary>
        /// Both AvgCmprStrth and PAvgCmprStrth read and write this field, and neither setter raises
        /// a change notification.
        /// </summary>
        private Nullable<decimal> _avgcmprstrth;
        /// <summary>
        /// 壓縮強度平均值
        /// </summary>
        public Nullable<decimal> AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }

        /// <summary>
        /// 壓縮強度平均值
        /// </summary>
        public Nullable<decimal> PAvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }

        private List<Test030101DetailEntry3> cylinderDetailList;
        /// <summary>
        /// 圓柱試樣記錄孿詳情
        /// </summary>
        public List<Test030101DetailEntry3> CylinderDetailList
        {
            get { return cylinderDetailList; }
            // The setter runs InitAllCylinderDetails on the list it receives at once, so a null
            // list makes it throw.
            set { cylinderDetailList = value; InitAllCylinderDetails(); }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 自動軟質壓縮強度平均值修改事件
        /// </summary>
        [field: NonSerialized]
        public event Action CalCoefSoft;
        #endregion

        public Test030101DetailEntry12(Nullable<int> iGroupID)
        {
            GroupID = iGroupID;
            // GroupID has to be assigned first, because the list setter asks GetDetailCount for
            // the record count, and that count is 0 while GroupID is null.
            CylinderDetailList = new List<Test030101DetailEntry3>();
        }
        /// <summary>
        /// 如是硬質試驗組則初始化個詳情的試樣編號
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in CylinderDetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// 返回指定類型的詳情記錄個數
        /// </summary>
        /// <returns></returns>
        private int GetDetailCount()
        {
            // A null GroupID, or any value outside 0–4, returns 0, so no records are added for it.
            if (GroupID.HasValue)
            {
                switch (GroupID.Value)
                {
                    case 0:
                        return 6;
                    case 1:
                        return 6;
                    case 2:
                        return 6;
                    case 3:
                        return 4;
                    case 4:
                        return 4;
                    default:
                        break;
                }
            }
            return 0;
        }
        /// <summary>
        /// 初始化6個圓柱體試驗記錄
        /// </summary>
        private void InitAllCylinderDetails()
        {
            try
            {
                // The result is negative when the list already holds more records than the group
                // needs; the loop then adds nothing and nothing is removed. For example, group 3
                // with 2 existing records gives 4 - 2 = 2 new records.
                int count =GetDetailCount()- CylinderDetailList.Count;
                for (int i = 0; i < count; i++)
                {
                    CylinderDetailList.Add(new Test030101DetailEntry3());
                }
                foreach (var item in CylinderDetailList)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                    if (item.GroupID == null)
                    {
                        item.GroupID = GroupID;
                    }
                    if (item.TestSerial == null)
                    {
                        // Numbering comes from the record's position in the list, so the record at
                        // index 2 gets TestSerial 3.
                        item.TestSerial = CylinderDetailList.IndexOf(item) + 1;
                    }
                    // Earlier subscriptions are not removed first, so a record that goes through
                    // this loop twice runs the handler twice for each change.
                    item.CmprStrthConvChanged += new Action(item_CmprStrthConvChanged);
                }
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
        /// <summary>
        /// 壓縮強度換算發生變化時，重新計算壓縮強度平均值
        /// </summary>
        void item_CmprStrthConvChanged()
        {
            // Groups 0–2 take the plain mean of all filled records, and that method raises
            // RefreshData itself. Groups 3 and 4 use the soft-board rule and raise CalCoefSoft
            // before RefreshData. Any other group recomputes nothing.
            if (GroupID == 0 || GroupID == 1 || GroupID == 2)
            {
                AutoCmprAvgCmprStrth();
            }
            if (GroupID == 3 || GroupID == 4)
            {
                //受壓面垂直于列方向的壓縮強度平均值
                AutoSoftAvgCmprStrth();
                if (CalCoefSoft != null)
                {
                    CalCoefSoft();
                }
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
        }
        /// <summary>
        /// 軟質試板自動計算壓縮強度平均值
        /// </summary>
        private void AutoSoftAvgCmprStrth()
        {
            // Reads the first four records by index, which exist once a group 3 or 4 list has been
            // padded. A shorter list throws ArgumentOutOfRangeException.
            var v1 = CylinderDetailList[0].CmprStrthConv;
            var v2 = CylinderDetailList[1].CmprStrthConv;
            var v3 = CylinderDetailList[2].CmprStrthConv;
            var v4 = CylinderDetailList[3].CmprStrthConv;

            // The fourth value is needed only when the first three spread too far; a missing value
            // among the first three clears the average.
            if (v1 == null || v2 == null || v3 == null)
            {
                AvgCmprStrth = null;
            }
            else
            {
                decimal avg = (v1.Value + v2.Value + v3.Value) / 3;
                List<decimal> list = new List<decimal>() { v1.Value, v2.Value, v3.Value };

                list = list.OrderBy(item => item).ToList();
                decimal diff = Math.Abs(list[2] - list[0]);
                // The first three values are accepted when their range is at most 20% of their
                // mean. Example: 10, 11, 12 give a mean of 11 and a range of 2 ≤ 2.2, so the
                // result is 11.0.
                if (diff <= avg*0.2m)
                {
                    AvgCmprStrth = DataConvert.RoundNumeric(avg, 1);
                }
                else if (v4 == null)
                {
                    AvgCmprStrth = null;
                }
                else
                {
                    // Example: 10, 10, 14 (range 4 > 2.27) with a fourth value of 11 give a
                    // four-value mean of 11.25. The three values closest to it are 11, 10 and 10,
                    // so the result is 31 / 3, rounded to 10.3.
                    avg = (v1.Value+v2.Value+v3.Value+v4.Value)/4;
                    var res = new List<Item> { new Item(v1.Value, Math.Abs(v1.Value - avg)), new Item(v2.Value, Math.Abs(v2.Value - avg)), new Item(v3.Value, Math.Abs(v3.Value - avg)), new Item(v4.Value, Math.Abs(v4.Value - avg)) };
                    // OrderBy is a stable sort, so values at equal distance keep their v1..v4
                    // order when the closest three are chosen.
                    var items = res.OrderBy(item => item.Diff).ToList();
                    AvgCmprStrth = DataConvert.RoundNumeric((items[0].Value + items[1].Value + items[2].Value) / 3, 1);
                }
               
            }
        }

        /// <summary>
        /// 自動計算平均壓縮強度
        /// </summary>
        private void AutoCmprAvgCmprStrth()
        {
            // Records that are null or have a null CmprStrthConv are skipped. Example: 12.0, null,
            // 13.0 give 25 / 2 = 12.5.
            int i = 0;
            decimal sum = 0;
            foreach (var item in CylinderDetailList)
            {
                if (item != null && item.CmprStrthConv != null)
                {
                    sum += item.CmprStrthConv.Value;
                    i++;
                }
            }
            // When no record has a value the average is cleared; RefreshData is raised in both
            // branches.
            if (i == 0)
            {
                AvgCmprStrth = null;
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
            else
            {
                AvgCmprStrth = DataConvert.RoundNumeric(sum / i, 1);
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }

        }
    }
}
