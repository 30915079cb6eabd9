/*
 * Holds one test record made of header fields and two lists of detail rows, both created empty.
 * AddNewRow and AddNewRow2 number each new row by its 1-based position, stop adding once a list
 * holds MAX_DETAIL rows, and call RefreshData when it is set. Rows in the first list are given
 * MolarityAvg as a delegate. MolarityAvg copies PAvgMolarity from the first row of the first list
 * to the first row of the second list. Rows in the second list take their starting AvgMolarity
 * from the first row of the first list.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 残留沥青含量实体
    /// </summary>
    [Serializable]
    public class Test070403Entry : BaseEntry
    {
        /// <summary>
        /// 编入明细
        /// </summary>
        public const int DETAIL1_COUNT = 1;

        /// <summary>
        /// [NonSerialized] keeps this callback out of the serialized state, so a deserialized
        /// instance has it null until it is assigned again.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        /// <summary>
        /// Both lists are created here, so the add methods can read Count and call Add on them at
        /// once. The DetailEntry and DetailEntry2 setters can still replace them later.
        /// </summary>
        public Test070403Entry()
        {
            detailEntry = new List<Test070403DetailEntry>();
            detailEntry2 = new List<Test070403DetailEntry2>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the lists exist before RefreshData is
        /// stored. A null argument just means the add methods skip the refresh.
        /// </summary>
        public Test070403Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        #region 公有
        private string _testserialid;
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }

        
        private string _operator;
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }

        /// <summary>
        /// Stamped with the local clock when the object is constructed, not when it is saved.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            set { _operatetime = value; }
            get { return _operatetime; }
        }

        private DateTime? _testdate;
        public DateTime? TestDate
        {
            set { _testdate = value; }
            get { return _testdate; }
        }

        private string _maindevice;
        public string MainDevice
        {
            set { _maindevice = value; }
            get { return _maindevice; }
        }

        private string _judgementbasis;
        public string JudgementBasis
        {
            set { _judgementbasis = value; }
            get { return _judgementbasis; }
        }

        private string _conclusion;
        public string Conclusion
        {
            set { _conclusion = value; }
            get { return _conclusion; }
        }

        private string _remark;
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        private string _samplecode;
        public string SampleCode
        {
            set { _samplecode = value; }
            get { return _samplecode; }
        }

        private string _sampledesc;
        public string SampleDesc
        {
            set { _sampledesc = value; }
            get { return _sampledesc; }
        }

        private string _sampleorigin;
        public string SampleOrigin
        {
            set { _sampleorigin = value; }
            get { return _sampleorigin; }
        }

        private decimal? _reprquantity;
        public decimal? ReprQuantity
        {
            set { _reprquantity = value; }
            get { return _reprquantity; }
        }

        private string _unit;
        public string Unit
        {
            set { _unit = value; }
            get { return _unit; }
        }

        private string _smplplace;
        public string SmplPlace
        {
            set { _smplplace = value; }
            get { return _smplplace; }
        }

        private string _projpos;
        public string ProjPos
        {
            set { _projpos = value; }
            get { return _projpos; }
        }

        private int _upload = 0;
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }

        private int _download = 0;
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }

        private List<Test070403DetailEntry> detailEntry;
        public List<Test070403DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test070403DetailEntry2> detailEntry2;
        public List<Test070403DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow()
        {
            // When the list already holds MAX_DETAIL rows, the call returns without adding a row
            // or refreshing.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }
            // TestSerial is the 1-based position at the time of adding: an empty list gives 1, and
            // two rows give 3. MolarityAvg is passed as a method group, so the row holds a
            // delegate bound to this entry, not a computed value.
            Test070403DetailEntry new_entry = new Test070403DetailEntry() { TestSerial = DetailEntry.Count + 1,MolarityAvg = MolarityAvg };
            DetailEntry.Add(new_entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        public void AddNewRow2()
        {
            // Same cap as the first list, checked against DetailEntry2's own count.
            if (DetailEntry2.Count >= MAX_DETAIL)
            {
                return;
            }
            // This reads DetailEntry[0] only when the first list already has a row.
            // Otherwise AvgMolarity keeps its default value.
            Test070403DetailEntry2 new_entry = new Test070403DetailEntry2() { TestSerial = DetailEntry2.Count + 1 };
            if (DetailEntry.Count > 0)
            {
                new_entry.AvgMolarity = DetailEntry[0].AvgMolarity;
            }
            DetailEntry2.Add(new_entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Copies PAvgMolarity from row 0 of DetailEntry to row 0 of DetailEntry2. Both lists must
        /// already hold a row, because indexing an empty List throws ArgumentOutOfRangeException.
        /// No refresh follows.
        /// </summary>
        public void MolarityAvg()
        {
            DetailEntry2[0].PAvgMolarity = DetailEntry[0].PAvgMolarity;
        }
        #endregion
    }
}
