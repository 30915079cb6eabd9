/*
 * Records one row of readings: a time split into month, day, hour and minute fields, a pWater
 * value and six string observations Perm1 to Perm6. P-prefixed setters write the shared backing
 * field and then call OnValueChangedCals directly instead of OnPropertyChanged. That method raises
 * GetGrade when pWater or any Perm value changes, and it invokes RefreshData on every call.
 * CheckIsNull reports whether the row holds any input at all.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050801DetailEntry : BaseEntry
    {
        /// <summary>
        /// [field: NonSerialized] applies to the event's backing delegate, so subscribers are not
        /// serialized and must be attached again after deserialization.
        /// </summary>
        [field: NonSerialized] public event Test050801EntryGetGrade GetGrade;

        
        /// <summary>
        /// TestSerial has no P-prefixed twin and is not checked by CheckIsNull.
        /// </summary>
        private Int32? _testserial;
        public Int32? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private Int32? _testmonth;
        public Int32? TestMonth
        {
            get { return _testmonth; }
            set { _testmonth = value; }
        }

        private Int32? _testday;
        public Int32? TestDay
        {
            get { return _testday; }
            set { _testday = value; }
        }

        private Int32? _testhour;
        public Int32? TestHour
        {
            get { return _testhour; }
            set { _testhour = value; }
        }

        private Int32? _testminute;
        public Int32? TestMinute
        {
            get { return _testminute; }
            set { _testminute = value; }
        }

        private Decimal? _pwater;
        public Decimal? pWater
        {
            get { return _pwater; }
            set { _pwater = value; }
        }

        /// <summary>
        /// Perm values are strings, so any entered text is kept without numeric validation.
        /// </summary>
        private String _perm1;
        public String Perm1
        {
            get { return _perm1; }
            set { _perm1 = value; }
        }

        private String _perm2;
        public String Perm2
        {
            get { return _perm2; }
            set { _perm2 = value; }
        }

        private String _perm3;
        public String Perm3
        {
            get { return _perm3; }
            set { _perm3 = value; }
        }

        private String _perm4;
        public String Perm4
        {
            get { return _perm4; }
            set { _perm4 = value; }
        }

        private String _perm5;
        public String Perm5
        {
            get { return _perm5; }
            set { _perm5 = value; }
        }

        private String _perm6;
        public String Perm6
        {
            get { return _perm6; }
            set { _perm6 = value; }
        }
        public Int32? PTestMonth
        {
            get { return _testmonth; }
            // Goes straight to OnValueChangedCals with the P-prefixed name rather than through
            // OnPropertyChanged.
            set { _testmonth = value; OnValueChangedCals("PTestMonth"); }
        }

        public Int32? PTestDay
        {
            get { return _testday; }
            set { _testday = value; OnValueChangedCals("PTestDay"); }
        }

        public Int32? PTestHour
        {
            get { return _testhour; }
            set { _testhour = value; OnValueChangedCals("PTestHour"); }
        }

        public Int32? PTestMinute
        {
            get { return _testminute; }
            set { _testminute = value; OnValueChangedCals("PTestMinute"); }
        }

        public Decimal? PpWater
        {
            get { return _pwater; }
            set { _pwater = value; OnValueChangedCals("PpWater"); }
        }

        public String PPerm1
        {
            get { return _perm1; }
            set { _perm1 = value; OnValueChangedCals("PPerm1"); }
        }

        public String PPerm2
        {
            get { return _perm2; }
            set { _perm2 = value; OnValueChangedCals("PPerm2"); }
        }

        public String PPerm3
        {
            get { return _perm3; }
            set { _perm3 = value; OnValueChangedCals("PPerm3"); }
        }

        public String PPerm4
        {
            get { return _perm4; }
            set { _perm4 = value; OnValueChangedCals("PPerm4"); }
        }

        public String PPerm5
        {
            get { return _perm5; }
            set { _perm5 = value; OnValueChangedCals("PPerm5"); }
        }

        public String PPerm6
        {
            get { return _perm6; }
            set { _perm6 = value; OnValueChangedCals("PPerm6"); }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // The time fields are excluded: changing month, day, hour or minute only reaches
            // RefreshData and does not request a new grade.
            if (propertyName == "PPerm1" || propertyName == "PPerm2" || propertyName == "PPerm3" ||
                propertyName == "PPerm4" || propertyName == "PPerm5" || propertyName == "PPerm6" ||
                propertyName == "PpWater")
            {
                // GetGrade is null until a handler subscribes, and again after deserialization.
                if (GetGrade != null)
                {
                    GetGrade();
                }
            }

            // RefreshData is invoked for every property name, including the time fields, after any
            // grade request.
            if(RefreshData != null)
            {
                RefreshData();
            }
        }

        public Boolean CheckIsNull()
        {
            // Returns true only when all six Perm strings are null or empty and pWater, TestDay,
            // TestHour, TestMinute and TestMonth all lack a value. A single filled field makes it
            // false; for example, a row with only TestMonth set returns false.
            if (string.IsNullOrEmpty(Perm1) && string.IsNullOrEmpty(Perm2) && string.IsNullOrEmpty(Perm3)
                && string.IsNullOrEmpty(Perm4) && string.IsNullOrEmpty(Perm5) && string.IsNullOrEmpty(Perm6)
                && !pWater.HasValue && !TestDay.HasValue && !TestHour.HasValue && !TestMinute.HasValue && !TestMonth.HasValue)
            {
                return true;
            };

            return false;
        }
    }
}
