/*
 * Holds one row of a grading table: a DetailEntryKey of three text columns plus fifteen numbered
 * groups, each pairing SieveHoleSize n with MaxPass n and MinPass n. Every value is a nullable
 * decimal, so an unfilled cell stays null instead of 0. No setter raises a change notification or
 * runs a calculation, so code that edits these values must refresh any bound view itself. The
 * constructor creates the key, so key.Col1 through key.Col3 can be read without a null check
 * unless key is later set to null.
 */
using System;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class AggrGradDetailEntry : BaseEntry
    {
        /// <summary>
        /// Creating the key here means a new row never starts with a null key; its three columns
        /// start as null strings.
        /// </summary>
        public AggrGradDetailEntry()
        {
            key = new DetailEntryKey();
        }


        /// <summary>
        /// Backing field for key; it becomes null only when a caller assigns null through the
        /// property.
        /// </summary>
        private DetailEntryKey _key;

        /// <summary>
        /// Settable, so a caller can replace the key after construction, and the constructor's
        /// guarantee holds only until then.
        /// </summary>
        public DetailEntryKey key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Group 1 of 15. The number in each name is the group index, so SieveHoleSize1, MaxPass1
        /// and MinPass1 belong together, and the same pattern runs unchanged through group 15. Code
        /// that walks the groups must address names or cases for indices 1 to 15, because there is
        /// no collection. These setters enforce no order between MinPass n and MaxPass n, or
        /// between the sizes of different groups.
        /// </summary>
        private Decimal? _sieveholesize1;
        public Decimal? SieveHoleSize1
        {
            get { return _sieveholesize1; }
            // The setter only stores the value; it calls neither OnPropertyChanged nor
            // OnValueChangedCals, so a change here starts no recalculation.
            set
            {
                _sieveholesize1 = value;
            }
        }
        private Decimal? _maxpass1;
        public Decimal? MaxPass1
        {
            get { return _maxpass1; }
            set
            {
                _maxpass1 = value;
            }
        }
        private Decimal? _minpass1;
        public Decimal? MinPass1
        {
            get { return _minpass1; }
            set
            {
                _minpass1 = value;
            }
        }

        private Decimal? _sieveholesize2;
        public Decimal? SieveHoleSize2
        {
            get { return _sieveholesize2; }
            set
            {
                _sieveholesize2 = value;
            }
        }
        private Decimal? _maxpass2;
        public Decimal? MaxPass2
        {
            get { return _maxpass2; }
            set
            {
                _maxpass2 = value;
            }
        }
        private Decimal? _minpass2;
        public Decimal? MinPass2
        {
            get { return _minpass2; }
            set
            {
                _minpass2 = value;
            }
        }

        private Decimal? _sieveholesize3;
        public Decimal? SieveHoleSize3
        {
            get { return _sieveholesize3; }
            set
            {
                _sieveholesize3 = value;
            }
        }
        private Decimal? _maxpass3;
        public Decimal? MaxPass3
        {
            get { return _maxpass3; }
            set
            {
                _maxpass3 = value;
            }
        }
        private Decimal? _minpass3;
        public Decimal? MinPass3
        {
            get { return _minpass3; }
            set
            {
                _minpass3 = value;
            }
        }

        private Decimal? _sieveholesize4;
        public Decimal? SieveHoleSize4
        {
            get { return _sieveholesize4; }
            set
            {
                _sieveholesize4 = value;
            }
        }
        private Decimal? _maxpass4;
        public Decimal? MaxPass4
        {
            get { return _maxpass4; }
            set
            {
                _maxpass4 = value;
            }
        }
        private Decimal? _minpass4;
        public Decimal? MinPass4
        {
            get { return _minpass4; }
            set
            {
                _minpass4 = value;
            }
        }

        private Decimal? _sieveholesize5;
        public Decimal? SieveHoleSize5
        {
            get { return _sieveholesize5; }
            set
            {
                _sieveholesize5 = value;
            }
        }
        private Decimal? _maxpass5;
        public Decimal? MaxPass5
        {
            get { return _maxpass5; }
            set
            {
                _maxpass5 = value;
            }
        }
        private Decimal? _minpass5;
        public Decimal? MinPass5
        {
            get { return _minpass5; }
            set
            {
                _minpass5 = value;
            }
        }

        private Decimal? _sieveholesize6;
        public Decimal? SieveHoleSize6
        {
            get { return _sieveholesize6; }
            set
            {
                _sieveholesize6 = value;
            }
        }
        private Decimal? _maxpass6;
        public Decimal? MaxPass6
        {
            get { return _maxpass6; }
            set
            {
                _maxpass6 = value;
            }
        }
        private Decimal? _minpass6;
        public Decimal? MinPass6
        {
            get { return _minpass6; }
            set
            {
                _minpass6 = value;
            }
        }


        private Decimal? _sieveholesize7;
        public Decimal? SieveHoleSize7
        {
            get { return _sieveholesize7; }
            set
            {
                _sieveholesize7 = value;
            }
        }
        private Decimal? _maxpass7;
        public Decimal? MaxPass7
        {
            get { return _maxpass7; }
            set
            {
                _maxpass7 = value;
            }
        }
        private Decimal? _minpass7;
        public Decimal? MinPass7
        {
            get { return _minpass7; }
            set
            {
                _minpass7 = value;
            }
        }

        private Decimal? _sieveholesize8;
        public Decimal? SieveHoleSize8
        {
            get { return _sieveholesize8; }
            set
            {
                _sieveholesize8 = value;
            }
        }
        private Decimal? _maxpass8;
        public Decimal? MaxPass8
        {
            get { return _maxpass8; }
            set
            {
                _maxpass8 = value;
            }
        }
        private Decimal? _minpass8;
        public Decimal? MinPass8
        {
            get { return _minpass8; }
            set
            {
                _minpass8 = value;
            }
        }


        private Decimal? _sieveholesize9;
        public Decimal? SieveHoleSize9
        {
            get { return _sieveholesize9; }
            set
            {
                _sieveholesize9 = value;
            }
        }
        private Decimal? _maxpass9;
        public Decimal? MaxPass9
        {
            get { return _maxpass9; }
            set
            {
                _maxpass9 = value;
            }
        }
        private Decimal? _minpass9;
        public Decimal? MinPass9
        {
            get { return _minpass9; }
            set
            {
                _minpass9 = value;
            }
        }

        private Decimal? _sieveholesize10;
        public Decimal? SieveHoleSize10
        {
            get { return _sieveholesize10; }
            set
            {
                _sieveholesize10 = value;
            }
        }
        private Decimal? _maxpass10;
        public Decimal? MaxPass10
        {
            get { return _maxpass10; }
            set
            {
                _maxpass10 = value;
            }
        }
        private Decimal? _minpass10;
        public Decimal? MinPass10
        {
            get { return _minpass10; }
            set
            {
                _minpass10 = value;
            }
        }


        private Decimal? _sieveholesize11;
        public Decimal? SieveHoleSize11
        {
            get { return _sieveholesize11; }
            set
            {
                _sieveholesize11 = value;
            }
        }
        private Decimal? _maxpass11;
        public Decimal? MaxPass11
        {
            get { return _maxpass11; }
            set
            {
                _maxpass11 = value;
            }
        }
        private Decimal? _minpass11;
        public Decimal? MinPass11
        {
            get { return _minpass11; }
            set
            {
                _minpass11 = value;
            }
        }

        private Decimal? _sieveholesize12;
        public Decimal? SieveHoleSize12
        {
            get { return _sieveholesize12; }
            set
            {
                _sieveholesize12 = value;
            }
        }
        private Decimal? _maxpass12;
        public Decimal? MaxPass12
        {
            get { return _maxpass12; }
            set
            {
                _maxpass12 = value;
            }
        }
        private Decimal? _minpass12;
        public Decimal? MinPass12
        {
            get { return _minpass12; }
            set
            {
                _minpass12 = value;
            }
        }


        private Decimal? _sieveholesize13;
        public Decimal? SieveHoleSize13
        {
            get { return _sieveholesize13; }
            set
            {
                _sieveholesize13 = value;
            }
        }
        private Decimal? _maxpass13;
        public Decimal? MaxPass13
        {
            get { return _maxpass13; }
            set
            {
                _maxpass13 = value;
            }
        }
        private Decimal? _minpass13;
        public Decimal? MinPass13
        {
            get { return _minpass13; }
            set
            {
                _minpass13 = value;
            }
        }

        private Decimal? _sieveholesize14;
        public Decimal? SieveHoleSize14
        {
            get { return _sieveholesize14; }
            set
            {
                _sieveholesize14 = value;
            }
        }
        private Decimal? _maxpass14;
        public Decimal? MaxPass14
        {
            get { return _maxpass14; }
            set
            {
                _maxpass14 = value;
            }
        }
        private Decimal? _minpass14;
        public Decimal? MinPass14
        {
            get { return _minpass14; }
            set
            {
                _minpass14 = value;
            }
        }


        /// <summary>
        /// Group 15 is the last. A sixteenth group would need a new field and property triple here,
        /// since the groups are separate members.
        /// </summary>
        private Decimal? _sieveholesize15;
        public Decimal? SieveHoleSize15
        {
            get { return _sieveholesize15; }
            set
            {
                _sieveholesize15 = value;
            }
        }
        private Decimal? _maxpass15;
        public Decimal? MaxPass15
        {
            get { return _maxpass15; }
            set
            {
                _maxpass15 = value;
            }
        }
        private Decimal? _minpass15;
        public Decimal? MinPass15
        {
            get { return _minpass15; }
            set
            {
                _minpass15 = value;
            }
        }
    }

    /// <summary>
    /// Three free-text columns that form the key of an AggrGradDetailEntry. All three start null
    /// and, like the grading values, change without notification.
    /// </summary>
    [Serializable]
    public class DetailEntryKey : BaseEntry
    {

        private string col1;

        public string Col1
        {
            get { return col1; }
            set { col1 = value; }
        }

        private string col2;

        public string Col2
        {
            get { return col2; }
            set { col2 = value; }
        }

        private string col3;

        public string Col3
        {
            get { return col3; }
            set { col3 = value; }
        }
    }
}
