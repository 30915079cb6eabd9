/*
 * Derives AsphCont as (mContainerRodResi - mContainerRod) * 100 / (mContainerRodEmul -
 * mContainerRod), rounded to one decimal. Any change to one of the three masses recomputes it and
 * then calls Calcs.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable()]
    public class Test081401DetailEntry_1 : BaseEntry
    {
        public delegate void MyCalc();
        public MyCalc Calcs;

        private decimal? _mcontainerrod;

        private decimal? _mcontainerrodemul;

        private decimal? _mcontainerrodresi;

        private decimal? _asphcont;

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public decimal? mContainerRod
        {
            get { return _mcontainerrod; }
            set
            {
                _mcontainerrod = value;

                OnPropertyChanged("mContainerRod");
            }
        }

        public decimal? mContainerRodEmul
        {
            get { return _mcontainerrodemul; }
            set
            {
                _mcontainerrodemul = value;

                OnPropertyChanged("mContainerRodEmul");
            }
        }

        public decimal? mContainerRodResi
        {
            get { return _mcontainerrodresi; }
            set
            {
                _mcontainerrodresi = value;

                OnPropertyChanged("mContainerRodResi");
            }
        }

        public decimal? AsphCont
        {
            get { return _asphcont; }
            set
            {
                _asphcont = value;

                OnPropertyChanged("AsphCont");
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "mContainerRod" || propertyName == "mContainerRodEmul" || propertyName == "mContainerRodResi")
            {
                // All three masses must be present and the two compared masses must differ, which
                // guards the division; otherwise AsphCont becomes null.
                if (_mcontainerrod != null && _mcontainerrodemul != null && _mcontainerrodresi != null &&
                   _mcontainerrodemul.Value - _mcontainerrod.Value != 0)
                {
                    // Written straight to the field, so AsphCont raises no change of its own.
                    // Example: masses 100, 150 and 130 give 30 * 100 / 50 = 60.0.
                    _asphcont = DataConvert.RoundNumeric((_mcontainerrodresi.Value - _mcontainerrod.Value) * 100 / (_mcontainerrodemul.Value - _mcontainerrod.Value), 1);
                }
                else
                {
                    _asphcont = null;
                }

                // Calcs is called with no null check, so it has to be assigned before any of the
                // three masses changes here.
                Calcs();
            }
        }
    }
}
