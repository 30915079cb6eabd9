/*
 * Holds a list of detail rows and, on assignment, points each row's OverProof callback at
 * SetOverProof, which puts the warning text in OverProofInfo or clears it.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test011301Entry : BaseEntry
    {
        private const string OVERINFO = "两个含水率的平行差值超限，请重新试验！";
        private List<Test011301DetailEntry> _entryList;
        /// <summary>
        /// 明细列表
        /// </summary>
        public List<Test011301DetailEntry> EntryList
        {
            set
            {
                _entryList = value;
                // The new list must not be null, and rows added to it later are not wired.
                foreach (Test011301DetailEntry entry in _entryList)
                {
                    // Plain assignment replaces whatever callback the row held before.
                    entry.OverProof = new Test011301DetailEntry.SetOverProofInfo(SetOverProof);
                }
            }
            get { return _entryList; }
        }

        /// <summary>
        /// True clears the message; false sets OVERINFO.
        /// </summary>
        public void SetOverProof(bool over) {
            if (over)
            {
                OverProofInfo = string.Empty;
            }
            else {
                OverProofInfo = OVERINFO;
            }
        }
    }
}
