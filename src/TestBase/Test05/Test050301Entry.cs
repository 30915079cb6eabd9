/*
 * Holds one batch of specimen detail rows and keeps their size name in step with the batch.
 * Setting SpecSize or PSpecSize stores the value in one shared field and copies it onto every row
 * in DetailEntry, through the matching property of each row. AddNewRow creates rows with default
 * dates and the current size, up to MAX_DETAIL rows, and gives each the same RefreshData callback
 * as the batch. Errors in the size setters are logged and rethrown.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050301Entry : BaseEntry
    {
        #region 多条数据操作
         /// <summary>
         /// Backing field shared by SpecSize and PSpecSize, so both read the same value; they
         /// differ only in which row property they push the value to.
         /// </summary>
         private string _specsize;
        /// <summary>
        /// 试件尺寸名称
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            set
            {
                _specsize = value;
                foreach (var item in DetailEntry)
                {
                    item.SpecSize = SpecSize;
                }
            }
        }
        /// <summary>
        /// 试件尺寸名称
        /// </summary>
        public string PSpecSize
        {
            get { return _specsize; }
            set
            {
                _specsize = value;
                foreach (var item in DetailEntry)
                {
                    item.PSpecSize = value;
                }

            }
        } 
        #endregion

        private string _testserialid;
        /// <summary>
        /// 试验编号主键
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private List<Test050301DetailEntry> dataEntry;
        /// <summary>
        /// 数据明细
        /// </summary>
        public List<Test050301DetailEntry> DetailEntry
        {
            get { return dataEntry; }
            set { dataEntry = value; }
        }

        public Test050301Entry()
        {
            dataEntry = new List<Test050301DetailEntry>();
        }
        /// <summary>
        /// The callback is kept here so that AddNewRow can copy it onto each row it creates.
        /// </summary>
        public Test050301Entry(Action refreshData): this()
        {
            this.RefreshData = refreshData;
        }


        /// <summary>
        /// 为所有明细试验规格名称属性赋值
        /// </summary>
        private void SetSpecSize()
        {
            try
            {
                foreach (Test050301DetailEntry item in DetailEntry)
                {
                    item.SpecSize = SpecSize;
                }
            }
            catch (Exception exc)
            {
                Utlity.LogManage.GetInstance().WriteError(exc.Message + "\n" + exc.StackTrace);
                throw exc;
            }
        }

        /// <summary>
        /// 设置参数尺寸
        /// </summary>
        /// <param name="strSize"></param>
        public void SetSpecSize(string strSize)
        {
            try
            {
                // Going through PSpecSize rather than SpecSize sets each row's PSpecSize.
                PSpecSize = strSize;
            }
            catch (Exception exc)
            {
                Utlity.LogManage.GetInstance().WriteError(exc.Message + "\n" + exc.StackTrace);
                throw exc;
            }
        }



        /// <summary>
        /// 添加一条新数据，集合改变在外部，此处不发通知
        /// </summary>
        public void AddNewRow()
        {
            // Once the limit is reached the call adds nothing and reports nothing.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            Test050301DetailEntry newData = new Test050301DetailEntry();
            // Group numbers run from 1 in the order rows are added: with three rows present, the
            // new row gets 4.
            newData.SpecGroupID = (DetailEntry.Count + 1);
            newData.SpecTestDate = System.DateTime.Now.Date;
            // The forming date is set 28 days before today's date, so it agrees with the default
            // Age of 28 days.
            newData.FormDate = (System.DateTime.Now.Date).AddDays(-28); //默认为当前日期的前28天
            newData.Age = 28;//默认为28天
            newData.SpecSize = SpecSize;
            newData.SetInitDetailData();
            newData.RefreshData = this.RefreshData;
            DetailEntry.Add(newData);
        }
    }
}
