/*
 * Holds the header of a cement paste test and its detail rows, capped at DETAIL_COUNT. Setting
 * TestSerialID copies it into every detail row that has none. AddNewRow numbers, wires and appends
 * a row, and SetMsg chooses which warning the header shows. The refresh and message delegates
 * given to the constructor are handed on to each new row, and each new row's SetMsg event is
 * routed back to this entry.
 */
using System;
using System.Collections.Generic;
using Utlity;
using System.Data.Common;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 水泥净浆试验
    /// </summary>
    [Serializable]
    public class Test021402Entry : BaseEntry
    {
        /// <summary>
        /// AddNewRow stops at this count, so with 2 rows present a third call returns without
        /// adding a row or calling RefreshData.
        /// </summary>
        public const int DETAIL_COUNT = 2;
        public Test021402Entry()
        {
            // Starting with an empty list lets InitDetailTestSerialID and AddNewRow run before any
            // rows exist.
            detailEntry = new List<Test021402DetailEntry>();
        }

        /// <summary>
        /// Not serialized, so after deserialization RefreshData and RefreshMsg are null until
        /// assigned again; RefreshData is null-checked before use here.
        /// </summary>
        [field: NonSerialized]
        public Test021402EntryRefreshData RefreshData;

        [field: NonSerialized]
        public Test021402EntryShowAvgMessage RefreshMsg;

        public Test021402Entry(Test021402EntryRefreshData refreshData, Test021402EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        //检测编号
        private string _testserialid;
        /// <summary>
        /// 检测编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        /// <summary>
        /// 细节
        /// </summary>
        private List<Test021402DetailEntry> detailEntry;
        /// <summary>
        /// 细节
        /// </summary>
        public List<Test021402DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// 初始化细节的检测编号
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Rows that already have their own ID keep it. If DetailEntry was set to null, the
                // loop throws, and the error is logged and rethrown to the caller.
                foreach (Test021402DetailEntry d in detailEntry)
                {
                    // 如果是空的则插入
                    if (string.IsNullOrEmpty(d.TestSerialID))
                    {
                        d.TestSerialID = this.TestSerialID;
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
        /// 设置提示
        /// </summary>
        /// <returns></returns>
        public void SetMsg(string value)
        {
            // A row that still fails keeps its warning shown, whichever row was edited last.
            foreach (var item in DetailEntry)
            {
                if (!string.IsNullOrEmpty(item.OverProofInfo))
                {
                    value = item.OverProofInfo;
                    break;
                }
            }
            OverProofInfo = value;
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL_COUNT)//个数验证
            {
                return;
            }


            // Serial numbers run 1, 2 in the order rows are added; with one row present the new
            // row gets 2.
            int testserial = DetailEntry.Count + 1;

            Test021402DetailEntry detailEntry = new Test021402DetailEntry()
            {
                TestSerialID = this.TestSerialID,
                TestSerial = testserial,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };

            // Subscribed once per row at creation; rows placed in DetailEntry through its setter
            // are not subscribed here.
            detailEntry.SetMsg += new Test021402EntrySetStr(SetMsg);

            DetailEntry.Add(detailEntry);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
