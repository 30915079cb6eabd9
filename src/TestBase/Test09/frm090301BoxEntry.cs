/*
 * Serializable header for a Marshall test box, holding a preset test name, a date and code as
 * text, a judgement flag and an oil-stone ratio.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 马歇尔bas
    /// </summary>
    [Serializable]
    public class frm090301BoxEntry: BaseEntry
    {
        private bool isNullEntry;
        private string _testname;
        private string _testdate;
        private string _testcode;
        private bool _indname;
        private decimal? _oilstoneorasph ;

        public frm090301BoxEntry()
            : base()
        {
            // Within this class the constructor is the only code that writes isNullEntry, so the
            // flag stays true for every instance.
            isNullEntry = true;
            _indname = false;
            // The test name is preset here, but its public setter lets callers replace it.
            _testname = "沥青混合料马歇尔稳定度试验";
        }

        public bool IsNullEntry
        {
            get { return isNullEntry; }
            private set { isNullEntry = value; }
        }
        //_testname
        public string TestName
        {
            get { return _testname; }
            set { _testname = value; }
        }

        //_testdate
        public string TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        //_testcode
        public string TestCode
        {
            get { return _testcode; }
            set { _testcode = value; }
        }
        //_indname
        public bool IndName
        {
            get { return _indname; }
            set { _indname = value; }
        }

        //_oilstoneorasph
        public decimal? OilStoneOrAsph
        {
            get { return _oilstoneorasph; }
            set { _oilstoneorasph = value; }
        }
    }
}
