/*
 * Carries one specimen's pressure-test results as plain properties, with no change notification
 * and no calculation. Results that may be missing are nullable, so null means no value was
 * recorded, which is not the same as zero. YieldList and YieldMode are stored as given, and
 * nothing here parses the list or checks the mode.
 */
namespace Entry.AutoCollection
{
    public class PressMaxValueEntry
    {
        //试验流水
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        //序列流水
        private int _specserialid;
        public int SpecSerialID
        {
            get { return _specserialid; }
            set { _specserialid = value; }
        }

        //试件编号
        private string _speccode;
        public string SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }

        //最大值
        private decimal? _maxvalue;
        public decimal? MaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }

        //屈服值
        private decimal? _yield;
        public decimal? Yield
        {
            get { return _yield; }
            set { _yield = value; }
        }

        //屈服模式
        private int? _yieldmode;
        public int? YieldMode
        {
            get { return _yieldmode; }
            set { _yieldmode = value; }
        }

        //屈服列表
        private string _yieldlist;
        public string YieldList
        {
            get { return _yieldlist; }
            set { _yieldlist = value; }
        }

        //最大位移值
        private decimal? _maxdisplacement;
        public decimal? MaxDisplacement
        {
            get { return _maxdisplacement; }
            set { _maxdisplacement = value; }
        }

        //状态
        private PressSpecState _state;
        /// <summary>
        /// State holds the enum form and StrState a text form, and this class never derives one
        /// from the other. Whoever sets State must also set StrState if both are read.
        /// </summary>
        public PressSpecState State
        {
            get { return _state; }
            set { _state = value; }
        }

        //状态
        private string _strstate;
        public string StrState
        {
            get { return _strstate; }
            set { _strstate = value; }
        }
    }
}
