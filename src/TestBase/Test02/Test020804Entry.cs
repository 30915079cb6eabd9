/*
 * Keeps a slump test's header values and its rows in step. Setting TestSerialID fills rows that
 * lack one. Switching the RoundMode flag pushes the new mode into every row, either with a view
 * refresh (RoundMode) or without one (PRoundMode), and both then report it through
 * RoundModeChanged. AddNewRow allows at most two rows and subscribes each to SetMsg, so a row's
 * limit message flows back into OverProofInfo here. The three callback fields are not serialized,
 * so after deserialization they are null and each call is skipped until they are set again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test02
{
    #region /* 2.8.4 坍落度扩展度试验-实体 */

    [Serializable]
    public class Test020804Entry : BaseEntry
    {
        public Test020804Entry()
        {
            detailEntry = new List<Test020804DetailEntry>();
        }

        public Test020804Entry(Test020804EntryRefreshData refreshData, 
            Test020804EntryShowAvgMessage refreshMsg,
            Test020804EntryRoundModeChanged roundModeChanged)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            RoundModeChanged = roundModeChanged;
        }

        //所属编码
        private string _testserialid;

        /// <summary>
        /// 所属编号，去head里面的试验编号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                // Only rows whose TestSerialID is null or empty are filled, so a row that already
                // has its own ID is left alone.
                InitDetailTestSerialID();
            }
        }

        //0.5的倍数，检验线的标志
        private bool _roundmode = false;
        public bool RoundMode
        {
            get { return _roundmode; }
            set
            {
                bool isChanged = false;
                // Assigning the current value changes nothing and fires no callbacks; only a real
                // switch reaches the rows.
                if (!(_roundmode == value))
                {
                    isChanged = true;
                }
                _roundmode = value;
                if (isChanged)
                {
                    // The rows are updated and the view refreshed before RoundModeChanged fires,
                    // so its handler sees the rows already in the new mode.
                    SetDetailRoundMode();
                    if (RoundModeChanged != null)
                    {
                        RoundModeChanged(_roundmode);
                    }
                }
            }
        }

        /// <summary>
        /// Shares _roundmode with RoundMode, so both read the same flag. This path sets the rows'
        /// PRoundMode and skips RefreshData.
        /// </summary>
        public bool PRoundMode
        {
            get { return _roundmode; }
            set
            {
                bool isChanged = false;
                if (!(_roundmode == value))
                {
                    isChanged = true;
                }
                _roundmode = value;
                if (isChanged)
                {
                    SetPRoundMode();
                    if (RoundModeChanged != null)
                    {
                        RoundModeChanged(_roundmode);
                    }
                }
            }
        }

        //坍落度子表
        private List<Test020804DetailEntry> detailEntry;

        public List<Test020804DetailEntry> DetailEntry
        {
            get {return detailEntry;}
            set {detailEntry = value;}
        }

        /// <summary>
        /// 初始化子表中的TestSerialID,如果TestSerialID有问题再初始化
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test020804DetailEntry item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is written to the log with its stack trace and then thrown again to
                // the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        //所有RoundMode属性改派
        private void SetDetailRoundMode()
        {
            try
            {
                foreach (Test020804DetailEntry item in detailEntry)
                {
                    item.RoundMode = RoundMode;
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

        //所有RoundMode属性改派,不刷新画面
        private void SetPRoundMode()
        {
            try
            {
                foreach (Test020804DetailEntry item in detailEntry)
                {
                    item.PRoundMode = RoundMode;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 检查过高过低
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // Called back by rows through their SetMsg event to store the over/under-limit message
            // on this entry. A row that still fails keeps its warning shown, whichever row was
            // edited last.
            foreach (var item in DetailEntry)
            {
                // The first row in list order that has a message wins over the passed value. When
                // no row has one, the passed value replaces OverProofInfo, even if it is null or
                // empty.
                if (!string.IsNullOrEmpty(item.OverProofInfo))
                {
                    value = item.OverProofInfo;
                    break;
                }
            }
            this.OverProofInfo = value;
        }

        /// <summary>
        /// DETAIL_COUNT is the row cap that AddNewRow checks. Rows added through the DetailEntry
        /// setter bypass it.
        /// </summary>
        public const int DETAIL_COUNT = 2;

        public void AddNewRow()
        {
            if (DetailEntry.Count >= DETAIL_COUNT)
            {
                return;
            }

            // New row numbers are 1 and 2, taken from the current count. The row copies the header
            // ID, the mode and the callbacks, so it behaves like the earlier rows.
            int counts = DetailEntry.Count + 1;
            Test020804DetailEntry newEntry = new Test020804DetailEntry()
            {
                TestSerialID = TestSerialID,
                TestSerial = counts,
                RoundMode = RoundMode,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg
            };

            newEntry.SetMsg += SetMsg;
            DetailEntry.Add(newEntry);
            
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void RemoveNullRow()
        {
            // ToList iterates a copy, so removing from DetailEntry inside the loop does not break
            // the enumeration. RefreshData runs afterwards even when nothing was removed.
            foreach (Test020804DetailEntry item in DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    DetailEntry.Remove(item);
                }
            }

            
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        [NonSerialized]
        public Test020804EntryRefreshData RefreshData;
        [NonSerialized]
        public Test020804EntryShowAvgMessage RefreshMsg;
        [NonSerialized]
        public Test020804EntryRoundModeChanged RoundModeChanged;
    }

    #endregion
}
