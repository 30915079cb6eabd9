/*
 * Serializable container for one test: an ID and a list of detail entries.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 线性磨光值实验的实体
    /// </summary>
    [Serializable]
    public class Test011501Entry:BaseEntry
    {
        #region 属性

        /// <summary>
        /// 试验ID
        /// </summary>
        private String _testserialid;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 试验ID
        /// </summary>
        public String PTestSerialID
        {
            // Reads and writes the same field as TestSerialID, so the two names always hold the
            // same value.
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 明细内容
        /// </summary>
        private List<Test011501DetailEntry> _detailList;
        /// <summary>
        /// No constructor creates this list, so it stays null until assigned.
        /// </summary>
        public List<Test011501DetailEntry> DetailList
        {
            get { return _detailList; }
            set { _detailList = value; }
        }
        #endregion
    }
}
