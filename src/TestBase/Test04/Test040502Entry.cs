/*
 * Holds a test serial ID and a list of detail records that AddNewRow caps at DETAIL_COUNT (one).
 * Each record made by AddNewRow has its SetMsg event wired to this class's SetMsg, which writes
 * the message into OverProofInfo.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 人造板表面甲醛散發量及有害物質限量檢測-游離甲醛
    /// </summary>
    [Serializable()]
    public class Test040502Entry : BaseEntry
    {
        #region 常量
        /// <summary>
        /// 游離甲醛記錄詳情記錄數目
        /// </summary>
        private const int DETAIL_COUNT = 1;
        #endregion

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// PTestSerialID shares a field with TestSerialID and raises no notification either.
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private List<Test040502DetailEntry> _detailList;
        public List<Test040502DetailEntry> DetailList
        {
            get { return _detailList; }
            set { _detailList = value; }
        }

        public Test040502Entry()
        {
           
            // The list starts empty; records are added through AddNewRow so that their message
            // event is wired.
            _detailList = new List<Test040502DetailEntry>();
        }

        /// <summary>
        /// 添加新游離甲醛詳情記錄
        /// </summary>
        public void AddNewRow()
        {
            // Once one record exists, later calls return without adding anything. Records added
            // straight to DetailList are not wired to SetMsg.
            if (this.DetailList.Count >= DETAIL_COUNT)
            {
                return;
            }
            
            Test040502DetailEntry _Test040502DetailEntry = new Test040502DetailEntry();
            _Test040502DetailEntry.SetMsg += new Test040502EntrySetMsg(SetMsg);
            this.DetailList.Add(_Test040502DetailEntry);
        }

        /// <summary>
        /// 計算后回調
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // Each message replaces the one stored before it.
            this.OverProofInfo = value;
        }
    }
}
