/*
 * Holds one detail row of test results: a test serial, a date and six decimal measurements. Each
 * value has a plain property and a P-prefixed twin that share one backing field. Only the P
 * setters react to a change: they run the RefreshData callback and then recompute IsNullEntry. A
 * row therefore counts as empty only while the date and every measurement are null. Plain setters
 * and SMarshallTestDate store values silently and leave IsNullEntry unchanged.
 */
using System;
using System.Windows.Forms;

using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 试验01 订单 明细
    /// </summary>
    [Serializable]
    public class Test090103DetailEntry : BaseEntry
    {
        /// <summary>
        /// Callback invoked by every P setter after the value is stored; when it is null, no
        /// refresh happens. It is not serialized, so a deserialized row has no callback until one
        /// is assigned again.
        /// </summary>
        [NonSerialized]
        public Test090103EntryRefreshData RefreshData;

        /// <summary>
        /// Not serialized; a deserialized row has this delegate unset until it is assigned again.
        /// </summary>
        [NonSerialized]
        public Test090103EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Backing delegate for the AutoAvgPctLoss event. Handlers are combined with += and
        /// detached with -=, and the handler list is not serialized.
        /// </summary>
        [NonSerialized]
        private Test090103EntryAutoAvg autoAvgPctLoss;
        public event Test090103EntryAutoAvg AutoAvgPctLoss
        {
            add
            {
                autoAvgPctLoss += value;
            }
            remove
            {
                autoAvgPctLoss -= value;
            }
        }

        /// <summary>
        /// True from construction until CheckNull sees a typed value; SetNoNull sets it back.
        /// </summary>
        public bool IsNullEntry { get; private set; }

        private int _testdata1id;
        private string _testserialid;
        private int? _testserial;
        private decimal? _oilstoneorasph;
        private DateTime? _marshalltestdate;

        private decimal? _d;
        private decimal? _vv;
        private decimal? _vfa;
        private decimal? _stab;
        private decimal? _flow;
        private decimal? _vma;

        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }


        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; }
        }

        public DateTime? MarshallTestDate
        {
            get { return _marshalltestdate; }
            set { _marshalltestdate = value; }
        }

        public decimal? d
        {
            get { return _d; }
            set { _d = value; }
        }

        public decimal? Vv
        {
            get { return _vv; }
            set { _vv = value; }
        }

        public decimal? VFA
        {
            get { return _vfa; }
            set { _vfa = value; }
        }

        public decimal? Stab
        {
            get { return _stab; }
            set { _stab = value; }
        }

        public decimal? Flow
        {
            get { return _flow; }
            set { _flow = value; }
        }

        public decimal? VMA
        {
            get { return _vma; }
            set { _vma = value; }
        }

        /// <summary>
        /// Shares _oilstoneorasph with OilStoneOrAsph. Writing through this property also triggers
        /// a refresh and an IsNullEntry recheck; writing through the plain one does neither.
        /// </summary>
        public decimal? POilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; OnDetailPropertyChanged("POilStoneOrAsph"); }
        }

        public DateTime? PMarshallTestDate
        {
            get { return _marshalltestdate; }
            set { _marshalltestdate = value; OnDetailPropertyChanged("PMarshallTestDate"); }
        }

        public string SMarshallTestDate
        {
            get
            {
                // Uses a fixed yyyy-MM-dd layout and returns an empty string when no date is
                // stored.
                return _marshalltestdate == null ? string.Empty : _marshalltestdate.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                DateTime mDateTime;
                mDateTime = default(DateTime);
                // TryParse follows the current culture. Any text it rejects, including null or
                // empty, clears the stored date instead of keeping the old one. No notification is
                // raised, so IsNullEntry keeps its previous value.
                if (DateTime.TryParse(value, out mDateTime))
                {
                    _marshalltestdate = mDateTime;
                }
                else
                {
                    _marshalltestdate = default(DateTime?);
                }
            }
        }

        public decimal? Pd
        {
            get { return _d; }
            set { _d = value; OnDetailPropertyChanged("Pd"); }
        }

        public decimal? PVv
        {
            get { return _vv; }
            set { _vv = value; OnDetailPropertyChanged("PVv"); }
        }

        public decimal? PVFA
        {
            get { return _vfa; }
            set { _vfa = value; OnDetailPropertyChanged("PVFA"); }
        }

        public decimal? PStab
        {
            get { return _stab; }
            set { _stab = value; OnDetailPropertyChanged("PStab"); }
        }

        public decimal? PFlow
        {
            get { return _flow; }
            set { _flow = value; OnDetailPropertyChanged("PFlow"); }
        }

        public decimal? PVMA
        {
            get { return _vma; }
            set { _vma = value; OnDetailPropertyChanged("PVMA"); }
        }

        public Test090103DetailEntry()
        {
            // A new row starts out flagged empty, so a row the user never types into still counts
            // as null.
            IsNullEntry = true;
        }

        /// <summary>
        /// Object属性发生改变时触发刷新数据的方法
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (RefreshData != null)
                {
                    // The refresh runs before CheckNull, so a handler that reads IsNullEntry sees
                    // the flag from before this edit.
                    RefreshData();
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown, so the setter that
                // called this still fails.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {
            // For example, a row whose only non-null value is Stab = 3.2 gives false; clearing
            // Stab through PStab makes every operand null again, which gives true.
            IsNullEntry = OilStoneOrAsph == null && MarshallTestDate == null && d == null && Vv == null && VFA == null && Stab == null && Flow == null && VMA == null;
        }

        /// <summary>
        /// 当前行设置为Null，这样在点击保存的时候可以清理脏数据
        /// </summary>
        public void SetNoNull()
        {
            // Sets the flag regardless of the stored values. The next P setter call recomputes it
            // from the fields.
            IsNullEntry = true;
        }
    }

}
