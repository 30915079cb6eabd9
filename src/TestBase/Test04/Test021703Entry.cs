/*
 * Acts as the parent record of a test with six lists of detail rows. It creates new rows up to
 * fixed caps and pushes its own values down into them. Setting TestSerialID copies it to every row
 * in all six lists, and setting the sample masses copies them into the first list. Setting
 * PRoadGrade looks the grade up in PctPassSSTable and writes range text onto the rows at sieve
 * sizes 0.6, 0.15 and 0.075. Rows report back through callbacks wired in the AddNewRow methods.
 * First-list rows trigger GetPctAccSieveResi, which walks down the sieve sizes summing residues,
 * and rows of lists 2, 4 and 5 send text to SetMsg. RefreshData, RefreshMsg and SetColor are
 * copied into rows when the rows are created, so they should be set before rows are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test021703Entry : BaseEntry
    {

        /// <summary>
        /// These are caps checked by the AddNewRow methods; a call made at the cap adds nothing.
        /// DETAIL_COUNT matches the three sieve sizes that AddNewRow assigns.
        /// </summary>
        public const int DETAIL_COUNT = 3;
        public const int DETAIL2_COUNT = 1;
        public const int DETAIL3_COUNT = 1;
        public const int DETAIL4_COUNT = 1;
        public const int DETAIL5_COUNT = 3;
        public const int DETAIL6_COUNT = 1;
        public const int FGROUP_DAYS = 3;
        public const int OGROUP_DAYS = 28;

        /// <summary>
        /// These callbacks are [NonSerialized], so they are null after deserialization. Each call
        /// to RefreshData in this class is guarded by a null check.
        /// </summary>
        [NonSerialized]
        public Test021703EntryRefreshData RefreshData;
        [NonSerialized]
        public Test021703EntryShowAvgMessage RefreshMsg;
        [NonSerialized]
        public Test021703EntrySetColor SetColor;

        #region 属性
        /// <summary>
        /// As in the detail rows, each field backs a plain property and a P-prefixed twin. Only
        /// some setters cascade, and the plain and P versions of mSmpl1 and mSmpl2 cascade into
        /// different row properties.
        /// </summary>
        private string _testserialid;
        private string _roadgrade;
        private bool _issieve = false;
        private decimal? _msmpl1;
        private decimal? _msmpl2;
        private bool _isdensity = false;
        private bool _ishydrandw = false;
        private bool _isip = false;
        private int? _mcone;
        private string _curvetype;
        private decimal? _wl;
        private decimal? _wp;
        private decimal? _ip;
        private bool _issoun = false;
        #endregion

        /// <summary>
        /// The constructor starts all six lists empty. The DetailEntry setters can replace them,
        /// and a null list would make InitDetailTestSerialID throw when TestSerialID is set.
        /// </summary>
        private List<Test021703DetailEntry> detailEntry;
        private List<Test021703DetailEntry2> detailEntry2;
        private List<Test021703DetailEntry3> detailEntry3;
        private List<Test021703DetailEntry4> detailEntry4;
        private List<Test021703DetailEntry5> detailEntry5;
        private List<Test021703DetailEntry6> detailEntry6;

        /// <summary>
        /// 不同公路路面等级对应的标准范围编号表,传出使用
        /// </summary>
        public Dictionary<string, PctPassSS> PctPassSSTable;

        /// <summary>
        /// Both constructors run this, so the lists and the grade table exist before any property
        /// is set.
        /// </summary>
        public Test021703Entry()
        {
            detailEntry = new List<Test021703DetailEntry>();
            detailEntry2 = new List<Test021703DetailEntry2>();
            detailEntry3 = new List<Test021703DetailEntry3>();
            detailEntry4 = new List<Test021703DetailEntry4>();
            detailEntry5 = new List<Test021703DetailEntry5>();
            detailEntry6 = new List<Test021703DetailEntry6>();
            InitPctPassSSTable();
        }

        /// <summary>
        /// Chaining to this() runs the list and table setup first. The three callbacks are then
        /// stored for the AddNewRow methods to copy into new rows.
        /// </summary>
        public Test021703Entry(
            Test021703EntryRefreshData refreshData
            , Test021703EntryShowAvgMessage refreshMsg
            , Test021703EntrySetColor setColor)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
            this.SetColor = setColor;
        }

        public string TestSerialID
        {
            set
            {
                // The field is stored before the cascade because InitDetailTestSerialID reads it
                // back through the TestSerialID getter.
                _testserialid = value;
                //级联详细单元
                this.InitDetailTestSerialID();
            }
            get { return _testserialid; }
        }
        public bool IsSieve
        {
            set { _issieve = value; }
            get { return _issieve; }
        }
        public string RoadGrade
        {
            // Unlike PRoadGrade, this setter only stores the grade and leaves the rows' StdPctPass
            // untouched.
            set { _roadgrade = value; }
            get { return _roadgrade; }
        }
        public decimal? mSmpl1
        {
            set
            {
                // The value is stored first because mSmpl1Changed reads this.mSmpl1 to copy it
                // into each row.
                _msmpl1 = value;
                //计算详单元数据
                this.mSmpl1Changed();
            }
            get { return _msmpl1; }
        }
        public decimal? mSmpl2
        {
            set
            {
                _msmpl2 = value;
                this.mSmpl2Changed();
            }
            get { return _msmpl2; }
        }
        public bool IsDensity
        {
            set { _isdensity = value; }
            get { return _isdensity; }
        }
        public bool IsHydrAndW
        {
            set { _ishydrandw = value; }
            get { return _ishydrandw; }
        }
        public bool IsIp
        {
            set { _isip = value; }
            get { return _isip; }
        }
        public int? mCone
        {
            set { _mcone = value; }
            get { return _mcone; }
        }
        public string CurveType
        {
            set { _curvetype = value; }
            get { return _curvetype; }
        }
        public decimal? wL
        {
            set { _wl = value; }
            get { return _wl; }
        }
        public decimal? wP
        {
            set { _wp = value; }
            get { return _wp; }
        }
        public decimal? Ip
        {
            set { _ip = value; }
            get { return _ip; }
        }
        public bool IsSoun
        {
            set { _issoun = value; }
            get { return _issoun; }
        }
        //------------------显示用的属性------------------------
        public bool PIsSieve
        {
            // Apart from PRoadGrade, PmSmpl1 and PmSmpl2, the P setters here just store the field,
            // with no cascade and no notification.
            set { _issieve = value; }
            get { return _issieve; }
        }
        public string PRoadGrade
        {
            set
            {
                // The grade must be a key of PctPassSSTable. SetDetailStdPctPass indexes the table
                // directly, so any other non-empty text throws KeyNotFoundException.
                _roadgrade = value;
                //级联详单元
                this.SetDetailStdPctPass();

            }
            get { return _roadgrade; }
        }
        public decimal? PmSmpl1
        {
            set
            {
                // PmSmpl1 cascades into each row's PmSmpl1, while plain mSmpl1 cascades into each
                // row's mSmpl1. The notifying and non-notifying paths therefore stay separate down
                // to the rows.
                _msmpl1 = value;
                //计算详单元数据
                this.PmSmpl1Changed();
            }
            get { return _msmpl1; }
        }
        public decimal? PmSmpl2
        {
            set
            {
                _msmpl2 = value;
                //计算详单元数据
                this.PmSmpl2Changed();
            }
            get { return _msmpl2; }
        }
        public bool PIsDensity
        {
            set { _isdensity = value; }
            get { return _isdensity; }
        }
        public bool PIsHydrAndW
        {
            set { _ishydrandw = value; }
            get { return _ishydrandw; }
        }
        public bool PIsIp
        {
            set { _isip = value; }
            get { return _isip; }
        }
        public int? PmCone
        {
            set { _mcone = value; }
            get { return _mcone; }
        }
        public string PCurveType
        {
            set { _curvetype = value; }
            get { return _curvetype; }
        }
        public decimal? PwL
        {
            set { _wl = value; }
            get { return _wl; }
        }
        public decimal? PwP
        {
            set { _wp = value; }
            get { return _wp; }
        }
        public decimal? PIp
        {
            set { _ip = value; }
            get { return _ip; }
        }
        public bool PIsSoun
        {
            set { _issoun = value; }
            get { return _issoun; }
        }
        ///---------------------------------------------------
        public List<Test021703DetailEntry> DetailEntry
        {
            // Replacing a list drops the old rows. Rows in the new list keep whatever serial and
            // callbacks they already carry, because this class wires nothing on assignment.
            set { detailEntry = value; }
            get { return detailEntry; }
        }
        public List<Test021703DetailEntry2> DetailEntry2
        {
            set { detailEntry2 = value; }
            get { return detailEntry2; }
        }
        public List<Test021703DetailEntry3> DetailEntry3
        {
            set { detailEntry3 = value; }
            get { return detailEntry3; }
        }
        public List<Test021703DetailEntry4> DetailEntry4
        {
            set { detailEntry4 = value; }
            get { return detailEntry4; }
        }
        public List<Test021703DetailEntry5> DetailEntry5
        {
            set { detailEntry5 = value; }
            get { return detailEntry5; }
        }
        public List<Test021703DetailEntry6> DetailEntry6
        {
            set { detailEntry6 = value; }
            get { return detailEntry6; }
        }

        #region 设置子集的试验序号

        private void InitDetailTestSerialID()
        {
            try
            {
                // Every existing row gets the same value, null included. Rows added later receive
                // it in their AddNewRow method instead.
                foreach (var item in this.detailEntry)
                {
                    item.TestSerialID = this.TestSerialID;
                }
                foreach (var item in this.detailEntry2)
                {
                    item.TestSerialID = this.TestSerialID;
                }
                foreach (var item in this.detailEntry3)
                {
                    item.TestSerialID = this.TestSerialID;
                }
                foreach (var item in this.detailEntry4)
                {
                    item.TestSerialID = this.TestSerialID;
                }
                foreach (var item in this.detailEntry5)
                {
                    item.TestSerialID = this.TestSerialID;
                }
                foreach (var item in this.detailEntry6)
                {
                    item.TestSerialID = this.TestSerialID;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged before the exception is thrown on to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 初始化参考表
        /// <summary>
        /// 初始化 参考表设置
        /// </summary>
        private void InitPctPassSSTable()
        {
            // The constructor is the only caller in this class, so the table holds exactly the
            // three keys added below.
            this.PctPassSSTable = new Dictionary<string, PctPassSS>();

            PctPassSS pass = new PctPassSS();
            pass.SS600 = "100";
            pass.SS150 = "90～100";
            pass.SS075 = "75～100";
            // The first two keys share one PctPassSS instance, so changing one of its fields
            // through either key changes what both return.
            this.PctPassSSTable.Add("高速公路", pass);
            this.PctPassSSTable.Add("一级公路", pass);

            // A fresh instance is made for the third key, so its different SS075 text does not
            // touch the shared one.
            pass = new PctPassSS();
            pass.SS600 = "100";
            pass.SS150 = "90～100";
            pass.SS075 = "70～100";
            this.PctPassSSTable.Add("其他等级公路", pass);
        }
        #endregion

        #region 级联更新明细方法
        /// <summary>
        /// 设置明细筛孔通过率范围
        /// </summary>
        private void SetDetailStdPctPass()
        {
            // A null or empty grade leaves the rows as they are and skips RefreshData.
            if (string.IsNullOrEmpty(this.RoadGrade))
            {

            }
            else
            {
                //取出与当前浏览的键值匹配的编号信息
                PctPassSS pass = this.PctPassSSTable[this.RoadGrade];
                //推入到详细信息中
                foreach (Test021703DetailEntry item in this.DetailEntry)
                {
                    // SieveSize is compared by decimal value, so 0.60M matches 0.6M. Rows with a
                    // null size or any other size keep their current StdPctPass.
                    if (item.SieveSize != null && item.SieveSize.Value == 0.6M)
                    {
                        item.StdPctPass = pass.SS600;
                    }
                    if (item.SieveSize != null && item.SieveSize.Value == 0.15M)
                    {
                        item.StdPctPass = pass.SS150;
                    }
                    if (item.SieveSize != null && item.SieveSize.Value == 0.075M)
                    {
                        item.StdPctPass = pass.SS075;
                    }

                }
                //通知到传递上去
                if (RefreshData != null)
                {
                    // RefreshData runs once, after all rows are updated.
                    RefreshData();
                }
            }

        }
        /// <summary>
        /// 级联设置底部大于0.075MM筛孔的样品重量
        /// </summary>
        private void mSmpl1Changed()
        {
            //级联设置细节表
            foreach (Test021703DetailEntry item in this.DetailEntry)
            {
                // Every row gets the same sample mass, null included.
                item.mSmpl1 = this.mSmpl1;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }

        }
        /// <summary>
        /// 新的mSmpl1变化时，修正视图
        /// </summary>
        private void PmSmpl1Changed()
        {
            foreach (Test021703DetailEntry item in this.DetailEntry)
            {
                item.PmSmpl1 = this.PmSmpl1;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// 级联设置底部筛孔为0.075的样品重量
        /// </summary>
        private void mSmpl2Changed()
        {
            //级联设置细节表
            foreach (Test021703DetailEntry item in this.DetailEntry)
            {
                item.mSmpl2 = this.mSmpl2;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 新的mSmpl2变化时，修正视图
        /// </summary>
        private void PmSmpl2Changed()
        {
            foreach (Test021703DetailEntry item in this.DetailEntry)
            {
                item.PmSmpl2 = this.PmSmpl2;
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #region 当细节行GetPctAccSieveResi事件触发时,主行处理相关子细单元
        /// <summary>
        /// 获取小于参数值筛孔的累积筛余，更新到大于参数筛孔的行上
        /// </summary>
        /// <param name="ss"></param>
        /// <param name="gno"></param>
        private void GetPctAccSieveResi(decimal ss,int gno)
        {
            // The query is deferred, so row values are read when Count or Sum runs below. Rows
            // with a null SieveSize fail the lifted >= test and are left out.
            var pctResi1 = from item in this.DetailEntry
                   where item.SieveSize >= ss
                         && item.PctSubsieveResi1 != null
                           select item.PctSubsieveResi1.Value;

            // gno picks the residue column to accumulate: 1 writes PPctAccSieveResi1 and 2 writes
            // PPctAccSieveResi2. Any other number writes neither, but the method still walks the
            // sizes and refreshes.
            if (gno == 1)
            {
                //给下一细节单元
                var detailItem = from item in this.DetailEntry
                                 where item.SieveSize == ss && item.SieveSize != null
                                 select item;
                //------------
                if (detailItem.Count() > 0)
                {
                    // The accumulated value is cleared when the target row has no residue of its
                    // own or when no row at or above ss has one. Otherwise it is the sum rounded
                    // to 1 place.
                    if (detailItem.First().PPctSubsieveResi1 == null
                        || pctResi1.Count() == 0)
                    {
                        detailItem.First().PPctAccSieveResi1 = null;
                    }
                    else
                    {
                        // For example, take rows 0.6, 0.15 and 0.075 with residues 2.0, 5.0 and
                        // 8.0. A call for 0.6 writes 2.0 on the 0.6 row, the recursive call for
                        // 0.15 writes 7.0, and the call for 0.075 writes 15.0.
                        detailItem.First().PPctAccSieveResi1 = DataConvert.RoundNumeric(pctResi1.Sum(),1);
                    }
                }
            }
            // pctResi2 is built for every gno but is only enumerated when gno is 2.
            var pctResi2 = from item in this.DetailEntry
                           where item.SieveSize >= ss
                                 && item.PctSubsieveResi2 != null
                           select item.PctSubsieveResi2.Value;
            if (gno == 2)
            {
                //给下一细节单元
                var detailItem = from item in this.DetailEntry
                                 where item.SieveSize == ss && item.SieveSize != null
                                 select item;
                //------------
                if (detailItem.Count() > 0)
                {
                    if (detailItem.First().PPctSubsieveResi2 == null
                        || pctResi2.Count() == 0)
                    {
                        detailItem.First().PPctAccSieveResi2 = null;
                    }
                    else
                    {
                        detailItem.First().PPctAccSieveResi2 = DataConvert.RoundNumeric(pctResi2.Sum(),1);
                    }
                }
            }
            //级联引发
            var sizes = from item in this.DetailEntry
                       where item.SieveSize < ss
                       select item.SieveSize.Value;
            // sizes.First() is the first smaller sieve in list order. AddNewRow adds rows as 0.6,
            // 0.15 and 0.075, so this is the next sieve down, and the recursion stops after the
            // smallest.
            if (sizes.Count() > 0)
            {
                this.GetPctAccSieveResi(sizes.First(), gno);
            }
            // This runs on every level after the deeper calls return, so a walk from 0.6 through
            // three rows calls RefreshData three times.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Handles the SetMsg callbacks wired in AddNewRow2, AddNewRow4 and AddNewRow5. A non-empty
        /// message is stored as given.
        /// </summary>
        public void SetMsg(string value)
        {
            // A cone row that still fails keeps its warning shown, whichever row was edited last.
            if (string.IsNullOrEmpty(value))
            {
                foreach (var item in this.DetailEntry5)
                {
                    if (!string.IsNullOrEmpty(item.OverProofInfo))
                    {
                        // The first non-empty OverProofInfo in list order wins; if there is none,
                        // the empty value is stored.
                        value = item.OverProofInfo;
                        break;
                    }
                }
            }
            this.OverProofInfo = value;
        }

        #region 增加明细行的方法
        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow()
        {
            //如果币当前已经超过指定数目，则不作处理
            if (this.DetailEntry.Count >= DETAIL_COUNT) return;
            //
            decimal? ss = null;
            // The row count picks the next sieve size: 0 gives 0.6, 1 gives 0.15 and 2 gives
            // 0.075. ss cannot stay null, because the cap stops a fourth row.
            switch (this.DetailEntry.Count)
            {
                case 0:
                    ss = 0.6M;
                    break;
                case 1:
                    ss = 0.15M;
                    break;
                case 2:
                    ss = 0.075M;
                    break;
            }
            Test021703DetailEntry _detailEntry = new Test021703DetailEntry();
            _detailEntry.TestSerialID = this.TestSerialID;
            _detailEntry.SieveSize = ss;
            // StdPctPass is not set here. SetDetailStdPctPass fills it when PRoadGrade is
            // assigned, so a row added after the grade was chosen has no range until the grade is
            // set again.
            _detailEntry.mSmpl1 = this.mSmpl1;
            _detailEntry.mSmpl2 = this.mSmpl2;
            // Delegates are immutable, so the row keeps the RefreshData held now. A later
            // reassignment on this object does not reach rows already added.
            _detailEntry.RefreshData = this.RefreshData;
            // This subscription lets a row start GetPctAccSieveResi. Lists assigned through the
            // DetailEntry setter are not subscribed by this class.
            _detailEntry.GetPctAccSieveResi += new Test021703DetailEntryGetPctAccSieveResi(GetPctAccSieveResi);
            this.DetailEntry.Add(_detailEntry);
            //不需处理下级里面 ，新行会反过来通知设置

        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow2()
        {
            //如果币当前已经超过指定数目，则不作处理
            if (this.DetailEntry2.Count >= DETAIL2_COUNT) return;
            //
            Test021703DetailEntry2 _detailEntry2 = new Test021703DetailEntry2();
            _detailEntry2.TestSerialID = this.TestSerialID;
            _detailEntry2.RefreshMsg = this.RefreshMsg;
            _detailEntry2.RefreshData = this.RefreshData;
            // Each new row adds its own subscription to SetMsg, so text from any of these rows
            // goes through the same fallback over DetailEntry5.
            _detailEntry2.SetMsg += new Test021703EntrySetStr(this.SetMsg);
            //不需处理下级里面 ，新行会反过来通知设置
            this.DetailEntry2.Add(_detailEntry2);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow3()
        {
            //如果币当前已经超过指定数目，则不作处理
            if (this.DetailEntry3.Count >= DETAIL3_COUNT) return;
            //
            Test021703DetailEntry3 _detailEntry3 = new Test021703DetailEntry3();
            // Rows of the third list get only the serial number and no callbacks, so nothing they
            // do reaches this object.
            _detailEntry3.TestSerialID = this.TestSerialID;

            //不需处理下级里面 ，新行会反过来通知设置
            this.DetailEntry3.Add(_detailEntry3);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow4()
        {
            //如果币当前已经超过指定数目，则不作处理
            if (this.DetailEntry4.Count >= DETAIL4_COUNT) return;
            //
            Test021703DetailEntry4 _detailEntry4 = new Test021703DetailEntry4();
            _detailEntry4.TestSerialID = this.TestSerialID;
            _detailEntry4.RefreshMsg = this.RefreshMsg;
            _detailEntry4.RefreshData = this.RefreshData;
            _detailEntry4.SetMsg += new Test021703EntrySetStr(this.SetMsg);
            //不需处理下级里面 ，新行会反过来通知设置
            this.DetailEntry4.Add(_detailEntry4);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow5()
        {
            //如果币当前已经超过指定数目，则不作处理
            if (this.DetailEntry5.Count >= DETAIL5_COUNT) return;
            //
            int atype = this.DetailEntry5.Count + 1;
            // atype is the count plus one, so the three rows get GroupSerial 1, 2 and 3 in the
            // order they are added.
            Test021703DetailEntry5 _detailEntry5 = new Test021703DetailEntry5();
            _detailEntry5.TestSerialID = this.TestSerialID;
            //保证顺序
            _detailEntry5.GroupSerial = atype;
            //颜色设置
            _detailEntry5.SetColor = this.SetColor;

            _detailEntry5.RefreshMsg = this.RefreshMsg;
            _detailEntry5.RefreshData = this.RefreshData;
            _detailEntry5.SetMsg += new Test021703EntrySetStr(this.SetMsg);

            this.DetailEntry5.Add(_detailEntry5);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow6()
        {
            //如果币当前已经超过指定数目，则不作处理
            if (this.DetailEntry6.Count >= DETAIL6_COUNT) return;
            //
            Test021703DetailEntry6 _detailEntry6 = new Test021703DetailEntry6();
            _detailEntry6.TestSerialID = this.TestSerialID;
            // Rows of the sixth list receive RefreshData but no message or color callbacks.
            _detailEntry6.RefreshData = this.RefreshData;
            //不需处理下级里面 ，新行会反过来通知设置
            this.DetailEntry6.Add(_detailEntry6);
        }
        #endregion
    }
}
