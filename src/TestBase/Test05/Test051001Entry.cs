/*
 * Keeps a list of detail rows that share one specimen size and routes their messages into this
 * entry. AddNewRow builds each row with defaults, subscribes this entry's SetMsg to the row's
 * SetMsg event and passes on the RefreshData callback. Setting SpecSize or PSpecSize writes the
 * shared field and pushes the size into every row already in the list.
 */
namespace Entry.TestBase.Test05
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Test051001Entry : BaseEntry
    {

        public List<Test051001DetailEntry> DataList
        {
            get
            {
                return this.dataList;
            }
            set
            {
                this.dataList = value;
            }
        }

       
        public Test051001Entry()
        {
            this.dataList = new List<Test051001DetailEntry>();
        }

        /// <summary>
        /// Sets the inherited RefreshData. SetMsg calls it without a null check, so code using the
        /// parameterless constructor must assign RefreshData before any row reports a message.
        /// </summary>
        public Test051001Entry(Action refreshData) : this()
        {
            base.RefreshData = refreshData;
        }

        public void AddNewRow()
        {
            // When the list already holds MAX_DETAIL rows, the call adds nothing.
            if (this.DataList.Count < MAX_DETAIL)
            {
                // Group IDs are 1-based from the current count, so with two rows the new one gets
                // 3. The test date is today and the form date 28 days earlier, consistent with Age
                // 28.
                Test051001DetailEntry item = new Test051001DetailEntry {
                    SpecGroupID = new int?(this.DataList.Count + 1),
                    SpecTestDate = new DateTime?(DateTime.Now.Date),
                    FormDate = new DateTime?(DateTime.Now.Date.AddDays(-28.0)),
                    Age = 28,
                    SpecSize = this.SpecSize
                };
                item.SetValue();
                item.SetMsg += new Action<string>(this.SetMsg);
                item.RefreshData = base.RefreshData;
                this.DataList.Add(item);
            }
        }

       
        public string SpecSize
        {
            get
            {
                return this._specsize;
            }
            set
            {
                this._specsize = value;
                // Rows added after this point get the size only from AddNewRow's initializer.
                foreach (Test051001DetailEntry entry in this.DataList)
                {
                    entry.SpecSize = this.SpecSize;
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

        public void SetMsg(string value)
        {
            // Keeps the latest message from any row, then asks the owner to redraw.
            this.OverProofInfo = value;
            base.RefreshData();
        }

        public string PSpecSize
        {
            get
            {
                return this._specsize;
            }
            set
            {
                this._specsize = value;
                foreach (Test051001DetailEntry entry in this.DataList)
                {
                    entry.PSpecSize = this.PSpecSize;
                }
            }
        }

        public string PTestSerialID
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

       

        private List<Test051001DetailEntry> dataList;
        private string _specsize;
        private string _testserialid;
    }
}
