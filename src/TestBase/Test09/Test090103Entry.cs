/*
 * Holds the header record of an asphalt mixture test together with its list of detail rows. Each
 * value has two properties over one field: the plain one only stores, and the P-prefixed one also
 * calls OnDetailPropertyChanged. That method recomputes the derived fields from the RgpmList and
 * VmpmList tables and the optimum oil values, then calls the RefreshData delegate. AddNewRow and
 * RemoveNullRow keep at most five rows, each with a unique serial. The Pts classes at the end hold
 * the chart point lists for each curve, and nothing in them is linked to the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using Test.Model;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090103Entry : BaseEntry
    {
        /// <summary>
        /// Cap used by AddNewRow: once DetailEntry holds this many rows, further calls return
        /// without adding.
        /// </summary>
        public const int Detail_count = 5;

        /// <summary>
        /// The two delegates are kept out of serialization, so after deserialization both are null
        /// and every refresh call below is skipped until they are assigned again.
        /// </summary>
        [NonSerialized]
        public Test090103EntryRefreshData RefreshData;
        [NonSerialized]
        public Test090103EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// Backing fields shared by both property families; writing through either one changes the
        /// same value.
        /// </summary>
        private string _testserialid;
        private string _roadgrade;
        private string _climate;
        private string _traffic;
        private decimal? _vv1;
        private decimal? _vv2;
        private decimal? _stab;
        private decimal? _flow1;
        private decimal? _flow2;
        private decimal? _vfa1;
        private decimal? _vfa2;
        private decimal? _vma;
        private decimal? _designvv;
        private bool _indname = false; //沥青混合料试验运算
        private decimal? _oac1;
        private decimal? _oac2;
        private decimal? _coac;
        private decimal? _optioilstoneorasph;
        private string _mixturename;
        private string _gradationtype;

        /// <summary>
        /// Values reached through a1..a4 and Pa1..Pa4; nothing in this class computes them, the P
        /// setters only trigger a refresh.
        /// </summary>
        private decimal? _a1;
        private decimal? _a2;
        private decimal? _a3;
        private decimal? _a4;

        /// <summary>
        /// Read and written only through OACmax and POACmax; no recomputation here uses these
        /// bounds.
        /// </summary>
        private decimal? oacmax;
        private decimal? oacmin;

        private decimal? vfamax;
        private decimal? vfamin;

        private decimal? _vvasphmin;
        private decimal? _vvasphmax;
        private decimal? _stabasphmin;
        private decimal? _stabasphmax;
        private decimal? _vfaasphmin;
        private decimal? _vfaasphmax;
        private decimal? _flowasphmin;
        private decimal? _flowasphmax;
        private decimal? _vmaasphmin;
        private decimal? _vmaasphmax;

        private List<RoadGradeAndParamMapModel> rgpmList;
        private List<VMAAndParamMapModel> vmpmList;

        #region 基类属性（EntryDB层属性）

        /// <summary>
        /// Setting the ID stamps it onto every existing detail row whose own ID is null or empty;
        /// rows that already carry an ID keep it.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// The plain, unprefixed properties in this region only assign their field and never
        /// recompute derived values or refresh, so loading stored data through them leaves the
        /// looked-up limits exactly as stored.
        /// </summary>
        public string RoadGrade
        {
            get { return _roadgrade; }
            set { _roadgrade = value; }
        }

        public string Climate
        {
            get { return _climate; }
            set { _climate = value; }
        }

        public string Traffic
        {
            get { return _traffic; }
            set { _traffic = value; }
        }

        public decimal? Vv1
        {
            get { return _vv1; }
            set { _vv1 = value; }
        }

        public decimal? Vv2
        {
            get { return _vv2; }
            set { _vv2 = value; }
        }

        public decimal? Stab
        {
            get { return _stab; }
            set { _stab = value; }
        }

        public decimal? Flow1
        {
            get { return _flow1; }
            set { _flow1 = value; }
        }

        public decimal? Flow2
        {
            get { return _flow2; }
            set { _flow2 = value; }
        }

        public decimal? VFA1
        {
            get { return _vfa1; }
            set { _vfa1 = value; }
        }

        public decimal? VFA2
        {
            get { return _vfa2; }
            set { _vfa2 = value; }
        }

        public decimal? VMA
        {
            get { return _vma; }
            set { _vma = value; }
        }

        public decimal? DesignVv
        {
            get { return _designvv; }
            set { _designvv = value; }
        }

        public bool IndName //沥青混合料试验运算
        {
            get { return _indname; }
            set { _indname = value; }
        }

        public decimal? OAC1
        {
            get { return _oac1; }
            set { _oac1 = value; }
        }

        public decimal? OAC2
        {
            get { return _oac2; }
            set { _oac2 = value; }
        }

        public decimal? Coac
        {
            get { return _coac; }
            set { _coac = value; }
        }

        public decimal? OptiOilStoneOrAsph
        {
            get { return _optioilstoneorasph; }
            set { _optioilstoneorasph = value; }
        }

        #endregion

        #region IDetailEntry 成员

        /// <summary>
        /// P-prefixed setters for road grade, climate and traffic rerun the lookups that fill PVv1,
        /// PVv2, PFlow1 and PFlow2, plus PStab for road grade.
        /// </summary>
        public string PRoadGrade
        {
            get { return _roadgrade; }
            set { _roadgrade = value; OnDetailPropertyChanged("PRoadGrade"); }
        }

        public string PClimate
        {
            get { return _climate; }
            set { _climate = value; OnDetailPropertyChanged("PClimate"); }
        }

        public string PTraffic
        {
            get { return _traffic; }
            set { _traffic = value; OnDetailPropertyChanged("PTraffic");}
        }

        /// <summary>
        /// These P setters deliberately raise no notification, and OnDetailPropertyChanged writes
        /// derived values through them, so a recomputation never re-enters itself.
        /// </summary>
        public decimal? PVv1
        {
            get { return _vv1; }
            set { _vv1 = value; }
        }

        public decimal? PVv2
        {
            get { return _vv2; }
            set { _vv2 = value; }
        }

        public decimal? PStab
        {
            get { return _stab; }
            set { _stab = value; }
        }

        public decimal? PFlow1
        {
            get { return _flow1; }
            set { _flow1 = value; }
        }

        public decimal? PFlow2
        {
            get { return _flow2; }
            set { _flow2 = value; }
        }

        public decimal? PVFA1
        {
            get { return _vfa1; }
            set { _vfa1 = value; }
        }

        public decimal? PVFA2
        {
            get { return _vfa2; }
            set { _vfa2 = value; }
        }

        public decimal? PVMA
        {
            get { return _vma; }
            set { _vma = value; }
        }

        /// <summary>
        /// Changing the design air voids reruns only the VMA lookup, which needs an exact DesignVv
        /// match.
        /// </summary>
        public decimal? PDesignVv
        {
            get { return _designvv; }
            set { _designvv = value; OnDetailPropertyChanged("PDesignVv"); }
        }

        public bool PIndName //沥青混合料试验运算
        {
            get { return _indname; }
            set { _indname = value; }
        }

        /// <summary>
        /// POAC1, POAC2 and PCoac each recompute POptiOilStoneOrAsph as the rounded mean of the two
        /// OAC values plus Coac.
        /// </summary>
        public decimal? POAC1
        {
            get { return _oac1; }
            set { _oac1 = value; OnDetailPropertyChanged("POAC1"); }
        }

        public decimal? POAC2
        {
            get { return _oac2; }
            set { _oac2 = value; OnDetailPropertyChanged("POAC2"); }
        }

        public decimal? PCoac
        {
            get { return _coac; }
            set { _coac = value; OnDetailPropertyChanged("PCoac"); }
        }

        public decimal? POptiOilStoneOrAsph
        {
            get { return _optioilstoneorasph; }
            set { _optioilstoneorasph = value; }
        }

        public string MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; }
        }

        public string GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; }
        }

        /// <summary>
        /// Both setters rerun the VMA and VFA lookups; the mixture name also decides whether the
        /// Vv, Flow and Stab lookups run at all.
        /// </summary>
        public string PMixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; OnDetailPropertyChanged("PMixtureName"); }
        }

        public string PGradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; OnDetailPropertyChanged("PGradationType"); }
        }
        
        /// <summary>
        /// Sets the name before the gradation type, so this makes two recomputations and two
        /// refreshes; the first runs the VMA/VFA lookups against the old gradation type, and the
        /// second corrects them. A null tModel throws NullReferenceException.
        /// </summary>
        public void SetTModel(Test090601MixtureNameAndGradationType tModel)
        {
            PMixtureName = tModel.MixtureName;
            PGradationType = tModel.GradationType;
        }

        public decimal? a1
        {
            get { return _a1; }
            set { _a1 = value; }
        }

        /// <summary>
        /// The name passed ("a1", not "Pa1") matches no branch in OnDetailPropertyChanged, so this
        /// setter only stores the value and refreshes the view; the same holds for Pa2 to Pa4.
        /// </summary>
        public decimal? Pa1
        {
            get { return _a1; }
            set { _a1 = value; OnDetailPropertyChanged("a1"); }
        }

        public decimal? a2
        {
            get { return _a2; }
            set { _a2 = value; }
        }

        public decimal? Pa2
        {
            get { return _a2; }
            set { _a2 = value; OnDetailPropertyChanged("a2"); }
        }

        public decimal? a3
        {
            get { return _a3; }
            set { _a3 = value; }
        }

        public decimal? Pa3
        {
            get { return _a3; }
            set { _a3 = value; OnDetailPropertyChanged("a3"); }
        }

        public decimal? a4
        {
            get { return _a4; }
            set { _a4 = value; }
        }

        public decimal? Pa4
        {
            get { return _a4; }
            set { _a4 = value; OnDetailPropertyChanged("a4"); }
        }

        [IgnoreEqualsProperty]
        public decimal? OACmax
        {
            get { return oacmax; }
            set { oacmax = value; }
        }

        /// <summary>
        /// Passes "OACmax", which no branch tests, so the effect is store plus refresh; POACmin,
        /// PVFAmax and PVFAmin behave the same way.
        /// </summary>
        [IgnoreEqualsProperty]
        public decimal? POACmax
        {
            get { return oacmax; }
            set { oacmax = value; OnDetailPropertyChanged("OACmax"); }
        }

        [IgnoreEqualsProperty]
        public decimal? OACmin
        {
            get { return oacmin; }
            set { oacmin = value; }
        }

        [IgnoreEqualsProperty]
        public decimal? POACmin
        {
            get { return oacmin; }
            set { oacmin = value; OnDetailPropertyChanged("OACmin"); }
        }

        public decimal? VFAmax
        {
            get { return vfamax; }
            set { vfamax = value; }
        }

        public decimal? PVFAmax
        {
            get { return vfamax; }
            set { vfamax = value; OnDetailPropertyChanged("VFAmax"); }
        }

        public decimal? VFAmin
        {
            get { return vfamin; }
            set { vfamin = value; }
        }

        public decimal? PVFAmin
        {
            get { return vfamin; }
            set { vfamin = value; OnDetailPropertyChanged("VFAmin"); }
        }

        /// <summary>
        /// Plain min/max limit storage for air voids, stability, VFA, flow and VMA; these have no P
        /// variants, and no code in this class reads them.
        /// </summary>
        public decimal? VvAsphMin
        {
            get { return _vvasphmin; }
            set { _vvasphmin = value; }
        }

        public decimal? VvAsphMax
        {
            get { return _vvasphmax; }
            set { _vvasphmax = value; }
        }

        public decimal? StabAsphMin
        {
            get { return _stabasphmin; }
            set { _stabasphmin = value; }
        }

        public decimal? StabAsphMax
        {
            get { return _stabasphmax; }
            set { _stabasphmax = value; }
        }

        public decimal? VFAAsphMin
        {
            get { return _vfaasphmin; }
            set { _vfaasphmin = value; }
        }

        public decimal? VFAAsphMax
        {
            get { return _vfaasphmax; }
            set { _vfaasphmax = value; }
        }

        public decimal? FlowAsphMin
        {
            get { return _flowasphmin; }
            set { _flowasphmin = value; }
        }

        public decimal? FlowAsphMax
        {
            get { return _flowasphmax; }
            set { _flowasphmax = value; }
        }

        public decimal? VMAAsphMin
        {
            get { return _vmaasphmin; }
            set { _vmaasphmin = value; }
        }

        public decimal? VMAAsphMax
        {
            get { return _vmaasphmax; }
            set { _vmaasphmax = value; }
        }

        /// <summary>
        /// Lookup table for the Vv, Flow and Stab limits. Find returns the first matching row, so
        /// with duplicates the list order decides. A null list throws once a road-grade lookup
        /// runs.
        /// </summary>
        public List<RoadGradeAndParamMapModel> RgpmList
        {
            get { return rgpmList; }
            set { rgpmList = value; }
        }

        /// <summary>
        /// Lookup table for VMA and VFA limits, searched the same first-match way as RgpmList.
        /// </summary>
        public List<VMAAndParamMapModel> VmpmList
        {
            get { return vmpmList; }
            set { vmpmList = value; }
        }

        #endregion
        /// <summary>
        /// Starts with empty lookup tables, so until the caller fills RgpmList and VmpmList every
        /// lookup finds nothing and clears its derived values.
        /// </summary>
        public Test090103Entry()
        {
            detailEntry = new List<Test090103DetailEntry>();
            RgpmList = new List<RoadGradeAndParamMapModel>();
            VmpmList = new List<VMAAndParamMapModel>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the lists exist before the delegates are
        /// stored.
        /// </summary>
        public Test090103Entry(Test090103EntryRefreshData refreshData, Test090103EntryShowAvgMessage refreshMsg) : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
            
        }

        private List<Test090103DetailEntry> detailEntry;

        /// <summary>
        /// Replacing the list does not stamp TestSerialID onto the new rows; that only happens when
        /// TestSerialID is set again.
        /// </summary>
        public List<Test090103DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// A null detail list makes the loop throw; the exception is logged with its stack trace
        /// and rethrown to the setter's caller.
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (Test090103DetailEntry de in detailEntry)
                {
                    if (string.IsNullOrEmpty(de.TestSerialID))
                    {
                        de.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Dispatches on the notified property name, and each block below checks it independently,
        /// so one change can feed several blocks; the blocks never clear each other's results.
        /// Every outcome, including a failed lookup, ends with RefreshData.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Example: POAC1 4.5 and POAC2 4.9 give (9.4)/2 = 4.70; PCoac 0.1 makes
                // POptiOilStoneOrAsph 4.80. A null PCoac counts as 0, but a null POAC1 or POAC2
                // clears the result.
                if (propertyName == "POAC1" || propertyName == "POAC2" || propertyName == "PCoac")
                {
                    if(POAC1 != null && POAC2 != null)
                    {
                        decimal? result = DataConvert.RoundNumeric((POAC1.Value + POAC2.Value) / 2, 2);
                        if (result == null)
                        {
                            POptiOilStoneOrAsph = null;
                        }
                        else
                        {
                            decimal coac = PCoac != null ? PCoac.Value : 0;
                            POptiOilStoneOrAsph = DataConvert.RoundNumeric(result.Value + coac, 2);
                        }
                    }
                    else POptiOilStoneOrAsph = null;
                }
                // The Vv, Flow and Stab lookups run only for this exact mixture name. For any
                // other name those fields keep whatever values they already had rather than being
                // cleared.
                if (PMixtureName == "密级配沥青混凝土")
                {
                    #region PVv1、PVv2、PFlow1、PFlow2
                    if (propertyName == "PMixtureName" || propertyName == "PRoadGrade" || propertyName == "PClimate" || propertyName == "PTraffic")
                    {
                        RoadGradeAndParamMapModel item = null;
                        if (!string.IsNullOrEmpty(PRoadGrade))
                        {
                            // For this road grade a row must also match climate and traffic, and
                            // both must be non-empty. If either is missing, item stays null and
                            // the four values below are cleared.
                            if (PRoadGrade == "高速公路、一级公路")
                            {
                                if (!(string.IsNullOrEmpty(PClimate) || string.IsNullOrEmpty(PTraffic)))
                                    item = RgpmList.Find(delegate(RoadGradeAndParamMapModel i)
                                    {
                                        return i.RoadGrade == PRoadGrade && i.Climate == PClimate && i.Traffic == PTraffic;
                                    });
                            }
                            else
                            {
                                // Any other road grade matches on grade alone and takes the first
                                // such row, ignoring climate and traffic.
                                item = RgpmList.Find(delegate(RoadGradeAndParamMapModel i)
                                {
                                    return i.RoadGrade == PRoadGrade;
                                });
                            }
                        }
                        // When no row matches (empty grade, missing climate/traffic, or no table
                        // row) all four values are set to null together, so they are never partly
                        // stale.
                        if (item != null)
                        {
                            PVv1 = item.Vv1;
                            PVv2 = item.Vv2;
                            PFlow1 = item.Flow1;
                            PFlow2 = item.Flow2;
                        }
                        else
                        {
                            PVv1 = null;
                            PVv2 = null;
                            PFlow1 = null;
                            PFlow2 = null;
                        }
                    }

                    // Stability depends on road grade only, so climate and traffic changes do not
                    // rerun this lookup.
                    if (propertyName == "PMixtureName" || propertyName == "PRoadGrade")
                    {
                        RoadGradeAndParamMapModel item = null;
                        if (!string.IsNullOrEmpty(PRoadGrade))
                        {
                            item = RgpmList.Find(delegate(RoadGradeAndParamMapModel i)
                            {
                                return i.RoadGrade == PRoadGrade;
                            });
                        }
                        if (item != null)
                        {
                            PStab = item.Stab;
                        }
                        else
                        {
                            PStab = null;
                        }
                    }
                    #endregion
                }

                if (propertyName == "PMixtureName" || propertyName == "PGradationType" || propertyName == "PDesignVv")
                {
                    VMAAndParamMapModel item = null;
                    // All three keys must be present; decimal equality compares by value, so a
                    // DesignVv of 4.0 matches a table value of 4.
                    if (!string.IsNullOrEmpty(PMixtureName) && !string.IsNullOrEmpty(PGradationType) && PDesignVv != null)
                    {
                        item = VmpmList.Find(delegate(VMAAndParamMapModel i)
                        {
                            return i.MixtureName == PMixtureName && i.GradationType == PGradationType && i.DesignVv == PDesignVv.Value;
                        });
                    }
                    if (item != null)
                    {
                        PVMA = item.VMA;
                    }
                    else
                    {
                        PVMA = null;
                    }
                }

                // VFA limits ignore DesignVv and take the first row for the mixture and gradation
                // pair, so a DesignVv change leaves PVFA1 and PVFA2 untouched.
                if (propertyName == "PMixtureName" || propertyName == "PGradationType")
                {
                    VMAAndParamMapModel item = null;
                    if (!string.IsNullOrEmpty(PMixtureName) && !string.IsNullOrEmpty(PGradationType))
                    {
                        item = VmpmList.Find(delegate(VMAAndParamMapModel i)
                        {
                            return i.MixtureName == PMixtureName && i.GradationType == PGradationType;
                        });
                    }
                    if (item != null)
                    {
                        PVFA1 = item.VFA1;
                        PVFA2 = item.VFA2;
                    }
                    else
                    {
                        PVFA1 = null;
                        PVFA2 = null;
                    }
                }
                // Runs after every notified change, even when no branch matched, so the bound view
                // redraws from the current fields.
                if (RefreshData != null)
                {
                    RefreshData();
                }

            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then rethrows so the setter that triggered the
                // change fails visibly.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
        
        public void AddNewRow()
        {
            if (DetailEntry.Count >= Detail_count) return; // 当已经实验编号到5时，则退出添加编辑
            // Takes the lowest serial not held by any remaining row, so serials stay unique after
            // RemoveNullRow.
            int no = 1;
            while (DetailEntry.Any(item => item.TestSerial == no))
            {
                no++;
            }
            // Each new row takes the header's TestSerialID and both delegates, so edits made in
            // the row can refresh the same view.
            Test090103DetailEntry detailEntry = new Test090103DetailEntry
            {
                TestSerialID = TestSerialID,
                TestSerial = no,
                RefreshData = this.RefreshData,
                RefreshMsg = this.RefreshMsg,
            };
            DetailEntry.Add(detailEntry);

            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        /// <summary>
        /// 去掉空白行
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates over a ToList snapshot because removing from DetailEntry while enumerating
            // it directly would throw InvalidOperationException. Remaining rows keep their
            // serials; AddNewRow later refills the gaps, e.g. removing serial 2 from 1,2,3 lets
            // the next row take 2.
            foreach (Test090103DetailEntry item in DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    DetailEntry.Remove(item);
                }
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }

    /// <summary>
    /// 存储Stab计算过程需要的坐标点列表
    /// </summary>
    public class Pts
    {
       
        /// <summary>
        /// 原始坐标点(散点)
        /// </summary>
        public List<ChartPoint> ptsOriginal
        {
            get { return _ptsOriginal; }
            set { _ptsOriginal = value; }
        }

        /// <summary>
        /// 拟合曲线坐标点
        /// </summary>
        public List<ChartPoint> ptsCurve
        {
            get { return _ptsCurve; }
            set { _ptsCurve = value; }
        }

        /// <summary>
        /// Both lists start empty so callers can add points without a null check; the setters can
        /// still replace them with null.
        /// </summary>
        private List<ChartPoint> _ptsOriginal = new List<ChartPoint>();
        private List<ChartPoint> _ptsCurve = new List<ChartPoint>();
    }

    /// <summary>
    /// 存储曲度计算过程需要的坐标点列表
    /// </summary>
    public class Ptsd : Pts
    {

        /// <summary>
        /// 过最高点的水平线坐标点
        /// </summary>
        public List<ChartPoint> ptsHighestDotLine
        {
            get { return _ptsHighestDotLine; }
            set { _ptsHighestDotLine = value; }
        }

        /// <summary>
        /// Separate from the entry's a1; setting one does not change the other. The same holds for
        /// a2, a3 and a4 in the classes below.
        /// </summary>
        public decimal? a1
        {
            get { return _a1; }
            set { _a1 = value; }
        }

        /// <summary>
        /// Ptsd, PtsStab and PtsVMA each declare their own highest-point line list rather than
        /// sharing one from Pts, so each curve's object holds its own copy.
        /// </summary>
        private List<ChartPoint> _ptsHighestDotLine = new List<ChartPoint>();
        private decimal? _a1;
    }

    /// <summary>
    /// 存储空隙计算过程需要的坐标点列表
    /// </summary>
    public class PtsVv : Pts
    {
        /// <summary>
        /// 设计空隙率点(A3,Y)
        /// </summary>
        public List<ChartPoint> ptsDesignVv
        {
            get { return _ptsDesignVv; }
            set { _ptsDesignVv = value; }
        }

        /// <summary>
        /// 平行线坐标点
        /// </summary>
        public List<ChartPoint> ptsDotLine
        {
            get { return _ptsDotLine; }
            set { _ptsDotLine = value; }
        }

        /// <summary>
        /// a1处的空隙率坐标点
        /// </summary>
        public List<ChartPoint> ptsVv1
        {
            get { return _ptsVv1; }
            set { _ptsVv1 = value; }
        }

        /// <summary>
        /// a2处的空隙率坐标点
        /// </summary>
        public List<ChartPoint> ptsVv2
        {
            get { return _ptsVv2; }
            set { _ptsVv2 = value; }
        }

        /// <summary>
        /// a3
        /// </summary>
        public decimal? a3
        {
            get { return _a3; }
            set { _a3 = value; }
        }

        /// <summary>
        /// Every list starts empty so a chart can draw an object with no points without null
        /// checks; a3 starts null.
        /// </summary>
        private List<ChartPoint> _ptsDesignVv = new List<ChartPoint>();
        private List<ChartPoint> _ptsDotLine = new List<ChartPoint>();
        private List<ChartPoint> _ptsVv1 = new List<ChartPoint>();
        private List<ChartPoint> _ptsVv2 = new List<ChartPoint>();
        private decimal? _a3;
    }

    /// <summary>
    /// 存储矿料间隙率计算过程需要的坐标点列表
    /// </summary>
    public class PtsVFA : Pts
    {
        /// <summary>
        /// 平行线坐标点
        /// </summary>
        public List<ChartPoint> ptsDotLine
        {
            get { return _ptsDotLine; }
            set { _ptsDotLine = value; }
        }

        /// <summary>
        /// 最大矿料间隙处坐标点
        /// </summary>
        public List<ChartPoint> ptsVFA1
        {
            get { return _ptsVFA1; }
            set { _ptsVFA1 = value; }
        }

        /// <summary>
        /// 最小矿料间隙处坐标点
        /// </summary>
        public List<ChartPoint> ptsVFA2
        {
            get { return _ptsVFA2; }
            set { _ptsVFA2 = value; }
        }

        /// <summary>
        /// a4
        /// </summary>
        public decimal? a4
        {
            get { return _a4; }
            set { _a4 = value; }
        }

        /// <summary>
        /// These lists are distinct from the base class point lists, so the dotted line and VFA
        /// markers are kept apart from the scatter and fitted curve.
        /// </summary>
        private List<ChartPoint> _ptsDotLine = new List<ChartPoint>();
        private List<ChartPoint> _ptsVFA1 = new List<ChartPoint>();
        private List<ChartPoint> _ptsVFA2 = new List<ChartPoint>();
        private decimal? _a4;
    }

    /// <summary>
    /// 存储稳定度计算过程需要的坐标点列表
    /// </summary>
    public class PtsStab : Pts
    {
        /// <summary>
        /// 过最高点的水平线坐标点
        /// </summary>
        public List<ChartPoint> ptsHighestDotLine
        {
            get { return _ptsHighestDotLine; }
            set { _ptsHighestDotLine = value; }
        }

        /// <summary>
        /// 数据组计算出的稳定度坐标点
        /// </summary>
        public List<ChartPoint> ptsStab
        {
            get { return _ptsStab; }
            set { _ptsStab = value; }
        }

        /// <summary>
        /// a2
        /// </summary>
        public decimal? a2
        {
            get { return _a2; }
            set { _a2 = value; }
        }

        /// <summary>
        /// Starts empty like the base lists; a2 stays null until a caller sets it.
        /// </summary>
        private List<ChartPoint> _ptsHighestDotLine = new List<ChartPoint>();
        private List<ChartPoint> _ptsStab = new List<ChartPoint>();
        private decimal? _a2;
    }

    /// <summary>
    /// 流值计算过程需要的坐标点列表
    /// </summary>
    public class PtsFlow : Pts
    {
        /// <summary>
        /// 垂直刻度坐标点
        /// </summary>
        public List<ChartPoint> ptsFlow1
        {
            get { return _ptsFlow1; }
            set { _ptsFlow1 = value; }
        }

        /// <summary>
        /// 水平刻度坐标点
        /// </summary>
        public List<ChartPoint> ptsFlow2
        {
            get { return _ptsFlow2; }
            set { _ptsFlow2 = value; }
        }

        /// <summary>
        /// Flow holds no scalar value, only the two marker lists beside the base scatter and curve.
        /// </summary>
        private List<ChartPoint> _ptsFlow1 = new List<ChartPoint>();
        private List<ChartPoint> _ptsFlow2 = new List<ChartPoint>();
    }

    /// <summary>
    /// 存储空隙计算过程需要的坐标点列表
    /// </summary>
    public class PtsVMA : Pts
    {
        /// <summary>
        /// 过最高点的水平线坐标点
        /// </summary>
        public List<ChartPoint> ptsHighestDotLine
        {
            get { return _ptsHighestDotLine; }
            set { _ptsHighestDotLine = value; }
        }

        /// <summary>
        /// a3处VMA坐标点
        /// </summary>
        public List<ChartPoint> ptsVMA
        {
            get { return _ptsVMA; }
            set { _ptsVMA = value; }
        }

        /// <summary>
        /// Initialized empty like the other point classes; PtsVMA adds no scalar field.
        /// </summary>
        private List<ChartPoint> _ptsHighestDotLine = new List<ChartPoint>();
        private List<ChartPoint> _ptsVMA = new List<ChartPoint>();
    }
}
