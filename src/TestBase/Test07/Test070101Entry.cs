/*
 * Holds one compaction test record of up to two groups of six detail rows, plus header values that
 * those rows share. Most header values live in one field that is exposed twice, as a plain
 * property and as a P-prefixed property, so both kinds read and write the same state. Setting the
 * serial ID, the tube volume or the box list pushes the new value into every detail row, both the
 * saved rows in DataSource and the rows being edited in Current. Choosing a preset through PMethod
 * fills the volume, drop distance, blow count and hammer mass from the Methods table, then calls
 * RefreshData. Detail rows report messages back through SetMsg, which stores them in
 * OverProofInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Entry.TestBase.Test01;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 击实试验（击实仪法）
    /// 甲 997ml，27次，4.5kg
    /// 乙 2177ml，59次，4.5kg
    /// 丙 2177ml，98次，4.5kg
    /// </summary>
    [Serializable]
    public class Test070101Entry : TestGroupEntry<Test070101DetailEntry>
    {
        /// <summary>
        /// Subscribed to each detail row's SetMsg in InitCurrent, so a message from any row lands
        /// in OverProofInfo, and the latest message overwrites earlier ones.
        /// </summary>
        public void SetMsg(string value)
        {
            this.OverProofInfo = value; 
        }

        /// <summary>
        /// NonSerialized keeps the delegate out of the serialized data, so a deserialized instance
        /// has it null until it is assigned again.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;


        /// <summary>
        /// These constants equal the MaxGroup and GroupSize values set in the constructor, which
        /// assigns literals rather than these constants, so changing one does not change the other.
        /// </summary>
        public const int DETAIL_COUNT = 6;

        public const int GROUP_COUNT = 2;

        private List<BoxMassMappingEntry> boxList;

        private string _testserialid;
        private decimal? _oversizecont;
        private decimal? _woversize;
        private decimal? _drelative;
        private string _method;
        private decimal? _vtube;
        private int? _dropdist;
        private int? _times;
        private decimal? _mhammer;

        private decimal? _wopti1;
        private decimal? _dmaxdry1;
        private decimal? _wopti2;
        private decimal? _dmaxdry2;
        private decimal? _wavg;
        private decimal? _davgdry;


        /// <summary>
        /// Preset table keyed by method name; MethodChange copies the matching entry into the P
        /// properties, and the constructor fills it with three keys.
        /// </summary>
        public Dictionary<string, TestMothod> Methods { get; set; }



        /// <summary>
        /// Only assigning a new list runs this setter and propagates the list to the detail rows;
        /// adding to or removing from the list in place does not.
        /// </summary>
        public List<BoxMassMappingEntry> BoxList
        {
            get { return boxList; }
            set { boxList = value; BoxListChanged(); }
        }

        /// <summary>
        /// Assigning the serial ID also stamps it on every existing detail row; rows created later
        /// get it from InitCurrent or InitItem.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; InitDetailTestSerialID(); }
        }

        public decimal? OverSizeCont
        {
            get { return _oversizecont; }
            set { _oversizecont = value; }
        }

        public decimal? wOverSize
        {
            get { return _woversize; }
            set { _woversize = value; }
        }

        public decimal? dRelative
        {
            get { return _drelative; }
            set { _drelative = value; }
        }

        public string Method
        {
            get { return _method; }
            set { _method = value; }
        }

        /// <summary>
        /// Vtube and PVtube share _vtube, and both setters push the new volume into each detail
        /// row's PVtube.
        /// </summary>
        public decimal? Vtube
        {
            get { return _vtube; }
            set { _vtube = value; InitDetailVtube(); }
        }

        public int? DropDist
        {
            get { return _dropdist; }
            set { _dropdist = value; }
        }

        public int? Times
        {
            get { return _times; }
            set { _times = value; }
        }

        public decimal? mHammer
        {
            get { return _mhammer; }
            set { _mhammer = value; }
        }

        /// <summary>
        /// From here to PmHammer the P-prefixed properties alias the plain ones above over the same
        /// fields and carry IgnorePropertyAttribute; only PMethod and PVtube add side effects.
        /// </summary>
        [Utlity.IgnorePropertyAttribute()]
        public decimal? POverSizeCont
        {
            get { return _oversizecont; }
            set { _oversizecont = value; }
        }

        [Utlity.IgnorePropertyAttribute()]
        public decimal? PwOverSize
        {
            get { return _woversize; }
            set { _woversize = value; }
        }

        [Utlity.IgnorePropertyAttribute()]
        public decimal? PdRelative
        {
            get { return _drelative; }
            set { _drelative = value; }
        }

        /// <summary>
        /// Unlike Method, assigning PMethod runs MethodChange, so preset values are applied only
        /// when the method is set through this property.
        /// </summary>
        [Utlity.IgnorePropertyAttribute()]
        public string PMethod
        {
            get { return _method; }
            set { _method = value; MethodChange(); }
        }

        [Utlity.IgnorePropertyAttribute()]
        public decimal? PVtube
        {
            get { return _vtube; }
            set { _vtube = value; InitDetailVtube(); }
        }

        [Utlity.IgnorePropertyAttribute()]
        public int? PDropDist
        {
            get { return _dropdist; }
            set { _dropdist = value; }
        }

        [Utlity.IgnorePropertyAttribute()]
        public int? PTimes
        {
            get { return _times; }
            set { _times = value; }
        }

        [Utlity.IgnorePropertyAttribute()]
        public decimal? PmHammer
        {
            get { return _mhammer; }
            set { _mhammer = value; }
        }

        /// <summary>
        /// Result storage for the two groups and their averages; these setters have no side
        /// effects.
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

        /// <summary>
        /// Fills the preset table and sets the base grouping limits; it does not create detail rows
        /// itself.
        /// </summary>
        public Test070101Entry()
        {
            this.Methods = new Dictionary<string, TestMothod>();
            // Selecting 乙 later yields PVtube 2177, PDropDist 45, PTimes 59 and PmHammer 4.5.
            this.Methods.Add("甲", new TestMothod() { Vtube = 997, DropDist = 45, Times = 27, mHammer = 4.5m });
            this.Methods.Add("乙", new TestMothod() { Vtube = 2177, DropDist = 45, Times = 59, mHammer = 4.5m });
            this.Methods.Add("丙", new TestMothod() { Vtube = 2177, DropDist = 45, Times = 98, mHammer = 4.5m });

            // Starts with an empty list so BoxList is not null after construction.
            boxList = new List<BoxMassMappingEntry>();

            //设定最大组数
            base.MaxGroup = 2;
            //锁定最大组数
            base.IsLimitedGroup = true;
            //设定每组个数
            base.GroupSize = 6;
        }

        /// <summary>
        /// The callbacks are stored before InitDataSource is called, so whatever that call builds
        /// can pick them up instead of seeing null.
        /// </summary>
        public Test070101Entry(Action refreshData, Action refreshMsg) : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
            this.InitDataSource();
        }

        /// <summary>
        /// 设置对象属性（测试数据样本编号）
        /// </summary>
        private void InitDetailTestSerialID()
        {
            // Both collections are updated because a row may sit in the saved groups of DataSource
            // or in the Current working set; any failure is logged with its stack trace and
            // rethrown.
            try
            {
                //遍历数据源
                foreach (int key in DataSource.Keys)
                {
                    foreach (Test070101DetailEntry t in DataSource[key])
                    {
                        t.TestSerialID = this.TestSerialID;
                    }
                }
                //遍历最新操作对象
                foreach (Test070101DetailEntry t in Current)
                {
                    t.TestSerialID = this.TestSerialID;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 方法改变
        /// </summary>
        private void MethodChange()
        {
            // An empty or unknown method name leaves the current values untouched, but RefreshData
            // still runs either way.
            if (!String.IsNullOrEmpty(Method))
            {
                if (Methods.Keys.Contains(Method))
                {
                    // Setting PVtube rather than the field also sends the new volume to every
                    // detail row through InitDetailVtube.
                    this.PVtube = Methods[this.Method].Vtube;
                    this.PDropDist = Methods[this.Method].DropDist;
                    this.PTimes = Methods[this.Method].Times;
                    this.PmHammer = Methods[this.Method].mHammer;
                }
            }
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// VTube变化后更新子对象
        /// </summary>
        private void InitDetailVtube()
        {
            // Same traversal as InitDetailTestSerialID, writing the header volume into each row's
            // PVtube.
            try
            {
                //遍历数据源
                foreach (int key in DataSource.Keys)
                {
                    foreach (Test070101DetailEntry t in DataSource[key])
                    {
                        t.PVtube = this.Vtube;
                    }
                }
                //遍历最新操作对象
                foreach (Test070101DetailEntry t in Current)
                {
                    t.PVtube = this.Vtube;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 烘干盒列表更新之后
        /// </summary>
        private void BoxListChanged()
        {
            // Assigns the same list object to each row in DataSource and in Current; exceptions
            // are logged and rethrown.
            try
            {
                //遍历数据源
                foreach (int key in DataSource.Keys)
                {
                    foreach (Test070101DetailEntry t in DataSource[key])
                    {
                        t.BoxList = this.BoxList;
                    }
                }
                //遍历最新操作对象
                foreach (Test070101DetailEntry t in Current)
                {
                    t.BoxList = this.BoxList;
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region 实现抽象方法

        /// <summary>
        /// 制定最后操作行
        /// </summary>
        public override void InitCurrent()
        {
            //制定最后操作行
            for (int i = 0; i < this.GroupSize; i++)
            {
                // Builds GroupSize new rows numbered 1 to GroupSize (1 to 6 with the constructor's
                // setting), each given the current serial ID and volume.
                Test070101DetailEntry entry = new Test070101DetailEntry();

                entry.TestSerial = i + 1;
                entry.TestSerialID = this.TestSerialID;
                entry.PVtube = this.PVtube;

                // Rows share this entry's callbacks, and their SetMsg event is routed to this
                // entry's SetMsg so row messages reach OverProofInfo.
                entry.RefreshData = RefreshData;
                entry.RefreshMsg = RefreshMsg;

                entry.SetMsg += new Action<string>(SetMsg);

                Current.Add(entry);
            }
        }

        /// <summary>
        /// 初始化数据项
        /// </summary>
        public override void InitItem(Test070101DetailEntry t, int gSerial, int tSerial)
        {
            // Re-numbers an existing row into group gSerial at position tSerial and re-applies the
            // header serial ID and volume; BoxList is not set here.
            t.GroupSerial = gSerial;
            t.TestSerial = tSerial;
            t.TestSerialID = this.TestSerialID;
            t.PVtube = this.PVtube;
        }
        #endregion

        /// <summary>
        /// Passes straight through to the base SaveCurrent.
        /// </summary>
        public void SaveCurrent()
        {
            base.SaveCurrent();
        }
    }
}
