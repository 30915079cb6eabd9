/*
 * Holds entry data for several tests. Test050901Entry owns a single-row list, two three-row lists
 * and an Entry4 object. Rows in the second and third lists raise change events that make the entry
 * average their three values with a 15%-of-median rule and then run the refresh callback.
 * Test0508SampleEntry and Test0506SampleEntry only store sample and test details, raising
 * OnPropertyChanged from the setters of the sample-description fields. Test050404Entry takes
 * everything from TestGradationBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 泌水和压力泌水
    /// </summary>
    [Serializable]
    public class Test050901Entry : BaseEntry
    {
        public const int Detail_count = 1;
        public const int Detail2_count = 3;
        public const int Detail3_count = 3;

        private string _testserialid;
        /// <summary>
        /// Results; AvgBlee and PAvgBlee share _avgblee, and AvgBleeRate and PAvgBleeRate share
        /// _avgbleerate, so either name reads what the other wrote.
        /// </summary>
        private decimal? _avgblee;
        private decimal? _avgbleerate;
        /// <summary>
        /// When filled through the AddNewRow methods, detailEntry1 holds at most one row, and
        /// detailList2 and detailList3 at most three each.
        /// </summary>
        private List<Test050901DetailEntry1> detailEntry1;
        private List<Test050901DetailEntry2> detailList2;
        private List<Test050901DetailEntry3> detailList3;

        private Test050901Entry4 entry4;

        /// <summary>
        /// Creates all three lists and Entry4 up front, so the AddNewRow methods never meet a null
        /// list unless a setter assigns one.
        /// </summary>
        public Test050901Entry()
        {
            DetailEntry1 = new List<Test050901DetailEntry1>();
            DetailList2 = new List<Test050901DetailEntry2>();
            DetailList3 = new List<Test050901DetailEntry3>();
            Entry4 = new Test050901Entry4();
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public decimal? AvgBlee
        {
            get { return _avgblee; }
            set { _avgblee = value; }
        }

        /// <summary>DataBinding用属性</summary>
        public decimal? PAvgBlee
        {
            get { return _avgblee; }
            set { _avgblee = value; }
        }

        public decimal? AvgBleeRate
        {
            get { return _avgbleerate; }
            set { _avgbleerate = value; }
        }
        public decimal? PAvgBleeRate
        {
            get { return _avgbleerate; }
            set { _avgbleerate = value; }
        }

        public List<Test050901DetailEntry1> DetailEntry1
        {
            get { return detailEntry1; }
            set { detailEntry1 = value; }
        }

        public List<Test050901DetailEntry2> DetailList2
        {
            get { return detailList2; }
            set { detailList2 = value; }
        }

        public List<Test050901DetailEntry3> DetailList3
        {
            get { return detailList3; }
            set { detailList3 = value; }
        }

        public Test050901Entry4 Entry4
        {
            get { return entry4; }
            set { entry4 = value; }
        }

        /// <summary>
        /// Handler attached to each row of DetailList2; recomputes PAvgBlee and then refreshes.
        /// </summary>
        private void Item_Blee1Changed()
        {
            AutoAvgBlee();
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Reads PBlee1 from the first three rows by index, so it relies on DetailList2 holding
        /// three rows. It stores the result rounded to 2 decimals, or null when AutoUnusualAvg
        /// gives none.
        /// </summary>
        private void AutoAvgBlee()
        {
            decimal? rt = AutoUnusualAvg(DetailList2[0].PBlee1,
                                      DetailList2[1].PBlee1,
                                      DetailList2[2].PBlee1);
            if (!rt.HasValue)
            {
                PAvgBlee = null;
                return;
            }
            PAvgBlee = Utlity.DataConvert.RoundNumeric(rt.Value, 2);
        }

        /// <summary>
        /// Any null gives null. Otherwise the three values are sorted and each outer value is
        /// compared with the median: both within 15% of it gives the mean, exactly one outside
        /// gives the median, both outside gives null. Example: 100, 105, 110 has a limit of 15.75
        /// and returns 105; 100, 110, 130 has a limit of 16.5 with 130 being 20 off, so it returns
        /// 110.
        /// </summary>
        private decimal? AutoUnusualAvg(decimal? v1, decimal? v2, decimal? v3)
        {
            if (!v1.HasValue || !v2.HasValue || !v3.HasValue)
            {
                return null;
            }
            List<decimal> list = new List<decimal>() { v1.Value, v2.Value, v3.Value };
            list = list.OrderBy(item => item).ToList();

            // The limit is relative to the median; a median of zero makes it zero, so any
            // difference on a side counts as outside.
            decimal rt = list[1] * (decimal)0.15;
            decimal xs = Math.Abs(list[0] - list[1]);
            decimal sx = Math.Abs(list[1] - list[2]);
            // No message is set in this case; the callers just store null as the average.
            if (xs > rt && sx > rt)
            {
                return null;
            }
            else if (xs <= rt && sx <= rt)
            {
                // No rounding happens here; AutoAvgBlee and AutoAvgBleeRate round the result to
                // their own precision.
                return (list[0] + list[1] + list[2]) / 3;
            }
            return list[1];
        }

        /// <summary>
        /// Handler attached to each row of DetailList3; recomputes PAvgBleeRate and then refreshes.
        /// </summary>
        private void Item_BleeRateChanged()
        {
            AutoAvgBleeRate();
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Same steps as AutoAvgBlee, using PBleeRate of the first three rows of DetailList3, but
        /// rounded to whole numbers.
        /// </summary>
        private void AutoAvgBleeRate()
        {
            decimal? rt = AutoUnusualAvg(DetailList3[0].PBleeRate,
                                      DetailList3[1].PBleeRate,
                                      DetailList3[2].PBleeRate);
            if (!rt.HasValue)
            {
                PAvgBleeRate = null;
                return;
            }
            PAvgBleeRate = Utlity.DataConvert.RoundNumeric(rt.Value, 0);
        }

        /// <summary>
        /// Adds the single row with no event wiring; once one row exists it returns without
        /// refreshing.
        /// </summary>
        public void AddNewRow1()
        {
            if ((DetailEntry1.Count >= 1)) return;
            Test050901DetailEntry1 entry1 = new Test050901DetailEntry1();
            DetailEntry1.Add(entry1);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// Numbers rows 1 to 3 and subscribes Item_Blee1Changed, so an edit in any row recomputes
        /// the average over all three.
        /// </summary>
        public void AddNewRow2()
        {
            if ((DetailList2.Count >= 3)) return;
            Test050901DetailEntry2 entry2 = new Test050901DetailEntry2();
            entry2.TestSerial = DetailList2.Count + 1;
            entry2.Blee1Changed += Item_Blee1Changed;
            DetailList2.Add(entry2);

            if (RefreshData != null)
            {
                RefreshData();
            }

        }

        /// <summary>
        /// Same as AddNewRow2 for DetailList3, wiring Item_BleeRateChanged instead.
        /// </summary>
        public void AddNewRow3()
        {
            if ((DetailList3.Count >= 3)) return;
            Test050901DetailEntry3 entry3 = new Test050901DetailEntry3();
            entry3.TestSerial = DetailList3.Count + 1;
            entry3.BleeRateChanged += Item_BleeRateChanged;
            DetailList3.Add(entry3);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }

    /// <summary>
    /// 坍落度与坍落扩展度
    /// A4-9
    /// </summary>
    [Serializable]
    public class Test0508SampleEntry : BaseEntry
    {
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the moment the object is created, not the test itself; TestDate holds the
        /// test date separately and may be null.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _projpos;
        private string _cementgrade;
        private string _cementorigin;
        private string _specsize;
        private string _maintenmode;
        private string _mixprop;
        private string _admixture;
        /// <summary>
        /// Upload and Download start at 0 and are set without notification.
        /// </summary>
        private int _upload = 0;
        private int _download = 0;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// The sample-description setters from SampleCode to Admixture raise OnPropertyChanged with
        /// their own name. TestSerialID, Operator, OperateTime, TestDate, MainDevice,
        /// JudgementBasis, Conclusion, Remark, Upload and Download change silently.
        /// </summary>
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

        public string CementGrade
        {
            get { return _cementgrade; }
            set { _cementgrade = value; OnPropertyChanged("CementGrade"); }
        }

        public string CementOrigin
        {
            get { return _cementorigin; }
            set { _cementorigin = value; OnPropertyChanged("CementOrigin"); }
        }

        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; OnPropertyChanged("SpecSize"); }
        }

        public string MaintenMode
        {
            get { return _maintenmode; }
            set { _maintenmode = value; OnPropertyChanged("MaintenMode"); }
        }

        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; OnPropertyChanged("MixProp"); }
        }

        public string Admixture
        {
            get { return _admixture; }
            set { _admixture = value; OnPropertyChanged("Admixture"); }
        }

        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

    }

    /// <summary>
    /// 凝结时间
    /// A4-7
    /// </summary>
    [Serializable]
    public class Test0506SampleEntry : BaseEntry
    {
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults as in Test0508SampleEntry: the creation time here, and 0 for Upload and
        /// Download.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _smplplace;
        private string _concretetype;
        private string _designstrth;
        private string _cementgrade;
        private string _specsize;
        private string _mixmode;
        private string _designslump;
        private string _mixprop;
        private string _admixture;
        private string _otheradmixture;
        private string _projpos;
        private int _upload = 0;
        private int _download = 0;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }


        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// As in Test0508SampleEntry, only the sample-description setters notify. This class adds
        /// ConcreteType, DesignStrth, MixMode, DesignSlump and OtherAdmixture to that group and has
        /// no CementOrigin or MaintenMode.
        /// </summary>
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

        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }

        public string ConcreteType
        {
            get { return _concretetype; }
            set { _concretetype = value; OnPropertyChanged("ConcreteType"); }
        }

        public string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; OnPropertyChanged("DesignStrth"); }
        }

        public string CementGrade
        {
            get { return _cementgrade; }
            set { _cementgrade = value; OnPropertyChanged("CementGrade"); }
        }

        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; OnPropertyChanged("SpecSize"); }
        }

        public string MixMode
        {
            get { return _mixmode; }
            set { _mixmode = value; OnPropertyChanged("MixMode"); }
        }

        public string DesignSlump
        {
            get { return _designslump; }
            set { _designslump = value; OnPropertyChanged("DesignSlump"); }
        }

        public string MixProp
        {
            get { return _mixprop; }
            set { _mixprop = value; OnPropertyChanged("MixProp"); }
        }

        public string Admixture
        {
            get { return _admixture; }
            set { _admixture = value; OnPropertyChanged("Admixture"); }
        }

        public string OtherAdmixture
        {
            get { return _otheradmixture; }
            set { _otheradmixture = value; OnPropertyChanged("OtherAdmixture"); }
        }

        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }

        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }



    /// <summary>
    /// Declares nothing of its own; all state and behavior come from TestGradationBase.
    /// </summary>
    [Serializable]
    public class Test050404Entry : TestGradationBase
    {
    }
}
