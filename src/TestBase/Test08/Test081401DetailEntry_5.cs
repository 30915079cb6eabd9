/*
 * Holds one detail row with an upper value (UpResiCont), a lower value (DownResiCont) and a
 * derived Stab value. Changing either input through OnValueChangedCals recomputes Stab as their
 * absolute difference, rounded with one digit, and then fires the Calcs callback so the owner can
 * react. Calcs must be assigned before either input changes; invoking a null delegate throws
 * NullReferenceException.
 */
using System;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081401DetailEntry_5:BaseEntry
    {
        /// <summary>
        /// Callback set by the owning entry; it is invoked after every Stab recomputation, whether
        /// Stab got a value or was cleared.
        /// </summary>
        public Test081401DetailEntry_5.MyCalc Calcs;
        private string _change;
        private System.Nullable<decimal> _upresicont;
        private System.Nullable<decimal> _downresicont;
        private System.Nullable<decimal> _stab;
        private System.Nullable<int> _testserial;
        
        public System.Nullable<int> TestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
            }
        }
        public string Change
        {
            get
            {
                return this._change;
            }
            set
            {
                this._change = value;
                this.OnPropertyChanged("Change");
            }
        }
        public System.Nullable<decimal> UpResiCont
        {
            get
            {
                return this._upresicont;
            }
            set
            {
                this._upresicont = value;
                this.OnPropertyChanged("UpResiCont");
            }
        }
        public System.Nullable<decimal> DownResiCont
        {
            get
            {
                return this._downresicont;
            }
            set
            {
                this._downresicont = value;
                this.OnPropertyChanged("DownResiCont");
            }
        }
        public System.Nullable<decimal> Stab
        {
            get
            {
                return this._stab;
            }
            set
            {
                this._stab = value;
                this.OnPropertyChanged("Stab");
            }
        }
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Only the two inputs trigger the recomputation; setting Stab directly is not
            // validated against them.
            if (((propertyName == "UpResiCont") || (propertyName == "DownResiCont")))
            {
                if (((this.DownResiCont.HasValue) && (this.UpResiCont.HasValue)))
                {
                    // Absolute difference, so the order of the inputs does not matter: Up 3 and
                    // Down 5 both give 2 before rounding. The backing field is written, so no
                    // "Stab" change notification is raised here.
                    this._stab = Utlity.DataConvert.RoundNumeric(System.Math.Abs(this.UpResiCont.Value - this.DownResiCont.Value), 1);
                }
                 else
                 {
                    // If either input is missing, Stab is cleared rather than left stale from an
                    // earlier pair of values.
                    this._stab = null;
                }
                this.Calcs.Invoke();
            }
        }
        public delegate void MyCalc();
    }
}
