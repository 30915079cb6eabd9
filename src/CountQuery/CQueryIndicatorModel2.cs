/*
 * Holds one row of a strength-indicator query result: test serial, report code, two dates,
 * subproject, position, mix proportion, design strength, three strength readings with their
 * average and percentage of design, and a collection state. Each property simply stores and
 * returns its own field.
 */
using System;

namespace Entry.CountQuery
{
    /// <summary>
    /// Marked serializable for binary serialization; every field is a string, an int or a nullable
    /// int.
    /// </summary>
    [Serializable]
    public class CQueryIndicatorModel2
    {
        /// <summary>
        /// The empty constructor leaves every string null, TestSerial at 0 and CollectionState
        /// null.
        /// </summary>
        public CQueryIndicatorModel2()
        {

        }

        private int _testserial;

        public int TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private string _reportcode;

        public string ReportCode
        {
            get { return _reportcode; }
            set { _reportcode = value; }
        }
        /// <summary>
        /// Dates are kept as strings, so their format is whatever the producer wrote; nothing here
        /// parses or checks them.
        /// </summary>
        private string _formdate;

        public string FormDate
        {
            get { return _formdate; }
            set { _formdate = value; }
        }
        private string _testdate;

        public string TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        private string _subproject;

        public string SubProject
        {
            get { return _subproject; }
            set { _subproject = value; }
        }
        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        private string _mixprop;

        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; }
        }
        private string _designstrth;

        public string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; }
        }
        /// <summary>
        /// The readings, their average and the percentage are all strings. Nothing here derives
        /// AvgCmprStrth or PctOfDesignStrth from the three readings, so the values can disagree if
        /// they are set separately.
        /// </summary>
        private string _cmprstrth1;

        public string CmprStrth1
        {
            get { return _cmprstrth1; }
            set { _cmprstrth1 = value; }
        }
        private string _cmprstrth2;

        public string CmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; }
        }
        private string _cmprstrth3;

        public string CmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; }
        }
        private string _avgcmprstrth;

        public string AvgCmprStrth
        {
            get { return _avgcmprstrth; }
            set { _avgcmprstrth = value; }
        }
        private string _pctofdesignstrth;

        public string PctOfDesignStrth
        {
            get { return _pctofdesignstrth; }
            set { _pctofdesignstrth = value; }
        }
        /// <summary>
        /// Nullable, so a row without a collection state stays null instead of 0.
        /// </summary>
        private int? _collectionstate;
        public int? CollectionState
        {
            get { return _collectionstate; }
            set { _collectionstate = value; }
        }
    }
}
