using System;
using System.Runtime;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// One group of readings taken at ages from 0 to 180 days. Each reading has a plain property
    /// and a P-prefixed display property, and both read and write the same backing field.
    /// </summary>
    [Serializable]
    public class Test051501DetailEntry : TestDetailGroupBase<Test051501DetailEntry>
    {
        /// <summary>
        /// Listeners are not serialized with the entry, so a deserialized copy starts with no
        /// subscribers to GetAvg.
        /// </summary>
        [field: NonSerialized]
        public event Action<String> GetAvg;

        /// <summary>
        /// Shared by GroupSerial and PGroupSerial. Setting GroupSerial raises no change
        /// notification; only PGroupSerial does.
        /// </summary>
        private Nullable<int> _groupserial;
        /// <summary>   
        /// '组号    [int]    4   
        /// </summary>   
        public Nullable<int> GroupSerial
        {
            set { _groupserial = value; }
            get { return _groupserial; }
        }

        private Nullable<int> _readtimes;
        /// <summary>   
        /// '读码次数    [int]    4   
        /// </summary>   
        public Nullable<int> ReadTimes
        {
            set { _readtimes = value; }
            get { return _readtimes; }
        }

        /// <summary>
        /// Every reading field below is shared the same way. Setting L..L180 updates the value
        /// silently, while setting PL..PL180 stores the same value and notifies the view.
        /// </summary>
        private Nullable<decimal> _l;
        /// <summary>   
        /// '0天   L    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L
        {
            set { _l = value; }
            get { return _l; }
        }

        private Nullable<decimal> _l1;
        /// <summary>   
        /// '1天   L1    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L1
        {
            set { _l1 = value; }
            get { return _l1; }
        }

        private Nullable<decimal> _l3;
        /// <summary>   
        /// '3天   L3    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L3
        {
            set { _l3 = value; }
            get { return _l3; }
        }

        private Nullable<decimal> _l7;
        /// <summary>   
        /// '7天   L7    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L7
        {
            set { _l7 = value; }
            get { return _l7; }
        }

        private Nullable<decimal> _l14;
        /// <summary>   
        /// '14天   L14    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L14
        {
            set { _l14 = value; }
            get { return _l14; }
        }

        private Nullable<decimal> _l28;
        /// <summary>   
        /// '28天   L28    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L28
        {
            set { _l28 = value; }
            get { return _l28; }
        }

        private Nullable<decimal> _l60;
        /// <summary>   
        /// '60天   L60    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L60
        {
            set { _l60 = value; }
            get { return _l60; }
        }

        private Nullable<decimal> _l90;
        /// <summary>   
        /// '90天   L90    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L90
        {
            set { _l90 = value; }
            get { return _l90; }
        }

        private Nullable<decimal> _l120;
        /// <summary>   
        /// '120天   L120    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L120
        {
            set { _l120 = value; }
            get { return _l120; }
        }

        private Nullable<decimal> _l150;
        /// <summary>   
        /// '150天   L150    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L150
        {
            set { _l150 = value; }
            get { return _l150; }
        }

        private Nullable<decimal> _l180;
        /// <summary>   
        /// '180天   L180    [numeric]  dot(10,0)   5   
        /// </summary>   
        public Nullable<decimal> L180
        {
            set { _l180 = value; }
            get { return _l180; }
        }

        #region P

        /// <summary>
        /// Display wrapper over _groupserial, so it always shows the same value as GroupSerial.
        /// </summary>
        [IgnoreProperty]
        /// <summary>   
        /// '组号    [int]    4 (最终显示值)
        /// </summary>   
        public Nullable<int> PGroupSerial
        {
            set { _groupserial = value; OnPropertyChanged("PGroupSerial"); }
            get { return _groupserial; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '读码次数    [int]    4 (最终显示值)
        /// </summary>   
        public Nullable<int> PReadTimes
        {
            set { _readtimes = value; OnPropertyChanged("PReadTimes"); }
            get { return _readtimes; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '0天   L    [numeric]  dot(10,0)   5  (最终显示值) 
        /// </summary>   
        public Nullable<decimal> PL
        {
            // The field is assigned before notifying, so handlers of the change already see the
            // new value.
            set { _l = value; OnPropertyChanged("PL"); }
            get { return _l; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '1天   L1    [numeric]  dot(10,0)   5   (最终显示值)
        /// </summary>   
        public Nullable<decimal> PL1
        {
            set { _l1 = value; OnPropertyChanged("PL1"); }
            get { return _l1; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '3天   L3    [numeric]  dot(10,0)   5   (最终显示值)
        /// </summary>   
        public Nullable<decimal> PL3
        {
            set { _l3 = value; OnPropertyChanged("PL3"); }
            get { return _l3; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '7天   L7    [numeric]  dot(10,0)   5 (最终显示值)  
        /// </summary>   
        public Nullable<decimal> PL7
        {
            set { _l7 = value; OnPropertyChanged("PL7"); }
            get { return _l7; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '14天   L14    [numeric]  dot(10,0)   5   (最终显示值)
        /// </summary>   
        public Nullable<decimal> PL14
        {
            set { _l14 = value; OnPropertyChanged("PL14"); }
            get { return _l14; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '28天   L28    [numeric]  dot(10,0)   5  (最终显示值) 
        /// </summary>   
        public Nullable<decimal> PL28
        {
            set { _l28 = value; OnPropertyChanged("PL28"); }
            get { return _l28; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '60天   L60    [numeric]  dot(10,0)   5   (最终显示值)
        /// </summary>   
        public Nullable<decimal> PL60
        {
            set { _l60 = value; OnPropertyChanged("PL60"); }
            get { return _l60; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '90天   L90    [numeric]  dot(10,0)   5  (最终显示值) 
        /// </summary>   
        public Nullable<decimal> PL90
        {
            set { _l90 = value; OnPropertyChanged("PL90"); }
            get { return _l90; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '120天   L120    [numeric]  dot(10,0)   5  (最终显示值) 
        /// </summary>   
        public Nullable<decimal> PL120
        {
            set { _l120 = value; OnPropertyChanged("PL120"); }
            get { return _l120; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '150天   L150    [numeric]  dot(10,0)   5 (最终显示值)  
        /// </summary>   
        public Nullable<decimal> PL150
        {
            set { _l150 = value; OnPropertyChanged("PL150"); }
            get { return _l150; }
        }

        [IgnoreProperty]
        /// <summary>   
        /// '180天   L180    [numeric]  dot(10,0)   5  (最终显示值) 
        /// </summary>   
        public Nullable<decimal> PL180
        {
            set { _l180 = value; OnPropertyChanged("PL180"); }
            get { return _l180; }
        }

        #endregion

        /// <summary>
        /// Called after a value changes. Base processing runs first, then the average is
        /// recomputed, then the view is refreshed. A refresh before GetAvg would show the previous
        /// average.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                // Each handler is checked for null because an entry can exist with no subscribers,
                // for example right after deserialization.
                if (GetAvg != null)
                {
                    // The changed property name is passed on, so a listener can tell which age
                    // column was edited.
                    this.GetAvg(propertyName);
                }

                if (RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Message and stack trace are logged here before the exception leaves this method,
                // so the failure is recorded even if the caller swallows it.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only when all eleven age readings, 0 through 180 days, are null.
        /// GroupSerial and ReadTimes are not checked, so a group with only those set still counts
        /// as empty. A reading of 0 is a value, not null, so a group holding only zeros is not
        /// empty.
        /// </summary>
        public bool CheckNull()
        {
            if (this.PL == null && this.PL1 == null && this.PL120 == null && this.PL14 == null && this.PL150 == null && this.PL180 == null && this.PL28 == null && this.PL3 == null && this.PL60 == null && this.PL7 == null && this.PL90 == null)
                return true;
            else
                return false;
        }
    }
}
