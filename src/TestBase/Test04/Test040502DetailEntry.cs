/*
 * Checks two paired mobility readings and publishes either their rounded mean or a rejection
 * message. When OnValueChangedCals receives the name of either reading, it first clears any
 * message through the SetMsg event. It then averages the two readings on a 0.2 grid and stores the
 * result in PAvgMobi, unless both readings lie too far from it. P-prefixed setters call
 * OnPropertyChanged, while the plain accessors share the same fields without doing so.
 */
namespace Entry.TestBase.Test04
{
    using System;
    using System.Runtime.CompilerServices;
    using Utlity;

    [Serializable]
    public class Test040502DetailEntry : BaseEntry
    {
        /// <summary>
        /// Same text as the literal passed to the handler when the readings are rejected.
        /// </summary>
        private const string CONTENT_OVER_DIFF = "试验结果超差，请重新试验！";
        /// <summary>
        /// Backing delegate for the SetMsg event. Being NonSerialized, a deserialized entry has no
        /// subscribers, which is why every call is null-checked first.
        /// </summary>
        [NonSerialized]
        private Test040502EntrySetMsg setMsgHandler;

      
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if ((propertyName == "PMobi1") || (propertyName == "PMobi2"))
            {
                if (this.setMsgHandler != null)
                {
                    // Clears any earlier rejection message before the readings are re-evaluated.
                    this.setMsgHandler(string.Empty);
                }
                // Multiplying the mean by 5, rounding with 0 digits, then dividing by 5 and
                // rounding to 1 digit snaps the mean to steps of 0.2. Readings 10.3 and 10.6 give
                // a mean of 10.45; 52.25 rounds to 52, and 52 / 5 = 10.4.
                decimal? scaled = (this.PMobi1.HasValue && this.PMobi2.HasValue) ? DataConvert.RoundNumeric(((this.PMobi1.Value + this.PMobi2.Value) / 2M) * 5M, 0) : null;
                decimal? avg = scaled.HasValue ? DataConvert.RoundNumeric(scaled.Value / 5M, 1) : null;
                if (avg.HasValue)
                {
                    // Rejects only when both readings are more than 1.8 from the average. Readings
                    // 10 and 14 average 12.0 and each is off by 2, so the message is sent and
                    // PAvgMobi becomes null. Readings 10.3 and 10.6 pass and store 10.4.
                    if ((Math.Abs(this.PMobi1.Value - avg.Value) > 1.8M) && (Math.Abs(this.PMobi2.Value - avg.Value) > 1.8M))
                    {
                        if (this.setMsgHandler != null)
                        {
                            this.setMsgHandler("试验结果超差，请重新试验！");
                        }
                        this.PAvgMobi = null;
                    }
                    else
                    {
                        this.PAvgMobi = avg;
                    }
                }
                else
                {
                    // If either reading is missing, no average is stored.
                    this.PAvgMobi = null;
                }
            }
        }

        public event Test040502EntrySetMsg SetMsg
        {
            // Synchronized accessors lock on the instance while a handler is combined or removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.setMsgHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.setMsgHandler -= value;
            }
        }

        /// <summary>
        /// PV1 and PV2 are stored and notified but take no part in the average calculation.
        /// </summary>
        public decimal? PV1
        {
            get
            {
                return this._v1;
            }
            set
            {
                this._v1 = value;
                base.OnPropertyChanged("PV1");
            }
        }

        public decimal? PMobi1
        {
            get
            {
                return this._mobi1;
            }
            set
            {
                this._mobi1 = value;
                base.OnPropertyChanged("PMobi1");
            }
        }

        public decimal? PV2
        {
            get
            {
                return this._v2;
            }
            set
            {
                this._v2 = value;
                base.OnPropertyChanged("PV2");
            }
        }

        public decimal? PMobi2
        {
            get
            {
                return this._mobi2;
            }
            set
            {
                this._mobi2 = value;
                base.OnPropertyChanged("PMobi2");
            }
        }

        public decimal? PAvgMobi
        {
            get
            {
                return this._avgmobi;
            }
            set
            {
                this._avgmobi = value;
                base.OnPropertyChanged("PAvgMobi");
            }
        }

        public decimal? V1
        {
            get
            {
                return this._v1;
            }
            set
            {
                this._v1 = value;
            }
        }

        public decimal? Mobi1
        {
            get
            {
                return this._mobi1;
            }
            set
            {
                this._mobi1 = value;
            }
        }

        public decimal? V2
        {
            get
            {
                return this._v2;
            }
            set
            {
                this._v2 = value;
            }
        }

        public decimal? Mobi2
        {
            get
            {
                return this._mobi2;
            }
            set
            {
                this._mobi2 = value;
            }
        }

        public decimal? AvgMobi
        {
            get
            {
                return this._avgmobi;
            }
            set
            {
                this._avgmobi = value;
            }
        }

        private decimal? _v1;
        private decimal? _mobi1;
        private decimal? _v2;
        private decimal? _mobi2;
        private decimal? _avgmobi;
    }
}
