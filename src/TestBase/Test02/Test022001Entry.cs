/*
 * Parent record for a test that holds one list of detail rows. TestSerialID and PTestSerialID read
 * and write the same field. AddNewRow appends blank rows until the list reaches MAX_DETAIL.
 */
using System;
using System.Collections.Generic;

using Utlity;

namespace Entry.TestBase.Test02
{
    #region Test022001Entry
    [Serializable]
    public class Test022001Entry : BaseEntry
    {
        #region Model
        private string _testserialid;
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        #endregion Model


        #region PropertyModel
        public string PTestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        private List<Test022001DetailEntry> _detailList;//明细列表
        public List<Test022001DetailEntry> DetailList
        {
            set { _detailList = value; }
            get { return _detailList; }
        }   
        #endregion PropertyModel
        /// <summary>
        /// 构造函数
        /// </summary>
        public Test022001Entry()
        {
            // Creates the list here so AddNewRow can read Count right away.
            _detailList = new List<Test022001DetailEntry>();
        }

        #region Method
        /// <summary>
        /// 增加行, 增加行必须判断集合的元素，以免数据超出边界
        /// </summary>
        /// <returns></returns>
        public void AddNewRow()
        {
            // Returns silently once the limit is reached. New rows are created blank, with no
            // TestSerialID copied in.
            if (this.DetailList.Count >= MAX_DETAIL) { return; }
            Test022001DetailEntry entity = new Test022001DetailEntry();
            this.DetailList.Add(entity);
        }
        #endregion Method
    }
    #endregion

}
