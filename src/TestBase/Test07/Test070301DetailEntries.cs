/*
 * Three serializable detail records hold the rows of one test. The first holds a curve name and a
 * link id; the second and third hold two pairs of parallel readings whose absolute difference and
 * mean are derived automatically. Each record has plain properties that only store values, and
 * P-prefixed twins that store the value and then run the record's OnDetailPropertyChanged, which
 * recomputes dependent fields, raises the record's events and calls the RefreshData callback.
 * Derived values are written back through P-setters, so one edit cascades: a reading fills its
 * difference, the difference fills the mean, and the mean drives chart points (second record) or
 * the binder dose read off a five-point curve (third record). Callbacks and events are excluded
 * from serialization, so a deserialized record starts with none attached.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    #region 有水率细节信息1

    /// <summary>
    /// Record whose P-setters notify listeners with TestData1ID; IsNullEntry follows CurveName
    /// after any notified change.
    /// </summary>
    [Serializable]
    public class Test070301DetailEntry : BaseEntry
    {
        const string Msg = "两个含水率的平行差值超限，请重新试验！";

        /// <summary>
        /// Callback run after each notified change; NonSerialized keeps the delegate and its target
        /// out of the serialized graph.
        /// </summary>
        [NonSerialized]
        public Test070301EntryRefreshData RefreshData;

        private int _testdata1id;

        /// <summary>
        /// The field: target applies NonSerialized to the event's generated backing delegate field,
        /// since the attribute cannot be placed on the event itself.
        /// </summary>
        [field: NonSerialized]
        public event Test070301EntrySetIntN SetIntN;

        /// <summary>
        /// Uses the same delegate type as SetIntN and is also raised with TestData1ID.
        /// </summary>
        [field: NonSerialized]
        public event Test070301EntrySetIntN SetCurveName;

        /// <summary>
        /// Raised with false on every change made through PCurveName or PTestData1ID.
        /// </summary>
        [field: NonSerialized]
        public event Test070301EntrySetPoints SetPoints;

        private bool isNullEntry;

        public bool IsNullEntry
        {
            get { return isNullEntry; }
            private set { isNullEntry = value; }
        }

        /// <summary>
        /// Plain setters: storing through TestData1ID or CurveName raises nothing and leaves
        /// IsNullEntry as it is, unlike PTestData1ID and PCurveName, which share the same fields.
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        string _curvename;

        public string CurveName
        {
            get { return _curvename; }
            set { _curvename = value; }
        }

        public string PCurveName
        {
            get { return _curvename; }
            set 
            { 
                _curvename = value;
                OnDetailPropertyChanged("PCurveName"); 
            }
        }

        public int PTestData1ID
        {
            get { return _testdata1id; }
            set
            {
                _testdata1id = value;
                OnDetailPropertyChanged("PTestData1ID");
            }
        }
        
        string _overProofInfo;
        /// <summary>
        /// Setting this also runs OnDetailPropertyChanged, so it refreshes and re-evaluates
        /// IsNullEntry but raises none of the three events.
        /// </summary>
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set 
            {
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }

        }

        /// <summary>
        /// A new record starts flagged as null-entry until CheckNull sees a curve name.
        /// </summary>
        public Test070301DetailEntry()
        {
            IsNullEntry = true;
        }


        /// <summary>
        /// Order matters: SetIntN, then SetCurveName, then SetPoints(false), then RefreshData, then
        /// CheckNull, so handlers see the new values but IsNullEntry is updated only after
        /// RefreshData has run.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PTestData1ID"
                    || propertyName == "PCurveName")
                {
                    if (SetIntN != null)
                    {
                        SetIntN(TestData1ID);
                    }
                    if (SetCurveName != null)
                    {
                        SetCurveName(TestData1ID);
                    }
                    if (SetPoints != null)
                    {
                        SetPoints(false);
                    }
                }
               
                if (RefreshData != null)
                {
                    RefreshData();
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the calling setter fails too;
                // the new field value has already been stored by then.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
     

        private void CheckNull()
        { 
            // An empty or null CurveName marks the row as null-entry; e.g. PCurveName = "" sets
            // true, and any non-empty name sets false.
            IsNullEntry = string.IsNullOrEmpty(CurveName);
        }

        /// <summary>
        /// Forces IsNullEntry to true, the state a new record starts in; the next notified change
        /// recomputes it from CurveName.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }

    #endregion

    #region 稳定剂掺和料掺量

    /// <summary>
    /// Record with two parallel determinations, each a V1/V2 pair with its difference V3, plus
    /// their mean AvgV3 and a binder dose that is entered rather than computed here.
    /// </summary>
    [Serializable]
    public class Test070301DetailEntry2 : BaseEntry
    {
        const string Msg = "两个含水率的平行差值超限，请重新试验！";

        [NonSerialized]
        public Test070301EntryRefreshData RefreshData;

        /// <summary>
        /// Backing fields shared by each plain property and its P-prefixed twin.
        /// </summary>
        int _testdata2id;
        string _testserialid;
        int? _testdata1id;
        decimal? _binderdose;
        decimal? _v1_1st;
        decimal? _v2_1st;
        decimal? _v3_1st;

        decimal? _v1_2nd;
        decimal? _v2_2nd;
        decimal? _v3_2nd;
        decimal? _avgv3;

        string _overProofInfo;

        /// <summary>
        /// Raised with false when BinderDose or AvgV3 changes through a P-setter.
        /// </summary>
        [field: NonSerialized]
        public event Test070301EntrySetPoints SetPoints;
        
        private bool isNullEntry;

        public bool IsNullEntry
        {
            get { return isNullEntry; }
            private set { isNullEntry = value; }
        }

        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }
    
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public int? TestData1ID
        {
          get { return _testdata1id; }
          set { _testdata1id = value; }
        }

        /// <summary>
        /// Plain setters store without recomputing, so loading V1 and V2 this way leaves V3 and
        /// AvgV3 exactly as loaded.
        /// </summary>
        public decimal? BinderDose
        {
          get { return _binderdose; }
          set { _binderdose = value; }
        }

        public decimal? V1_1st
        {
          get { return _v1_1st; }
          set { _v1_1st = value; }
        }

        public decimal? V2_1st
        {
          get { return _v2_1st; }
          set { _v2_1st = value; }
        }

        public decimal? V3_1st
        {
          get { return _v3_1st; }
          set { _v3_1st = value; }
        }

        public decimal? V1_2nd
        {
          get { return _v1_2nd; }
          set { _v1_2nd = value; }
        }

        public decimal? V2_2nd
        {
          get { return _v2_2nd; }
          set { _v2_2nd = value; }
        }

        public decimal? V3_2nd
        {
          get { return _v3_2nd; }
          set { _v3_2nd = value; }
        }

        public decimal? AvgV3
        {
          get { return _avgv3; }
          set { _avgv3 = value; }
        }

        /// <summary>
        /// Each P-setter stores first and then notifies, so the handler reads the new value through
        /// the getters.
        /// </summary>
        public decimal? PBinderDose
        {
            get { return _binderdose; }
            set 
            { 
                _binderdose = value;
                OnDetailPropertyChanged("PBinderDose"); 
            }
        }

        public decimal? PV1_1st
        {
            get { return _v1_1st; }
            set
            {
                _v1_1st = value;
                OnDetailPropertyChanged("PV1_1st");
            }
        }

        public decimal? PV2_1st
        {
            get { return _v2_1st; }
            set
            {
                _v2_1st = value;
                OnDetailPropertyChanged("PV2_1st");
            }
        }

        public decimal? PV3_1st
        {
            get { return _v3_1st; }
            set
            {
                _v3_1st = value;
                OnDetailPropertyChanged("PV3_1st");
            }
        }

        public decimal? PV1_2nd
        {
            get { return _v1_2nd; }
            set
            {
                _v1_2nd = value;
                OnDetailPropertyChanged("PV1_2nd");
            }
        }

        public decimal? PV2_2nd
        {
            get { return _v2_2nd; }
            set
            {
                _v2_2nd = value;
                OnDetailPropertyChanged("PV2_2nd");
            }
        }

        public decimal? PV3_2nd
        {
            get { return _v3_2nd; }
            set
            {
                _v3_2nd = value;
                OnDetailPropertyChanged("PV3_2nd");
            }
        }

        public decimal? PAvgV3
        {
            get { return _avgv3; }
            set
            {
                _avgv3 = value;
                OnDetailPropertyChanged("PAvgV3");
            }
        }

        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set 
            {
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }

        }

        /// <summary>
        /// 绝对值差
        /// </summary>
        Func<decimal, decimal, decimal> GetAbs = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };

        /// <summary>
        /// 平均值，不计算空值
        /// </summary>
        Func<decimal?, decimal?, decimal?> GetAvg = (arg1, arg2) =>
        {
            // E.g. (0.2, null) gives 0.2, (0.2, 0.4) gives 0.3 and (null, null) gives null; zero
            // counts as a value, so (0, 0.4) gives 0.2.
            if (arg1 == null && arg2 != null)
            {
                return arg2;
            }
            else if(arg1!=null && arg2==null)
            {
                return arg1;
            }else if(arg1!=null && arg2 !=null)
            {
                return (arg1 + arg2) / 2;
            }else
            {
                return null;
            }
        };

        /// <summary>
        /// A new record starts with IsNullEntry true, and CheckNull in this class leaves it
        /// unchanged.
        /// </summary>
        public Test070301DetailEntry2()
        {
            IsNullEntry = true;
        }
        

        /// <summary>
        /// Handles one property name per call, but recursion chains the steps: PV1_1st = 12.5 with
        /// PV2_1st = 12.3 sets PV3_1st to 0.2, which re-enters with "PV3_1st" to set PAvgV3, which
        /// re-enters with "PAvgV3" to raise SetPoints. RefreshData therefore runs once per level,
        /// innermost first, three times for one reading.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {

                if (propertyName == "PV1_1st"
                    || propertyName == "PV2_1st")
                {
                    // If either reading is missing the difference is cleared, which still cascades
                    // and recomputes the mean from the other pair alone.
                    if (PV1_1st != null && PV2_1st != null)
                    {
                        // The absolute difference goes through RoundNumeric with 1; e.g. 12.5 and
                        // 12.3 give 0.2.
                        PV3_1st = Utlity.DataConvert.RoundNumeric(GetAbs(PV1_1st.Value, PV2_1st.Value),1);
                    }
                    else
                    {
                        PV3_1st = null;
                    }
                }

                if (propertyName == "PV1_2nd"
                    || propertyName == "PV2_2nd")
                {
                    if (PV1_2nd != null && PV2_2nd != null)
                    {
                        PV3_2nd = Utlity.DataConvert.RoundNumeric(GetAbs(PV1_2nd.Value, PV2_2nd.Value),1);
                    }
                    else
                    {
                        PV3_2nd = null;
                    }
                }


                if (propertyName == "PV3_1st"
                    || propertyName == "PV3_2nd")
                {
                    var avg = GetAvg(PV3_1st, PV3_2nd);
                    // A null mean is stored as null, since RoundNumeric takes only the unwrapped
                    // value.
                    PAvgV3 = avg == null ? avg : Utlity.DataConvert.RoundNumeric(avg.Value, 1);

                }

                // A direct PV3 edit reaches SetPoints only through the nested PAvgV3 call it
                // causes.
                if (propertyName == "PBinderDose"
                    || propertyName =="PAvgV3")
                {
                    if (SetPoints != null)
                    {
                        SetPoints(false);
                    }
                }
                

                if (RefreshData != null)
                {
                    RefreshData();
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }


        /// <summary>
        /// Has no body, so IsNullEntry keeps whatever the constructor or SetNoNull set.
        /// </summary>
        private void CheckNull()
        {
          

        }
        

        /// <summary>
        /// Sets IsNullEntry to true, the only value this class ever assigns it.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }

    #endregion

    #region 稳定剂掺量2

    /// <summary>
    /// Same parallel-reading scheme as the second record, but here the binder dose is derived by
    /// looking up the mean AvgV3 on a five-point curve.
    /// </summary>
    [Serializable]
    public class Test070301DetailEntry3 : BaseEntry
    {
        const string Msg = "两个试验结果超差，请重新试验";
      

        [NonSerialized]
        public Test070301EntryRefreshData RefreshData;

        [NonSerialized]
        public Test070301EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Plain auto-properties hold the data; the P-prefixed wrappers add notification.
        /// </summary>
        public int TestData3ID { get; set; }
        public string TestSerialID { get; set; }
        public int? TestSerial { get; set; }

        public decimal? V1_1st { get; set; }
        public decimal? V2_1st { get; set; }
        public decimal? V3_1st { get; set; }

        public decimal? V1_2nd { get; set; }
        public decimal? V2_2nd { get; set; }
        public decimal? V3_2nd { get; set; }
        public decimal? AvgV3 { get; set; }

        public decimal? BinderDose { get; set; }

        /// <summary>
        /// PTestSerial and PBinderDose only pass through and trigger nothing, so writing the
        /// computed dose does not re-enter the handler.
        /// </summary>
        public int? PTestSerial
        {
            get { return TestSerial; }
            set { TestSerial = value; }
        }

        public decimal? PV1_1st
        {
            get { return V1_1st; }
            set 
            {
                V1_1st = value;
                OnDetailPropertyChanged("PV1_1st");
            }
        }

        public decimal? PV2_1st
        {
            get { return V2_1st; }
            set
            {
                V2_1st = value;
                OnDetailPropertyChanged("PV2_1st");
            }
        }

        public decimal? PV3_1st
        {
            get { return V3_1st; }
            set
            {
                V3_1st = value;
                OnDetailPropertyChanged("PV3_1st");
            }
        }

        public decimal? PV1_2nd
        {
            get { return V1_2nd; }
            set
            {
                V1_2nd = value;
                OnDetailPropertyChanged("PV1_2nd");
            }
        }

        public decimal? PV2_2nd
        {
            get { return V2_2nd; }
            set
            {
                V2_2nd = value;
                OnDetailPropertyChanged("PV2_2nd");
            }
        }

        public decimal? PV3_2nd
        {
            get { return V3_2nd; }
            set
            {
                V3_2nd = value;
                OnDetailPropertyChanged("PV3_2nd");
            }
        }

        public decimal? PAvgV3
        {
            get { return AvgV3; }
            set
            {
                AvgV3 = value;
                OnDetailPropertyChanged("PAvgV3");
            }
        }

        public decimal? PBinderDose
        {
            get { return BinderDose; }
            set { BinderDose = value; }
        }
        string _overProofInfo;
        public string OverProofInfo
        {
            get { return _overProofInfo; }
            set
            {
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }

        }

        /// <summary>
        /// PCurvePoints and CurvePoints share this list, and only PCurvePoints recomputes the dose;
        /// the list is held by reference, so adding points to it in place triggers nothing.
        /// </summary>
        List<Utlity.ChartPoint> _curvePoints;
        public List<Utlity.ChartPoint> PCurvePoints
        {
            get { return _curvePoints; }
            set 
            {
                _curvePoints = value;
                OnDetailPropertyChanged("PCurvePoints");
            }
        }

        public List<Utlity.ChartPoint> CurvePoints
        {
            get { return _curvePoints; }
            set
            {
                _curvePoints = value;
            }
        }

        private bool isNullEntry;

        public bool IsNullEntry
        {
            get { return isNullEntry; }
            private set { isNullEntry = value; }
        }



        /// <summary>
        /// 绝对值差
        /// </summary>
        Func<decimal, decimal, decimal> GetAbs = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };

        /// <summary>
        /// 平均值，不计算空值
        /// </summary>
        Func<decimal?, decimal?, decimal?> GetAvg = (arg1, arg2) =>
        {
            if (arg1 == null && arg2 != null)
            {
                return arg2;
            }
            else if (arg1 != null && arg2 == null)
            {
                return arg1;
            }
            else if (arg1 != null && arg2 != null)
            {
                return (arg1 + arg2) / 2;
            }
            else
            {
                return null;
            }
        };

        public Test070301DetailEntry3()
        {
            IsNullEntry = true;
        }


        /// <summary>
        /// Same cascade as the second record, extended one step: a reading change flows to V3, then
        /// AvgV3, then, through the "PAvgV3" call, to the binder dose.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {

                if (propertyName == "PV1_1st"
                    || propertyName == "PV2_1st")
                {
                    if (PV1_1st != null && PV2_1st != null)
                    {
                        PV3_1st = Utlity.DataConvert.RoundNumeric(GetAbs(PV1_1st.Value, PV2_1st.Value),1);
                    }
                    else
                    {
                        PV3_1st = null;
                    }
                }

                if (propertyName == "PV1_2nd"
                    || propertyName == "PV2_2nd")
                {
                    if (PV1_2nd != null && PV2_2nd != null)
                    {
                        PV3_2nd = Utlity.DataConvert.RoundNumeric(GetAbs(PV1_2nd.Value, PV2_2nd.Value),1);
                    }
                    else
                    {
                        PV3_2nd = null;
                    }
                }


                if (propertyName == "PV3_1st"
                || propertyName == "PV3_2nd")
                {
                    var avg = GetAvg(PV3_1st, PV3_2nd);
                    PAvgV3 = avg == null ? avg : Utlity.DataConvert.RoundNumeric(avg.Value,1);

                }

                if (propertyName == "PCurvePoints"
                    || propertyName == "PAvgV3")
                {
                    // The dose is computed only with exactly five points and a mean; with four or
                    // six points, or no mean, it is cleared.
                    if (CurvePoints != null
                        && PAvgV3 != null
                        && CurvePoints.Count == 5)
                    {
                        Utlity.CurveEquation eq = new Utlity.ChartSpline();
                        if (eq == null)
                        {
                            return;
                        }
                        // Asks the spline through the five points for the x position matching
                        // AvgV3, which is passed as a double; the result is converted back to
                        // decimal and rounded by RoundNumeric with 1.
                        var x =eq.GetX(CurvePoints, (double)PAvgV3.Value);
                        if (x == null)
                        {
                            // With no x from the curve, the dose is cleared rather than left
                            // holding an earlier value.
                            PBinderDose = null;
                        }
                        else
                        {
                            PBinderDose = Utlity.DataConvert.RoundNumeric((decimal)x.Value, 1);
                        }
                    }else
                    {
                        PBinderDose = null;
                    }
                }


                if (RefreshData != null)
                {
                    RefreshData();
                }
                CheckNull();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }


        /// <summary>
        /// Empty, so IsNullEntry stays true throughout this class.
        /// </summary>
        private void CheckNull()
        {

        }


        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }

    #endregion
}
