/*
 * Holds the data behind two test forms and keeps their derived values in step as rows are added
 * and edited. Test040601Entry keeps up to three rows and subscribes ColAvg on each new row. When a
 * row reports a column number, ColAvg sorts that column across the rows, reduces it with GetAvg's
 * 15%-of-median rule, and stores the rounded result, or puts a warning in OverProofInfo.
 * Test040104Entry keeps one row and copies its header values into that row when the row is created
 * and again each time a header setter runs. The plain and P-prefixed forms of a property share one
 * backing field, and the refresh callback, when set, runs after a row is added or an average is
 * recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Entry.TestBase.Test04
{

    /// <summary>
    /// 成型试件混凝土拌合物稠度
    /// </summary> 
    [Serializable]
    public class Test040601Entry : BaseEntry
    {
        /// <summary>
        /// Upper bound on rows; AddNewRow stops adding at three, and GetAvg needs three values per
        /// column to produce a result.
        /// </summary>
        public const int DETAIL_COUNT = 3;
        /// <summary>
        /// Warning put into OverProofInfo by GetAvg when both the lowest and highest values lie
        /// more than 15% from the median, leaving no usable result.
        /// </summary>
        private const string WAVGMSG = "试验结果中有两个值超过中间值的15%，请重新试验！";
        private string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// Each field backs two properties: AvgSt7 and PAvgSt7 both read and write _avgst7, and so
        /// on for 14, 21 and 28, so writing either name changes what the other returns.
        /// </summary>
        private decimal? _avgst7;
        private decimal? _avgst14;
        private decimal? _avgst21;
        private decimal? _avgst28;

        public decimal? AvgSt7
        {
            get { return _avgst7; }
            set { _avgst7 = value; }
        }

        public decimal? AvgSt14
        {
            get { return _avgst14; }
            set { _avgst14 = value; }
        }

        public decimal? AvgSt21
        {
            get { return _avgst21; }
            set { _avgst21 = value; }
        }

        public decimal? AvgSt28
        {
            get { return _avgst28; }
            set { _avgst28 = value; }
        }

        /// <summary>
        /// Same storage as AvgSt7; ColAvg writes its results through the P-prefixed names.
        /// </summary>
        public decimal? PAvgSt7
        {
            get { return _avgst7; }
            set { _avgst7 = value; }
        }

        public decimal? PAvgSt14
        {
            get { return _avgst14; }
            set { _avgst14 = value; }
        }

        public decimal? PAvgSt21
        {
            get { return _avgst21; }
            set { _avgst21 = value; }
        }

        public decimal? PAvgSt28
        {
            get { return _avgst28; }
            set { _avgst28 = value; }
        }

        /// <summary>
        /// Holds at most DETAIL_COUNT rows when filled through AddNewRow; the public setter can
        /// replace the list without that check.
        /// </summary>
        private List<Test040601DetailEntry1> detailEntry;
        public List<Test040601DetailEntry1> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// Starts with an empty list so AddNewRow and ColAvg can use DetailEntry at once.
        /// </summary>
        public Test040601Entry()
        {
            detailEntry = new List<Test040601DetailEntry1>();
        }

        /// <summary>
        /// Chains to the parameterless constructor for the list, then stores the callback that
        /// AddNewRow and ColAvg invoke after changing data.
        /// </summary>
        public Test040601Entry(Action refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        /// <summary>
        /// Adds one row numbered from 1 (the first row gets GroupSerial 1, the third gets 3); once
        /// three rows exist it returns without adding or refreshing.
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }
            Test040601DetailEntry1 temp = new Test040601DetailEntry1();
            temp.GroupSerial = DetailEntry.Count + 1;
            // Subscribes this entry's ColAvg so the row can ask for a column to be recomputed; the
            // int it passes selects the column.
            temp.ColAvg += ColAvg;
            DetailEntry.Add(temp);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Called with an empty string to clear the message and with WAVGMSG when an average cannot
        /// be formed.
        /// </summary>
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }
        /// <summary>
        /// Recomputes one column average: 1 selects PSt7, 2 PSt14, 3 PSt21, 4 PSt28. It takes that
        /// column from every row, sorts ascending, runs GetAvg and stores the result rounded to 3
        /// decimals, or null.
        /// </summary>
        public void ColAvg(int value)
        {
            // Clears any earlier warning first, so OverProofInfo only shows a failure from this
            // call.
            SetMsg(string.Empty);
            List<decimal?> list = new List<decimal?>();
            decimal? avg;
            // Any other value changes no average, but the message is still cleared and the refresh
            // still runs.
            switch (value)
            {
                case 1:
                    // Sorting places the median at index 1, which GetAvg relies on; nulls sort
                    // first and make GetAvg return null.
                    list = DetailEntry.Select(o => o.PSt7).OrderBy(o => o).ToList();
                    avg = GetAvg(list);
                    PAvgSt7 =
                        avg.HasValue
                            ? (decimal?)Utlity.DataConvert.RoundNumeric(avg.Value, 3)
                            : null;
                    break;
                case 2:
                    list = DetailEntry.Select(o => o.PSt14).OrderBy(o => o).ToList();
                    avg = GetAvg(list);
                    PAvgSt14 =
                        avg.HasValue
                            ? (decimal?)Utlity.DataConvert.RoundNumeric(avg.Value, 3)
                            : null;
                    break;
                case 3:
                    list = DetailEntry.Select(o => o.PSt21).OrderBy(o => o).ToList();
                    avg = GetAvg(list);
                    PAvgSt21 =
                        avg.HasValue
                        ? (decimal?)Utlity.DataConvert.RoundNumeric(avg.Value, 3)
                        : null;
                    break;
                case 4:
                    list = DetailEntry.Select(o => o.PSt28).OrderBy(o => o).ToList();
                    avg = GetAvg(list);
                    PAvgSt28 =
                        avg.HasValue
                        ? (decimal?)Utlity.DataConvert.RoundNumeric(avg.Value, 3)
                        : null;
                    break;
            }
            // Runs whether or not an average was produced.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Expects a sorted list of exactly three values, with the median at index 1. A list with
        /// fewer than three values gives null.
        /// </summary>
        public decimal? GetAvg(List<decimal?> list)
        {
            decimal? avg = null;
            // A null in any of the first three positions also returns null, and neither early
            // return sets a message.
            if (list.Count < 3 || !list[0].HasValue || !list[1].HasValue || !list[2].HasValue)
            {
                return null;
            }
            // The median is the reference; each extreme is dropped when it lies more than 15% of
            // the median away. Example: 10, 12, 13 gives a limit of 1.8; 10 is 2 off and is
            // removed, 13 is 1 off and stays.
            avg = list[1];
            if (Math.Abs(list[0].Value - avg.Value) > 0.15m * avg.Value)
            {
                // Removes from the caller's list itself, so the list passed in is shorter
                // afterwards.
                list.RemoveAt(0);
            }
            // Checked after any removal, so list.Count - 1 still points at the highest value. A
            // median of zero gives a limit of zero, so any extreme that differs from it is
            // dropped.
            if (Math.Abs(list[list.Count - 1].Value - avg.Value) > 0.15m * avg.Value)
            {
                list.RemoveAt(list.Count - 1);
            }
            // Three values left means both extremes were within range, and all three are handed to
            // Utlity.TestCalculate.GetAve.
            if (list.Count == 3)
            {
                return Utlity.TestCalculate.GetAve(list).Value;
            }
            else if (list.Count == 2)
            {
                // Exactly one extreme was dropped: the result is the median itself, 12 in the
                // example above, not the mean of the two values left.
                return avg.Value;
            }
            else
            {
                // Both extremes were dropped, e.g. 8, 12, 16 with a limit of 1.8: the warning is
                // set and no result is given.
                SetMsg(WAVGMSG);
                return null;
            }
        }
    }

    /// <summary>
    /// Entry with a single row whose header values T, d, Vv, LandingTime, AirVisc and SS, and their
    /// P-prefixed forms, are pushed into that row whenever they are set.
    /// </summary>
    [Serializable]
    public class Test040104Entry : BaseEntry
    {
        public const int DETAIL_COUNT = 1;
        /// <summary>
        /// 不可串行化的委托变量
        /// </summary>
        [NonSerialized]
        public Test040104EntryRefreshData RefreshData;
        /// <summary>
        /// 不可串行化的委托变量
        /// </summary>
        [NonSerialized]
        public Test040104EntryShowAvgMessage RefreshMsg;

        #region Variable
        /// <summary>
        /// Header values; each field backs a plain and a P-prefixed property, e.g. T and PT both
        /// use _t.
        /// </summary>
        private string _testserialid;
        private decimal? _t;
        private decimal? _d;
        private decimal? _vv;
        private decimal? _landingtime;
        private decimal? _airvisc;
        private decimal? _ss;
        #endregion

        #region Constructed
        public Test040104Entry()
        {
            detailEntry = new List<Test040104DetailEntry>();
        }


        /// <summary>
        /// Stores both callbacks; AddNewRow hands them to the row it creates, so they should be
        /// assigned before the row is added.
        /// </summary>
        public Test040104Entry(Test040104EntryRefreshData refreshData, Test040104EntryShowAvgMessage refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting T pushes the new value into T of every existing row; PT writes the same field
        /// but pushes into the rows' PT instead.
        /// </summary>
        public decimal? T
        {
            get { return _t; }
            set
            {
                _t = value;
                InitDetailT();
            }
        }
        public decimal? d
        {
            get { return _d; }
            set
            {
                _d = value;
                InitDetaild();
            }
        }
        public decimal? Vv
        {
            get { return _vv; }
            set
            {
                _vv = value;
                InitDetailVv();
            }
        }
        public decimal? LandingTime
        {
            get { return _landingtime; }
            set
            {
                _landingtime = value;
                InitDetailLandingTime();
            }
        }
        public decimal? AirVisc
        {
            get { return _airvisc; }
            set
            {
                _airvisc = value;
                InitDetailAirVisc();
            }
        }
        public decimal? SS
        {
            get { return _ss; }
            set
            {
                _ss = value;
                InitDetailSS();
            }
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// Shares _t with T, so the header reads the same through both; only the row property that
        /// receives the value differs.
        /// </summary>
        public decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                InitDetailPT();
            }
        }
        public decimal? Pd
        {
            get { return _d; }
            set
            {
                _d = value;
                InitDetailPd();
            }
        }

        public decimal? PVv
        {
            get { return _vv; }
            set
            {
                _vv = value;
                InitDetailPVv();
            }
        }

        public decimal? PLandingTime
        {
            get { return _landingtime; }
            set
            {
                _landingtime = value;
                InitDetailPLandingTime();
            }
        }

        public decimal? PAirVisc
        {
            get { return _airvisc; }
            set
            {
                _airvisc = value;
                InitDetailPAirVisc();
            }
        }

        public decimal? PSS
        {
            get { return _ss; }
            set
            {
                _ss = value;
                InitDetailPSS();
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Copies T into each row. An exception is logged with its message and stack trace through
        /// Utlity.LogManage and thrown again, so the caller of the setter still sees it; a null
        /// DetailEntry list fails here in the same way.
        /// </summary>
        private void InitDetailT()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.T = T;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Same pattern as InitDetailT; the other InitDetail methods differ only in the property
        /// they copy.
        /// </summary>
        private void InitDetaild()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.d = d;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailVv()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.Vv = Vv;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }


        private void InitDetailLandingTime()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.LandingTime = LandingTime;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailAirVisc()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.AirVisc = AirVisc;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailSS()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.SS = SS;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }


        /// <summary>
        /// Fills the rows' PT only; rows receive the plain T through InitDetailT or AddNewRow.
        /// </summary>
        private void InitDetailPT()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.PT = PT;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailPd()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.Pd = Pd;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailPVv()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.PVv = PVv;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }


        private void InitDetailPLandingTime()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.PLandingTime = PLandingTime;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailPAirVisc()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.PAirVisc = PAirVisc;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void InitDetailPSS()
        {
            try
            {
                foreach (Test040104DetailEntry d040104DetailEntry in detailEntry)
                {
                    d040104DetailEntry.PSS = PSS;
                }
            }
            catch (Exception e)
            {
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        #endregion

        #region Collections
        /// <summary>
        /// Holds at most one row when filled through AddNewRow; the InitDetail methods walk
        /// whatever list is assigned.
        /// </summary>
        private List<Test040104DetailEntry> detailEntry;

        public List<Test040104DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }
        #endregion

        /// <summary>
        /// Subscribed to each row's SetMsg in AddNewRow, so a message raised by the row ends up in
        /// this entry's OverProofInfo.
        /// </summary>
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }

        /// <summary>
        /// Builds the single row. Header values already set are copied here because the setters
        /// only reach rows that exist at that moment; values set later reach the row through the
        /// setters.
        /// </summary>
        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }

            Test040104DetailEntry entry = new Test040104DetailEntry();
            entry.T = T;
            entry.d = d;
            entry.Vv = Vv;
            entry.LandingTime = LandingTime;
            entry.AirVisc = AirVisc;
            entry.SS = SS;
            // The row gets the same callbacks. Because these fields are not serialized, they are
            // null after deserialization until reassigned, and a row added before that gets null.
            entry.RefreshData = RefreshData;
            entry.RefreshMsg = RefreshMsg;
            // Routes the row's messages to this entry's SetMsg.
            entry.SetMsg += SetMsg;
            DetailEntry.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
