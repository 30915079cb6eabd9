/*
 * Cone penetration-depth test entry that fixes its layout at two groups of three detail rows
 * through the TestGroupEntry base. The three-delegate constructor stores the callbacks and then
 * calls InitDataSource. InitCurrent hands those same callbacks to every new detail row and
 * subscribes SetMsg, so a row's tolerance message lands in OverProofInfo. The remaining properties
 * hold the instrument, the curve type, and per-group results and averages; two pairs of names
 * alias the same fields.
 */
using System;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 锥入深度
    /// </summary>
    [Serializable]
    public class Test010201Entry : TestGroupEntry<Test010201DetailEntry>
    {
        /// <summary>
        /// These two constants are copied into MaxGroup and GroupSize by the parameterless
        /// constructor.
        /// </summary>
        public const int GROUP_COUNT = 2;
        public const int GROUP_SIZE = 3;

        /// <summary>
        /// The callbacks are excluded from serialization, so after deserializing they are null
        /// until reassigned.
        /// </summary>
        [NonSerialized]
        public Action SetColor;
        [NonSerialized]
        public Action RefreshData;
        [NonSerialized]
        public Action RefreshMsg;
        public Test010201Entry()
        {
            IsLimitedGroup = true;
            MaxGroup = GROUP_COUNT;
            GroupSize = GROUP_SIZE;
        }

        /// <summary>
        /// The delegates are stored before InitDataSource is called. InitCurrent copies whatever
        /// these fields hold when it runs, so rows built before assignment would carry null
        /// callbacks.
        /// </summary>
        public Test010201Entry(Action refreshData, Action setColor, Action refreshMsg)
            : this()
        {
            SetColor = setColor;
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            InitDataSource();
        }

        /// <summary>
        /// 实例化当前数据行列表
        /// </summary>
        public override void InitCurrent()
        {
            // Adds GroupSize (3) new rows to Current, each sharing the same three callbacks.
            for (var i = 0; i < GroupSize; i++)
            {
                var detail = new Test010201DetailEntry();
                detail.SetColor = SetColor;
                detail.RefreshMsg = RefreshMsg;
                detail.RefreshData = RefreshData;
                // Uses += so the row's SetMsg can keep other handlers. A message raised by any row
                // sets this entry's OverProofInfo.
                detail.SetMsg += SetMsg;
                Current.Add(detail);
            }
        }

        /// <summary>
        /// 初始化组列表行列表必要属性
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        /// <param name="tSerial"></param>
        public override void InitItem(Test010201DetailEntry t, int gSerial, int tSerial)
        {
            // Only the group number is stamped on the row.
            t.GroupSerial = gSerial;
        }



        #region 自定义属性
        private string _testserialid;
        private int? _mconeinstrument;
        private string _calccurvetype;
        private decimal? _wl1;
        private decimal? _wp1;
        private decimal? _ip1;
        private decimal? _wl2;
        private decimal? _wp2;
        private decimal? _ip2;
        private decimal? _wlavg;
        private decimal? _wpavg;
        private decimal? _ipavg;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public int? mConeInstrument
        {
            get { return _mconeinstrument; }
            set { _mconeinstrument = value; }
        }

        public string CalcCurveType
        {
            get { return _calccurvetype; }
            set { _calccurvetype = value; }
        }

        /// <summary>
        /// Alias of mConeInstrument: both read and write _mconeinstrument, so setting one changes
        /// the other.
        /// </summary>
        public int? PmConeInstrument
        {
            get { return _mconeinstrument; }
            set { _mconeinstrument = value; }
        }

        /// <summary>
        /// Alias of CalcCurveType over the same _calccurvetype field.
        /// </summary>
        public string PCalcCurveType
        {
            get { return _calccurvetype; }
            set { _calccurvetype = value; }
        }

        public decimal? wL1
        {
            get { return _wl1; }
            set { _wl1 = value; }
        }

        public decimal? wP1
        {
            get { return _wp1; }
            set { _wp1 = value; }
        }

        public decimal? Ip1
        {
            get { return _ip1; }
            set { _ip1 = value; }
        }

        public decimal? wL2
        {
            get { return _wl2; }
            set { _wl2 = value; }
        }

        public decimal? wP2
        {
            get { return _wp2; }
            set { _wp2 = value; }
        }

        public decimal? Ip2
        {
            get { return _ip2; }
            set { _ip2 = value; }
        }

        public decimal? wLAvg
        {
            get { return _wlavg; }
            set { _wlavg = value; }
        }

        public decimal? wPAvg
        {
            get { return _wpavg; }
            set { _wpavg = value; }
        }

        public decimal? IpAvg
        {
            get { return _ipavg; }
            set { _ipavg = value; }
        }
        #endregion

        /// <summary>
        /// 从子集合添加值到集合中
        /// </summary>
        public void SaveCurrent()
        {
            // Only forwards to the base implementation.
            base.SaveCurrent();
        }

        /// <summary>
        /// 设置超差提示信息
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // The last message wins, so passing an empty string replaces any earlier message.
            OverProofInfo = value;
        }
    }
}
