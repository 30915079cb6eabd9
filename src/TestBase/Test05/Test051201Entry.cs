/*
 * Serializable holder for a concrete specimen test: a serial id plus a list of detail rows.
 * AddNewRow fills rows with defaults up to MAX_DETAIL and hands each one the RefreshData callback
 * given to the constructor.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 路面材料 5-12-1 混凝土生成试验 试验用样本详细信息 实体类
    /// </summary>
    [Serializable]
    public class Test051201Entry : BaseEntry
    {
        #region 成员变量
        private string _testserialid;
        /// <summary>
        ///记录列表
        /// </summary>
        List<Test051201DetailEntry> dataEntry;
        #endregion

        #region property
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// Alias of TestSerialID: both read and write the same field.
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public List<Test051201DetailEntry> DetailEntry
        {
            get { return dataEntry; }
            set { dataEntry = value; }
        }
        #endregion
        #region 构造
        public Test051201Entry()
            : base()
        {
            // Created empty here so DetailEntry is not null when AddNewRow reads Count, unless a
            // caller later assigns null.
            dataEntry = new List<Test051201DetailEntry>();
        }
        public Test051201Entry(Action refreshData) :this()
        {
            RefreshData = refreshData;
        }
        #endregion

        /// <summary>
        /// 添加新的行
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= MAX_DETAIL)
                return;
            Test051201DetailEntry iRow = new Test051201DetailEntry();
            // Rows are numbered by position, so with two rows present the new one gets group id 3.
            // At MAX_DETAIL rows the method has already returned without adding.
            iRow.SpecGroupID = DetailEntry.Count + 1;
            iRow.SpecTestDate = DateTime.Now.Date;
            // The form date is 28 days before today's date, matching the Age of 28 set next. A
            // test date on the 29th gives a form date on the 1st of that month.
            iRow.FormDate = DateTime.Now.Date.AddDays(-28);
            iRow.Age = 28;
            iRow.RefreshData = RefreshData;
            DetailEntry.Add(iRow);
        }
    }
}
