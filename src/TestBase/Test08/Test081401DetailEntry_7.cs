/*
 * Holds one sieve-residue row. Whenever one of the five mass inputs changes, it recomputes
 * ResiCont and then calls the Calcs delegate so the owner can react.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081401DetailEntry_7 : BaseEntry
    {
        #region 属性
        /// <summary>
        /// 试验序号
        /// </summary>
        private int? _testserial = null;

        /// <summary>
        /// 试验序号
        /// </summary>
        public int? TestSerial { get => _testserial; set => _testserial = value; }
        private decimal? _msieveplateresi = null;

        public decimal? mSievePlateResi
        {
            get => _msieveplateresi;
            set
            {
                _msieveplateresi = value;
                OnPropertyChanged("mSievePlateResi");
            }
        }
        private decimal? _msieve = null;
        public decimal? mSieve
        {
            get => _msieve;
            set
            {
                _msieve = value;
                OnPropertyChanged("mSieve");
            }
        }
        private decimal? _mplate = null;
        public decimal? mPlate
        {
            get => _mplate;
            set
            {
                _mplate = value;
                OnPropertyChanged("mPlate");
            }
        }
        private decimal? _mcement = null;
        public decimal? mCement
        {
            get => _mcement;
            set
            {
                _mcement = value;
                OnPropertyChanged("mCement");
            }
        }
        private decimal? _mresi = null;

        public decimal? mResi
        {
            get => _mresi;
            set
            {
                _mresi = value;
                OnPropertyChanged("mResi");
            }
        }
        private decimal? _resicont = null;
        public decimal? ResiCont
        {
            get => _resicont;
            set
            {
                _resicont = value;
                OnPropertyChanged("ResiCont");
            }
        }
        #endregion

        #region 集合
        /// <summary>
        /// Called after every recomputation, including when ResiCont is cleared. It must be
        /// assigned before any mass input reaches OnValueChangedCals.
        /// </summary>
        public MyCalc Calcs;
        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            // The base handler runs first and sits outside the try block.
            base.OnValueChangedCals(propertyName);
            try
            {
                if (propertyName == "mSievePlateResi" || propertyName == "mSieve" || propertyName == "mPlate"
                    || propertyName == "mCement" || propertyName == "mResi")
                {
                    // All five masses are required, and mResi + mCement must be non-zero because
                    // it is the divisor.
                    if (_mcement != null && _mplate != null && _mresi != null && _msieve != null && _msieveplateresi != null
                        && (_mresi.Value + _mcement.Value) != 0)
                    {
                        // Example: mSievePlateResi 125.6, mSieve 100, mPlate 20, mResi 2 and
                        // mCement 26 give (125.6-100-20)*100/28 = 560/28 = 20.0. The field is
                        // written directly, so the ResiCont setter and its notification do not
                        // run.
                        _resicont = DataConvert.RoundNumeric((_msieveplateresi.Value - _msieve.Value - _mplate.Value) * 100 / (_mresi.Value + _mcement.Value), 1);
                    }
                    else
                    {
                        _resicont = null;
                    }
                    Calcs();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public delegate void MyCalc();
    }
}
