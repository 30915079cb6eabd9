/*
 * Holds one sieve row of gradation table 1: serial number, range limits, midpoint and combined
 * gradation. Every setter calls OnPropertyChanged, but only the two limit setters also invoke
 * BindData with this row. So the owner can write MediumValue and Grad back without those writes
 * calling BindData again.
 */
using System;

namespace Entry.TestBase
{
    /// <summary>
    /// 级配合成 表1：筛孔的级配范围、中值和合成级配
    /// </summary>
    [Serializable]
    public class TestGradDetailEntry_1 : BaseEntry
    {
        /// <summary>
        /// Passing the changed row itself lets one handler serve every row; BindData is
        /// NonSerialized, so it is null after deserialization until it is assigned again.
        /// </summary>
        public delegate void TestGradDetailEntryEventHandle(TestGradDetailEntry_1 detail);

        /// <summary>
        /// 级配范围改变时通知所属试验重算中值和合成级配
        /// </summary>
        [NonSerialized]
        public TestGradDetailEntryEventHandle BindData;

        private int? _sieveholeserial;
        private decimal? _maxstdaccsieveresi;
        private decimal? _minstdaccsieveresi;
        private decimal? _mediumvalue;
        private decimal? _grad;

        public TestGradDetailEntry_1()
        {
        }

        /// <summary>
        /// 筛孔序号
        /// </summary>
        public int? SieveHoleSerial
        {
            get { return _sieveholeserial; }
            set
            {
                _sieveholeserial = value;
                OnPropertyChanged("SieveHoleSerial");
            }
        }

        /// <summary>
        /// 级配范围上限
        /// </summary>
        public decimal? MaxStdAccSieveResi
        {
            get { return _maxstdaccsieveresi; }
            set
            {
                // The field is stored before BindData runs, so the handler reads the new limit;
                // setting both limits runs the handler twice, the first time with one limit still
                // old.
                _maxstdaccsieveresi = value;
                OnPropertyChanged("MaxStdAccSieveResi");
                if (BindData != null)
                {
                    BindData(this);
                }
            }
        }

        /// <summary>
        /// 级配范围下限
        /// </summary>
        public decimal? MinStdAccSieveResi
        {
            get { return _minstdaccsieveresi; }
            set
            {
                _minstdaccsieveresi = value;
                OnPropertyChanged("MinStdAccSieveResi");
                if (BindData != null)
                {
                    BindData(this);
                }
            }
        }

        /// <summary>
        /// 级配范围中值
        /// </summary>
        public decimal? MediumValue
        {
            get { return _mediumvalue; }
            set
            {
                _mediumvalue = value;
                OnPropertyChanged("MediumValue");
            }
        }

        /// <summary>
        /// 合成级配
        /// </summary>
        public decimal? Grad
        {
            get { return _grad; }
            set
            {
                _grad = value;
                OnPropertyChanged("Grad");
            }
        }
    }
}
