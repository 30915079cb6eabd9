/*
 * Holds summary results for a set of detail rows and recomputes them from the rows' Comp values.
 * When OnValueChangedCals receives GuarRatio, AutoAccess gathers the non-null Comp values and
 * computes the mean, S and Cv through TestCalculate. It then maps GuarRatio to a GuarRatioType
 * with SetGuarRatioType and derives ReprValue from the rounded mean, the value count, that type
 * and the rounded S. Each result is written through a setter that raises OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140202Entry:BaseEntry
    {
        public bool TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; OnPropertyChanged("TestMethod"); }
        }
        private bool _testmethod = false;

        /// <summary>
        /// These strings must match the GuarRatio values exactly. Any other text, including "95"
        /// without the % sign, falls to GuarRatioType.None.
        /// </summary>
        private const string GUARD_RATIO_VALUE_90 = "90%";
        private const string GUARD_RATIO_VALUE_95 = "95%";
        private const string GUARD_RATIO_VALUE_99 = "99%";

        private Decimal? _dstdsand;

        public Decimal? dStdSand
        {
            get { return _dstdsand; }
            set { _dstdsand = value; OnPropertyChanged("dStdSand"); }
        }

        private Decimal? _mconesand;

        public Decimal? mConeSand
        {
            get { return _mconesand; }
            set { _mconesand = value; OnPropertyChanged("mConeSand"); }
        }
        private string _guarratio;

        public string GuarRatio
        {
            get { return _guarratio; }
            set { _guarratio = value; OnPropertyChanged("GuarRatio"); }
        }

        private Decimal? _avgvalue;

        public Decimal? AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; OnPropertyChanged("AvgValue"); }
        }

        private Decimal? _s;

        public Decimal? S
        {
            get { return _s; }
            set { _s = value; OnPropertyChanged("S"); }
        }

        private Decimal? _cv;

        public Decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; OnPropertyChanged("Cv"); }
        }

        private Decimal? _reprvalue;

        public Decimal? ReprValue
        {
            get { return _reprvalue; }
            set { _reprvalue = value; OnPropertyChanged("ReprValue"); }
        }

        private List<Test140202DetailEntry> detailList;

        public List<Test140202DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }

        /// <summary>
        /// Only a GuarRatio change triggers a recalculation here; other property names are just
        /// passed to the base class.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            if (propertyName == "GuarRatio")
            {
                this.AutoAccess();
            }
        }

        /// <summary>
        /// DetailList must be assigned before this runs, because it is read without a null check.
        /// Rows whose Comp is null are skipped, so three rows with one blank give a count of 2 for
        /// the steps below.
        /// </summary>
        public void AutoAccess()
        {
            List<Decimal> compList = new List<Decimal>();
            for (int i = 0; i < DetailList.Count; i++)
            {
                if (DetailList[i].Comp != null)
                {
                    compList.Add(Convert.ToDecimal(DetailList[i].Comp));
                }
            }
            // With no values, every result becomes null rather than zero.
            if (compList.Count == 0)
            {
                AvgValue = null;
                S = null;
                Cv = null;
                ReprValue = null;
            }
            else
            {
                AvgValue = DataConvert.RoundNumeric(Convert.ToDecimal(TestCalculate.AutoAvg(compList)), 1);
                Decimal? Stmp = TestCalculate.AutoS(compList);
                // S is kept only when both the raw S and the mean exist, and Cv only when S was
                // kept, so a null at an earlier step blanks the later ones. The mean is rounded to
                // one decimal; S, Cv and ReprValue are rounded to two.
                S = (Stmp != null && AvgValue != null) ? DataConvert.RoundNumeric(Stmp.Value, 2) : (Decimal?)null;

                Decimal? Cvtmp = TestCalculate.AutoCv(compList);
                Cv = (Cvtmp != null && S != null) ? DataConvert.RoundNumeric(Cvtmp.Value, 2) : (Decimal?)null;
                //组装波动界限值
                GuarRatioType guarType = SetGuarRatioType();

                // AutoRepr receives the already rounded AvgValue and S, not the raw values, so
                // both must be set above before this call.
                Decimal? Reprtmp = TestCalculate.AutoRepr(AvgValue, compList.Count, guarType, S);
                ReprValue = Reprtmp == null ? Reprtmp : DataConvert.RoundNumeric(Reprtmp.Value, 2);
            }
        }

        public GuarRatioType SetGuarRatioType()
        {
            // Matching is exact and case-sensitive, and a null GuarRatio matches no case, so it
            // yields None.
            switch (this.GuarRatio)
            {
                case GUARD_RATIO_VALUE_90:
                    return GuarRatioType.Ninety;

                case GUARD_RATIO_VALUE_95:
                    return GuarRatioType.NinetyFive;

                case GUARD_RATIO_VALUE_99:
                    return GuarRatioType.NinetyNine;

                default:
                    return GuarRatioType.None;
            }
        }
    }
}
