/*
 * Models a compaction test entry made of at most two groups of six detail records, built on the
 * group editing of TestGroupEntry. The constructor loads four compaction presets into Methods and
 * fixes the group limits. The two-argument constructor then stores the refresh callbacks and
 * builds the groups, so the callbacks exist before the items of Current are created. Setting
 * PMethod copies a preset's tube volume, drop distance, blow count and hammer mass into the
 * P-prefixed properties. The volume and box list setters push their value into every detail
 * record, both in DataSource and in Current, and records in Current report tolerance messages back
 * through SetMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 击实试验单一试验参数实体
    /// </summary>
    [Serializable]
    public class Test010301Entry : TestGroupEntry<Test010301DetailEntry>
    {
        #region Fields
        
        /// <summary>
        /// Used as GroupSize, so each stored group holds six detail records and InitCurrent builds
        /// six Current items.
        /// </summary>
        public const int DETAIL_COUNT = 6;
        /// <summary>
        /// Used as MaxGroup; because IsLimitedGroup is true, InitDataSource creates groups 1 and 2
        /// up front instead of a single group.
        /// </summary>
        public const int GROUP_COUNT = 2;

        /// <summary>
        /// 访问主窗体UI  ExcuTestInfo使用，显示提示信息
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        /// <summary>
        /// One list instance shared by reference with every detail record; assigning a new list
        /// through BoxList or PBoxList hands it to all records, while changing its contents in
        /// place runs no setter here.
        /// </summary>
        private List<BoxMassMappingEntry> boxList;
        /// <summary>
        /// 土盒对应的干质量集合
        /// </summary>
        public List<BoxMassMappingEntry> BoxList
        {
            get { return boxList; }
            set
            {
                boxList = value;
                // Requires DataSource to be non-null: the parameterless constructor leaves it
                // null, and BoxListChanged would then throw on DataSource.Keys, log the error and
                // rethrow.
                BoxListChanged();
            }
        }

        //试样编号
        protected string _TestSerialID;

        //超大局部影响系数
        protected decimal? _ContOversize;
        //含水率
        protected decimal? _wOversize;
        //密度
        protected decimal? _dOversize;

        //方法
        protected string _Method;

        //击实筒体积
        protected decimal? _Vtube;
        //落距
        protected int? _DropDist;
        //击次
        protected int? _Times;
        //击锤质量
        protected decimal? _mHammer;

     

        //最大干密度1,含水率1，最大干密度2，含水率2，平均含水率，平均干密度
        protected decimal? _wopti1;
        protected decimal? _dmaxdry1;       
        protected decimal? _wopti2;
        protected decimal? _dmaxdry2;
        protected decimal? _wavg;
        protected decimal? _davgdry;

        /// <summary>
        /// 试验方法
        /// </summary>
        public Dictionary<string, TestMothod> Methods
        {
            get { return methods; }
            set { methods = value; }
        }
        private Dictionary<string, TestMothod> methods;
        #endregion
        public Test010301Entry()
        {
            // Each preset maps a method name to Vtube, DropDist, Times and mHammer, and
            // MethodChange looks names up here. The two light presets use hammer 2.5 and drop 30,
            // the two heavy ones 4.5 and 45, and each pair differs in tube volume (997 or 2177)
            // and blow count.
            Methods = new Dictionary<string, TestMothod>();
            Methods.Add("轻型Ⅰ-1", new TestMothod
            {
                Vtube = 997,
                DropDist = 30,
                Times = 27,
                mHammer = (decimal)2.5
            });
            Methods.Add("轻型Ⅰ-2", new TestMothod
            {
                Vtube = 2177,
                DropDist = 30,
                Times = 59,
                mHammer = (decimal)2.5
            });
            Methods.Add("重型Ⅱ-1", new TestMothod
            {
                Vtube = 997,
                DropDist = 45,
                Times = 27,
                mHammer = (decimal)4.5
            });
            Methods.Add("重型Ⅱ-2", new TestMothod
            {
                Vtube = 2177,
                DropDist = 45,
                Times = 98,
                mHammer = (decimal)4.5
            });
            boxList = new List<BoxMassMappingEntry>();
            // Setting IsLimitedGroup to true leaves MaxGroup untouched, so the limit is assigned
            // separately on the next line; DataSource is not built here and stays null until the
            // two-argument constructor or the DataSource setter fills it.
            IsLimitedGroup = true;
            MaxGroup = GROUP_COUNT;
            GroupSize = DETAIL_COUNT;
        }

        /// <summary>
        /// 指定刷新数据源方法和显示相关信息方法
        /// </summary>
        /// <param name="refreshData"></param>
        /// <param name="refreshMsg"></param>
        public Test010301Entry(Action refreshData, Action refreshMsg)
            : this()
        {
            // The callbacks are assigned before InitDataSource because building the data source
            // ends in ShowFirstGroup, whose first use of Current runs InitCurrent and copies
            // RefreshMsg and RefreshData into each new item.
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            // With MaxGroup 2 this creates groups 1 and 2 of six records each and then loads group
            // 1 into Current.
            InitDataSource();
        }

        #region Propertys
        //保存原始记录页时显示的属性
        /// <summary>
        /// 试样编号
        /// </summary>
        public string TestSerialID
        {
            get { return _TestSerialID; }
            set { _TestSerialID = value; }
        }

        /// <summary>
        /// 超大局部影响系数
        /// </summary>
        public decimal? ContOversize
        {
            get { return _ContOversize; }
            set { _ContOversize = value; }
        }

        /// <summary>
        /// 含水率界限大于等于5%
        /// </summary>
        public decimal? wOversize
        {
            get { return _wOversize; }
            set { _wOversize = value; }
        }

        /// <summary>
        /// 湿密度界限大于等于0.05g/cm³
        /// </summary>
        public decimal? dOversize
        {
            get { return _dOversize; }
            set { _dOversize = value; }
        }

        /// <summary>
        /// 试验方法
        /// </summary>
        public string Method
        {
            get { return _Method; }
            set { _Method = value; }
        }

        /// <summary>
        /// 击实筒体积
        /// </summary>
        public decimal? Vtube
        {
            get { return _Vtube; }
            // Unlike PVtube, this writes each detail record's Vtube property rather than its
            // PVtube property.
            set { _Vtube = value; InitDetailVtube(); }
        }

        /// <summary>
        /// 落距
        /// </summary>
        public int? DropDist
        {
            get { return _DropDist; }
            set { _DropDist = value; }
        }

        /// <summary>
        /// 击次
        /// </summary>
        public int? Times
        {
            get { return _Times; }
            set { _Times = value; }
        }

        /// <summary>
        /// 击锤质量
        /// </summary>
        public decimal? mHammer
        {
            get { return _mHammer; }
            set { _mHammer = value; }
        }
        //end 保存原始记录页时显示的属性





        /// <summary>
        /// 在页面编辑时调用属性的方法
        /// </summary>
        public List<BoxMassMappingEntry> PBoxList
        {
            get { return boxList; }
            set { boxList = value; PBoxListChanged(); }
        }

        /// <summary>
        /// Each P-prefixed accessor shares its backing field with the unprefixed one; only PMethod,
        /// PVtube and PBoxList add side effects, and Method itself triggers none.
        /// </summary>
        public decimal? PContOversize
        {
            get { return _ContOversize; }
            set { _ContOversize = value; }
        }

        public decimal? PwOversize
        {
            get { return _wOversize; }
            set { _wOversize = value; }
        }

        public decimal? PdOversize
        {
            get { return _dOversize; }
            set { _dOversize = value; }
        }

        public string PMethod
        {
            get { return _Method; }
            set
            {
                // An empty name, or a name not in Methods, keeps the current volume, drop, blow
                // count and hammer values, but MethodChange still calls RefreshData.
                _Method = value;
                //根据设置的方法更新筒体积，落距等相关数据
                MethodChange();
            }
        }

        public decimal? PVtube
        {
            get { return _Vtube; }
            // Goes through each detail record's PVtube setter, so every record receives the volume
            // through its own editing path.
            set { _Vtube = value; InitDetailPVtube(); }
        }

        public int? PDropDist
        {
            get { return _DropDist; }
            set { _DropDist = value; }
        }

        public int? PTimes
        {
            get { return _Times; }
            set { _Times = value; }
        }

        public decimal? PmHammer
        {
            get { return _mHammer; }
            set { _mHammer = value; }
        }







        /// <summary>
        /// The two result pairs and their averages are only stored; nothing in this class computes
        /// them, and the P-prefixed versions below read and write the same fields.
        /// </summary>
        public decimal? wOpti1
        {
            get { return _wopti1; }
            set { _wopti1 = value; }
        }


        public decimal? dMaxDry1
        {
            get { return _dmaxdry1; }
            set { _dmaxdry1 = value; }
        }

        public decimal? wOpti2
        {
            get { return _wopti2; }
            set { _wopti2 = value; }
        }

        public decimal? dMaxDry2
        {
            get { return _dmaxdry2; }
            set { _dmaxdry2 = value; }
        }


        public decimal? wAvg
        {
            get { return _wavg; }
            set { _wavg = value; }
        }


        public decimal? dAvgDry
        {
            get { return _davgdry; }
            set { _davgdry = value; }
        }

        public decimal? PwOpti1
        {
            get { return _wopti1; }
            set { _wopti1 = value; }
        }

        public decimal? PdMaxDry1
        {
            get { return _dmaxdry1; }
            set { _dmaxdry1 = value; }
        }

        public decimal? PwOpti2
        {
            get { return _wopti2; }
            set { _wopti2 = value; }
        }

        public decimal? PdMaxDry2
        {
            get { return _dmaxdry2; }
            set { _dmaxdry2 = value; }
        }

        public decimal? PwAvg
        {
            get { return _wavg; }
            set { _wavg = value; }
        }

        public decimal? PdAvgDry
        {
            get { return _davgdry; }
            set { _davgdry = value; }
        }
        #endregion

        #region Property Changed
        /// <summary>
        /// 根据试验方法自动更新筒体积，落距等相关数据
        /// </summary>
        private void MethodChange()
        {
             // For the first preset this sets PVtube to 997, which cascades to every detail
             // record, then PDropDist to 30, PTimes to 27 and PmHammer to 2.5.
             if (!string.IsNullOrEmpty(Method) && Methods.Keys.Contains<string>(Method))
             {
                 PVtube = Methods[Method].Vtube;
                 PDropDist = Methods[Method].DropDist;
                 PTimes = Methods[Method].Times;
                 PmHammer = Methods[Method].mHammer;
             }

            // Runs whether or not a preset matched the name.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 将总的筒体积设给每组的每个土盒
        /// </summary>
        private void InitDetailVtube()
        {
            try
            {
                // Current holds objects separate from the stored groups, so both are updated;
                // otherwise Current and the selected group would disagree until the next
                // SaveCurrent or SetCurrent.
                foreach (int i in DataSource.Keys)
                {
                    foreach (Test010301DetailEntry tgd in DataSource[i])
                    {
                        tgd.Vtube = this.Vtube;
                    }
                }
                foreach (Test010301DetailEntry tgd in Current)
                {
                    tgd.Vtube = this.Vtube;
                }
            }
            catch (Exception ex)
            {

                // Logs the message and stack trace, then rethrows to the caller of the Vtube
                // setter.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 将总的筒体积设给每组的每个土盒
        /// </summary>
        private void InitDetailPVtube()
        {
            try
            {
                foreach (int i in DataSource.Keys)
                {
                    foreach (Test010301DetailEntry tgd in DataSource[i])
                    {
                        tgd.PVtube = this.PVtube;
                    }
                }
                foreach (Test010301DetailEntry tgd in Current)
                {
                    tgd.PVtube = this.PVtube;
                }
            }
            catch (Exception ex)
            {

                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 将BoxList中的记录外键设置到每个土盒中，刷新土盒质量
        /// </summary>
        private void BoxListChanged()
        {
            try
            {
                // Hands the same list reference to every record, stored or current, so all records
                // see one box list.
                foreach (int i in DataSource.Keys)
                {
                    foreach (Test010301DetailEntry tgd in DataSource[i])
                    {
                        tgd.BoxList = this.BoxList;
                    }
                }
                foreach (Test010301DetailEntry tgd in Current)
                {
                    tgd.BoxList = this.BoxList;
                }
            }
            catch (Exception ex)
            {

                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 将BoxList中的记录外键设置到每个土盒中，刷新土盒质量
        /// </summary>
        private void PBoxListChanged()
        {
            try
            {
                foreach (int i in DataSource.Keys)
                {
                    foreach (Test010301DetailEntry tgd in DataSource[i])
                    {
                        // Writes each record's PBoxList but passes BoxList; both read the same
                        // field, so the value is the one just assigned through PBoxList.
                        tgd.PBoxList = this.BoxList;
                    }
                }
                foreach (Test010301DetailEntry tgd in Current)
                {
                    tgd.PBoxList = this.BoxList;
                }
            }
            catch (Exception ex)
            {

                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #endregion

        #region 重写

        /// <summary>
        /// 初始化Current，并给Current添加6个试验组明细参数组实体
        /// </summary>
        public override void InitCurrent()
        {
            // Runs once, from the lazy Current getter. Each item gets the box list and both
            // callbacks, and its SetMsg is wired to this entry's SetMsg, while records built for
            // DataSource through InitItem get neither callback.
            for (int i = 0; i < GroupSize; i++)
            {
                Test010301DetailEntry tgd = new Test010301DetailEntry();
                tgd.BoxList = this.BoxList;//刷新土盒质量
                //将刷新提示信息方法传到单一试验实体类（某些属性赋值导致计算时）
                tgd.RefreshMsg = this.RefreshMsg;
                tgd.RefreshData = this.RefreshData;
                tgd.SetMsg += SetMsg;
                Current.Add(tgd);
            }
        }

        /// <summary>
        /// 组内具体实体的初始化工作（如给Index赋如1、2、3...、6）
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        /// <param name="tSerial"></param>
        public override void InitItem(Test010301DetailEntry t, int gSerial, int tSerial)
        {
            // Called for every newly created stored record; copying the entry's current BoxList
            // and Vtube means a record added after a volume is set starts with that volume.
            t.BoxList = this.BoxList;
            t.Vtube = this.Vtube;//土盒编号变时，添加生成新土盒时给筒体积赋值（如试验编号为1的土盒被删除）
            t.GroupSerial = gSerial;
        }

        #endregion

        #region 自定义方法
        /// <summary>
        /// 数据源添加一组数据
        /// </summary>
        /// <returns>添加组所在的组号</returns>
        public int AddNewGroup()
        {
            // Starts at 1 for a null or empty DataSource; if DataSource is null, InitGroup returns
            // without adding anything and 1 is still returned.
            int maxG = 1;
            if (DataSource != null && DataSource.Keys.Any())
            {
                // The next group number is one above the largest key, so gaps are not reused; an
                // empty dictionary starts at group 1.
                maxG = DataSource.Keys.Max<int>() + 1;
            }
            // InitGroup fills the new key with GroupSize records through InitItem; for keys {1, 2}
            // this adds group 3 with six records and returns 3.
            InitGroup(maxG);
            return maxG;
        }
        #endregion

        #region 供调用方法
        /// <summary>
        /// Declared with new, so it hides rather than overrides the base method; calls through
        /// either type reach base.SaveCurrent, so the behavior is the same.
        /// </summary>
        public new void SaveCurrent()
        {
            base.SaveCurrent();
        }

        /// <summary>
        /// 设置超差提示方法
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // Every Current item's SetMsg is subscribed here by InitCurrent, so each message
            // overwrites the previous one and OverProofInfo keeps the latest.
            OverProofInfo = value;
        }
        #endregion

    }




    /// <summary>
    /// Holds one compaction preset; MethodChange copies its four values into the entry's P-prefixed
    /// properties.
    /// </summary>
    [Serializable]
    public class TestMothod : IEntryEquals
    {
        /// <summary>
        /// 筒体积
        /// </summary>
        public decimal Vtube { get; set; }
        /// <summary>
        /// 落距
        /// </summary>
        public int DropDist { get; set; }
        /// <summary>
        /// 击次
        /// </summary>
        public int Times { get; set; }
        /// <summary>
        /// 击锤
        /// </summary>
        public decimal mHammer { get; set; }
    }

}
