/*
 * Holds one row of a sieve-residue test. The inputs are mEmulAsph, the tray mass mSievePlate and
 * the tray-plus-residue mass mSievePlateResi, and the derived value is mResi. When one of those
 * three input names reaches OnValueChangedCals, it recomputes the residue into the backing field
 * and then calls the Calcs callback so another party can react. TestSerial and Change are carried
 * along without taking part in the calculation.
 */
using System;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081401DetailEntry_6 : BaseEntry
    {
        #region 私有字段
        private string _change;                 // 换向
        private decimal? _memulasph;            // 乳化沥青%
        private decimal? _msieveplate;          // 托盘质量g
        private decimal? _msieveplateresi;      // 托盘加筛残留物质量g
        private decimal? _mresi;                // 筛残留物质量g
        /// <summary>
        /// TestSerial has a silent setter, unlike the other properties here.
        /// </summary>
        private int? _testserial;//序号
        #endregion

        #region 公共属性
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }
        public string Change
        {
            get { return _change; }
            set
            {
                _change = value;
                OnPropertyChanged("Change");
            }
        }
        public decimal? mEmulAsph
        {
            get { return _memulasph; }
            set
            {
                _memulasph = value;
                OnPropertyChanged("mEmulAsph");
            }
        }
        public decimal? mSievePlate
        {
            get { return _msieveplate; }
            set
            {
                _msieveplate = value;
                OnPropertyChanged("mSievePlate");
            }
        }
        public decimal? mSievePlateResi
        {
            get { return _msieveplateresi; }
            set
            {
                _msieveplateresi = value;
                OnPropertyChanged("mSievePlateResi");
            }
        }
        public decimal? mResi
        {
            get { return _mresi; }
            set
            {
                _mresi = value;
                OnPropertyChanged("mResi");
            }
        }
        #endregion
        public delegate void MyCalc();
        /// <summary>
        /// Called after every residue recalculation, including when the result is cleared to null.
        /// </summary>
        public MyCalc Calcs;
        #region 值改变

        public override void OnValueChangedCals(string propertyName)
        {
            // The base call sits outside the try block, so its exceptions skip the catch below.
            base.OnValueChangedCals(propertyName);            
            try
            {
                //属性值改变运算逻辑
                if (propertyName == "mEmulAsph" ||
                    propertyName == "mSievePlate" ||
                    propertyName == "mSievePlateResi")
                { 
                    // All three inputs are required and mEmulAsph must be non-zero, since it is
                    // the divisor.
                    if (_memulasph.HasValue && _msieveplate.HasValue && _msieveplateresi.HasValue && _memulasph.Value != 0)
                    {
                        // (tray+residue − tray) × 100 / mEmulAsph, e.g. (200.50 − 200.00) × 100 /
                        // 500 = 0.1; writing the field bypasses the mResi setter, so no mResi
                        // notification is raised and listeners learn of it through Calcs.
                        _mresi = Utlity.DataConvert.RoundNumeric(((_msieveplateresi.Value - _msieveplate.Value) * 100 / _memulasph.Value), 2);
                    }
                    else
                    {
                        _mresi = null;
                    }
                    Calcs();
                }
            }
            catch (Exception ex)
            {
                // Rethrown without logging.
                throw ex;
            }
        }
        #endregion
    }
}
