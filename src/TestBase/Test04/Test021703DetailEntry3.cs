/*
 * Holds one record of two paired mass readings and derives a percentage for each pair plus their
 * average, all as nullable decimals. Each plain property shares its backing field with a
 * P-prefixed property: the plain one stores silently, while the P one also raises a change
 * notification. OnValueChangedCals is where recalculation happens. Given the name of a changed P
 * property, it recomputes w1 or w2 through Autow1, Autow2 and GetW, or it recomputes wAvg from w1
 * and w2. Each call handles only the name it is given, so the average follows a new w value only
 * when the method is called again with "Pw1" or "Pw2".
 */
using System;
using Utlity;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test021703DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// Kept out of serialization, so the callback and its target are not written with the
        /// record and are null after binary deserialization.
        /// </summary>
        [NonSerialized]
        public Test021703EntryRefreshData RefreshData;
        private int _testdata3id;
        private string _testserialid;
        private decimal? _mcontainer1;
        private decimal? _msmplcontainer1;
        private decimal? _mdrysmplcontainer1;
        private decimal? _w1;
        private decimal? _mcontainer2;
        private decimal? _msmplcontainer2;
        private decimal? _mdrysmplcontainer2;
        private decimal? _w2;
        private decimal? _wavg;
        #region 真实字段
        /// <summary>
        /// The plain properties read and write the backing fields without any notification, so
        /// loading a record through them does not start recalculation.
        /// </summary>
        public int TestData3ID
        {
            get { return _testdata3id; }
            set { _testdata3id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public decimal? mContainer1
        {
            get { return _mcontainer1; }
            set { _mcontainer1 = value; }
        }
        public decimal? mSmplContainer1
        {
            get { return _msmplcontainer1; }
            set { _msmplcontainer1 = value; }
        }
        public decimal? mDrySmplContainer1
        {
            get { return _mdrysmplcontainer1; }
            set { _mdrysmplcontainer1 = value; }
        }
        public decimal? w1
        {
            get { return _w1; }
            set { _w1 = value; }
        }
        public decimal? mContainer2
        {
            get { return _mcontainer2; }
            set { _mcontainer2 = value; }
        }
        public decimal? mSmplContainer2
        {
            get { return _msmplcontainer2; }
            set { _msmplcontainer2 = value; }
        }
        public decimal? mDrySmplContainer2
        {
            get { return _mdrysmplcontainer2; }
            set { _mdrysmplcontainer2 = value; }
        }
        public decimal? w2
        {
            get { return _w2; }
            set { _w2 = value; }
        }
        public decimal? wAvg
        {
            get { return _wavg; }
            set { _wavg = value; }
        }
        #endregion

        #region 显示字段
        /// <summary>
        /// Writes the same field as mContainer1 but also raises a change notification; every P
        /// property below pairs with a plain one in the same way.
        /// </summary>
        public decimal? PmContainer1
        {
            get { return _mcontainer1; }
            set
            {
                this._mcontainer1 = value;
                this.OnPropertyChanged(nameof(PmContainer1));
            }
        }
        public decimal? PmSmplContainer1
        {
            get { return _msmplcontainer1; }
            set
            {
                this._msmplcontainer1 = value;
                this.OnPropertyChanged(nameof(PmSmplContainer1));
            }
        }
        public decimal? PmDrySmplContainer1
        {
            get { return _mdrysmplcontainer1; }
            set
            {
                this._mdrysmplcontainer1 = value;
                this.OnPropertyChanged(nameof(PmDrySmplContainer1));
            }
        }
        public decimal? Pw1
        {
            get { return _w1; }
            set
            {
                this._w1 = value;
                this.OnPropertyChanged(nameof(Pw1));
            }
        }
        public decimal? PmContainer2
        {
            get { return _mcontainer2; }
            set
            {
                this._mcontainer2 = value;
                this.OnPropertyChanged(nameof(PmContainer2));
            }
        }
        public decimal? PmSmplContainer2
        {
            get { return _msmplcontainer2; }
            set
            {
                this._msmplcontainer2 = value;
                this.OnPropertyChanged(nameof(PmSmplContainer2));
            }
        }
        public decimal? PmDrySmplContainer2
        {
            get { return _mdrysmplcontainer2; }
            set
            {
                this._mdrysmplcontainer2 = value;
                this.OnPropertyChanged(nameof(PmDrySmplContainer2));
            }
        }
        public decimal? Pw2
        {
            get { return _w2; }
            set
            {
                this._w2 = value;
                this.OnPropertyChanged(nameof(Pw2));
            }
        }
        public decimal? PwAvg
        {
            get { return _wavg; }
            // Like the other display properties this setter raises a change notification; the
            // average itself does not start a further recalculation.
            set
            {
                this._wavg = value;
                this.OnPropertyChanged(nameof(PwAvg));
            }
        }
        #endregion
        #region 数据改变时触发计算公式
        /// <summary>
        /// 数据改变时触发计算公式
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The three checks are independent, and any given name matches at most one of them;
            // names that match none leave every value unchanged.
            try
            {
                // A change to any of the three first-pair masses recomputes Pw1. Within this call
                // the new Pw1 does not reach the average check below, because propertyName is
                // still the mass name.
                if (propertyName == "PmContainer1" || propertyName == "PmSmplContainer1" || propertyName == "PmDrySmplContainer1")
                    Autow1();
                // Same for the second pair of masses, which recomputes Pw2.
                if (propertyName == "PmContainer2" || propertyName == "PmSmplContainer2" || propertyName == "PmDrySmplContainer2")
                    Autow2();
                // Average rule: a single present value is copied unchanged, two values are
                // averaged and rounded to one decimal place, and none gives null. Example: Pw1 =
                // 25.0 and Pw2 = 25.4 give (25.0 + 25.4) / 2 = 25.2.
                if (propertyName == "Pw1" || propertyName == "Pw2")
                {
                    if (Pw1 != null && Pw2 == null)
                    {
                        PwAvg = Pw1;
                        return;
                    }
                    if (Pw1 == null && Pw2 != null)
                    {
                        PwAvg = Pw2;
                        return;
                    }
                    if (Pw1 != null && Pw2 != null)
                    {
                        PwAvg = DataConvert.RoundNumeric(((decimal)Pw1 + (decimal)Pw2) / 2, 1);
                        return;
                    }
                    // Reached only when both Pw1 and Pw2 are null, because each earlier case
                    // returns.
                    PwAvg = null;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged, then the exception is thrown again, so
                // the caller still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }
        #endregion

        #region 自动计算w1
        /// <summary>
        /// 自动计算w1
        /// </summary>
        private void Autow1()
        {
            // All three masses must be present, and the dry and container masses must differ
            // because their difference is GetW's divisor. Otherwise Pw1 is set to null instead of
            // keeping an old value.
            if (PmContainer1 != null && PmSmplContainer1 != null && PmDrySmplContainer1 != null &&
                (decimal)PmDrySmplContainer1 != (decimal)PmContainer1)
            {
                // GetW takes, in order, PmSmplContainer1, PmDrySmplContainer1 and PmContainer1.
                // Example: 20, 70 and 60 for container, sample and dry sample give (70 - 60) * 100
                // / (60 - 20) = 25, which is then rounded to one decimal place.
                Pw1 = DataConvert.RoundNumeric(GetW((decimal)PmSmplContainer1, (decimal)PmDrySmplContainer1, (decimal)PmContainer1), 1);
            }
            else
            {
                Pw1 = null;
            }
        }
        /// <summary>
        /// 自动计算w2
        /// </summary>
        private void Autow2()
        {
            // Same guard as Autow1, applied to the second set of masses, with the
            // dry-minus-container difference kept nonzero.
            if (PmContainer2 != null && PmSmplContainer2 != null && PmDrySmplContainer2 != null &&
                (decimal)PmDrySmplContainer2 != (decimal)PmContainer2)
            {
                // Same argument order as the first pair; the rounded result is written through
                // Pw2, so it raises a notification.
                Pw2 = DataConvert.RoundNumeric(GetW((decimal)PmSmplContainer2, (decimal)PmDrySmplContainer2, (decimal)PmContainer2), 1);
            }
            else
            {
                Pw2 = null;
            }
        }
        #endregion

        #region w=（样品容皿质量-烘干样品容皿质量）*100/（烘干样品容皿质量-容皿质量）
        /// <summary>
        /// w=（样品容皿质量-烘干样品容皿质量）*100/（烘干样品容皿质量-容皿质量）
        /// </summary>
        private System.Func<decimal, decimal, decimal,decimal> GetW = (arg1, arg2, arg3) => { return (arg1 - arg2) * 100 / (arg2 - arg3); };
        #endregion
    }
}
