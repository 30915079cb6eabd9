/*
 * Keeps one entry's serial id and its list of detail rows; AddNewRow4 appends blank rows numbered
 * in order, capped at MAX_DETAIL, and raises RefreshData after each append.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test05
{
    [Serializable()]
    public class Test050901Entry4 : BaseEntry
    {
        public Test050901Entry4()
        {
            this.DetailList4 = new List<Test050901DetailEntry4>();
        }

        private string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private List<Test050901DetailEntry4> detailList4;

        public List<Test050901DetailEntry4> DetailList4
        {
            get { return detailList4; }
            set { detailList4 = value; }
        }

        public void AddNewRow4()
        {
            // At the cap the call returns quietly: no row is added and RefreshData is not raised.
            if (this.DetailList4.Count >= MAX_DETAIL)
            {
                return;
            }
            Test050901DetailEntry4 newditem = new Test050901DetailEntry4();
            // Numbering follows the count before adding, so with two rows present the new row gets
            // AbsoSerial 3.
            newditem.AbsoSerial = this.DetailList4.Count + 1;
            this.DetailList4.Add(newditem);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
