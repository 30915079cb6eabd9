/*
 * Stores a mix's numeric quantities together with a list of up to three child rows of type
 * Test050401DetailD7. Each child row holds an age, three strengths, an average and a percentage.
 * Every property comes as a pair, a P-prefixed accessor and an unprefixed one over the same
 * backing field, and neither calls OnPropertyChanged. Neither class derives any value in
 * OnValueChangedCals. AddNewRowD7 holds the only behaviour beyond storage: while fewer than three
 * rows exist it appends one, hands it this entry's RefreshData callback, then invokes that
 * callback.
 */
namespace Entry.TestBase.Test04
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Test050401DetailEntry3 : BaseEntry
    {
        /// <summary>
        /// Row limit for D7List. AddNewRowD7 compares against the literal 3, which equals this
        /// value.
        /// </summary>
        public const int DETAIL7_COUNT = 3;
        

        /// <summary>
        /// Starts with an empty row list so AddNewRowD7 can read Count straight away.
        /// </summary>
        public Test050401DetailEntry3()
        {
            this.D7List = new List<Entry.TestBase.Test04.Test050401DetailD7>();
        }

        public void AddNewRowD7()
        {
            // A fourth row is refused silently, with no message and no refresh.
            if (this.D7List.Count >= 3)
            {
                return;
            }
            // The new row receives the RefreshData delegate this entry holds at that moment.
            // Reassigning RefreshData later does not reach rows already in the list, since each
            // row keeps its own reference.
            Entry.TestBase.Test04.Test050401DetailD7 item = new Entry.TestBase.Test04.Test050401DetailD7 {
                RefreshData = this.RefreshData
            };
            this.D7List.Add(item);
            // The refresh runs only after the row is in the list, so the callback sees the new
            // count.
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// The try block is empty, so no property change on this entry produces a calculated value.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
            }
            catch (Exception exception)
            {
                Utlity.LogManage.GetInstance().WriteError(exception.Message + "\n" + exception.StackTrace);
                throw exception;
            }
        }

        /// <summary>
        /// Each P-prefixed and plain pair shares one field, so a value written through either name
        /// reads back through both, and no setter in this class notifies.
        /// </summary>
        public decimal? PWaterCementRatio
        {
            get
            {
                return this._watercementratio;
            }
            set
            {
                this._watercementratio = value;
            }
        }

        public decimal? PCement
        {
            get
            {
                return this._cement;
            }
            set
            {
                this._cement = value;
            }
        }

        public decimal? PCoarseAggr
        {
            get
            {
                return this._coarseaggr;
            }
            set
            {
                this._coarseaggr = value;
            }
        }

        public decimal? PFineAggr
        {
            get
            {
                return this._fineaggr;
            }
            set
            {
                this._fineaggr = value;
            }
        }

        public decimal? PWater
        {
            get
            {
                return this._water;
            }
            set
            {
                this._water = value;
            }
        }

        public decimal? PAdmixture1
        {
            get
            {
                return this._admixture1;
            }
            set
            {
                this._admixture1 = value;
            }
        }

        public decimal? PAdmixture2
        {
            get
            {
                return this._admixture2;
            }
            set
            {
                this._admixture2 = value;
            }
        }

        public decimal? PAdmixture3
        {
            get
            {
                return this._admixture3;
            }
            set
            {
                this._admixture3 = value;
            }
        }

        public decimal? PAdmixture4
        {
            get
            {
                return this._admixture4;
            }
            set
            {
                this._admixture4 = value;
            }
        }

        public decimal? WaterCementRatio
        {
            get
            {
                return this._watercementratio;
            }
            set
            {
                this._watercementratio = value;
            }
        }

        public decimal? Cement
        {
            get
            {
                return this._cement;
            }
            set
            {
                this._cement = value;
            }
        }

        public decimal? CoarseAggr
        {
            get
            {
                return this._coarseaggr;
            }
            set
            {
                this._coarseaggr = value;
            }
        }

        public decimal? FineAggr
        {
            get
            {
                return this._fineaggr;
            }
            set
            {
                this._fineaggr = value;
            }
        }

        public decimal? Water
        {
            get
            {
                return this._water;
            }
            set
            {
                this._water = value;
            }
        }

        public decimal? Admixture1
        {
            get
            {
                return this._admixture1;
            }
            set
            {
                this._admixture1 = value;
            }
        }

        public decimal? Admixture2
        {
            get
            {
                return this._admixture2;
            }
            set
            {
                this._admixture2 = value;
            }
        }

        public decimal? Admixture3
        {
            get
            {
                return this._admixture3;
            }
            set
            {
                this._admixture3 = value;
            }
        }

        

        public decimal? Admixture4
        {
            get
            {
                return this._admixture4;
            }
            set
            {
                this._admixture4 = value;
            }
        }

        /// <summary>
        /// Has no P-prefixed twin, unlike the mix quantities above.
        /// </summary>
        public int? MixPropCode
        {
            get
            {
                return this._mixpropcode;
            }
            set
            {
                this._mixpropcode = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list. Rows placed in a list assigned here are not given
        /// RefreshData by this class, and the three-row check then counts that new list.
        /// </summary>
        public List<Entry.TestBase.Test04.Test050401DetailD7> D7List
        {
            get
            {
                return this.d7List;
            }
            set
            {
                this.d7List = value;
            }
        }

        /// <summary>
        /// A new entry starts with 1 here until a value is assigned.
        /// </summary>
        private int? _mixpropcode = 1;
        private decimal? _watercementratio;
        private decimal? _cement;
        private decimal? _coarseaggr;
        private decimal? _fineaggr;
        private decimal? _water;
        private decimal? _admixture1;
        private decimal? _admixture2;
        private decimal? _admixture3;
        private decimal? _admixture4;
        private List<Test050401DetailD7> d7List;
    }

    /// <summary>
    /// One strength row: plain data with paired accessors and no calculation. AddNewRowD7 supplies
    /// its RefreshData.
    /// </summary>
    [Serializable]
    public class Test050401DetailD7 : BaseEntry
    {
        /// <summary>
        /// Left empty, so a property change on a row derives nothing here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            
        }

        public decimal? PAge
        {
            get
            {
                return this._age;
            }
            set
            {
                this._age = value;
            }
        }

        public decimal? PCmprStrth1
        {
            get
            {
                return this._cmprstrth1;
            }
            set
            {
                this._cmprstrth1 = value;
            }
        }

        public decimal? PCmprStrth2
        {
            get
            {
                return this._cmprstrth2;
            }
            set
            {
                this._cmprstrth2 = value;
            }
        }

        public decimal? PCmprStrth3
        {
            get
            {
                return this._cmprstrth3;
            }
            set
            {
                this._cmprstrth3 = value;
            }
        }

        /// <summary>
        /// Stored as entered; nothing in this class computes it from the three strengths.
        /// </summary>
        public decimal? PAvgCmprStrth
        {
            get
            {
                return this._avgcmprstrth;
            }
            set
            {
                this._avgcmprstrth = value;
            }
        }

        public decimal? PPctOfDesignStrth
        {
            get
            {
                return this._pctofdesignstrth;
            }
            set
            {
                this._pctofdesignstrth = value;
            }
        }

        /// <summary>
        /// LPineCode and LineCode both read and write _linecode, so setting either name changes the
        /// value seen through the other.
        /// </summary>
        public int? LPineCode
        {
            get
            {
                return this._linecode;
            }
            set
            {
                this._linecode = value;
            }
        }

        public int? LineCode
        {
            get
            {
                return this._linecode;
            }
            set
            {
                this._linecode = value;
            }
        }

        public decimal? Age
        {
            get
            {
                return this._age;
            }
            set
            {
                this._age = value;
            }
        }

        public decimal? CmprStrth1
        {
            get
            {
                return this._cmprstrth1;
            }
            set
            {
                this._cmprstrth1 = value;
            }
        }

        public decimal? CmprStrth2
        {
            get
            {
                return this._cmprstrth2;
            }
            set
            {
                this._cmprstrth2 = value;
            }
        }

        public decimal? CmprStrth3
        {
            get
            {
                return this._cmprstrth3;
            }
            set
            {
                this._cmprstrth3 = value;
            }
        }

        public decimal? AvgCmprStrth
        {
            get
            {
                return this._avgcmprstrth;
            }
            set
            {
                this._avgcmprstrth = value;
            }
        }

        public decimal? PctOfDesignStrth
        {
            get
            {
                return this._pctofdesignstrth;
            }
            set
            {
                this._pctofdesignstrth = value;
            }
        }

        private int? _linecode;
        private decimal? _age;
        private decimal? _cmprstrth1;
        private decimal? _cmprstrth2;
        private decimal? _cmprstrth3;
        private decimal? _avgcmprstrth;
        private decimal? _pctofdesignstrth;
    }
}
