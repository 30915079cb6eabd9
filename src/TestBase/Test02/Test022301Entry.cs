/*
 * Parent record for a test that holds two independent detail lists. TestSerialID and PTestSerialID
 * read and write the same field. AddNewRow1 and AddNewRow2 each append a blank row to their own
 * list, and each list is capped separately by the same MAX_DETAIL value, so the two lists together
 * can hold twice that many rows.
 */
using System;
using System.Collections.Generic;

using Utlity;

namespace Entry.TestBase.Test02
{
    #region Test022301Entry
    [Serializable]
    public class Test022301Entry : BaseEntry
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
        private List<Test022301DetailEntry1> _detailList1;//明细列表
        public List<Test022301DetailEntry1> DetailList1
        {
            set { _detailList1 = value; }
            get { return _detailList1; }
        }

        private List<Test022301DetailEntry2> _detailList2;//明细列表
        public List<Test022301DetailEntry2> DetailList2
        {
            set { _detailList2 = value; }
            get { return _detailList2; }
        }   
        #endregion PropertyModel
        /// <summary>
        /// 构造函数
        /// </summary>
        public Test022301Entry()
        {
            // Both lists start empty, so the add methods can read Count without a null check.
            _detailList1 = new List<Test022301DetailEntry1>();
            _detailList2 = new List<Test022301DetailEntry2>();
        }

        #region Method
        /// <summary>
        /// 增加行, 增加行必须判断集合的元素，以免数据超出边界
        /// </summary>
        /// <returns></returns>
        public void AddNewRow1()
        {
            // Returns without adding once this list is full. The second list's size plays no part.
            if (this.DetailList1.Count >= MAX_DETAIL) { return; }
            Test022301DetailEntry1 entity = new Test022301DetailEntry1();
            this.DetailList1.Add(entity);
        }

        /// <summary>
        /// 增加行, 增加行必须判断集合的元素，以免数据超出边界
        /// </summary>
        /// <returns></returns>
        public void AddNewRow2()
        {
            // Only DetailList2's own count is checked against the limit. New rows start blank,
            // with no serial ID copied in.
            if (this.DetailList2.Count >= MAX_DETAIL) { return; }
            Test022301DetailEntry2 entity = new Test022301DetailEntry2();
            this.DetailList2.Add(entity);
        }
        #endregion Method
    }
    #endregion
}
