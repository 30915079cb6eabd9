/*
 * Represents one row of a group test and extends TestGroupDetail. Each value has two properties
 * over one field. Plain ones only store; P-prefixed ones marked IgnoreProperty also raise
 * OnValueChangedCals (PArea, PWeldOrJoinType, PTensDfmtAvg, PQuality) or OnPropertyChanged (the
 * rest). The OnValueChangedCals override runs the base first, then reports a PTensDfmt change
 * through GetAvg. For PArea or PLimitLoad, it recomputes PLimitStrth as load times 1000 over area,
 * rounded to a whole number. Setting PLimitStrth then raises its own OnPropertyChanged.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test10
{
    [Serializable]
    public class Test100201DetailEntry : TestGroupDetail
    {
        /// <summary>
        /// Invoked from OnValueChangedCals with the changed property name. When it is null, the
        /// call is skipped.
        /// </summary>
        public Test100201GetAvg GetAvg;

        public delegate void Test100201GetAvg(String PropertyName);

        private String _testserialid;
        private Int32? _specgroupid;
        private String _strthgrade;
        private Decimal? _d;
        private Int32? _testserial;
        private Decimal? _area;
        private String _weldorjointype;
        private Decimal? _tensdfmtavg;
        private String _quality;
        private Decimal? _l;
        private Decimal? _limitload;
        private Decimal? _limitstrth;
        private String _fracturetype;
        private Decimal? _dist;
        private Decimal? _dbend;
        private Decimal? _bendangle;
        private Decimal? _tensdfmt;
        private String _rslt;

        #region && Method

        /// <summary>
        /// Multiplies the first argument by 1000 and divides by the second. With load 50 and area
        /// 78.5, 50000 / 78.5 = 636.94…, which becomes 637 after RoundNumeric(0). A zero divisor
        /// would throw DivideByZeroException, so the caller checks for zero first.
        /// </summary>
        Func<Decimal, Decimal, Decimal> GetLimitStrth = (arg1, arg2) => { return arg1 * 1000 / arg2; };

        #endregion

        public Test100201DetailEntry(): base()
        {
        }

        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public Int32? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        public String StrthGrade
        {
            get { return _strthgrade; }
            set { _strthgrade = value; }
        }

        public Decimal? D
        {
            get { return _d; }
            set { _d = value; }
        }

        public Int32? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public Decimal? Area
        {
            get { return _area; }
            set
            {
                _area = value;
            }
        }

        public String WeldOrJoinType
        {
            get { return _weldorjointype; }
            set
            {
                _weldorjointype = value;
            }
        }

        public Decimal? TensDfmtAvg
        {
            get { return _tensdfmtavg; }
            set
            {
                _tensdfmtavg = value;
            }
        }

        public String Quality
        {
            get { return _quality; }
            set
            {
                _quality = value;
            }
        }
        public Decimal? L
        {
            get { return _l; }
            set
            { _l = value;}
        }

        public Decimal? LimitLoad
        {
            get { return _limitload; }
            set
            {
                _limitload = value;
            }
        }

        public Decimal? LimitStrth
        {
            get { return _limitstrth; }
            set
            { _limitstrth = value; }
        }

        public String FractureType
        {
            get { return _fracturetype; }
            set { _fracturetype = value; }
        }

        public Decimal? Dist
        {
            get { return _dist; }
            set { _dist = value; }
        }

        public Decimal? Dbend
        {
            get { return _dbend; }
            set { _dbend = value; }
        }

        public Decimal? BendAngle
        {
            get { return _bendangle; }
            set { _bendangle = value; }
        }

        public Decimal? TensDfmt
        {
            get { return _tensdfmt; }
            set
            {
                _tensdfmt = value;
            }
        }

        public String Rslt
        {
            get { return _rslt; }
            set { _rslt = value; }
        }


        #region && Property

        /// <summary>
        /// Each P-prefixed property here reads and writes the same field as its plain twin. Only
        /// setting through the P form triggers notifications or recalculation.
        /// </summary>
        [IgnoreProperty]
        public String PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        [IgnoreProperty]
        public Int32? PSpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }
        [IgnoreProperty]
        public String PStrthGrade
        {
            get { return _strthgrade; }
            set { _strthgrade = value; }
        }

        [IgnoreProperty]
        public Decimal? PD
        {
            get { return _d; }
            set { _d = value; }
        }

        [IgnoreProperty]
        public Int32? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        [IgnoreProperty]
        public Decimal? PArea
        {
            get { return _area; }
            set
            {
                _area = value;
                // Changing the area goes through OnValueChangedCals, which recalculates
                // PLimitStrth.
                OnValueChangedCals("PArea");
            }
        }

        [IgnoreProperty]
        public String PWeldOrJoinType
        {
            get { return _weldorjointype; }
            set
            {
                _weldorjointype = value;
                // The override matches no branch for this name, so only the base handling runs.
                OnValueChangedCals("PWeldOrJoinType");
            }
        }

        [IgnoreProperty]
        public Decimal? PTensDfmtAvg
        {
            get { return _tensdfmtavg; }
            set
            {
                _tensdfmtavg = value;
                OnValueChangedCals("PTensDfmtAvg");
            }
        }

        [IgnoreProperty]
        public String PQuality
        {
            get { return _quality; }
            set
            {
                _quality = value;
                OnValueChangedCals("PQuality");
            }
        }

        [IgnoreProperty]
        public Decimal? PL
        {
            get { return _l; }
            // From PL onward, setters call OnPropertyChanged rather than OnValueChangedCals.
            set
            {_l = value;OnPropertyChanged("PL");}
        }

        [IgnoreProperty]
        public Decimal? PLimitLoad
        {
            get { return _limitload; }
            set
            {
                _limitload = value; OnPropertyChanged("PLimitLoad");
            }
        }

        [IgnoreProperty]
        public Decimal? PLimitStrth
        {
            get { return _limitstrth; }
            // Set by the recalculation in OnValueChangedCals as well as by callers.
            set
            { _limitstrth = value; OnPropertyChanged("PLimitStrth"); }
        }

        [IgnoreProperty]
        public String PFractureType
        {
            get { return _fracturetype; }
            set
            { _fracturetype = value; OnPropertyChanged("PFractureType"); }
        }

        [IgnoreProperty]
        public Decimal? PDist
        {
            get { return _dist; }
            set { _dist = value; OnPropertyChanged("PDist"); }
        }

        [IgnoreProperty]
        public Decimal? PDbend
        {
            get { return _dbend; }
            set { _dbend = value; OnPropertyChanged("PDbend"); }
        }

        [IgnoreProperty]
        public Decimal? PBendAngle
        {
            get { return _bendangle; }
            set { _bendangle = value; OnPropertyChanged("PBendAngle"); }
        }

        [IgnoreProperty]
        public Decimal? PTensDfmt
        {
            get { return _tensdfmt; }
            set 
            { _tensdfmt = value; OnPropertyChanged("PTensDfmt"); }
        }

        [IgnoreProperty]
        public String PRslt
        {
            get { return _rslt; }
            set { _rslt = value; OnPropertyChanged("PRslt"); }
        }

        #endregion

        /// <summary>
        /// The branches below act only on the exact names they compare. Among the setters here,
        /// PArea is the one that passes a matching name directly.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs before this class's own recalculation.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "PTensDfmt")
            {
                if (GetAvg != null)
                {
                    GetAvg(propertyName);
                }
            }

            if (propertyName == "PArea" || propertyName == "PLimitLoad")
            {
                // Both values must be present and the area nonzero. Otherwise the division would
                // fail, or it would compute with missing data.
                if(PArea != null && PLimitLoad != null && PArea != 0)
                {
                    PLimitStrth =  GetLimitStrth(PLimitLoad.Value,PArea.Value).RoundNumeric(0);
                }
                else
                {
                    // Clears any earlier strength, so a stale value never stays after its inputs
                    // become incomplete.
                    PLimitStrth = null;
                }
            }
        }
    }
}
