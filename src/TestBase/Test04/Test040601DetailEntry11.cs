/*
 * One row holding five nullable decimal readings, L0, L7, L14, L21 and L28, plus a group serial
 * and a read count. Each reading has a plain property that only stores it, and a P-prefixed
 * property on the same field that also raises OnPropertyChanged with its name. OnValueChangedCals
 * turns a changed P-prefixed reading into its column index, 0 to 4, and passes that index to the
 * handlers of ColAvg1. Any column averaging is left to the subscriber.
 */
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040601DetailEntry11 : BaseEntry
    {
        /// <summary>
        /// The explicit accessors keep handlers in this NonSerialized field, so after
        /// deserialization no handler is attached.
        /// </summary>
        [NonSerialized]
        private Test040601EntryColAvg1 colAvg1;

        #region ColAvg1

        public event Test040601EntryColAvg1 ColAvg1
        {
            add { colAvg1 += value; }
            remove { colAvg1 -= value; }
        }

        #endregion ColAvg1

        /// <summary>
        /// The plain properties share fields with PL0 to PL28 but raise no OnPropertyChanged.
        /// </summary>
        public Decimal? L0
        {
            get
            {
                return _l0;
            }
            set
            {
                _l0 = value;
            }
        }

        public Decimal? L7
        {
            get
            {
                return _l7;
            }
            set
            {
                _l7 = value;
            }
        }

        public Decimal? L14
        {
            get
            {
                return _l14;
            }
            set
            {
                _l14 = value;
            }
        }

        public Decimal? L21
        {
            get
            {
                return _l21;
            }
            set
            {
                _l21 = value;
            }
        }

        public Decimal? L28
        {
            get
            {
                return _l28;
            }
            set
            {
                _l28 = value;
            }
        }

        Decimal? _l0;
        Decimal? _l7;
        Decimal? _l14;
        Decimal? _l21;
        Decimal? _l28;

        public Decimal? PL0
        {
            get
            {
                return _l0;
            }
            set
            {
                _l0 = value;
                OnPropertyChanged("PL0");
            }
        }

        public Decimal? PL7
        {
            get
            {
                return _l7;
            }
            set
            {
                _l7 = value;
                OnPropertyChanged("PL7");
            }
        }

        public Decimal? PL14
        {
            get
            {
                return _l14;
            }
            set
            {
                _l14 = value;
                OnPropertyChanged("PL14");
            }
        }

        public Decimal? PL21
        {
            get
            {
                return _l21;
            }
            set
            {
                _l21 = value;
                OnPropertyChanged("PL21");
            }
        }

        public Decimal? PL28
        {
            get
            {
                return _l28;
            }
            set
            {
                _l28 = value;
                OnPropertyChanged("PL28");
            }
        }
        /// <summary>
        /// Column index follows property order: PL0 → 0, PL7 → 1, PL14 → 2, PL21 → 3, PL28 → 4. The
        /// plain property names and any other name cause no call.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PL0")
            {
                // Nothing happens when no handler is subscribed; the same check guards each
                // column.
                if (null != colAvg1)
                {
                    colAvg1(0);
                }

            }
            if (propertyName == "PL7")
            {
                if (null != colAvg1)
                {
                    colAvg1(1);
                }

            }
            if (propertyName == "PL14")
            {
                if (null != colAvg1)
                {
                    colAvg1(2);
                }

            }
            if (propertyName == "PL21")
            {
                if (null != colAvg1)
                {
                    colAvg1(3);
                }

            }
            if (propertyName == "PL28")
            {
                if (null != colAvg1)
                {
                    colAvg1(4);
                }

            }
        }

        public Test040601DetailEntry11()
        {

        }

        /// <summary>
        /// GroupSerial and ReadTimes are plain values with no notification and no part in the
        /// column callbacks.
        /// </summary>
        public Int32? GroupSerial
        {
            get
            {
                return _groupserial;
            }
            set
            {
                _groupserial = value;
            }
        }

        public Int32? ReadTimes
        {
            get
            {
                return _readtimes;
            }
            set
            {
                _readtimes = value;
            }
        }

        Int32? _groupserial;
        Int32? _readtimes;
    }
}
