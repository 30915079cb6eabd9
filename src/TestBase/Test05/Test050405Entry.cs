/*
 * Holds a cement-soil test record with design values and three detail lists, and keeps the fold
 * setting consistent across the third list. When OnValueChangedCals receives PIsDirectFold, it
 * copies the flag onto every DetailList3 row and then calls the optional SetColumns callback with
 * the new value. Rows are added through AddNewRow1, AddNewRow2 and AddNewRow3, each stopping at
 * MAX_DETAIL. Third-list rows also get a 1-based group number, the current fold flag, and SetMsg,
 * through which they write text into OverProofInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 水泥土重塑试验
    /// </summary>
    [Serializable]
    public class Test050405Entry : BaseEntry
    {
        public Test050405Entry()
        {
            // All three lists start empty and non-null, which the AddNewRow methods and
            // SetDetailData rely on.
            detailList1 = new List<Test050405DetailEntry1>();
            detailList2 = new List<Test050405DetailEntry2>();
            detailList3 = new List<Test050405DetailEntry3>();
        }

        /// <summary>
        /// Lets the owner supply the column-layout callback at construction instead of assigning it
        /// later.
        /// </summary>
        public Test050405Entry(Action<bool> setColumns) : this()
        {
            SetColumns = setColumns;
        }
        
        /// <summary>
        /// Non-serialized callback that receives the new fold flag so the owner can change which
        /// columns are shown; it may be null.
        /// </summary>
        [NonSerialized()]
        public Action<bool> SetColumns;

        public const int DetailList3_Count = 3;

        #region 属性

        /// <summary>
        /// 试样编号
        /// </summary>
        private string _testserialid;

        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }
        /// <summary>
        /// 对折后设计强度
        /// </summary>
        private string _folddesignstrth;

        public string FoldDesignStrth
        {
            get { return this._folddesignstrth; }
            set { this._folddesignstrth = value; }
        }
        /// <summary>
        /// 无侧限抗压强度设计值q
        /// </summary>
        private string _cmprdesignstrth;

        public string CmprDesignStrth
        {
            get { return this._cmprdesignstrth; }
            set { this._cmprdesignstrth = value; }
        }
        /// <summary>
        /// 设计坍落度
        /// </summary>
        private string _designmobility;

        public string DesignMobility
        {
            get { return this._designmobility; }
            set { this._designmobility = value; }
        }
        /// <summary>
        /// 设计泌水率
        /// </summary>
        private string _designbleerate;

        public string DesignBleeRate
        {
            get { return this._designbleerate; }
            set { this._designbleerate = value; }
        }
        /// <summary>
        /// 设计膨胀率
        /// </summary>
        private string _designexparate;

        public string DesignExpaRate
        {
            get { return this._designexparate; }
            set { this._designexparate = value; }
        }
        /// <summary>
        /// 搅拌方式
        /// </summary>
        private string _mixmode;

        public string MixMode
        {
            get { return this._mixmode; }
            set { this._mixmode = value; }
        }
        /// <summary>
        /// 养护方式
        /// </summary>
        private string _maintenmode;

        public string MaintenMode
        {
            get { return this._maintenmode; }
            set { this._maintenmode = value; }
        }
        /// <summary>
        /// 试件尺寸
        /// </summary>
        private string _specsize;

        public string SpecSize
        {
            get { return this._specsize; }
            set { this._specsize = value; }
        }
        /// <summary>
        /// 是否对折
        /// </summary>
        private bool _isdirectfold = false;

        public bool IsDirectFold
        {
            get { return this._isdirectfold; }
            set { this._isdirectfold = value; }
        }

        /// <summary>
        /// 试样编号
        /// </summary>
        public string PTestSerialID
        {
            // Apart from PIsDirectFold, these P-prefixed properties only alias their fields and
            // raise no notification.
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }
        /// <summary>
        /// 对折后设计强度
        /// </summary>
        public string PFoldDesignStrth
        {
            get { return this._folddesignstrth; }
            set { this._folddesignstrth = value; }
        }
        /// <summary>
        /// 无侧限抗压强度设计值q
        /// </summary>
        public string PCmprDesignStrth
        {
            get { return this._cmprdesignstrth; }
            set { this._cmprdesignstrth = value; }
        }
        /// <summary>
        /// 设计坍落度
        /// </summary>
        public string PDesignMobility
        {
            get { return this._designmobility; }
            set { this._designmobility = value; }
        }
        /// <summary>
        /// 设计泌水率
        /// </summary>
        public string PDesignBleeRate
        {
            get { return this._designbleerate; }
            set { this._designbleerate = value; }
        }
        /// <summary>
        /// 设计膨胀率
        /// </summary>
        public string PDesignExpaRate
        {
            get { return this._designexparate; }
            set { this._designexparate = value; }
        }
        /// <summary>
        /// 搅拌方式
        /// </summary>
        public string PMixMode
        {
            get { return this._mixmode; }
            set { this._mixmode = value; }
        }
        /// <summary>
        /// 养护方式
        /// </summary>
        public string PMaintenMode
        {
            get { return this._maintenmode; }
            set { this._maintenmode = value; }
        }
        /// <summary>
        /// 试件尺寸
        /// </summary>
        public string PSpecSize
        {
            get { return this._specsize; }
            set { this._specsize = value; }
        }
        /// <summary>
        /// 是否对折
        /// </summary>
        public bool PIsDirectFold
        {
            get { return this._isdirectfold; }
            set
            {
                this._isdirectfold = value;
                // Only this fold setter notifies; writing IsDirectFold changes the same field
                // without updating rows or calling SetColumns.
                OnPropertyChanged("PIsDirectFold");
            }
        }

        public List<Test050405DetailEntry1> DetailList1
        {
            get { return this.detailList1; }
            set { this.detailList1 = value; }
        }
        public List<Test050405DetailEntry2> DetailList2
        {
            get { return this.detailList2; }
            set { this.detailList2 = value; }
        }
        public List<Test050405DetailEntry3> DetailList3
        {
            get { return this.detailList3; }
            set { this.detailList3 = value; }
        }      

        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PIsDirectFold")
            {
                // Rows are updated before SetColumns runs, so the callback sees rows that already
                // carry the new flag.
                SetDetailData();
                if (SetColumns != null)
                {
                    SetColumns(PIsDirectFold);
                }
            }
        }


        private void SetDetailData()
        {
            foreach (var r in detailList3)
            {
                // Uses each row's P setter; only DetailList3 rows are updated, while DetailList1
                // and DetailList2 are left as they are.
                r.PIsDirectFold = this.PIsDirectFold;
            }
        }

        /// <summary>
        /// Each DetailList3 row gets this as its message callback, so any row's warning or empty
        /// string overwrites the one OverProofInfo value, and the last row to report wins.
        /// </summary>
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }

        public void AddNewRow1()
        {
            // At MAX_DETAIL rows the call returns without adding a row.
            if (!(DetailList1.Count < MAX_DETAIL))
            {
                return;
            }

            Test050405DetailEntry1 entry = new Test050405DetailEntry1();

            DetailList1.Add(entry);
        }

        public void AddNewRow2()
        {
            if (!(DetailList2.Count < MAX_DETAIL))
            {
                return;
            }

            Test050405DetailEntry2 entry = new Test050405DetailEntry2();
           
            DetailList2.Add(entry);
        }

        public void AddNewRow3()
        {
            if (!(DetailList3.Count < MAX_DETAIL))
            {
                return;
            }

            Test050405DetailEntry3 entry = new Test050405DetailEntry3();
            // Group numbers follow the current count: the first row gets 1 and the second gets 2.
            entry.SpecGroupID = DetailList3.Count + 1;
            // Copies the current flag through the row's plain setter, so a new row matches the
            // rows already updated by SetDetailData.
            entry.IsDirectFold = IsDirectFold;
            // Binds the row's message output to this entry's SetMsg method, which stores the text
            // in OverProofInfo.
            entry.SetMsg = SetMsg;
            DetailList3.Add(entry);
        }

        #region 集合

        private List<Test050405DetailEntry1> detailList1;
        private List<Test050405DetailEntry2> detailList2;
        private List<Test050405DetailEntry3> detailList3;

        #endregion
    }
}
