/*
 * Keeps three masses for one detail row and derives mResi from them. When any of the three changes
 * through OnValueChangedCals, mResi is set to (mSievePlateResi − mSievePlate) × 100 / mEmulAsph,
 * rounded to 2 places, or cleared when an input is missing or mEmulAsph is zero. Calcs is then
 * invoked so the owning entry can react. mResi is written through its field, so no property change
 * is raised for it.
 */
using System;
using Utlity;
using System.Windows.Forms;
 

namespace Entry.TestBase.Test08
{
    [Serializable]  //支持就是序列化
    public class Test081401DetailEntry_2 : BaseEntry
    {
        #region 字段
        /// <summary>
        /// 自定义委托计算
        /// </summary>
        public delegate void MyCalc();

        /// <summary>
        /// 自定义委托计算
        /// </summary>
        public MyCalc Calcs;

        /// <summary>
        /// 试验序列
        /// </summary>
        Nullable<Int32> _testserial = null;
        /// <summary>
        /// Plain get/set with no change notification, unlike the mass properties below.
        /// </summary>
        public Nullable<Int32> TestSerial
        {
            get
            {
                return this._testserial;
                
            }
            set
            {
                _testserial = value;
            }
        }
        /// <summary>
        /// 	筛底沥青质量
        /// </summary>
        private Nullable<decimal> _memulasph;
        public Nullable<decimal> mEmulAsph
        {
            get
            {
                return _memulasph;
            }
            set
            {
                this._memulasph = value;
                OnPropertyChanged("mEmulAsph");
            }
        }

        /// <summary>
        /// 	筛盘质量
        /// </summary>
        private Nullable<decimal> _msieveplate;
        public Nullable<decimal> mSievePlate
        {
            get
            {
                return _msieveplate;
            }
            set
            {
                this._msieveplate = value;
                OnPropertyChanged("mSievePlate");
            }
        }

        /// <summary>
        /// 	筛盘加残留物质量
        /// </summary>
        private Nullable<decimal> _msieveplateresi;
        public Nullable<decimal> mSievePlateResi
        {
            get
            {
                return _msieveplateresi;
            }
            set
            {
                this._msieveplateresi = value;
                OnPropertyChanged("mSievePlateResi");
            }
        }

     
        /// <summary>
        ///残留物质量
        /// </summary>
        private Nullable<decimal> _mresi;
        public Nullable<decimal> mResi
        {
            get
            {
                return _mresi;
            }
            set
            {
                this._mresi = value;
                OnPropertyChanged("mResi");
            }
        }

        #endregion
        /// <summary>
        /// OnValueChanged重载
        /// </summary>
        /// <param name="propertyName"></param> 
        public override void OnValueChangedCals(string propertyName)
        {

            // The base handler runs first, and the residue is recalculated only afterwards.
            base.OnValueChangedCals(propertyName);
            //筛底沥青质量,筛盘质量,筛盘加残留物质量 变更时计算残留物
            if (propertyName == "mEmulAsph"
                || propertyName == "mSievePlate"
                || propertyName == "mSievePlateResi")
            {
                // The non-zero check on mEmulAsph guards the division, and any missing input
                // clears the result.
                if (this._memulasph != null
                    && this._msieveplate != null
                    && this._msieveplateresi != null
                    && this._memulasph != 0)
                {
                    // Example: mSievePlate 500.00, mSievePlateResi 500.30 and mEmulAsph 300 give
                    // 0.30 × 100 / 300 = 0.1, stored as 0.10.
                    this._mresi = DataConvert.RoundNumeric((Decimal)(this._msieveplateresi - this._msieveplate) * 100 / (Decimal)this._memulasph, 2);
                }
                else
                { 
                    // The field is written directly rather than through the mResi setter, so no
                    // "mResi" change is raised.
                    this._mresi = null;
                }

                Calcs();
            }
        }
    }
}
