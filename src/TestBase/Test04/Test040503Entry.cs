/*
 * Holds the test serial ID and at most one detail row, relaying any message the row raises through
 * SetMsg into OverProofInfo. TestSerialID and PTestSerialID read and write the same field, and
 * neither raises a notification.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 功能：混凝土泌水试验数据
    /// </summary>
    [Serializable]
    public class Test040503Entry : BaseEntry
    {
        #region 常量变量

        const int DETAIL_COUNT = 1;
        #endregion

        #region 属性变量
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private List<Test040503DetailEntry> _detailList;
        public List<Test040503DetailEntry> DetailList
        {
            get { return _detailList; }
            set { _detailList = value; }
        }
        #endregion

        public Test040503Entry()
        {
            _detailList = new List<Test040503DetailEntry>();
        }

        /// <summary>
        /// 添加新纪录
        /// </summary>
        public void AddNewRow()
        {
            // AddNewRow silently ignores calls once DETAIL_COUNT rows exist. The row is subscribed
            // before it is added, so even its first message reaches OverProofInfo.
            if (DetailList.Count >= DETAIL_COUNT)
            {
                return;
            }
            var entity = new Test040503DetailEntry();
            entity.SetMsg += new Test040503EntrySetMsg(SetMsg);
            DetailList.Add(entity);
        }

        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }
    }
}
