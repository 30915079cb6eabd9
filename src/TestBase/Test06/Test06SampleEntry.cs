/*
 * Holds one sample's descriptive data: code, description, quantity with unit, origin, sampling
 * place and project position. Each setter stores its value and raises a change notification under
 * the property's own name, even when the value is unchanged, and nothing here validates or derives
 * values.
 */
using System;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// Declares no events or delegate fields; the state added here is seven private fields.
    /// </summary>
    [Serializable]
    public class Test06SampleEntry : BaseEntry
    {
        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                OnPropertyChanged("SampleCode");
            }
        }

        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("SampleDesc");
            }
        }

        private decimal? _reprquantity;

        /// <summary>
        /// Nullable, so an unknown quantity stays null rather than 0; nothing checks that it is
        /// positive.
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

        private string _unit;

        /// <summary>
        /// Not tied to ReprQuantity, so changing one neither updates nor clears the other.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        private string _sampleorigin;

        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("SampleOrigin");
            }
        }

        private string _smplplace;

        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                OnPropertyChanged("SmplPlace");
            }
        }

        private string _projpos;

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
