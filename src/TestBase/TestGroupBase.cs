/*
 * Manages numbered groups of items in a dictionary keyed from 1, plus one working Current item
 * that edits whichever group is selected. Changing GroupSerial first copies Current back into the
 * old group, then copies the chosen group into Current. Subclasses supply InitCurrent, which must
 * assign current, and InitItem, which fills each group. InitDataSource builds MaxGroup groups when
 * the count is limited, or a single group otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Utlity;

namespace Entry.TestBase
{
    [Serializable]
    public abstract class TestGroupBase<T, Item> : BaseEntry
        where T : TestDetailGroupBase<T>, new()
        where Item : DataSourceItem<T>, new()
    {
        /// <summary>
        /// 若无限制，则最大组数为999999
        /// </summary>
        public const int NO_LIMITED = 999999;

        /// <summary>
        /// 初始化当前组
        /// </summary>
        public abstract void InitCurrent();

        /// <summary>
        /// 初始化每组的具体方式
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        public abstract void InitItem(Item t, int gSerial);

        protected int maxGroup = NO_LIMITED;
        /// <summary>
        /// Setting IsLimitedGroup to false forces MaxGroup back to NO_LIMITED; setting it to true
        /// keeps whatever MaxGroup already held.
        /// </summary>
        protected bool isLimitedGroup = false;

        /// <summary>
        /// 组的最大数目，若无限制，则为999999
        /// </summary>
        public int MaxGroup
        {
            get { return maxGroup; }
            set { maxGroup = value; }
        }

        /// <summary>
        /// /是否限制组数
        /// </summary>
        public bool IsLimitedGroup
        {
            get { return isLimitedGroup; }
            set 
            {
                isLimitedGroup = value;
                if (!value)
                {
                    MaxGroup = NO_LIMITED;
                }
            }
        }

        protected int MinGroup
        {
            get { return 1; }
        }

        protected int groupSerial;
        /// <summary>
        /// 每组的明细
        /// </summary>
        public int GroupSerial
        {
            get { return groupSerial; }
            set 
            {
                // The new serial must lie between 1 and MaxGroup and already exist as a key, or
                // the setter throws. Saving before reassigning sends edits to the old group:
                // moving from 1 to 2 writes Current into DataSource[1], then loads DataSource[2].
                if (value >= MinGroup &&
                    value <= MaxGroup &&
                    DataSource.Keys.Contains(value))
                {
                    SaveCurrent();
                    groupSerial = value;
                    SetCurrent();
                }
                else
                {
                    throw new Exception("组号超出范围");
                }
            }
        }


        protected Item current;
        public Item Current
        {
            get 
            {
                if (current == null)
                {
                    // Lazily built on first read; the value returned is whatever InitCurrent left
                    // in current.
                    InitCurrent();
                }
                return current; 
            }
        }

        protected Dictionary<int, Item> dataSource;
        public Dictionary<int, Item> DataSource
        {
            get { return dataSource; }
            set 
            { 
                dataSource = value;
                // A non-empty dictionary jumps straight to group 1 without SaveCurrent, so unsaved
                // edits in Current are dropped, and key 1 must exist. An empty dictionary leaves
                // groupSerial unchanged.
                if (dataSource.Count > 0)
                {
                    ShowFirstGroup();
                }
            }
        }

        public void ShowFirstGroup()
        {
            // Writes the field directly, bypassing the GroupSerial range check and SaveCurrent.
            groupSerial = 1;
            SetCurrent();
        }


        /// <summary>
        /// 保存信息到当前组
        /// </summary>
        public virtual void SaveCurrent()
        {
            Item data = Current;
            // DataSource[groupSerial] throws KeyNotFoundException if no group has that key.
            data.CopyTo(DataSource[groupSerial]);
        }

        /// <summary>
        /// 设置当前组信息
        /// </summary>
        public virtual void SetCurrent()
        {
            Item data = DataSource[groupSerial];
            data.CopyTo(Current);
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        [SuppressMessage("Microsoft.Quality", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "<挂起>")]
        protected void InitDataSource()
        {
            try
            {
                DataSource = new Dictionary<int, Item>();

                // Example: limited with MaxGroup 3, this creates groups 1, 2 and 3; when
                // unlimited, only group 1 is created.
                for (int i = isLimitedGroup ? MaxGroup : MinGroup, j = 1;
                    j <= i;
                    j++)
                {
                    InitGroup(j);
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void InitGroup(int gSerial)
        {
            // An existing item is kept and simply reinitialized by InitItem; a new item is created
            // only for a missing key.
            if (!DataSource.Keys.Contains(gSerial))
            {
                DataSource.Add(gSerial, new Item());
            }
            InitItem(DataSource[gSerial], gSerial);
        }
    }
}
