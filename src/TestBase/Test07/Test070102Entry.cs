/*
 * Holds a grouped test record whose detail rows come in at most 2 groups of 6, with header values
 * copied into every row. Each unprefixed property and its P-prefixed twin read and write the same
 * backing field, so either name can be bound. Setting Vtube or PVtube, or BoxList or PBoxList,
 * pushes the new value into every detail in DataSource and in Current, and the Vtube setters then
 * call RefreshData. InitCurrent builds the Current rows and wires each row's RefreshData and
 * SetMsg to this record, so text a row reports through SetMsg ends up in OverProofInfo.
 */
using System;
using System.Collections.Generic;
using Entry.TestBase.Test01;
using Utlity;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070102Entry : TestGroupEntry<Test070102DetailEntry>
    {
        /// <summary>
        /// 每组个数
        /// </summary>
        public const int DETAIL_COUNT = 6;
        /// <summary>
        /// 2组
        /// </summary>
        public const int GROUP_COUNT = 2;
        
        /// <summary>
        /// NonSerialized keeps this callback out of the serialized form, so after deserialization
        /// it is null until reassigned.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        /// <summary>
        /// Starts with an empty, non-null box list and fixes the group limits from the constants
        /// above: MaxGroup 2 and GroupSize 6.
        /// </summary>
        public Test070102Entry()
            : base()
        {
            this.boxList = new List<BoxMassMappingEntry>();
            IsLimitedGroup = true;
            MaxGroup = GROUP_COUNT;
            GroupSize = DETAIL_COUNT;
        }
        /// <summary>
        /// Both callbacks are stored before InitDataSource runs, so they are already in place for
        /// anything that call builds.
        /// </summary>
        public Test070102Entry(Action refreshData, Action refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            InitDataSource();
        }
        /// <summary>
        /// The same list object is handed to each detail row; BoxList and PBoxList both read and
        /// replace this one field.
        /// </summary>
        private List<BoxMassMappingEntry> boxList;
        private Dictionary<string, TestMothod> arh;
        public Dictionary<string, TestMothod> Methods
        {
            get { return arh; }
            set { arh = value; }
        }
        /// <summary>
        /// Replacing the list hands it to all existing rows; changing its contents in place does
        /// not run BoxListChanged.
        /// </summary>
        public List<BoxMassMappingEntry> BoxList
        {
            get { return boxList; }
            set
            {
                boxList = value;
                BoxListChanged();
            }

        }

        private string _TestSerialID;
        private decimal? _oversizecont;
        private decimal? _vtube;
        private decimal? _frequency;
        private decimal? _surfpressure;
        private decimal? _vibration;
        private decimal? _wopti1;
        private decimal? _dmaxdry1;
        private decimal? _wopti2;
        private decimal? _dmaxdry2;
        private decimal? _wavg;
        private decimal? _davgdry;

        public string TestSerialID
        {
            get { return _TestSerialID; }
            set { _TestSerialID = value; }
        }
        public decimal? OverSizeCont
        {
            get { return _oversizecont; }
            set { _oversizecont = value; }
        }
        /// <summary>
        /// The setter stores the value first and then calls InitDetailVtube, which reads it back
        /// through PVtube, the same field.
        /// </summary>
        public decimal? Vtube
        {
            get { return _vtube; }
            set
            {
                _vtube = value;
                InitDetailVtube();
            }
        }
        public decimal? Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }
        public decimal? SurfPressure
        {
            get { return _surfpressure; }
            set { _surfpressure = value; }
        }
        public decimal? Vibration
        {
            get { return _vibration; }
            set { _vibration = value; }
        }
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
        /// Alias of BoxList over the same field, but its setter pushes the list into each row's
        /// PBoxList instead of BoxList.
        /// </summary>
        public List<BoxMassMappingEntry> PBoxList
        {
            get { return boxList; }
            set
            {
                boxList = value;
                PBoxListChanged();
            }

        }
        public decimal? POverSizeCont
        {
            get { return _oversizecont; }
            set { _oversizecont = value; }
        }
        /// <summary>
        /// Shares _vtube with Vtube; setting it updates each row's PVtube rather than Vtube.
        /// </summary>
        public decimal? PVtube
        {
            get { return _vtube; }
            set
            {
                _vtube = value;
                InitDetailPVtube();
            }
        }
        public decimal? PFrequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }
        public decimal? PSurfPressure
        {
            get { return _surfpressure; }
            set { _surfpressure = value; }
        }
        public decimal? PVibration
        {
            get { return _vibration; }
            set { _vibration = value; }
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

        /// <summary>
        /// 刷新初始化所有数据 vtube
        /// </summary>
        private void InitDetailVtube()
        {
            try
            {
                // Walks every group stored in DataSource and then the rows still in Current, so
                // saved and in-progress rows get the same value.
                foreach (int key in this.DataSource.Keys)
                {
                    foreach (Test070102DetailEntry item in this.DataSource[key])
                    {
                        item.Vtube = this.PVtube;
                    }
                }
                foreach (Test070102DetailEntry item in this.Current)
                {
                    item.Vtube = this.PVtube;
                }
                // RefreshData is optional and is called only when assigned.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with their stack trace and then rethrown, so whoever set the
                // property still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 刷新初始化所有数据 vtube
        /// </summary>
        private void InitDetailPVtube()
        {
            try
            {
                foreach (int key in this.DataSource.Keys)
                {
                    foreach (Test070102DetailEntry item in this.DataSource[key])
                    {
                        item.PVtube = this.PVtube;
                    }
                }
                foreach (Test070102DetailEntry item in this.Current)
                {
                    item.PVtube = this.PVtube;
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// Unlike the Vtube path, no RefreshData call follows this update.
        /// </summary>
        private void BoxListChanged()
        {
            try
            {
                foreach (int key in this.DataSource.Keys)
                {
                    foreach (Test070102DetailEntry item in this.DataSource[key])
                    {
                        item.BoxList = this.BoxList;
                    }
                }
                foreach (Test070102DetailEntry item in this.Current)
                {
                    item.BoxList = this.BoxList;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// Hands the shared list to each row's PBoxList; this.BoxList and this.PBoxList return the
        /// same field.
        /// </summary>
        private void PBoxListChanged()
        {
            try
            {
                foreach (int key in this.DataSource.Keys)
                {
                    foreach (Test070102DetailEntry item in this.DataSource[key])
                    {
                        item.PBoxList = this.BoxList;
                    }
                }
                foreach (Test070102DetailEntry item in this.Current)
                {
                    item.PBoxList = this.BoxList;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Adds GroupSize (6) new rows to Current, each given the shared box list. The += copies
        /// the delegate value held at this moment, so reassigning this.RefreshData later does not
        /// reach these rows, and a null RefreshData adds nothing.
        /// </summary>
        public override void InitCurrent()
        {
            for (int i = 0; i < this.GroupSize; i++)
            {
                Test070102DetailEntry item = new Test070102DetailEntry();
                item.BoxList = this.BoxList;
                item.RefreshData += this.RefreshData;
                item.SetMsg += this.SetMsg;
                this.Current.Add(item);
            }
        }
        /// <summary>
        /// Prepares a row for a given position: it takes this record's current Vtube and the group
        /// and test serial numbers passed in.
        /// </summary>
        public override void InitItem(Test070102DetailEntry t, int gSerial, int tSerial)
        {
            t.Vtube = this.Vtube;
            t.GroupSerial = gSerial;
            t.TestSerial = tSerial;
        }

        /// <summary>
        /// Passes straight through to the base implementation.
        /// </summary>
        public void SaveCurrent()
        {
            base.SaveCurrent();
        }
        /// <summary>
        /// Target of every row's SetMsg; the text becomes this record's OverProofInfo.
        /// </summary>
        public void SetMsg(string value)
        {
            this.OverProofInfo = value;
        }


    }
}
