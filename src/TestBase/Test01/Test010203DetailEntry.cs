/*
 * Holds one detail row of test input and derives values from it. Each P-prefixed property writes
 * the same backing field as its plain twin and then calls OnValueChangedCals, while the plain
 * setters only store, so data loaded through them causes no recalculation. OnValueChangedCals
 * chains results by assigning through other P-properties, and each of those assignments re-enters
 * it. PShrink fills PSingleShrink and raises LineShrinkRate, while PmSmpl or PmSmplAfter fills
 * PmWater, which in turn fills Pw. A change to Pw or PLineShrinkRatio calls ClearPic and then
 * RefreshData.
 */
using System;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable()]
    public class Test010203DetailEntry : BaseEntry
    {
        /// <summary>
        /// The field: target places NonSerialized on the event's backing delegate field, so
        /// subscribers are left out when the entry is serialized.
        /// </summary>
        [field: NonSerialized]
        public event Test010203EntryShrinkRate LineShrinkRate;

        /// <summary>
        /// RefreshData is invoked only after ClearPic and only while ClearPic is set, so assigning
        /// RefreshData alone has no effect.
        /// </summary>
        [NonSerialized]
        public Test010203EntryRefreshData RefreshData;
        [NonSerialized]
        public Test010203EntryClearPic ClearPic;
        private string _testserialid;
        private int? _testserial;
        private string _ttest;
        private decimal? _shrink;
        private decimal? _singleshrink;
        private decimal? _lineshrinkratio;
        private decimal? _msmpl;
        private decimal? _mwater;
        private decimal? _w;
        private decimal? _msmplafter;
        private bool _isnullentry;
        /// <summary>
        /// Every new entry starts as true, and nothing in this class sets it to false, because the
        /// setter is private.
        /// </summary>
        public bool IsNullEntry
        {
            get { return _isnullentry; }
            private set
            {
                _isnullentry = value;
            }
        }
        public Test010203DetailEntry()
        {
            this.IsNullEntry = true;
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }
        public string tTest
        {
            get { return _ttest; }
            set
            {
                _ttest = value;
            }
        }
        public decimal? Shrink
        {
            get { return _shrink; }
            set
            {
                _shrink = value;
            }
        }
        public decimal? SingleShrink
        {
            get { return _singleshrink; }
            set
            {
                _singleshrink = value;
            }
        }
        public decimal? LineShrinkRatio
        {
            get { return _lineshrinkratio; }
            set
            {
                _lineshrinkratio = value;
            }
        }
        public decimal? mSmpl
        {
            get { return _msmpl; }
            set
            {
                _msmpl = value;
            }
        }
        public decimal? mWater
        {
            get { return _mwater; }
            set
            {
                _mwater = value;
            }
        }
        public decimal? w
        {
            get { return _w; }
            set
            {
                _w = value;
            }
        }
        /// <summary>
        /// Shares _ttest with tTest, and only this route calls OnValueChangedCals, where no branch
        /// reacts to "PtTest".
        /// </summary>
        public string PtTest
        {
            get { return _ttest; }
            set
            {
                _ttest = value;
                OnValueChangedCals("PtTest");
            }
        }
        public decimal? PShrink
        {
            get { return _shrink; }
            set
            {
                _shrink = value;
                OnValueChangedCals("PShrink");
            }
        }
        public decimal? PSingleShrink
        {
            get { return _singleshrink; }
            set
            {
                _singleshrink = value;
                OnValueChangedCals("PSingleShrink");
            }
        }
        public decimal? PLineShrinkRatio
        {
            get { return _lineshrinkratio; }
            set
            {
                _lineshrinkratio = value;
                OnValueChangedCals("PLineShrinkRatio");
            }
        }
        public decimal? PmSmpl
        {
            get { return _msmpl; }
            set
            {
                _msmpl = value;
                OnValueChangedCals("PmSmpl");
            }
        }
        public decimal? PmWater
        {
            get { return _mwater; }
            set
            {
                _mwater = value;
                OnValueChangedCals("PmWater");
            }
        }
        public decimal? Pw
        {
            get { return _w; }
            set
            {
                _w = value;
                OnValueChangedCals("Pw");
            }
        }
        public decimal? mSmplAfter
        {
            get { return _msmplafter; }
            set
            {
                _msmplafter = value;
            }
        }
        public decimal? PmSmplAfter
        {
            get { return _msmplafter; }
            set
            {
                _msmplafter = value;
                OnValueChangedCals("PmSmplAfter");
            }
        }

        /// <summary>
        /// Divides PShrink by 100, so 12.3 becomes 0.123 before rounding.
        /// </summary>
        Func<decimal, decimal> GetsShrink = (arg1) => { return arg1 / 100; };
        Func<decimal, decimal, decimal> GetmWater = (arg1, arg2) => { return arg1 - arg2; };
        /// <summary>
        /// Multiplies the first argument by 100 before dividing by the second, so callers must keep
        /// the divisor non-zero because decimal division by zero throws.
        /// </summary>
        Func<decimal, decimal, decimal> Getw = (arg1, arg2) => { return arg1 * 100 / arg2; };

        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs first for every property name, including names that no branch
            // below handles.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PShrink")
            {
                if (PShrink != null)
                {
                    // Example: PShrink 12.3 gives 0.123, which is stored as 0.12 at two places.
                    // The assignment re-enters with "PSingleShrink", which matches no branch.
                    this.PSingleShrink = DataConvert.RoundNumeric(GetsShrink(PShrink.Value), 2);
                }
                else
                {
                    this.PSingleShrink = null;
                }
                if (LineShrinkRate != null)
                {
                    // Raised after PSingleShrink is updated, so the handler already sees the new
                    // value.
                    LineShrinkRate();//重新获取线缩率
                }
            }
            if (propertyName == "PmSmplAfter" || propertyName == "PmSmpl")
            {
                if (PmSmpl != null && PmSmplAfter != null)
                {
                    // Example: PmSmpl 50.0 and PmSmplAfter 40.0 give PmWater 10.0. Assigning it
                    // re-enters with "PmWater", which computes Pw at once.
                    this.PmWater = DataConvert.RoundNumeric(GetmWater(PmSmpl.Value, PmSmplAfter.Value), 1);
                }
                else
                {
                    this.PmWater = null;
                }
            }
            if (propertyName == "PmSmplAfter" || propertyName == "PmWater")
            {
                // After a PmSmplAfter change, Pw is computed both in the nested PmWater call and
                // here with the same inputs. The non-zero test keeps Getw from dividing by zero.
                if (PmWater.HasValue && PmSmplAfter != null && PmSmplAfter.Value != 0 && PmSmplAfter != null)
                {
                    // Continuing the example, 10.0 * 100 / 40.0 = 25.0. Setting Pw re-enters and
                    // fires ClearPic and RefreshData.
                    this.Pw = DataConvert.RoundNumeric(Getw(PmWater.Value, PmSmplAfter.Value), 1);
                }
                else
                {
                    this.Pw = null;
                }
            }
            if (propertyName == "PLineShrinkRatio" || propertyName == "Pw")
            {
                if (ClearPic != null)
                {
                    ClearPic();
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }
        public bool CheckIsNull()
        {

            // Only PShrink, PmSmpl and PtTest decide emptiness, and the derived values are
            // ignored.
            if (PShrink == null && PmSmpl == null && string.IsNullOrEmpty(PtTest))
            {
                return true;
            }
            return false;
        }
    }
}
