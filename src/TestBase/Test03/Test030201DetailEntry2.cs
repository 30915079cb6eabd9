/*
 * Holds three sets of specimen readings and derives each set's SpecArea and CmprStrth, and the
 * average strength, as values are entered. Each value has a plain property that only stores and a
 * P-prefixed property over the same field that also calls OnPropertyChanged; OnValueChangedCals
 * recomputes only what depends on the name it receives. The chain runs from Lspec and the shared
 * shape to SpecArea, from SpecArea and LimitLoad to CmprStrth, from the three strengths to
 * AvgCmprStrth, and from a change of the average to the AutoCoefFreezeThawing event. Each step
 * after the first runs only when the method receives that step's name, so the chain advances only
 * if BaseEntry routes OnPropertyChanged back here; RefreshData is called at the end of every pass.
 */
using System;
using System.Collections.Generic;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030201DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// PSpecShape is compared to these two strings by exact equality; any other non-empty shape
        /// clears the areas.
        /// </summary>
        public const string SPEC_SHAPE_CUBE = "立方体";
        public const string SPEC_SHAPE_CYLINDER = "圆柱体";

        /// <summary>
        /// Delegate fields are NonSerialized so their subscribers stay out of serialization;
        /// RefreshData is invoked at the end of each OnValueChangedCals pass that does not throw.
        /// </summary>
        [NonSerialized]
        public Test030201EntryRefreshData RefreshData;
        [NonSerialized]
        public Test030201EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate field. The event
        /// is raised from OnValueChangedCals when PAvgCmprStrth is the changed name.
        /// </summary>
        [field: NonSerialized]
        public event Test030201EntryAutoAvg AutoCoefFreezeThawing;
        #region 变量定义

        private int _testdata2id;
        private string _testserialid;
        private int? _groupid;
        /// <summary>
        /// For each index 1–3, the fields are Lspec, the SpecArea derived from it and the shape,
        /// LimitLoad, and the CmprStrth derived from load and area; _specshape is one value shared
        /// by all three sets.
        /// </summary>
        private decimal? _lspec1;
        private decimal? _specarea1;
        private decimal? _limitload1;
        private decimal? _cmprstrth1;
        private decimal? _lspec2;
        private decimal? _specarea2;
        private decimal? _limitload2;
        private decimal? _cmprstrth2;
        private decimal? _lspec3;
        private decimal? _specarea3;
        private decimal? _limitload3;
        private decimal? _cmprstrth3;
        private decimal? _avgcmprstrth;
        private string _specshape;
        #endregion

        #region Model属性
        /// <summary>
        /// These plain accessors write the shared fields without any notification or recalculation;
        /// the P-prefixed properties below read and write the same fields.
        /// </summary>
        public int TestData2ID
        {
            get
            {
                return _testdata2id;
            }
            set
            {
                _testdata2id = value;
            }
        }
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }
        public int? GroupID
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }
        public decimal? Lspec1
        {
            get
            {
                return _lspec1;
            }
            set
            {
                _lspec1 = value;
            }
        }
        public decimal? SpecArea1
        {
            get
            {
                return _specarea1;
            }
            set
            {
                _specarea1 = value;
            }
        }
        public decimal? LimitLoad1
        {
            get
            {
                return _limitload1;
            }
            set
            {
                _limitload1 = value;
            }
        }
        public decimal? CmprStrth1
        {
            get
            {
                return _cmprstrth1;
            }
            set
            {
                _cmprstrth1 = value;
            }
        }
        public decimal? Lspec2
        {
            get
            {
                return _lspec2;
            }
            set
            {
                _lspec2 = value;
            }
        }
        public decimal? SpecArea2
        {
            get
            {
                return _specarea2;
            }
            set
            {
                _specarea2 = value;
            }
        }
        public decimal? LimitLoad2
        {
            get
            {
                return _limitload2;
            }
            set
            {
                _limitload2 = value;
            }
        }
        public decimal? CmprStrth2
        {
            get
            {
                return _cmprstrth2;
            }
            set
            {
                _cmprstrth2 = value;
            }
        }
        public decimal? Lspec3
        {
            get
            {
                return _lspec3;
            }
            set
            {
                _lspec3 = value;
            }
        }
        public decimal? SpecArea3
        {
            get
            {
                return _specarea3;
            }
            set
            {
                _specarea3 = value;
            }
        }
        public decimal? LimitLoad3
        {
            get
            {
                return _limitload3;
            }
            set
            {
                _limitload3 = value;
            }
        }
        public decimal? CmprStrth3
        {
            get
            {
                return _cmprstrth3;
            }
            set
            {
                _cmprstrth3 = value;
            }
        }
        public decimal? AvgCmprStrth
        {
            get
            {
                return _avgcmprstrth;
            }
            set
            {
                _avgcmprstrth = value;
            }
        }

        /// <summary>
        /// Each P setter stores the value first and then calls OnPropertyChanged with its own name,
        /// the same name that OnValueChangedCals matches on.
        /// </summary>
        public decimal? PLspec1 { get { return _lspec1; } set { _lspec1 = value; OnPropertyChanged("PLspec1"); } }
        public decimal? PSpecArea1 { get { return _specarea1; } set { _specarea1 = value; OnPropertyChanged("PSpecArea1"); } }
        public decimal? PLimitLoad1 { get { return _limitload1; } set { _limitload1 = value; OnPropertyChanged("PLimitLoad1"); } }
        public decimal? PCmprStrth1 { get { return _cmprstrth1; } set { _cmprstrth1 = value; OnPropertyChanged("PCmprStrth1"); } }
        public decimal? PLspec2 { get { return _lspec2; } set { _lspec2 = value; OnPropertyChanged("PLspec2"); } }
        public decimal? PSpecArea2 { get { return _specarea2; } set { _specarea2 = value; OnPropertyChanged("PSpecArea2"); } }
        public decimal? PLimitLoad2 { get { return _limitload2; } set { _limitload2 = value; OnPropertyChanged("PLimitLoad2"); } }
        public decimal? PCmprStrth2 { get { return _cmprstrth2; } set { _cmprstrth2 = value; OnPropertyChanged("PCmprStrth2"); } }
        public decimal? PLspec3 { get { return _lspec3; } set { _lspec3 = value; OnPropertyChanged("PLspec3"); } }
        public decimal? PSpecArea3 { get { return _specarea3; } set { _specarea3 = value; OnPropertyChanged("PSpecArea3"); } }
        public decimal? PLimitLoad3 { get { return _limitload3; } set { _limitload3 = value; OnPropertyChanged("PLimitLoad3"); } }
        public decimal? PCmprStrth3 { get { return _cmprstrth3; } set { _cmprstrth3 = value; OnPropertyChanged("PCmprStrth3"); } }
        public decimal? PAvgCmprStrth { get { return _avgcmprstrth; } set { _avgcmprstrth = value; OnPropertyChanged("PAvgCmprStrth"); } }

        public string SpecShape
        {
            get { return _specshape; }
            set { _specshape = value; }
        }
        /// <summary>
        /// Unlike the other P setters, this one calls OnValueChangedCals directly instead of
        /// OnPropertyChanged, so a shape change recomputes all three areas at once but raises no
        /// property-changed notification for the shape itself.
        /// </summary>
        public string PSpecShape
        {
            get { return _specshape; }
            set { _specshape = value; OnValueChangedCals("PSpecShape"); }
        }

        /// <summary>
        /// Square of the side: Lspec 100 gives 10000.
        /// </summary>
        Func<decimal, decimal> GetSpecArea1 = arg1 => arg1 * arg1;
        /// <summary>
        /// Circle area with Lspec as the diameter, π·L²/4: Lspec 100 gives π × 2500 ≈ 7853.98 once
        /// rounded to two places. The square and the division are done in decimal and the
        /// multiplication by π in double, and the product is converted back, so the result has only
        /// double precision.
        /// </summary>
        Func<decimal, decimal> GetSpecArea2 = arg1 => (decimal)(Math.PI * (double)(arg1 * arg1 / 4));
        /// <summary>
        /// Load × 1000 / area: LimitLoad 350 over an area of 10000 gives 35. The caller checks that
        /// the area is not zero first.
        /// </summary>
        Func<decimal, decimal, decimal> GetCmprStrth = (arg1, arg2) => arg1 * 1000 / arg2;

        #endregion

        /// <summary>
        /// Recomputes only the results that depend on propertyName; a missing input sets the
        /// dependent result to null instead of leaving an old value, and an unrecognized name only
        /// reaches RefreshData.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                decimal? avg;
                // A shape change matches all three area branches, so one PSpecShape assignment
                // recomputes PSpecArea1, 2 and 3 in a single call; the strength branches below do
                // not run in that call because they match only load and area names.
                if (propertyName == "PLspec1" || propertyName == "PSpecShape")
                {
                    // A missing Lspec or an empty shape clears the area.
                    if (PLspec1 != null && !string.IsNullOrEmpty(PSpecShape))
                    {
                        // The shape selects the formula: a cube uses the square and a cylinder
                        // uses the circle; an unrecognized shape clears the area.
                        if (PSpecShape == SPEC_SHAPE_CUBE)
                        {
                            PSpecArea1 = DataConvert.RoundNumeric(GetSpecArea1(PLspec1.Value), 2);
                        }
                        else if (PSpecShape == SPEC_SHAPE_CYLINDER)
                        {
                            PSpecArea1=DataConvert.RoundNumeric(GetSpecArea2(PLspec1.Value),2);
                        }
                        else
                        {
                            PSpecArea1 = null;
                        }
                    }
                    else
                    {
                        PSpecArea1 = null;
                    }
                }
                if (propertyName == "PLspec2" || propertyName == "PSpecShape")
                {
                    if (PLspec2 != null && !string.IsNullOrEmpty(PSpecShape))
                    {
                        if (PSpecShape == SPEC_SHAPE_CUBE)
                        {
                            PSpecArea2 = DataConvert.RoundNumeric(GetSpecArea1(PLspec2.Value), 2);
                        }
                        else if (PSpecShape == SPEC_SHAPE_CYLINDER)
                        {
                            PSpecArea2 = DataConvert.RoundNumeric(GetSpecArea2(PLspec2.Value), 2);
                        }
                        else
                        {
                            PSpecArea2 = null;
                        }
                    }
                    else
                    {
                        PSpecArea2 = null;
                    }
                }
                if (propertyName == "PLspec3" || propertyName == "PSpecShape")
                {
                    if (PLspec3 != null && !string.IsNullOrEmpty(PSpecShape))
                    {
                        if (PSpecShape == SPEC_SHAPE_CUBE)
                        {
                            PSpecArea3 = DataConvert.RoundNumeric(GetSpecArea1(PLspec3.Value), 2);
                        }
                        else if (PSpecShape == SPEC_SHAPE_CYLINDER)
                        {
                            PSpecArea3 = DataConvert.RoundNumeric(GetSpecArea2(PLspec3.Value), 2);
                        }
                        else
                        {
                            PSpecArea3 = null;
                        }
                    }
                    else
                    {
                        PSpecArea3 = null;
                    }
                }
                // Strength follows either its load or its area; a null or zero area clears it, and
                // the zero check guards the division in GetCmprStrth.
                if (propertyName == "PLimitLoad1" || propertyName == "PSpecArea1")
                {
                    if (PLimitLoad1 != null && PSpecArea1 != null && PSpecArea1 != 0)
                    {
                        // Passed to RoundNumeric with 1; for example, load 350 on the cylinder
                        // area 7853.98 gives 350000 / 7853.98 ≈ 44.56 before rounding.
                        PCmprStrth1 = DataConvert.RoundNumeric(GetCmprStrth(PLimitLoad1.Value, PSpecArea1.Value), 1);
                    }
                    else
                    {
                        PCmprStrth1 = null;
                    }
                }
                if (propertyName == "PLimitLoad2" || propertyName == "PSpecArea2")
                {
                    if (PLimitLoad2 != null && PSpecArea2 != null && PSpecArea2 != 0)
                    {
                        PCmprStrth2 = DataConvert.RoundNumeric(GetCmprStrth(PLimitLoad2.Value, PSpecArea2.Value), 1);
                    }
                    else
                    {
                        PCmprStrth2 = null;
                    }
                }
                if (propertyName == "PLimitLoad3" || propertyName == "PSpecArea3")
                {
                    if (PLimitLoad3 != null && PSpecArea3 != null && PSpecArea3 != 0)
                    {
                        PCmprStrth3 = DataConvert.RoundNumeric(GetCmprStrth(PLimitLoad3.Value, PSpecArea3.Value), 1);
                    }
                    else
                    {
                        PCmprStrth3 = null;
                    }
                }

                // The list may hold nulls for sets whose strength is not computed yet; how GetAve
                // treats them decides the result, and a null result clears the average.
                if (propertyName == "PCmprStrth1" || propertyName == "PCmprStrth2" || propertyName == "PCmprStrth3")
                {
                    avg = TestCalculate.GetAve(new List<decimal?> { PCmprStrth1, PCmprStrth2, PCmprStrth3 });
                    if (avg != null)
                    {
                        PAvgCmprStrth = DataConvert.RoundNumeric(avg.Value, 1);
                    }
                    else
                    {
                        PAvgCmprStrth = null;
                    }
                }
                // The event is raised only when the method is called with PAvgCmprStrth, that is,
                // after the average has been reported as changed; the null check skips it when
                // nothing is subscribed.
                if (propertyName == "PAvgCmprStrth")
                {
                    if (AutoCoefFreezeThawing != null)
                    {
                        AutoCoefFreezeThawing();
                    }
                }

                // Runs on every call that gets this far, whichever branch fired, so listeners
                // refresh even when nothing was recomputed.
                if (this.RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure; any results set before the exception stay set.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
