/*
 * Keeps a list of detail rows and stores their messages in OverProofInfo. AddNewRow numbers each
 * new row, subscribes SetMsg to its SetMsg event and calls the RefreshData field declared in this
 * class.
 */
namespace Entry.TestBase.Test05
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Test051301Entry : BaseEntry
    {
        /// <summary>
        /// Shares its name with the RefreshData reached through BaseEntry, so the constructors and
        /// AddNewRow here use this field. Being NonSerialized, it is null after deserialization.
        /// </summary>
        [NonSerialized]
        public Action RefreshData;

      
        public Test051301Entry()
        {
            this.detailEntry = new List<Test051301DetailEntry>();
        }

        public Test051301Entry(Action refreshData) : this()
        {
            this.RefreshData = refreshData;
        }

        public void SetMsg(string value)
        {
            // Unlike AddNewRow, this method triggers no refresh.
            base.OverProofInfo = value;
        }

        public void AddNewRow()
        {
            if (this.DetailEntry.Count < MAX_DETAIL)
            {
                Test051301DetailEntry item = new Test051301DetailEntry();
                // Numbering is 1-based from the current count, so the first row gets 1.
                item.SpecGroupID = new int?(this.DetailEntry.Count + 1);
                item.SetMsg += new Action<string>(this.SetMsg);
                this.DetailEntry.Add(item);
                // Refresh runs only after the row is added, and it is skipped when no callback was
                // supplied.
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
        }

        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
            }
        }

        public List<Test051301DetailEntry> DetailEntry
        {
            get
            {
                return this.detailEntry;
            }
            set
            {
                this.detailEntry = value;
            }
        }

        private string _testserialid;
        private List<Test051301DetailEntry> detailEntry;
    }
}
