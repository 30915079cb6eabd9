/*
 * Keeps a header record over a list of detail rows, capped at DETAIL_COUNT, and pushes the
 * header's serial ID, rounding flag and UI callbacks down into those rows. Setting TestSerialID
 * fills in rows that lack an ID. Changing RoundMode or PRoundMode, which share one backing flag,
 * copies the flag to every row and then fires RoundModeChanged. AddNewRow and RemoveNullRow edit
 * the list and then invoke RefreshData, and OverProofInfo is composed from the first row's
 * messages on each read. The three callbacks are excluded from serialization, so each use checks
 * them for null first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utlity;


namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 含水率bean类
    /// </summary>
    [Serializable]
    public class Test020801Entry : BaseEntry
    {
        /// <summary>
        /// Cap checked by AddNewRow: with 1, a second call returns without adding, so that path
        /// keeps at most one row; assigning DetailEntry directly does not go through this check.
        /// </summary>
        public const int DETAIL_COUNT = 1;

        /// <summary>
        /// Handed to every row created by AddNewRow and called after list changes; [NonSerialized]
        /// leaves it null after deserialization until it is reassigned.
        /// </summary>
        [NonSerialized]
        public Test020801EntryRefreshData RefreshData;

        [NonSerialized]
        public Test020801EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Called with the new flag only after RoundMode or PRoundMode really changes, and only
        /// once the rows have been updated.
        /// </summary>
        [NonSerialized]
        public Test020801EntryRoundModeChanged RoundModeChanged;

        private string _testserialid;
        
        /// <summary>
        /// Rows owned by this header; the parameterless constructor creates the list empty, and the
        /// other constructor chains to it.
        /// </summary>
        private List<Test020801DetailEntry> detailEntry;

        private string _overProofInfo;

        public Test020801Entry()
            : base()
        {
            detailEntry = new List<Test020801DetailEntry>();
        }

        /// <summary>
        /// Chains to this() so the row list exists before the callbacks are stored; these callbacks
        /// are the ones later copied into new rows.
        /// </summary>
        public Test020801Entry(Test020801EntryRefreshData refreshData, Test020801EntryShowAvgMessage refreshMsg, Test020801EntryRoundModeChanged roundModeChanged) : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            RoundModeChanged = roundModeChanged;
        }

        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                // Runs after the field is set, because InitDetailTestSerialID reads TestSerialID
                // back; rows that already carry an ID are left unchanged.
                InitDetailTestSerialID();
            }
        }

        private bool _roundmode = false;
        /// <summary>
        /// 圆整标识
        /// </summary>
        public bool RoundMode
        {
            get
            {
                return _roundmode;
            }
            set
            {
                // Work happens only on a real change: assigning the current value again neither
                // touches the rows nor fires RoundModeChanged.
                var changeFlag = false;
                if (_roundmode != value)
                {
                    changeFlag = true;
                }
                // Stored before SetDetailRoundMode runs, because that method copies RoundMode,
                // which is now the new value, into each row.
                _roundmode = value;
                if (changeFlag)
                {
                    SetDetailRoundMode();
                    if (RoundModeChanged != null)
                    {
                        RoundModeChanged(_roundmode);
                    }
                }
            }
        }

        /// <summary>
        /// 圆整标识
        /// </summary>
        public bool PRoundMode
        {
            get
            {
                return _roundmode;
            }
            set
            {
                var changeFlag = false;
                if (_roundmode != value)
                {
                    changeFlag = true;
                }
                _roundmode = value;
                if (changeFlag)
                {
                    // Shares _roundmode with RoundMode, so a change through either setter shows in
                    // the other getter; this path writes the rows' PRoundMode instead of their
                    // RoundMode.
                    SetPRoundMode();
                    if (RoundModeChanged != null)
                    {
                        RoundModeChanged(_roundmode);
                    }
                }
            }
        }

        public List<Test020801DetailEntry> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            set
            {
                detailEntry = value;
            }
        }

        public string OverProofInfo
        {
            // Built fresh from the first detail row on every read, so the value passed to the
            // setter is never returned; empty if the list is empty.
            get
            {
                StringBuilder sb = new StringBuilder();
                if (DetailEntry.Count == 0)
                {
                    return sb.ToString();
                }
                if (!String.IsNullOrEmpty(DetailEntry[0].MSG1))
                {
                    // A separator goes only between messages: for example, MSG1 empty, MSG2 "A"
                    // and MSG4 "B" give A, a CRLF, then B, with no leading break.
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG1);
                }

                if (!String.IsNullOrEmpty(DetailEntry[0].MSG2))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG2);
                }

                if (!String.IsNullOrEmpty(DetailEntry[0].MSG3))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG3);
                }

                if (!String.IsNullOrEmpty(DetailEntry[0].MSG4))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(DetailEntry[0].MSG4);
                }
                return sb.ToString();
            }
            set
            {
                _overProofInfo = value;
            }

        }

        private void InitDetailTestSerialID()
        {

            try
            {
                foreach (var item in detailEntry)
                {
                    // Only empty IDs are filled, so a row's own serial ID survives a later change
                    // of the header's ID.
                    if (String.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }

        private void SetDetailRoundMode()
        {
            try
            {
                foreach (var item in detailEntry)
                {
                    item.RoundMode = RoundMode;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void SetPRoundMode()
        {

            try
            {
                foreach (var item in detailEntry)
                {
                    // Copies through RoundMode's getter, which reads the same _roundmode that
                    // PRoundMode has just set.
                    item.PRoundMode = RoundMode;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void AddNewRow()
        {

            // When the list is full, the method returns silently, with no row added and no
            // refresh.
            if (detailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }

            // The new row takes the header's current serial ID, rounding flag and both UI
            // callbacks; it receives RoundMode, not PRoundMode.
            Test020801DetailEntry detail = new Test020801DetailEntry()
            {
                TestSerialID = TestSerialID
                ,RoundMode = RoundMode
                ,RefreshData = RefreshData
                ,RefreshMsg = RefreshMsg  //注入刷新界面方法
            };

            detailEntry.Add(detail);
            // Refresh runs after the Add, so a handler that reads DetailEntry finds the new row.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void RemoveNullRow()
        {
            // Iterates over a copy, because removing from detailEntry while enumerating it would
            // throw InvalidOperationException.
            List<Test020801DetailEntry> del1 = detailEntry.ToList();
            foreach (var item in del1)
            {
                if (item.IsNullEntry == true)
                {
                    detailEntry.Remove(item);
                }

            }

            // Called even when no row was removed.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

    }
}
