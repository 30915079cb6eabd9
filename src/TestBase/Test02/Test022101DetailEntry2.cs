/*
 * Stores two mica-content determinations and their average, each computed from a mica mass and a
 * dry sample mass. Each value has a plain property with no notification and a P-prefixed twin that
 * writes the same backing field and raises OnPropertyChanged. OnValueChangedCals recalculates the
 * content for whichever pair changed. It recomputes the average when called for either content
 * name.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test022101DetailEntry2 : BaseEntry
    {
        private Decimal? _mdrysmpl1;
        public Decimal? mDrySmpl1
        {
            get { return _mdrysmpl1; }
            set { _mdrysmpl1 = value; }
        }

        private Decimal? _mmica1;
        public Decimal? mMica1
        {
            get { return _mmica1; }
            set { _mmica1 = value; }
        }

        private Decimal? _micacont1;
        public Decimal? MicaCont1
        {
            get { return _micacont1; }
            set { _micacont1 = value; }
        }

        private Decimal? _mdrysmpl2;
        public Decimal? mDrySmpl2
        {
            get { return _mdrysmpl2; }
            set { _mdrysmpl2 = value; }
        }

        private Decimal? _mmica2;
        public Decimal? mMica2
        {
            get { return _mmica2; }
            set { _mmica2 = value; }
        }

        private Decimal? _micacont2;
        public Decimal? MicaCont2
        {
            get { return _micacont2; }
            set { _micacont2 = value; }
        }

        private Decimal? _avgmicacont;
        public Decimal? AvgMicaCont
        {
            get { return _avgmicacont; }
            set { _avgmicacont = value; }
        }
        /// <summary>
        /// Shares _mdrysmpl1 with mDrySmpl1; only writes through this property raise a change
        /// notification.
        /// </summary>
        public Decimal? PmDrySmpl1
        {
            get { return _mdrysmpl1; }
            set { _mdrysmpl1 = value; OnPropertyChanged("PmDrySmpl1"); }
        }

        public Decimal? PmMica1
        {
            get { return _mmica1; }
            set { _mmica1 = value; OnPropertyChanged("PmMica1"); }
        }

        public Decimal? PMicaCont1
        {
            get { return _micacont1; }
            set { _micacont1 = value; OnPropertyChanged("PMicaCont1"); }
        }

        public Decimal? PmDrySmpl2
        {
            get { return _mdrysmpl2; }
            set { _mdrysmpl2 = value; OnPropertyChanged("PmDrySmpl2"); }
        }

        public Decimal? PmMica2
        {
            get { return _mmica2; }
            set { _mmica2 = value; OnPropertyChanged("PmMica2"); }
        }

        public Decimal? PMicaCont2
        {
            get { return _micacont2; }
            set { _micacont2 = value; OnPropertyChanged("PMicaCont2"); }
        }

        public Decimal? PAvgMicaCont
        {
            get { return _avgmicacont; }
            set { _avgmicacont = value; OnPropertyChanged("PAvgMicaCont"); }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
           
            // Example: PmMica1 2.35 and PmDrySmpl1 50 give 2.35 * 100 / 50 = 4.7, which is passed
            // to RoundNumeric with 1 digit. A missing value or a zero dry mass clears PMicaCont1
            // instead, because decimal division by zero throws.
            if (propertyName == "PmMica1" || propertyName == "PmDrySmpl1")
            {
                if (PmMica1 != null && PmDrySmpl1 != null && PmDrySmpl1.Value != 0)
                {
                    PMicaCont1 = Utlity.DataConvert.RoundNumeric(GetMicaCont(PmMica1.Value, PmDrySmpl1.Value), 1);
                }
                else
                {
                    PMicaCont1 = null;
                }
            }
            // Second determination, same rule: the content is cleared unless both inputs are
            // present and the dry mass is nonzero.
            if (propertyName == "PmMica2" || propertyName == "PmDrySmpl2")
            {
                if (PmMica2 != null && PmDrySmpl2 != null && PmDrySmpl2.Value != 0)
                {
                    PMicaCont2 = Utlity.DataConvert.RoundNumeric(GetMicaCont(PmMica2.Value, PmDrySmpl2.Value), 1);
                }
                else
                {
                    PMicaCont2 = null;
                }
            }

            // Only the branch that matches propertyName runs in a call, so setting PMicaCont1
            // above does not reach this block within the same call.
            if (propertyName == "PMicaCont1" || propertyName == "PMicaCont2")
            {
                Decimal? avgValue = Utlity.TestCalculate.GetAve(new List<Decimal?>() { PMicaCont1, PMicaCont2});
                // A null result from GetAve clears the stored average rather than leaving an
                // earlier one in place.
                if (avgValue == null)
                {
                    PAvgMicaCont = null;
                }
                else
                {
                    PAvgMicaCont = Utlity.DataConvert.RoundNumeric(avgValue.Value, 1);
                }
            }
        }

        /// <summary>
        /// Content as a percentage: mass times 100 divided by dry mass; both callers check that the
        /// divisor is nonzero first.
        /// </summary>
        Func<Decimal, Decimal, Decimal> GetMicaCont = (arg1, arg2) =>
        {
            return arg1 * 100 / arg2;
        };
    }
}
