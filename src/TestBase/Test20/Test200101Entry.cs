/*
 * Serializable header entry with a report-form flag and three text fields, each of which notifies
 * on set, plus a list of Test200101DetailEntry rows.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test20
{
    [Serializable]
    public class Test200101Entry : BaseEntry
    {
        /// <summary>
        /// The explicit false matches the bool default and makes the report-form flag start off.
        /// </summary>
        private bool _reportform = false;
        public bool ReportForm
        {
            get { return _reportform; }
            set { _reportform = value; OnPropertyChanged("ReportForm"); }
        }

        private string _testname;
        public string TestName 
        {
            get { return _testname; }
            set { _testname = value; OnPropertyChanged("TestName"); }
        }

        private string _ordercontent;
        public string OrderContent
        {
            get { return _ordercontent; }
            set { _ordercontent = value; OnPropertyChanged("OrderContent"); }
        }

        private string _detectrslt;
        public string DetectRslt
        {
            get { return _detectrslt; }
            set { _detectrslt = value; OnPropertyChanged("DetectRslt"); }
        }

        private List<Test200101DetailEntry> detailList;
        /// <summary>
        /// DetailList starts as null and raises no notification, so replacing the list is not
        /// announced to bound views, and items added to it are not announced either.
        /// </summary>
        public List<Test200101DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
    } 
}
