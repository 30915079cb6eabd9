/*
 * Holds the descriptive fields of one sample as a bindable object. Each property setter stores its
 * value and then raises OnPropertyChanged with the property's own name, and nothing is computed
 * from the values.
 */
using System;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test0301SampleEntry : BaseEntry
    {
        private string _samplecode;
        private string _sampledesc;
        private decimal? _reprquantity;
        private string _unit;
        private string _sampleorigin;
        private string _smplplace;
        private string _projpos;

        /// <summary>
        /// The string passed to OnPropertyChanged must match the property name. A rename that
        /// misses the string leaves listeners watching the old name.
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                OnPropertyChanged("SampleCode");
            }
        }

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("SampleDesc");
            }
        }

        /// <summary>
        /// Nullable, so a quantity that was never entered stays null rather than becoming zero.
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                OnPropertyChanged("ReprQuantity");
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("SampleOrigin");
            }
        }

        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                OnPropertyChanged("SmplPlace");
            }
        }

        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                OnPropertyChanged("ProjPos");
            }
        }
    }
}
