/*
 * Keeps a test's detail records in numbered groups and exposes one group at a time through
 * Current, a separate editing buffer. DataSource maps group numbers to lists of GroupSize records.
 * Setting GroupSerial copies Current back into the group it came from and then copies the chosen
 * group into Current, pairing properties by name and type. Subclasses decide how the items of
 * Current are built and how each stored record is initialized, while InitDataSource and InitGroup
 * create missing groups and pad short ones up to GroupSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Utlity;

namespace Entry.TestBase
{
    /// <summary>
    /// 组试验实体操作类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public abstract class TestGroupEntry<T> : BaseEntry where T : TestGroupDetail, new()
    {

        /// <summary>
        /// 组别没有最大数量限制
        /// </summary>
        public const int NO_LIMITED = 999999;

        #region Propertys
        protected int groupSerial;
        /// <summary>
        /// 最大组别
        /// </summary>
        public int MaxGroup { get { return maxGroup; } set { maxGroup = value; } }
        /// <summary>
        /// MaxGroup reads and writes this field, so an entry that never sets it has no limit.
        /// </summary>
        protected int maxGroup = NO_LIMITED;

        /// <summary>
        /// 组别是否可以增加
        /// </summary>
        public bool IsLimitedGroup
        {
            get { return isLimitedGroup; }
            set
            {
                isLimitedGroup = value;
                // Only false changes MaxGroup; setting true keeps whatever MaxGroup already holds,
                // so a limit must be assigned separately.
                if (value == false)
                {
                    //不限制组别数量时，最大组别为无限
                    MaxGroup = NO_LIMITED;
                }
            }
        }
        protected bool isLimitedGroup = false;
        /// <summary>
        /// 最小组号
        /// </summary>
        protected int MinGroup
        {
            // Group numbers start at 1, matching ShowFirstGroup and the loop in InitDataSource.
            get { return 1; }
        }

        /// <summary>
        /// 组别大小
        /// </summary>
        public int GroupSize { get; set; }


        /// <summary>
        /// The new value is checked first; the current group is saved back before the new group is
        /// loaded.
        /// </summary>
        public int GroupSerial
        {
            get { return groupSerial; }
            set
            {
                //如果选择组别大小，则保存后显示所选组别数据，否则选择组别不变
                if (value >= MinGroup 
                    && value <= MaxGroup
                    && DataSource.Keys.Contains<int>(value))
                {
                    // SaveCurrent indexes DataSource[groupSerial], so groupSerial must already be
                    // a valid key; it starts at 0 and becomes 1 only through ShowFirstGroup.
                    SaveCurrent();
                    groupSerial = value;
                    SetCurrent();
                }
                else
                {
                    // With MaxGroup 2 and keys {1, 2}, both 0 and 3 throw, and the group already
                    // in Current stays loaded.
                    throw new Exception("组号超出范围");
                }
            }
        }

        protected List<T> current;
        /// <summary>
        /// 本次选择的试验组试验参数实体
        /// </summary>
        public List<T> Current
        {
            get
            {
                // Built lazily on first access, so InitCurrent runs once per instance, and any
                // callbacks it copies must be set before then.
                if (current == null)
                {
                    current = new List<T>();
                    InitCurrent();
                }
                return current;
            }
        }

        protected Dictionary<int, List<T>> dataSource;
        /// <summary>
        /// 数据源（由于使用反射赋值原因，所以组号序列必须按顺序，如1,2,3）
        /// </summary>
        public Dictionary<int, List<T>> DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
                // A null value is replaced inside InitDataSource through this same setter, so the
                // Count check below sees the new dictionary.
                InitDataSource();
                if (dataSource.Count > 0)
                {
                    // ShowFirstGroup loads group 1 without checking for it, so a non-empty
                    // dictionary must contain key 1.
                    ShowFirstGroup();
                }
            }
        }
        #endregion
        /// <summary>
        /// 显示第一组数据
        /// </summary>
        public void ShowFirstGroup()
        {
            //显示第一组数据
            groupSerial = 1;
            SetCurrent();
        }




        /// <summary>
        /// 初始化Current，并给Current赋第一组数据的值
        /// </summary>
        public abstract void InitCurrent();

        /// <summary>
        /// 组内具体实体的初始化工作（如环刀编号默认为1、2、3...）
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        /// <param name="tSerial"></param>
        public abstract void InitItem(T t, int gSerial, int tSerial);

        /// <summary>
        /// 保存当前组数据
        /// </summary>
        public virtual void SaveCurrent()
        {
            // Assumes both Current and the selected group hold at least GroupSize items.
            for (int i = 0; i < GroupSize; i++)
            {
                EntityModelUtil.EntityToModelGroup<T, T>(Current[i], DataSource[groupSerial][i], (p1, p2) =>
                {
                    // T is on both sides, so every property pairs with its own counterpart.
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
                });
            }
        }

        /// <summary>
        /// 设置当前组数据
        /// </summary>
        public virtual void SetCurrent()
        {
            for (int i = 0; i < GroupSize; i++)
            {
                EntityModelUtil.EntityToModelGroup<T, T>(DataSource[groupSerial][i], Current[i], (p1, p2) =>
                {
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
                });
            }
        }
        
        /// <summary>
        /// 初始化数据源
        /// </summary>
        protected void InitDataSource()
        {
            try
            {
                if (DataSource == null)
                {
                    DataSource = new Dictionary<int, List<T>>();
                }
                if (DataSource.Count == 0)
                {
                    //没有限制组別个数时应先初始化一组
                    int maxCount = MaxGroup == NO_LIMITED ? 1 : MaxGroup;
                    // An unlimited entry starts with one group; a limited one creates every group
                    // up to MaxGroup, so MaxGroup 2 gives groups 1 and 2.
                    for (int i = 1; i <= maxCount; i++)
                    {
                        InitGroup(i);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 初始化指定组
        /// </summary>
        /// <param name="gSerial"></param>
        protected void InitGroup(int gSerial)
         {
            if (DataSource == null)
            {
                // With no dictionary, nothing is added and no error is raised.
                return;
            }
            //同一组号只添加一次
            if (!DataSource.Keys.Contains<int>(gSerial))
            {
                DataSource.Add(gSerial, new List<T>());
                //每次为某组手动添加时初始化一组
                InitList(DataSource[gSerial], gSerial);
            }
            //初始化缺少的空记录
            int cnt = DataSource[gSerial].Count;
            // Each pass adds one record, numbered after the ones the group already holds.
            for (int i = cnt; i < GroupSize; i++)
            {
                // For a loaded group holding 4 records with GroupSize 6, cnt is 4 and records 5
                // and 6 are created; a group just filled by InitList already has 6, so nothing is
                // added.
                T tgd = new T();
                this.InitItem(tgd, gSerial, i + 1);
                DataSource[gSerial].Add(tgd);
            }

        }

        /// <summary>
        /// 初始化每组数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="gSerial"></param>
        protected void InitList(List<T> list, int gSerial)
        {
            // Records are numbered 1 to GroupSize through the tSerial argument passed to InitItem.
            for (int i = 0; i < GroupSize; i++)
            {
                T tgd = new T();
                this.InitItem(tgd, gSerial, i + 1);
                list.Add(tgd);
            }
        }


    }
}
