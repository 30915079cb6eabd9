/*
 * Holds the descriptive fields of one test sample as strings and a nullable quantity. Every
 * property except TestSerialID stores its value and then raises OnPropertyChanged with its own
 * name, so listeners of BaseEntry's change notification learn of each edit.
 */
using Utlity;
using System;
namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test13SampleEntry : BaseEntry
    {
        private string _testserialid;
        private string _samplecode;
        private string _sampledesc;
        private decimal? _reprquantity;
        private string _unit;
        private string _sampleorigin;
        private string _smplplace;
        private string _projpos;

        #region 主表

        /// <summary>
        /// Written without a notification, so setting it signals no change to listeners.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }


        public string SampleCode 
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; OnPropertyChanged("ReprQuantity"); }
        }
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; OnPropertyChanged("Unit"); }
        }
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; OnPropertyChanged("SampleOrigin"); }
        }
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }

        #endregion
    }
}
