/*
 * Header entity for one test, holding a serial id and a list of detail rows. AddNewRow grows that
 * list only while it holds fewer than DETAIL_COUNT rows.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 烧结砖（普通砖）和烧结多孔砖 - 抗折强度试验 实体类
    /// </summary>
    [Serializable]
    public class Test050502Entry : BaseEntry
    {
        private const int DETAIL_COUNT = 1;
        #region 数据结构
        #region Private
        private string _testserialid;
        private List<Test050502DetailEntry> _detailList;
        #endregion

        #region Public
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// Second name for TestSerialID. Both read and write the same field, so setting either one
        /// changes both.
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public List<Test050502DetailEntry> DetailList
        {
            get { return _detailList; }
            set { _detailList = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test050502Entry()
        {
            _detailList = new List<Test050502DetailEntry>();
        }
        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            // With DETAIL_COUNT at 1, the first call adds a row and any later call does nothing.
            // DetailList must not have been set to null.
            if (DetailList.Count >= DETAIL_COUNT)
                return;
            Test050502DetailEntry testDetailEntry = new Test050502DetailEntry();
            DetailList.Add(testDetailEntry);
        }
    }
}
