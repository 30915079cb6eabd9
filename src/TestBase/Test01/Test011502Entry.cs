/*
 * Holds a serial ID, a method flag and a list of detail rows. The ID and the flag are each exposed
 * by two properties that read and write the same field.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test011502Entry:BaseEntry
    {
        private string _testserialid;
        private bool _testmethod = false;
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public bool TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }


        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// Writes the same field as TestMethod, but only this setter raises a change notification.
        /// </summary>
        public bool PTestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value;
            OnPropertyChanged("PTestMethod");
            }
        }

        private List<Test011502DetailEntry> _detaillist;

        public List<Test011502DetailEntry> DetailList
        {
            get { return _detaillist; }
            set { _detaillist = value; }
        }
    }
}
