/*
 * Calculates one row of a soil test sheet with two parallel water-content determinations: wet mass
 * (container plus wet sample minus container), wet density (wet mass divided by volume), each
 * water content as (m2 − m3) / (m3 − m1) × 100, their average, and dry density as wet density / (1
 * + 0.01 × average). The results are linked. Setting any P-prefixed property stores the value in a
 * backing field and calls OnDetailPropertyChanged, which runs the matching AutoGet methods. Those
 * methods set further P-properties, so one edit ripples through to dry density. The unprefixed
 * properties share the same backing fields but never recalculate. Box codes are looked up in
 * BoxList to fill in the empty-box masses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Entry.TestBase.Test01;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 含水率试验 明细表入口参数实体类 新界面 20181007
    /// </summary>
    [Serializable()]
    public class Test070701DetailEntryD2 : BaseEntry
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Test070701DetailEntryD2()
            : base()
        {
            // The formulas are public delegate fields, so callers can replace them; the AutoGet
            // methods always call through these fields. Example: 150.3 − 50.1 gives a wet mass of
            // 100.2.
            GetmWet = (mTubeAndWet, mTube) => { return mTubeAndWet - mTube; };
            GetmWater = (m2, m3) => { return m2 - m3; };
            GetmSoil = (m3, m1) => { return m3 - m1; };
            GetdWet = (mWet, Vtube) => { return mWet / Vtube; };
            // With m2 = 60, m3 = 50 and m1 = 10, the result is (60 − 50) / (50 − 10) × 100 = 25.
            // This divides by zero when m3 equals m1, so AutoGetw1 and AutoGetw2 check for that
            // before calling it.
            Getw = (m2_1st, m3_1st, m1_1st) => { return (m2_1st - m3_1st) / (m3_1st - m1_1st) * 100; };
            GetwAvg = (w1, w2) => { return (w1 + w2) / 2; };
            // A wet density of 2.0 with an average water content of 25 gives 2.0 / (1 + 0.25) =
            // 1.6.
            GetdDry = (dWet, wAvg) => { return dWet / (1 + 0.01m * wAvg); };

            //非空表项初始化
            this.IsNullEntry = false;
        }
        #endregion Constructor

        #region Calculation Methods
        /// <summary>
        /// 当两个含水率的平行差值 不符合要求时 提示用户重新试验
        /// </summary>
        /// <param name="w1"></param>
        /// <param name="w2"></param>
        /// <returns></returns>
        private bool ValidatawAvg(decimal w1, decimal w2)
        {
            // Returns true when the two values disagree by more than the allowed amount, so true
            // means the check failed. The allowed difference depends on the average: 0.5 below 7,
            // 1 from 7 to 40, and 2 from 40 up. At exactly 40 the second branch is tested first,
            // so the limit of 1 applies. Example: w1 = 10 and w2 = 11.5 give an average of 10.75
            // and a difference of 1.5, which is more than 1, so the result is true.
            decimal wAvg = GetwAvg(w1, w2);
            decimal wDiff = Math.Abs(w1 - w2);
            if (wAvg < 7 && wDiff > 0.5M)
            {
                return true;
            }
            else if (wAvg >= 7 && wAvg <= 40 && wDiff > 1)
            {
                return true;
            }
            else if (wAvg >= 40 && wDiff > 2)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// AutoGetwAvg assigns this message to OverProofInfo when ValidatawAvg reports that the
        /// tolerance was exceeded.
        /// </summary>
        private const string Msg = "两个含水率的平行差值超限，请重新试验！";

        public Func<decimal, decimal, decimal> GetmWet;
        public Func<decimal, decimal, decimal> GetmWater;
        public Func<decimal, decimal, decimal> GetmSoil;
        public Func<decimal, decimal, decimal> GetdWet;
        public Func<decimal, decimal, decimal, decimal> Getw;
        public Func<decimal, decimal, decimal> GetwAvg;
        public Func<decimal, decimal, decimal> GetdDry;
        #endregion

        #region SetMsg Event
        /// <summary>
        /// The class is Serializable, so delegate fields are marked NonSerialized. After
        /// deserialization they are null, and no message is pushed until a handler subscribes
        /// again.
        /// </summary>
        [NonSerialized]
        private Action<string> _setMsg;
        /// <summary>
        /// The event uses explicit add and remove accessors so that its backing field can carry the
        /// NonSerialized attribute; subscribers are combined into one multicast delegate.
        /// </summary>
        public event Action<string> SetMsg
        {
            add { _setMsg = (Action<string>)Delegate.Combine(_setMsg, value); }
            remove { _setMsg = (Action<string>)Delegate.Remove(_setMsg, value); }
        }
        /// <summary>
        /// Invoked only right after the SetMsg handlers, and only when at least one SetMsg handler
        /// is attached.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        #endregion

        #region Properties

        private bool _isNullEntry;
        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        /// <summary>
        /// Both BoxList and PBoxList read and write this list. Only the PBoxList setter calls
        /// BoxListChanged, and neither setter looks up the box masses again.
        /// </summary>
        private List<BoxMassMappingEntry> boxList;
        public List<BoxMassMappingEntry> BoxList
        {
            get { return boxList; }
            set { boxList = value; }
        }

        private int _testdata1id;
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private int? _groupserial;
        public int? GroupSerial
        {
            get { return _groupserial; }
            set { _groupserial = value; }
        }

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// Unprefixed value properties like this one write the same fields as their P-prefixed
        /// twins. They set the value without calling OnDetailPropertyChanged, so no derived value
        /// is recalculated.
        /// </summary>
        private decimal? _mwater;
        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }

        private decimal? _mtubeandwet;
        public decimal? mTubeAndWet
        {
            get { return _mtubeandwet; }
            set { _mtubeandwet = value; }
        }

        private decimal? _mtube;
        public decimal? mTube
        {
            get { return _mtube; }
            set { _mtube = value; }
        }

        private decimal? _mwet;
        public decimal? mWet
        {
            get { return _mwet; }
            set { _mwet = value; }
        }

        private decimal? _dwet;
        public decimal? dWet
        {
            get { return _dwet; }
            set { _dwet = value; }
        }

        private decimal? _ddry;
        public decimal? dDry
        {
            get { return _ddry; }
            set { _ddry = value; }
        }

        /// <summary>
        /// Matched against BoxCode in BoxList by Autom1_1st when it is set through PBox1st.
        /// </summary>
        private string _box1st;
        public string Box1st
        {
            get { return _box1st; }
            set { _box1st = value; }
        }

        private decimal? _m1_1st;
        public decimal? m1_1st
        {
            get { return _m1_1st; }
            set { _m1_1st = value; }
        }

        private decimal? _m2_1st;
        public decimal? m2_1st
        {
            get { return _m2_1st; }
            set { _m2_1st = value; }
        }

        private decimal? _m3_1st;
        public decimal? m3_1st
        {
            get { return _m3_1st; }
            set { _m3_1st = value; }
        }

        private decimal? _mwater1st;
        public decimal? mWater1st
        {
            get { return _mwater1st; }
            set { _mwater1st = value; }
        }

        private decimal? _mdry1st;
        public decimal? mDry1st
        {
            get { return _mdry1st; }
            set { _mdry1st = value; }
        }

        private decimal? _w1st;
        public decimal? w1st
        {
            get { return _w1st; }
            set { _w1st = value; }
        }

        private string _box2nd;
        public string Box2nd
        {
            get { return _box2nd; }
            set { _box2nd = value; }
        }

        private decimal? _m1_2nd;
        public decimal? m1_2nd
        {
            get { return _m1_2nd; }
            set { _m1_2nd = value; }
        }

        private decimal? _m2_2nd;
        public decimal? m2_2nd
        {
            get { return _m2_2nd; }
            set { _m2_2nd = value; }
        }

        private decimal? _m3_2nd;
        public decimal? m3_2nd
        {
            get { return _m3_2nd; }
            set { _m3_2nd = value; }
        }

        private decimal? _mwater2nd;
        public decimal? mWater2nd
        {
            get { return _mwater2nd; }
            set { _mwater2nd = value; }
        }

        private decimal? _mdry2nd;
        public decimal? mDry2nd
        {
            get { return _mdry2nd; }
            set { _mdry2nd = value; }
        }

        private decimal? _w2nd;
        public decimal? w2nd
        {
            get { return _w2nd; }
            set { _w2nd = value; }
        }

        private decimal? _wavg;
        public decimal? wAvg
        {
            get { return _wavg; }
            set { _wavg = value; }
        }

        public List<BoxMassMappingEntry> PBoxList
        {
            get { return boxList; }
            set
            {
                boxList = value;
                BoxListChanged();
            }
        }

        /// <summary>
        /// Unlike the other P-properties, this setter does not call OnDetailPropertyChanged, so
        /// assigning it triggers nothing.
        /// </summary>
        [IgnoreProperty]
        public decimal? PmWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }

        [IgnoreProperty]
        public decimal? PmTubeAndWet
        {
            get { return _mtubeandwet; }
            set
            {
                _mtubeandwet = value;
                // Start of the wet-side chain: PmTubeAndWet or PmTube triggers AutoGetmWet, which
                // sets PmWet, which triggers AutoGetdWet, which sets PdWet, which triggers
                // AutoGetdDry.
                OnDetailPropertyChanged("PmTubeAndWet");
            }
        }

        [IgnoreProperty]
        public decimal? PmTube
        {
            get { return _mtube; }
            set
            {
                _mtube = value;
                OnDetailPropertyChanged("PmTube");
            }
        }

        [IgnoreProperty]
        public decimal? PmWet
        {
            get { return _mwet; }
            set
            {
                _mwet = value;
                OnDetailPropertyChanged("PmWet");
            }
        }

        [IgnoreProperty]
        public decimal? PdWet
        {
            get { return _dwet; }
            set
            {
                _dwet = value;
                OnDetailPropertyChanged("PdWet");
            }
        }

        [IgnoreProperty]
        public decimal? PdDry
        {
            get { return _ddry; }
            set
            {
                _ddry = value;
                OnDetailPropertyChanged("PdDry");
            }
        }

        [IgnoreProperty]
        public string PBox1st
        {
            get { return _box1st; }
            set
            {
                _box1st = value;
                OnDetailPropertyChanged("PBox1st");
            }
        }

        [IgnoreProperty]
        public decimal? Pm1_1st
        {
            get { return _m1_1st; }
            set
            {
                // Changing the empty-box mass recalculates the dry mass and the water content. The
                // new Pw1st then updates the average and, through PwAvg, the dry density.
                _m1_1st = value;
                OnDetailPropertyChanged("Pm1_1st");
            }
        }

        [IgnoreProperty]
        public decimal? Pm2_1st
        {
            get { return _m2_1st; }
            set
            {
                _m2_1st = value;
                OnDetailPropertyChanged("Pm2_1st");
            }
        }

        [IgnoreProperty]
        public decimal? Pm3_1st
        {
            get { return _m3_1st; }
            set
            {
                _m3_1st = value;
                OnDetailPropertyChanged("Pm3_1st");
            }
        }

        [IgnoreProperty]
        public decimal? PmWater1st
        {
            get { return _mwater1st; }
            set
            {
                // Setting this calls OnDetailPropertyChanged, but no recalculation branch matches
                // it, so only RefreshData and CheckNull run.
                _mwater1st = value;
                OnDetailPropertyChanged("PmWater1st");
            }
        }

        [IgnoreProperty]
        public decimal? PmDry1st
        {
            get { return _mdry1st; }
            set
            {
                _mdry1st = value;
                OnDetailPropertyChanged("PmDry1st");
            }
        }

        [IgnoreProperty]
        public decimal? Pw1st
        {
            get { return _w1st; }
            set
            {
                _w1st = value;
                OnDetailPropertyChanged("Pw1st");
            }
        }

        [IgnoreProperty]
        public string PBox2nd
        {
            get { return _box2nd; }
            set
            {
                _box2nd = value;
                OnDetailPropertyChanged("PBox2nd");
            }
        }

        [IgnoreProperty]
        public decimal? Pm1_2nd
        {
            get { return _m1_2nd; }
            set
            {
                _m1_2nd = value;
                OnDetailPropertyChanged("Pm1_2nd");
            }
        }

        [IgnoreProperty]
        public decimal? Pm2_2nd
        {
            get { return _m2_2nd; }
            set
            {
                _m2_2nd = value;
                OnDetailPropertyChanged("Pm2_2nd");
            }
        }

        [IgnoreProperty]
        public decimal? Pm3_2nd
        {
            get { return _m3_2nd; }
            set
            {
                _m3_2nd = value;
                OnDetailPropertyChanged("Pm3_2nd");
            }
        }

        [IgnoreProperty]
        public decimal? PmWater2nd
        {
            get { return _mwater2nd; }
            set
            {
                _mwater2nd = value;
                OnDetailPropertyChanged("PmWater2nd");
            }
        }

        [IgnoreProperty]
        public decimal? PmDry2nd
        {
            get { return _mdry2nd; }
            set
            {
                _mdry2nd = value;
                OnDetailPropertyChanged("PmDry2nd");
            }
        }

        [IgnoreProperty]
        public decimal? Pw2nd
        {
            get { return _w2nd; }
            set
            {
                _w2nd = value;
                OnDetailPropertyChanged("Pw2nd");
            }
        }

        [IgnoreProperty]
        public decimal? PwAvg
        {
            get { return _wavg; }
            set
            {
                _wavg = value;
                OnDetailPropertyChanged("PwAvg");
            }
        }

        /// <summary>
        /// Setting Vtube stores the volume without recalculating; set PVtube to have wet density
        /// recomputed.
        /// </summary>
        private decimal? _Vtube;
        public decimal? Vtube
        {
            get { return _Vtube; }
            set
            {
                _Vtube = value;
            }
        }

        [IgnoreProperty]
        public decimal? PVtube
        {
            get { return _Vtube; }
            set
            {
                _Vtube = value;
                OnDetailPropertyChanged("PVtube");
            }
        }

        private string _overProofInfo;
        [IgnoreProperty]
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                // Setting this always goes through OnDetailPropertyChanged, which forwards the
                // text to the SetMsg subscribers, even when it is empty.
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }
        }
        #endregion Properties

        #region On Detail Property Changed
        /// <summary>
        /// Dispatches on the property name that was just set. Each AutoGet method assigns further
        /// P-properties, which call back into this method recursively, so one edit is handled as a
        /// depth-first chain. RefreshData and CheckNull run at the end of every nested call, not
        /// once per user edit.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (("PmTubeAndWet".Equals(propertyName)) ||
                    ("PmTube".Equals(propertyName)))
                {
                    AutoGetmWet();
                }
                // m2 enters only the water mass and the water content. The dry mass (m3 − m1) does
                // not depend on it, so it is not recalculated here.
                if ("Pm2_1st".Equals(propertyName))
                {
                    AutoGetmWater1();
                    AutoGetw1();
                }
                if ("Pm2_2nd".Equals(propertyName))
                {
                    AutoGetmWater2();
                    AutoGetw2();
                }
                if ("Pm1_1st".Equals(propertyName))
                {
                    AutoGetmSoil1();
                    AutoGetw1();
                }
                if ("Pm1_2nd".Equals(propertyName))
                {
                    AutoGetmSoil2();
                    AutoGetw2();
                }
                if ("PmWet".Equals(propertyName))
                {
                    AutoGetdWet();
                }
                // Either water content changing recomputes the average, which may also change
                // OverProofInfo.
                if ("Pw1st".Equals(propertyName) || "Pw2nd".Equals(propertyName))
                {
                    AutoGetwAvg();
                }
                // Dry density depends on both wet density and the average water content, so a
                // change to either one recomputes it.
                if ("PdWet".Equals(propertyName) || "PwAvg".Equals(propertyName))
                {
                    AutoGetdDry();
                }
                // Choosing a box code fills in that box's mass as Pm1_1st. That triggers the dry
                // mass and water content recalculation through the Pm1_1st branch.
                if ("PBox1st".Equals(propertyName))
                {
                    Autom1_1st();
                }
                if ("PBox2nd".Equals(propertyName))
                {
                    Autom1_2nd();
                }
                if ("PVtube".Equals(propertyName))
                {
                    AutoGetdWet();
                }
                // m3 enters both the water mass (m2 − m3) and the dry mass (m3 − m1), so all three
                // first-set values are recomputed.
                if ("Pm3_1st".Equals(propertyName))
                {
                    AutoGetmWater1();
                    AutoGetmSoil1();
                    AutoGetw1();
                }
                if ("Pm3_2nd".Equals(propertyName))
                {
                    AutoGetmWater2();
                    AutoGetmSoil2();
                    AutoGetw2();
                }
                // The message reaches subscribers only when OverProofInfo itself was set, and
                // RefreshMsg runs only if there is a SetMsg subscriber.
                if (propertyName == "OverProofInfo")
                {
                    if (_setMsg != null)
                    {
                        _setMsg(OverProofInfo);
                        if (RefreshMsg != null)
                        {
                            RefreshMsg();
                        }
                    }
                }
                // RefreshData is invoked when it is assigned, after every handled property change,
                // including each nested change in a cascade.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace and then rethrown, so the code that
                // set the property still sees it.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion On Detail Property Changed

        #region Auto Get Methods
        /// <summary>
        /// mWet
        /// </summary>
        void AutoGetmWet()
        {
            // When either input is missing, the result is cleared rather than left stale, and the
            // cleared value carries on down the chain.
            if (PmTubeAndWet == null || PmTube == null)
            {
                this.PmWet = null;
            }
            else
            {
                // Wet mass is rounded to one decimal; for example, 150.34 − 50.1 = 100.24 is
                // stored as 100.2.
                this.PmWet = DataConvert.RoundNumeric(GetmWet(PmTubeAndWet.Value, PmTube.Value), 1);
            }
        }
        /// <summary>
        /// mWater
        /// </summary>
        void AutoGetmWater1()
        {
            if (Pm2_1st == null || Pm3_1st == null)
            {
                this.PmWater1st = null;
            }
            else
            {
                // Water mass for the first set, m2 − m3, rounded to two decimals.
                this.PmWater1st = DataConvert.RoundNumeric(GetmWater(Pm2_1st.Value, Pm3_1st.Value), 2);
            }
        }
        /// <summary>
        /// mWater
        /// </summary>
        void AutoGetmWater2()
        {
            if (Pm2_2nd == null || Pm3_2nd == null)
            {
                this.PmWater2nd = null;
            }
            else
            {
                this.PmWater2nd = DataConvert.RoundNumeric(GetmWater(Pm2_2nd.Value, Pm3_2nd.Value), 2);
            }
        }
        /// <summary>
        /// mSoil
        /// </summary>
        void AutoGetmSoil1()
        {
            if (Pm1_1st == null || Pm3_1st == null)
            {
                this.PmDry1st = null;
            }
            else
            {
                // GetmSoil takes m3 first and m1 second and returns m3 − m1; passing them the
                // other way round would give a negative dry mass.
                this.PmDry1st = DataConvert.RoundNumeric(GetmSoil(Pm3_1st.Value, Pm1_1st.Value), 2);
            }
        }
        /// <summary>
        /// mSoil
        /// </summary>
        void AutoGetmSoil2()
        {
            if (Pm1_2nd == null || Pm3_2nd == null)
            {
                this.PmDry2nd = null;
            }
            else
            {
                this.PmDry2nd = DataConvert.RoundNumeric(GetmSoil(Pm3_2nd.Value, Pm1_2nd.Value), 2);
            }
        }
        /// <summary>
        /// dWet
        /// </summary>
        void AutoGetdWet()
        {
            // A missing or zero volume clears wet density instead of dividing by zero.
            if (PmWet == null || PVtube == null || PVtube == 0)
            {
                this.PdWet = null;
            }
            else
            {
                // Wet density is rounded to three decimals; for example, a wet mass of 100.0 over
                // a volume of 50 gives 2.000.
                this.PdWet = DataConvert.RoundNumeric(GetdWet(PmWet.Value, PVtube.Value), 3);
            }
        }
        /// <summary>
        /// w1
        /// </summary>
        void AutoGetw1()
        {
            // The m3 − m1 check stops the division by zero inside Getw. The null checks come
            // first, so the subtraction is only reached when both values are present.
            if ((Pm2_1st == null) || (Pm3_1st == null) || (Pm1_1st == null) || (Pm3_1st - Pm1_1st == 0))
            {
                this.Pw1st = null;
            }
            else
            {
                // Water content is computed from the raw masses, not from the rounded PmWater1st
                // and PmDry1st, and the result is rounded to one decimal.
                this.Pw1st = DataConvert.RoundNumeric(Getw(Pm2_1st.Value, Pm3_1st.Value, Pm1_1st.Value), 1);
            }
        }
        /// <summary>
        /// w2
        /// </summary>
        void AutoGetw2()
        {
            if ((Pm2_2nd == null) || (Pm3_2nd == null) || (Pm1_2nd == null) || (Pm3_2nd - Pm1_2nd == 0))
            {
                this.Pw2nd = null;
            }
            else
            {
                this.Pw2nd = DataConvert.RoundNumeric(Getw(Pm2_2nd.Value, Pm3_2nd.Value, Pm1_2nd.Value), 1);
            }
        }
        /// <summary>
        /// wAvg
        /// </summary>
        void AutoGetwAvg()
        {
            // Clearing the message first means every recalculation of the average sends the SetMsg
            // subscribers an empty string before any new warning.
            OverProofInfo = string.Empty;
            // When only one water content is present, the average equals that value. When both are
            // missing, the second assignment runs last and sets PwAvg to null. Example: Pw1st null
            // and Pw2nd 12.3 give 12.3.
            if ((Pw1st == null) || (Pw2nd == null))
            {
                if (Pw1st == null)
                {
                    this.PwAvg = Pw2nd;
                }
                if (Pw2nd == null)
                {
                    this.PwAvg = Pw1st;
                }
            }
            else
            {
                // ValidatawAvg returns false when the two values are within tolerance, and only
                // then is the rounded average stored.
                if (!ValidatawAvg(Pw1st.Value, Pw2nd.Value))
                {
                    this.PwAvg = DataConvert.RoundNumeric(GetwAvg(Pw1st.Value, Pw2nd.Value), 1);
                }
                else
                {
                    // An out-of-tolerance pair clears the average, which in turn clears dry
                    // density through AutoGetdDry, and then reports the message.
                    this.PwAvg = null;
                    OverProofInfo = Msg;
                }
            }
        }
        /// <summary>
        /// dDry
        /// </summary>
        void AutoGetdDry()
        {
            if (PdWet == null || PwAvg == null)
            {
                this.PdDry = null;
            }
            else
            {
                // Dry density is rounded to three decimals; for example, 2.000 with an average of
                // 25.0 gives 1.600.
                this.PdDry = DataConvert.RoundNumeric(GetdDry(PdWet.Value, PwAvg.Value), 3);
            }
        }

        /// <summary>
        /// 第一套
        /// </summary>
        void Autom1_1st()
        {
            if (BoxList == null)
            {
                this.Pm1_1st = null;
            }
            else
            {
                // If several entries share the code, the first one in list order supplies the
                // mass.
                var qb1_1st = from box in BoxList
                              where box.BoxCode == Box1st
                              select box.mBox;
                List<decimal?> lb1_1st = qb1_1st.ToList();
                if (lb1_1st.Count > 0)
                {
                    // mBox is nullable, so a matching entry can still set the mass to null, which
                    // clears the first set's dry mass and water content.
                    this.Pm1_1st = lb1_1st[0];
                }
                else
                {
                    this.Pm1_1st = null;
                }
            }
        }

        /// <summary>
        /// 第二套
        /// </summary>
        void Autom1_2nd()
        {
            if (BoxList == null)
            {
                this.Pm1_2nd = null;
            }
            else
            {
                // Same lookup as Autom1_1st, matched against Box2nd and writing Pm1_2nd.
                var qb1_2nd = from box in BoxList
                              where box.BoxCode == Box2nd
                              select box.mBox;
                List<decimal?> lb1_2nd = qb1_2nd.ToList();
                if (lb1_2nd.Count > 0)
                {
                    this.Pm1_2nd = lb1_2nd[0];
                }
                else
                {
                    this.Pm1_2nd = null;
                }
            }
        }
        #endregion Auto Get Methods

        #region Is My Data Empty Methods
        void BoxListChanged()
        {

        }

        void CheckNull()
        {
        }

        public void SetNoNull()
        {
            // Sets IsNullEntry to true; nothing in this class sets it back to false.
            IsNullEntry = true;
        }
        #endregion
    }
}
