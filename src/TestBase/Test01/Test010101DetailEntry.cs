/*
 * Holds one detail row of measured values, all nullable so that blank cells stay null. HoleID and
 * Dhole only store what they are given. The setters of the other five properties also call
 * OnPropertyChanged with their own names. OnValueChangedCals adds one hook on top of the base
 * handling: a change to "mRsdlPart" hands the whole entry to the myCalc callback.
 */
using System;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010101DetailEntry : BaseEntry
    {
        private Nullable<int> _holeid;

        /// <summary>
        /// HoleID and Dhole store their values without OnPropertyChanged, so bound listeners are
        /// not told when these two change.
        /// </summary>
        public Nullable<int> HoleID
        {
            set { _holeid = value; }
            get { return _holeid; }
        }

        private Nullable<decimal> _dhole;

        public Nullable<decimal> Dhole
        {
            set { _dhole = value; }
            get { return _dhole; }
        }

        private Nullable<decimal> _mrsdl;

        public Nullable<decimal> mRsdl
        {
            set
            {
                _mrsdl = value;
                this.OnPropertyChanged("mRsdl");
            }
            get { return _mrsdl; }
        }

        private Nullable<decimal> _mrsdlpart;

        public Nullable<decimal> mRsdlPart
        {
            set
            {
                _mrsdlpart = value;
                this.OnPropertyChanged("mRsdlPart");
            }
            get { return _mrsdlpart; }
        }

        private Nullable<decimal> _mlt;

        public Nullable<decimal> mLt
        {
            set 
            {
                _mlt = value;
                this.OnPropertyChanged("mLt");
            }
            get { return _mlt; }
        }

        private Nullable<decimal> _pctlt;

        public Nullable<decimal> PctLt
        {
            set
            {
                _pctlt = value;
                this.OnPropertyChanged("PctLt");
            }
            get { return _pctlt; }
        }

        private Nullable<decimal> _pcttotal;

        public Nullable<decimal> PctTotal
        {
            set
            {
               _pcttotal = value;
               this.OnPropertyChanged("PctTotal");
            }
            get { return _pcttotal; }
        }

        /// <summary>
        /// The base handling runs first for every property name. Only "mRsdlPart" then reaches
        /// myCalc, so the callback can work out the other fields from the part value once the base
        /// logic has finished.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if ("mRsdlPart".Equals(PropertyName))
            {
                // myCalc is only called when a handler is attached.
                if (myCalc != null)
                {
                    myCalc(this);
                }
            }
        }

        public delegate void Test010101EntryValueChanged(Test010101DetailEntry myEntry);

        /// <summary>
        /// myCalc is a public field, not an event, so assigning it replaces any earlier handler
        /// rather than adding to it. It is also serialized together with the entry.
        /// </summary>
        public Test010101EntryValueChanged myCalc;
    }
}
