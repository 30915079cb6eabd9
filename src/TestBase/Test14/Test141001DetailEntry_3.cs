/*
 * Keeps a list of stage strings and a matching list of detail rows, paired by position, and passes
 * a refresh callback on to the rows. Assigning StageList is what fills DetailList: SetDetails
 * grows it, sets each row's serial and stake, and then raises RefreshData once.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test141001DetailEntry_3 : BaseEntry
    {
        /// <summary>
        /// Not serialized, so it is null after deserialization, and rows added while it is null
        /// subscribe nothing.
        /// </summary>
        [NonSerialized]
        public Test141001EntryRefreshData RefreshData;

        #region 表
        private List<string> stageList;
        private List<Test141001DetailList_3> detailList;

        public List<string> StageList
        {
            get
            {
                return stageList;
            }
            set
            {
                stageList = value;
                SetDetails(value);
            }
        }
        public List<Test141001DetailList_3> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        #endregion

        #region 构造
        public Test141001DetailEntry_3()
        {
            detailList = new List<Test141001DetailList_3>();

            // The list was just created empty, so this loop never subscribes anything; SetDetails
            // subscribes the rows it adds.
            foreach (Test141001DetailList_3 item in detailList)
            {
                item.RefreshData += RefreshData;
            }
        }
        public Test141001DetailEntry_3(Test141001EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        } 
        #endregion
        /// <summary>
        /// Example: 3 stages and 1 existing row keep row 0 with its serial, add rows with serials 2
        /// and 3, and set all three stakes; rows beyond the end of a shorter list stay as they are.
        /// </summary>
        private void SetDetails(List<string> stageList)
        {
            if (stageList == null)
            {
                return;
            }
            //刷新测点信息
            for (int i = 0; i < stageList.Count; i++)
            {
                if (!(DetailList.Count > i))
                {
                    Test141001DetailList_3 item1 = new Test141001DetailList_3();
                    item1.TestSerial = i + 1;
                    // Copies the callback held at this moment, so a later change to RefreshData
                    // does not reach rows already added.
                    item1.RefreshData += RefreshData;
                    DetailList.Add(item1);
                }
                DetailList[i].Stake = stageList[i];
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }



    }
}
