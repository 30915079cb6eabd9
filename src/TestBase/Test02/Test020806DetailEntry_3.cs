/*
 * Holds six nullable decimal readings as one detail row, each set through a property that passes
 * its own name to OnPropertyChanged. OnValueChangedCals routes the names onward: a change to
 * either dAprtSand value goes to the myCals callback with the whole row, and a change to any of
 * the four VvStack or VvComp values goes to GetAvg with only the property name. Both callbacks are
 * plain delegate fields that the owner must assign before those names reach the method.
 */
using System;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020806DetailEntry_3 : BaseEntry
    {
        public delegate void Test020806EntryValueChanged(Test020806DetailEntry_3 entry);

        public delegate void Test020806GetAvg(string PropertyName);

        /// <summary>
        /// Called with this row itself, so the handler can read every value on the row, not just
        /// the one that changed.
        /// </summary>
        public Test020806EntryValueChanged myCals;

        /// <summary>
        /// Receives only the property name, so the handler has to read the value back from the row
        /// itself.
        /// </summary>
        public Test020806GetAvg GetAvg;

        private decimal? _daprtsand1;

        private decimal? _vvstack1;

        private decimal? _vvcomp1;

        private decimal? _daprtsand2;

        private decimal? _vvstack2;

        private decimal? _vvcomp2;
        public decimal? dAprtSand1
        {
            get { return _daprtsand1; }
            set { _daprtsand1 = value; OnPropertyChanged("dAprtSand1"); }
        }

        public decimal? VvStack1
        {
            get { return _vvstack1; }
            set { _vvstack1 = value; OnPropertyChanged("VvStack1"); }
        }

        public decimal? VvComp1
        {
            get { return _vvcomp1; }
            set { _vvcomp1 = value; OnPropertyChanged("VvComp1"); }
        }

        public decimal? dAprtSand2
        {
            get { return _daprtsand2; }
            set { _daprtsand2 = value; OnPropertyChanged("dAprtSand2"); }
        }

        public decimal? VvStack2
        {
            get { return _vvstack2; }
            set { _vvstack2 = value; OnPropertyChanged("VvStack2"); }
        }

        public decimal? VvComp2
        {
            get { return _vvcomp2; }
            set { _vvcomp2 = value; OnPropertyChanged("VvComp2"); }
        }

        public override void OnValueChangedCals(string PropertyName)
        {
            // Base handling runs first, before either callback sees the row.
            base.OnValueChangedCals(PropertyName);
            if(PropertyName == "dAprtSand1" || PropertyName == "dAprtSand2")
            { 
                // Invoked without a null check, so a row whose myCals is unset throws here as soon
                // as a dAprtSand name arrives.
                this.myCals(this);
            }
            if (PropertyName == "VvStack1" || PropertyName == "VvStack2" || PropertyName == "VvComp1" || PropertyName == "VvComp2")
            {
                // Same precondition: GetAvg must be assigned before any VvStack or VvComp name is
                // reported.
                this.GetAvg(PropertyName);
            }
        }

    }
}
