/*
 * Holds a test serial ID and at most one detail row. The refresh callback passed to the second
 * constructor is stored in RefreshData from the base class. AddNewRow wires the new row's messages
 * into SetMsg, which writes them to OverProofInfo, and then calls RefreshData if it is set.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040701Entry : BaseEntry
    {
        const Int32 DETAILCONT = 1;

        private string _testserialid;

        private List<Test040701DetailEntry> detailEntry;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public List<Test040701DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        public Test040701Entry()
        {
            this.detailEntry = new List<Test040701DetailEntry>();
        }

        public Test040701Entry(Action refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        public void AddNewRow()
        {
            // Once the single row exists, further calls return without adding a row or refreshing.
            if(this.DetailEntry.Count >= DETAILCONT)
            {
                return;
            }
            // The new row receives neither the serial ID nor RefreshData; only its SetMsg is
            // hooked up.
            Test040701DetailEntry de = new Test040701DetailEntry();
            de.SetMsg += new Test040701EntrySetStr(this.SetMsg);
            this.DetailEntry.Add(de);
            if(RefreshData != null)
            {
                RefreshData();
            }
        }

        public void SetMsg(string value)
        {
            base.OverProofInfo = value;
        }
    }
}
