/*
 * Holds a test serial ID and a list of detail rows capped at DETAIL1_COUNT, which is one.
 * AddNewRow adds a row only while the list is below that cap, gives the row the RefreshData
 * callback from the base class, and then calls that callback if it is set.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test021801Entry : BaseEntry
    {
        public const int DETAIL1_COUNT = 1;
        private string _testserialid;

        private List<Test021801DetailEntry> detailEntry;

        public Test021801Entry()
        {
            // The list starts empty, so AddNewRow can count it right away. If the DetailEntry
            // setter later replaces it with null, Count fails.
            this.detailEntry = new List<Test021801DetailEntry>();
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public List<Test021801DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        public void AddNewRow()
        {
            // With the cap at one, every call after the first returns here without adding a row or
            // invoking RefreshData.
            if (DetailEntry.Count >= DETAIL1_COUNT)
            {
                return;
            }
            Test021801DetailEntry de = new Test021801DetailEntry()
            {
                RefreshData = RefreshData

            };
            this.DetailEntry.Add(de);

            if(RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
