/*
 * Holds the two detail sections of one test form and adds rows to them, each section capped at
 * DETAIL1_COUNT rows. AddNewRow and AddNewRow2 append a row and then invoke RefreshData if one was
 * supplied. AddNewRow hands the new row this entry's MolarityAvg method. MolarityAvg copies the
 * first section's first-row PAvgMolarity into the second section's first row, so both sections
 * need a row before it is called.
 */
using System;
using System.Collections.Generic;
using Utlity;
using System.Windows.Forms;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 土的密度试验_环刀法（T0111.1）--含水率实体
    /// </summary>
    [Serializable]
    public class Test070401Entry : BaseEntry
    {
        /// <summary>
        /// 第1段明细表数量
        /// </summary>
        public const int DETAIL1_COUNT = 1;
        private string _testserialid;                   //表单pk，和主表相关
        private List<Test070401DetailEntry> detailEntry;
        private List<Test070401DetailEntry2> detailEntry2;
        /// <summary>
        /// 构造函数，并初始化数据
        /// </summary>
        public Test070401Entry()
            : base()
        {
            //初始化数据集合
            this.detailEntry = new List<Test070401DetailEntry>();
            this.detailEntry2 = new List<Test070401DetailEntry2>();
        }
        /// <summary>
        /// Stores the given callback in RefreshData so that row additions can notify the caller;
        /// the chained this() creates both lists first.
        /// </summary>
        public Test070401Entry(Action refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }
        #region 属性
        /// <summary>
        /// 表单pk，和主表相关
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
            }
        }

        public List<Test070401DetailEntry> DetailEntry
        {
            get
            {
                return this.detailEntry;
            }
            set
            {
                this.detailEntry = value;
            }
        }

        public List<Test070401DetailEntry2> DetailEntry2
        {
            get
            {
                return this.detailEntry2;
            }
            set
            {
                this.detailEntry2 = value;
            }
        }

        #endregion

        #region 方法
        /// <summary>
        /// 新增行——第一段
        /// </summary>
        public void AddNewRow()
        {
            // DETAIL1_COUNT also caps the second section in AddNewRow2, so with the value 1 each
            // section holds at most one row, and further calls return without change.
            if (this.DetailEntry.Count >= DETAIL1_COUNT)
            {
                return;
            }
            // MolarityAvg here is this entry's method, assigned to the new row's member of the
            // same name, which gives the row a callback into this entry.
            var newItem = new Test070401DetailEntry()
            {
                MolarityAvg=this.MolarityAvg
            };
            this.DetailEntry.Add(newItem);
            //触发刷新
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
        /// <summary>
        /// 新增行——第二段
        /// </summary>
        public void AddNewRow2()
        {
            if (this.DetailEntry2.Count >= DETAIL1_COUNT)
            {
                return;
            }
            // Reads DetailEntry[0] only when the first section already has a row; otherwise
            // AvgMolarity keeps its default value.
            var newItem = new Test070401DetailEntry2();
            if (this.DetailEntry.Count > 0)
            {
                newItem.AvgMolarity = this.DetailEntry[0].AvgMolarity;
            }
            this.DetailEntry2.Add(newItem);
            //触发刷新
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
        /// <summary>
        /// 当第1页单页的平均摩尔浓度发生变化时，第二页的平均摩尔浓度进行数据绑定
        /// </summary>
        public void MolarityAvg()
        {
            // Indexes element 0 of both lists without checking, so a row must exist in each
            // section; the value is read and written through PAvgMolarity on both sides.
            this.DetailEntry2[0].PAvgMolarity = this.DetailEntry[0].PAvgMolarity;
        }
        #endregion
    }

}
