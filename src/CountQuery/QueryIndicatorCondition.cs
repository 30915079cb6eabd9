/*
 * Holds the filter values a query screen edits before a query runs: test name, sub project,
 * ordering company, project name, collection state, design strength and two date ranges. Every
 * setter stores the value and then calls the inherited OnPropertyChanged with the property's own
 * name, so listeners hear of each edit even when the new value equals the old one. The test-date
 * and order-date ranges each have a start and end string plus one boolean flag per bound. The
 * class never reads the flags or compares the dates, so choosing which bounds apply and parsing
 * the strings fall to whoever builds the query.
 */
using System;

namespace Entry.CountQuery
{
    [Serializable]
    public class QueryIndicatorCondition:BaseEntry
    {
        private string comEdtTestName;
        public string TestName
        {
            get { return comEdtTestName; }
            set 
            {
                comEdtTestName = value;
                // The name passed is the public property name, not the backing field name, so a
                // listener keyed on TestName sees this change.
                OnPropertyChanged("TestName");
            }
        }
        private string comEdtSubProject;
        public string SubProject
        {
            get { return comEdtSubProject; }
            set 
            {
                comEdtSubProject = value;
                OnPropertyChanged("SubProject");
            }
        }
        private string comEdtOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany 
        {
            get { return comEdtOrderCompany; }
            set 
            {
                comEdtOrderCompany = value;
                OnPropertyChanged("OrderCompany");
            }
        }
        private string comEdtProjName;
        public string ProjName 
        {
            get { return comEdtProjName; }
            set 
            {
                comEdtProjName = value;
                OnPropertyChanged("ProjName");
            }
        }
        /// <summary>
        /// Dates are held as strings, so an empty or malformed value is stored exactly as given;
        /// TestDateEnd may hold text that is no date at all.
        /// </summary>
        private string dateEdtTestDateEnd;
        public string TestDateEnd 
        {
            get { return dateEdtTestDateEnd; }
            set 
            {
                dateEdtTestDateEnd = value;
                OnPropertyChanged("TestDateEnd");
            }
        }
        private string dateEdtTestDateStart;
        public string TestDateStart 
        {
            get { return dateEdtTestDateStart; }
            set 
            {
                dateEdtTestDateStart = value;
                OnPropertyChanged("TestDateStart");
            }
        }
        /// <summary>
        /// A new condition starts with all four date flags false.
        /// </summary>
        private bool chkTestDateEnd = false;
        public bool ChkTestDateEnd 
        {
            get { return chkTestDateEnd; }
            set
            {
                chkTestDateEnd = value;
                OnPropertyChanged("ChkTestDateEnd");
            }
        }
        private bool chkTestDateStart=false;
        public bool ChkTestDateStart 
        {
            get { return chkTestDateStart; }
            set
            {
                chkTestDateStart = value;
                OnPropertyChanged("ChkTestDateStart");
            }
        }
        private string dateEdtOrderDateEnd;
        public string OrderDateEnd 
        {
            get { return dateEdtOrderDateEnd; }
            set 
            {
                dateEdtOrderDateEnd = value;
                OnPropertyChanged("OrderDateEnd");
            }
        }
        private string dateEdtOrderDateStart;
        public string OrderDateStart 
        {
            get { return dateEdtOrderDateStart; }
            set 
            {
                dateEdtOrderDateStart = value;
                OnPropertyChanged("OrderDateStart");
            }
        }
        private bool chkOrderDateEnd=false;
        public bool ChkOrderDateEnd 
        {
            get { return chkOrderDateEnd; }
            set 
            {
                chkOrderDateEnd = value;
                OnPropertyChanged("ChkOrderDateEnd");
            }
        }
        private bool chkOrderDateStart = false;

        public bool ChkOrderDateStart 
        {
            get { return chkOrderDateStart; }
            set
            {
                chkOrderDateStart = value;
                OnPropertyChanged("ChkOrderDateStart");
            }
        }
        private string comEdtCollectionState;

        public string CollectionState 
        {
            get { return comEdtCollectionState; }
            // Like the other setters it stores first and notifies second, so a listener that reads
            // CollectionState during the notice already sees the new value.
            set { comEdtCollectionState = value;
            OnPropertyChanged("CollectionState");
            }
        }
        private string comEdtDesignStrth;

        public string DesignStrth 
        {
            get { return comEdtDesignStrth; }
            set { comEdtDesignStrth = value;
            OnPropertyChanged("DesignStrth");
            }
        }
    }
}
