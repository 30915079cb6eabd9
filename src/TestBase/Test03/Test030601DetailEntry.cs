/*
 * Holds one specimen's dry, water-absorbed and saturated masses and derives two percentage rates
 * from them. Each P-prefixed property shares its backing field with a plain twin, and only the
 * P-prefixed setters call OnPropertyChanged. OnValueChangedCals recomputes a rate whenever it
 * receives the name of one of that rate's input masses. When it receives a rate's own name, it
 * calls the matching averaging delegate, which an owning object may assign.
 */
namespace Entry.TestBase.Test03
{
    using System;
    using System.Runtime.CompilerServices;
    using Utlity;

    [Serializable]
    public class Test030601DetailEntry : BaseEntry
    {
        /// <summary>
        /// Callback assigned from outside and run when OnValueChangedCals receives
        /// "PWaterAbsoRate". Being NonSerialized, it is null after deserialization until
        /// reassigned, and the null check then skips it.
        /// </summary>
        [NonSerialized]
        public Test030601SetAvgWaterAbsoRate SetAvgWaterAbsoRate;
        [NonSerialized]
        public Test030601SetAvgSatuWaterAbsoRate SetAvgSatuWaterAbsoRate;

        /// <summary>
        /// Each block tests the property name on its own, so a change to PmDry recomputes both
        /// rates in one call.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                if ((propertyName == "PmWaterAbso") || (propertyName == "PmDry"))
                {
                    // A missing or zero dry mass gives a null rate instead of a division by zero.
                    // For example, absorbed 105 and dry 100 give (105 − 100) × 100 / 100 = 5,
                    // which is passed to RoundNumeric with 2 digits.
                    if (this.PmWaterAbso.HasValue && this.PmDry.HasValue && (this.PmDry.Value != 0M))
                    {
                        this.PWaterAbsoRate = DataConvert.RoundNumeric(this.GetWaterAbsoRate(this.PmWaterAbso.Value, this.PmDry.Value), 2);
                    }
                    else
                    {
                        // Clearing to null stops an old rate from staying after one of its inputs
                        // is erased.
                        this.PWaterAbsoRate = null;
                    }
                }
                if ((propertyName == "PmSatu") || (propertyName == "PmDry"))
                {
                    if (this.PmSatu.HasValue && this.PmDry.HasValue && (this.PmDry.Value != 0M))
                    {
                        // Same formula using the saturated mass: saturated 112 with dry 100 gives
                        // 12.
                        this.PSatuWaterAbsoRate = DataConvert.RoundNumeric(this.GetWaterAbsoRate(this.PmSatu.Value, this.PmDry.Value), 2);
                    }
                    else
                    {
                        this.PSatuWaterAbsoRate = null;
                    }
                }
                // Tests the derived property's own name rather than its inputs, so averaging runs
                // for calls that carry that name.
                if ((propertyName == "PWaterAbsoRate") && (this.SetAvgWaterAbsoRate != null))
                {
                    this.SetAvgWaterAbsoRate();
                }
                if ((propertyName == "PSatuWaterAbsoRate") && (this.SetAvgSatuWaterAbsoRate != null))
                {
                    this.SetAvgSatuWaterAbsoRate();
                }
            }
            catch (Exception exception)
            {
                // Writes the message and stack trace to the log, then rethrows so callers still
                // see the failure.
                LogManage.GetInstance().WriteError(exception.Message + "\n" + exception.StackTrace);
                throw exception;
            }
        }

        public int? PTestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
                base.OnPropertyChanged("PTestSerial");
            }
        }

        public decimal? PmDry
        {
            get
            {
                return this._mdry;
            }
            set
            {
                this._mdry = value;
                base.OnPropertyChanged("PmDry");
            }
        }

        public decimal? PmWaterAbso
        {
            get
            {
                return this._mwaterabso;
            }
            set
            {
                this._mwaterabso = value;
                base.OnPropertyChanged("PmWaterAbso");
            }
        }

        public decimal? PmSatu
        {
            get
            {
                return this._msatu;
            }
            set
            {
                this._msatu = value;
                base.OnPropertyChanged("PmSatu");
            }
        }

        public decimal? PWaterAbsoRate
        {
            get
            {
                return this._waterabsorate;
            }
            set
            {
                this._waterabsorate = value;
                base.OnPropertyChanged("PWaterAbsoRate");
            }
        }

        public decimal? PSatuWaterAbsoRate
        {
            get
            {
                return this._satuwaterabsorate;
            }
            set
            {
                this._satuwaterabsorate = value;
                base.OnPropertyChanged("PSatuWaterAbsoRate");
            }
        }

        /// <summary>
        /// Plain accessors over the same fields as the P-prefixed ones; they write without calling
        /// OnPropertyChanged, so no notification is raised.
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
            }
        }

        public decimal? mDry
        {
            get
            {
                return this._mdry;
            }
            set
            {
                this._mdry = value;
            }
        }

        public decimal? mWaterAbso
        {
            get
            {
                return this._mwaterabso;
            }
            set
            {
                this._mwaterabso = value;
            }
        }

        public decimal? mSatu
        {
            get
            {
                return this._msatu;
            }
            set
            {
                this._msatu = value;
            }
        }

        public decimal? WaterAbsoRate
        {
            get
            {
                return this._waterabsorate;
            }
            set
            {
                this._waterabsorate = value;
            }
        }

        public decimal? SatuWaterAbsoRate
        {
            get
            {
                return this._satuwaterabsorate;
            }
            set
            {
                this._satuwaterabsorate = value;
            }
        }

        /// <summary>
        /// Percentage gain of a mass over the dry mass, (wet − dry) × 100 / dry. Callers check that
        /// dry is not 0 before invoking it.
        /// </summary>
        private Func<decimal, decimal, decimal> GetWaterAbsoRate = (arg1, arg2) => ((arg1 - arg2) * 100M) / arg2;
        private int? _testserial;
        private decimal? _mdry;
        private decimal? _mwaterabso;
        private decimal? _msatu;
        private decimal? _waterabsorate;
        private decimal? _satuwaterabsorate;
    }
}
