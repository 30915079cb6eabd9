/*
 * Computes two dStack values on a detail row, one per trial, as (mTubeStackSand − mTube) / Vtube.
 * Each quantity is backed by one field exposed twice: a plain property that only stores the value,
 * and a P-prefixed property that also raises OnPropertyChanged with its own name.
 * OnValueChangedCals recalculates PdStack1 or PdStack2 when an input of the same trial changes. It
 * then forwards changes of those results to the SetExpaRate delegate the owner assigns.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test022201DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Receives the name of the result that changed, PdStack1 or PdStack2, so the owner can
        /// tell which trial moved.
        /// </summary>
        public delegate void Test022201SetExpaRate(string PropertyName);

        public Test022201SetExpaRate SetExpaRate;

        /// <summary>
        /// The plain properties write the same fields as the P-prefixed ones but raise no change
        /// notification, and OnValueChangedCals does not react to their names.
        /// </summary>
        public decimal? Vtube1
        {
            get
            {
                return _vtube1;
            }
            set
            {
                _vtube1 = value;
            }
        }

        public decimal? mTube1
        {
            get
            {
                return _mtube1;
            }
            set
            {
                _mtube1 = value;
            }
        }

        public decimal? mTubeStackSand1
        {
            get
            {
                return _mtubestacksand1;
            }
            set
            {
                _mtubestacksand1 = value;
            }
        }

        public decimal? dStack1
        {
            get
            {
                return _dstack1;
            }
            set
            {
                _dstack1 = value;
            }
        }

        public decimal? Vtube2
        {
            get
            {
                return _vtube2;
            }
            set
            {
                _vtube2 = value;
            }
        }

        public decimal? mTube2
        {
            get
            {
                return _mtube2;
            }
            set
            {
                _mtube2 = value;
            }
        }

        public decimal? mTubeStackSand2
        {
            get
            {
                return _mtubestacksand2;
            }
            set
            {
                _mtubestacksand2 = value;
            }
        }

        public decimal? dStack2
        {
            get
            {
                return _dstack2;
            }
            set
            {
                _dstack2 = value;
            }
        }

        /// <summary>
        /// Each field backs two properties, for example _vtube1 behind both Vtube1 and PVtube1.
        /// </summary>
        private decimal? _vtube1;
        private decimal? _mtube1;
        private decimal? _mtubestacksand1;
        private decimal? _dstack1;
        private decimal? _vtube2;
        private decimal? _mtube2;
        private decimal? _mtubestacksand2;
        private decimal? _dstack2;

        public decimal? PVtube1
        {
            get
            {
                return _vtube1;
            }
            set
            {
                _vtube1 = value;
                OnPropertyChanged("PVtube1");
            }
        }

        public decimal? PmTube1
        {
            get
            {
                return _mtube1;
            }
            set
            {
                _mtube1 = value;
                OnPropertyChanged("PmTube1");
            }
        }

        public decimal? PmTubeStackSand1
        {
            get
            {
                return _mtubestacksand1;
            }
            set
            {
                _mtubestacksand1 = value;
                OnPropertyChanged("PmTubeStackSand1");
            }
        }

        public decimal? PdStack1
        {
            get
            {
                return _dstack1;
            }
            set
            {
                _dstack1 = value;
                OnPropertyChanged("PdStack1");
            }
        }

        public decimal? PVtube2
        {
            get
            {
                return _vtube2;
            }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("PVtube2");
            }
        }

        public decimal? PmTube2
        {
            get
            {
                return _mtube2;
            }
            set
            {
                _mtube2 = value;
                OnPropertyChanged("PmTube2");
            }
        }

        public decimal? PmTubeStackSand2
        {
            get
            {
                return _mtubestacksand2;
            }
            set
            {
                _mtubestacksand2 = value;
                OnPropertyChanged("PmTubeStackSand2");
            }
        }

        public decimal? PdStack2
        {
            get
            {
                return _dstack2;
            }
            set
            {
                _dstack2 = value;
                OnPropertyChanged("PdStack2");
            }
        }
        /// <summary>
        /// Computes (arg1 − arg2) / arg3. Example: 1500 and 500 with a volume of 700 give 1000 /
        /// 700 = 1.428571…, which the caller passes to RoundNumeric with 3 digits.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdStack = new Func<decimal, decimal, decimal, decimal>((arg1, arg2, arg3) =>
        {
            return (arg1 - arg2) / arg3;
        });
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PmTubeStackSand1" || propertyName == "PmTube1" || propertyName == "PVtube1")
            {
                // All three inputs must be present and the volume nonzero, because decimal
                // division by zero throws DivideByZeroException. Otherwise the result is set to
                // null rather than left at an older value.
                if (PmTubeStackSand1 != null && PmTube1 != null && PVtube1 != null && PVtube1 != 0)
                {
                    // Assigning through PdStack1 raises OnPropertyChanged("PdStack1"), which is
                    // the name the last branch of this method handles.
                    PdStack1 = DataConvert.RoundNumeric(GetdStack(PmTubeStackSand1.Value, PmTube1.Value, PVtube1.Value), 3);
                }
                else
                {
                    PdStack1 = null;
                }
            }
            // The second trial follows the same rule with its own inputs; a change to a trial-1
            // input never touches PdStack2.
            if (propertyName == "PmTubeStackSand2" || propertyName == "PmTube2" || propertyName == "PVtube2")
            {
                if (PmTubeStackSand2 != null && PmTube2 != null && PVtube2 != null && PVtube2 != 0)
                {
                    PdStack2 = DataConvert.RoundNumeric(GetdStack(PmTubeStackSand2.Value, PmTube2.Value, PVtube2.Value), 3);
                }
                else
                {
                    PdStack2 = null;
                }
            }
            // Covers results set by this method as well as values assigned directly to PdStack1 or
            // PdStack2. The delegate is optional and is skipped when unset.
            if (propertyName == "PdStack1" || propertyName == "PdStack2")
            {
                if (null != SetExpaRate)
                {
                    SetExpaRate(propertyName);
                }
            }
        }
    }
}
