/*
 * Serializable row of Marshall test results for one oil-stone ratio. It holds a test serial id,
 * the ratio, a date and state kept as text, and the averaged values dAvgActual, AvgVv, AvgVFA,
 * AvgStab, AvgFlow and AvgVMA. Every property is a plain get/set with no notification or
 * calculation, so whatever fills the row must supply values that are already computed.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 马歇尔bas详细
    /// </summary>
    [Serializable]
    public class frm090301BoxDetailEntry: BaseEntry
    {
        private string _testserialid;
        private decimal? _oilstoneorasph;
        /// <summary>
        /// Date and state are stored as strings, so no date parsing or validation happens in this
        /// class.
        /// </summary>
        private string _testdate;
        private string _teststate;
        /// <summary>
        /// All averages are nullable and start null, so an unfilled row reads as null rather than
        /// zero.
        /// </summary>
        private decimal? _davgactual;
        private decimal? _avgvv;
        private decimal? _avgvfa;
        private decimal? _avgstab;
        private decimal? _avgflow;
        private decimal? _avgvma;

        #region 构造
        public frm090301BoxDetailEntry()
            : base()
        {

        }
        #endregion

        #region property
        //_testserialid
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        //_oilstoneorasph
        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; }
        }

        //_testdate
        public string TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        //_teststate
        public string TestState
        {
            get { return _teststate; }
            set { _teststate = value; }
        }

        //_davgactual
        public decimal? dAvgActual
        {
            get { return _davgactual; }
            set { _davgactual = value; }
        }

        //_avgvv
        public decimal? AvgVv
        {
            get { return _avgvv; }
            set { _avgvv = value; }
        }

        //_avgvfa
        public decimal? AvgVFA
        {
            get { return _avgvfa; }
            set { _avgvfa = value; }
        }
        //_avgstab
        public decimal? AvgStab
        {
            get { return _avgstab; }
            set { _avgstab = value; }
        }

        //_avgflow
        public decimal? AvgFlow
        {
            get { return _avgflow; }
            set { _avgflow = value; }
        }

        //_avgvma
        public decimal? AvgVMA
        {
            get { return _avgvma; }
            set { _avgvma = value; }
        }
        #endregion

    }
}
