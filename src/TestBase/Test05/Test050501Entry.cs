/*
 * A fineness test record that holds one list of detail rows. AddNewRow allows at most one row and
 * calls RefreshData when it adds one.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 水泥细度检测台账（负压筛法）
    /// </summary>
    [Serializable]
    public class Test050501Entry:BaseEntry 
    {
        /// <summary>
        /// This caps the detail list at a single row, so AddNewRow does nothing once one row
        /// exists.
        /// </summary>
        public const int Detail_count = 1;
        #region 属性
        /// <summary>
        /// 检测记录序列
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }
        /// <summary>
        /// 明细
        /// </summary>
        private List<Test050501DetailEntry> detailEntry;
        public List<Test050501DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #endregion

        public Test050501Entry()
        {
            // The list is created up front so that AddNewRow can count rows without a null check.
            DetailEntry = new List<Test050501DetailEntry>();
        }

        /// <summary>
        /// 增加试验组
        /// </summary>
        public void AddNewRow()
        {
            if (this.DetailEntry.Count >= Detail_count)
                return;

            // No serial number is set here, and the row gets the defaults of its own constructor.
            Test050501DetailEntry entry = new Test050501DetailEntry();
            this.DetailEntry.Add(entry);
            // RefreshData is inherited, and the refresh is skipped when no callback is set.
            if (this.RefreshData != null)
                this.RefreshData();
        }
    }
}
