/*
 * Header entry for a full-inspection cement mortar strength test that owns the list of specimen
 * rows and pushes its specimen size down to them. Setting PSpecSize or calling SetSpecSize(string)
 * stores the size and copies it to every existing row's PSpecSize. AddNewRow seeds each new row
 * with the current size, a serial number, default dates and the RefreshData callback.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 水泥胶砂强度试验(整体全检）  GB/T17671-1999
    /// </summary>
    [Serializable]
    public class Test051101Entry : BaseEntry
    {
        #region 构造函数

        public Test051101Entry()
        {
            dataEntry = new List<Test051101DetailEntry>();
        }

        /// <summary>
        /// RefreshData is passed on to each row made by AddNewRow, so it must be supplied before
        /// rows are added.
        /// </summary>
        public Test051101Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }
 

        #endregion


        #region 私有字段
         
        private string _specsize;
        private string _testserialid;

        private List<Test051101DetailEntry> dataEntry;
        #endregion 私有字段


        #region Database Property
        /// <summary>
        /// 检测编号(流水号)
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 规格尺寸
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; }
        }
        #endregion
        #region Model Property

        /// <summary>
        /// 检测编号(流水号)
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 规格尺寸
        /// </summary>
        public string PSpecSize
        {
            get { return _specsize; }
            set
            {
                _specsize = value;
                // Copies the new size into every row already in the list; rows added later get it
                // in AddNewRow instead.
                SetSpecSize();
            }
        }

        #endregion Model Property

        #region DetailEntry

        public List<Test051101DetailEntry> DetailEntry
        {
            get
            {
                return dataEntry;
            }
            set
            {
                dataEntry = value;
            }
        }

        /// <summary>
        /// 规格尺寸发生变化时
        /// </summary>
        private void SetSpecSize()
        {
            try
            {
                foreach (Test051101DetailEntry detail in DetailEntry)
                {
                    detail.PSpecSize = this.SpecSize;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 设置规格尺寸，外部调用
        /// </summary>
        /// <param name="strSize"></param>
        public void SetSpecSize(string strSize)
        {
            try
            {
                // Goes through PSpecSize so the size also reaches existing rows; assigning
                // SpecSize directly would skip that step.
                this.PSpecSize = strSize;
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void AddNewRow()
        {
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            Test051101DetailEntry addnew = new Test051101DetailEntry();
            // Rows are numbered from the current count: with two rows present, the new one gets
            // SpecGroupID 3.
            addnew.SpecGroupID = DetailEntry.Count + 1;
            addnew.SpecTestDate = DateTime.Now.Date;
            // Defaults give a 28-day age: test date today, form date 28 days earlier, and Age set
            // to match.
            addnew.FormDate = DateTime.Now.Date.AddDays(-28);
            addnew.Age = 28;
            addnew.SpecSize = this.SpecSize;
            // Runs only after SpecSize and the dates have been set on the row.
            addnew.SetInitDetailData();
            addnew.RefreshData = this.RefreshData;
            DetailEntry.Add(addnew);
        }

        #endregion DetailEntry
    }
}
