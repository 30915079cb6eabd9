/*
 * Computes a percentage for each of five weighings of a sample in a box, from the box alone, the
 * box with sample before drying and the box with sample after drying. It also computes the average
 * of whichever percentages are present. Plain Model properties and notifying P properties share
 * the same private fields. In OnValueChangedCals, a change to any of a test's three masses
 * recomputes that test's wRock through CalRock and GetwRock, then recomputes the average over all
 * five. The wRock values and the average are written through P setters whose names match no
 * branch, so the calculation stops there.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test03
{
    [System.Serializable]
    public class Test030301DetailEntry : BaseEntry
    {
        #region Model
        /// <summary>
        /// Every field from here backs both a Model property and a P property; TestData1ID and
        /// TestSerialID have only the Model form, so setting them never calls OnPropertyChanged.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        private decimal? _mbox1;
        private decimal? _mboxbeforedrysmpl1;
        private decimal? _mboxafterdrysmpl1;
        private decimal? _wrock1;
        private decimal? _mbox2;
        private decimal? _mboxbeforedrysmpl2;
        private decimal? _mboxafterdrysmpl2;
        private decimal? _wrock2;
        private decimal? _mbox3;
        private decimal? _mboxbeforedrysmpl3;
        private decimal? _mboxafterdrysmpl3;
        private decimal? _wrock3;
        private decimal? _mbox4;
        private decimal? _mboxbeforedrysmpl4;
        private decimal? _mboxafterdrysmpl4;
        private decimal? _wrock4;
        private decimal? _mbox5;
        private decimal? _mboxbeforedrysmpl5;
        private decimal? _mboxafterdrysmpl5;
        private decimal? _wrock5;
        /// <summary>
        /// Holds the mean of the wRock values that are not null, rounded to one decimal, or null
        /// when all five are missing.
        /// </summary>
        private decimal? _wrockavg;
        public int TestData1ID
        {
            set { _testdata1id = value; }
            get { return _testdata1id; }
        }
        /// <summary>
        /// 试样编号
        /// </summary>
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// Model setters store values without calling OnPropertyChanged; the calculations read
        /// through these plain getters, which return the same fields the P properties write.
        /// </summary>
        public decimal? mBox1
        {
            set { _mbox1 = value; }
            get { return _mbox1; }
        }
        public decimal? mBoxBeforeDrySmpl1
        {
            set { _mboxbeforedrysmpl1 = value; }
            get { return _mboxbeforedrysmpl1; }
        }
        public decimal? mBoxAfterDrySmpl1
        {
            set { _mboxafterdrysmpl1 = value; }
            get { return _mboxafterdrysmpl1; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? wRock1
        {
            set { _wrock1 = value; }
            get { return _wrock1; }
        }
        public decimal? mBox2
        {
            set { _mbox2 = value; }
            get { return _mbox2; }
        }
        public decimal? mBoxBeforeDrySmpl2
        {
            set { _mboxbeforedrysmpl2 = value; }
            get { return _mboxbeforedrysmpl2; }
        }
        public decimal? mBoxAfterDrySmpl2
        {
            set { _mboxafterdrysmpl2 = value; }
            get { return _mboxafterdrysmpl2; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? wRock2
        {
            set { _wrock2 = value; }
            get { return _wrock2; }
        }
        public decimal? mBox3
        {
            set { _mbox3 = value; }
            get { return _mbox3; }
        }
        public decimal? mBoxBeforeDrySmpl3
        {
            set { _mboxbeforedrysmpl3 = value; }
            get { return _mboxbeforedrysmpl3; }
        }
        public decimal? mBoxAfterDrySmpl3
        {
            set { _mboxafterdrysmpl3 = value; }
            get { return _mboxafterdrysmpl3; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? wRock3
        {
            set { _wrock3 = value; }
            get { return _wrock3; }
        }
        public decimal? mBox4
        {
            set { _mbox4 = value; }
            get { return _mbox4; }
        }
        public decimal? mBoxBeforeDrySmpl4
        {
            set { _mboxbeforedrysmpl4 = value; }
            get { return _mboxbeforedrysmpl4; }
        }
        public decimal? mBoxAfterDrySmpl4
        {
            set { _mboxafterdrysmpl4 = value; }
            get { return _mboxafterdrysmpl4; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? wRock4
        {
            set { _wrock4 = value; }
            get { return _wrock4; }
        }

        public decimal? mBox5
        {
            set { _mbox5 = value; }
            get { return _mbox5; }
        }
        public decimal? mBoxBeforeDrySmpl5
        {
            set { _mboxbeforedrysmpl5 = value; }
            get { return _mboxbeforedrysmpl5; }
        }
        public decimal? mBoxAfterDrySmpl5
        {
            set { _mboxafterdrysmpl5 = value; }
            get { return _mboxafterdrysmpl5; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? wRock5
        {
            set { _wrock5 = value; }
            get { return _wrock5; }
        }
        /// <summary>
        /// 岩活小石平均
        /// </summary>
        public decimal? wRockAvg
        {
            set { _wrockavg = value; }
            get { return _wrockavg; }
        }


        #endregion Model

        #region PModel

        /// <summary>
        /// The names of the three mass setters of each test are the ones OnValueChangedCals
        /// handles.
        /// </summary>
        public decimal? PmBox1
        {
            set { _mbox1 = value; OnPropertyChanged("PmBox1"); }
            get { return _mbox1; }
        }
        public decimal? PmBoxBeforeDrySmpl1
        {
            set { _mboxbeforedrysmpl1 = value; OnPropertyChanged("PmBoxBeforeDrySmpl1"); }
            get { return _mboxbeforedrysmpl1; }
        }
        public decimal? PmBoxAfterDrySmpl1
        {
            set { _mboxafterdrysmpl1 = value; OnPropertyChanged("PmBoxAfterDrySmpl1"); }
            get { return _mboxafterdrysmpl1; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? PwRock1
        {
            // This setter stores CalRock's result, and its notification name "PwRock1" matches no
            // branch of this override.
            set { _wrock1 = value; OnPropertyChanged("PwRock1"); }
            get { return _wrock1; }
        }
        public decimal? PmBox2
        {
            set { _mbox2 = value; OnPropertyChanged("PmBox2"); }
            get { return _mbox2; }
        }
        public decimal? PmBoxBeforeDrySmpl2
        {
            set { _mboxbeforedrysmpl2 = value; OnPropertyChanged("PmBoxBeforeDrySmpl2"); }
            get { return _mboxbeforedrysmpl2; }
        }
        public decimal? PmBoxAfterDrySmpl2
        {
            set { _mboxafterdrysmpl2 = value; OnPropertyChanged("PmBoxAfterDrySmpl2"); }
            get { return _mboxafterdrysmpl2; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? PwRock2
        {
            set { _wrock2 = value; OnPropertyChanged("PwRock2"); }
            get { return _wrock2; }
        }
        public decimal? PmBox3
        {
            set { _mbox3 = value; OnPropertyChanged("PmBox3"); }
            get { return _mbox3; }
        }
        public decimal? PmBoxBeforeDrySmpl3
        {
            set { _mboxbeforedrysmpl3 = value; OnPropertyChanged("PmBoxBeforeDrySmpl3"); }
            get { return _mboxbeforedrysmpl3; }
        }
        public decimal? PmBoxAfterDrySmpl3
        {
            set { _mboxafterdrysmpl3 = value; OnPropertyChanged("PmBoxAfterDrySmpl3"); }
            get { return _mboxafterdrysmpl3; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? PwRock3
        {
            set { _wrock3 = value; OnPropertyChanged("PwRock3"); }
            get { return _wrock3; }
        }
        public decimal? PmBox4
        {
            set { _mbox4 = value; OnPropertyChanged("PmBox4"); }
            get { return _mbox4; }
        }
        public decimal? PmBoxBeforeDrySmpl4
        {
            set { _mboxbeforedrysmpl4 = value; OnPropertyChanged("PmBoxBeforeDrySmpl4"); }
            get { return _mboxbeforedrysmpl4; }
        }
        public decimal? PmBoxAfterDrySmpl4
        {
            set { _mboxafterdrysmpl4 = value; OnPropertyChanged("PmBoxAfterDrySmpl4"); }
            get { return _mboxafterdrysmpl4; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? PwRock4
        {
            set { _wrock4 = value; OnPropertyChanged("PwRock4"); }
            get { return _wrock4; }
        }

        public decimal? PmBox5
        {
            set { _mbox5 = value; OnPropertyChanged("PmBox5"); }
            get { return _mbox5; }
        }
        public decimal? PmBoxBeforeDrySmpl5
        {
            set { _mboxbeforedrysmpl5 = value; OnPropertyChanged("PmBoxBeforeDrySmpl5"); }
            get { return _mboxbeforedrysmpl5; }
        }
        public decimal? PmBoxAfterDrySmpl5
        {
            set { _mboxafterdrysmpl5 = value; OnPropertyChanged("PmBoxAfterDrySmpl5"); }
            get { return _mboxafterdrysmpl5; }
        }
        /// <summary>
        /// 岩活小石
        /// </summary>
        public decimal? PwRock5
        {
            set { _wrock5 = value; OnPropertyChanged("PwRock5"); }
            get { return _wrock5; }
        }
        /// <summary>
        /// 岩活小石平均
        /// </summary>
        public decimal? PwRockAvg
        {
            // This setter raises a change notification like the other P properties; OnValueChangedCals
            // ignores it, so writing the average never triggers further calculation.
            set { _wrockavg = value; OnPropertyChanged("PwRockAvg"); }
            get { return _wrockavg; }
        }


        #endregion PModel

        #region 自动计算
        /// <summary>
        /// 值改变时连带计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base implementation runs first for every name, before any of this class's
                // branches.
                base.OnValueChangedCals(propertyName);
                // Each test's branch recomputes only that test's wRock, then the average over all
                // five, and returns; a name matching no branch does nothing further here.
                if (propertyName == "PmBox1" || propertyName == "PmBoxBeforeDrySmpl1" ||
                    propertyName == "PmBoxAfterDrySmpl1")
                {
                    // This must come before AutowRockAvg, which reads wRock1 back from the field
                    // that this call has just written.
                    AutowRock1();
                    AutowRockAvg();
                    return;
                }
                if (propertyName == "PmBox2" || propertyName == "PmBoxBeforeDrySmpl2" ||
                    propertyName == "PmBoxAfterDrySmpl2")
                {
                    AutowRock2();
                    AutowRockAvg();
                    return;
                }
                if (propertyName == "PmBox3" || propertyName == "PmBoxBeforeDrySmpl3" ||
                    propertyName == "PmBoxAfterDrySmpl3")
                {
                    AutowRock3();
                    AutowRockAvg();
                    return;
                }
                if (propertyName == "PmBox4" || propertyName == "PmBoxBeforeDrySmpl4" ||
                    propertyName == "PmBoxAfterDrySmpl4")
                {
                    AutowRock4();
                    AutowRockAvg();
                    return;
                }
                if (propertyName == "PmBox5" || propertyName == "PmBoxBeforeDrySmpl5" ||
                    propertyName == "PmBoxAfterDrySmpl5")
                {
                    AutowRock5();
                    AutowRockAvg();
                    return;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged, then the exception is thrown on to the
                // caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// 计算岩活小石平均
        /// </summary>
        private void AutowRockAvg()
        {
            // The plain getters return the values just stored by the PwRock setters, so the
            // average already includes the test recomputed in this call.
            List<decimal?> wRocks = new List<decimal?>() { this.wRock1, this.wRock2, this.wRock3, this.wRock4, this.wRock5 };
            int coutn = 0;
            // total starts at 0 rather than null, so total.Value below cannot fail.
            decimal? total = 0;
            // Missing tests are skipped, so the average counts only the tests that have a value.
            // Example: 10.0 and 12.0 with three nulls give total 22.0, count 2 and average 11.0.
            foreach (var data in wRocks)
            {
                if (!data.HasValue) continue;
                total += data.Value;
                coutn++;
            }
            // When no test has a value the average is cleared instead of being divided by zero. Both
            // the cleared and the rounded value go through PwRockAvg, which notifies.
            if (coutn == 0)
            {
                PwRockAvg = null;
                return;
            }
            // Rounded to one decimal like each test value; for example 10.0, 11.0 and 12.5 give
            // 33.5 / 3 before rounding.
            PwRockAvg = DataConvert.RoundNumeric((total.Value / coutn), 1);
        }

        /// <summary>
        /// Returns null when any mass is missing, or when the after-dry mass equals the box mass,
        /// which would make GetwRock divide by zero. Otherwise returns the percentage rounded to
        /// one decimal by DataConvert.RoundNumeric.
        /// </summary>
        private decimal? CalRock(decimal? mBox, decimal? mBoxBeforeDrySmpl, decimal? mBoxAfterDrySmpl)
        {
            if (!mBox.HasValue || !mBoxBeforeDrySmpl.HasValue || !mBoxAfterDrySmpl.HasValue || mBoxAfterDrySmpl == mBox)
                return null;
            // Example: box 40, before 150 and after 140 give (150 - 140) * 100 / (140 - 40) =
            // 10.0.
            return DataConvert.RoundNumeric(GetwRock(mBox.Value, mBoxBeforeDrySmpl.Value, mBoxAfterDrySmpl.Value), 1);
        }

        /// <summary>
        /// 岩活小石
        /// </summary>
        private void AutowRock1()
        {
            // A null from CalRock is stored as well, so a test whose inputs become incomplete
            // loses its previous result.
            PwRock1 = CalRock(mBox1, mBoxBeforeDrySmpl1, mBoxAfterDrySmpl1);
        }

        /// <summary>
        /// Works like AutowRock1, on the second test's three masses.
        /// </summary>
        private void AutowRock2()
        {
            PwRock2 = CalRock(mBox2, mBoxBeforeDrySmpl2, mBoxAfterDrySmpl2);
        }

        /// <summary>
        /// Works like AutowRock1, on the third test's three masses.
        /// </summary>
        private void AutowRock3()
        {
            PwRock3 = CalRock(mBox3, mBoxBeforeDrySmpl3, mBoxAfterDrySmpl3);
        }

        /// <summary>
        /// Works like AutowRock1, on the fourth test's three masses.
        /// </summary>
        private void AutowRock4()
        {
            PwRock4 = CalRock(mBox4, mBoxBeforeDrySmpl4, mBoxAfterDrySmpl4);
        }

        /// <summary>
        /// Works like AutowRock1, on the fifth test's three masses.
        /// </summary>
        private void AutowRock5()
        {
            PwRock5 = CalRock(mBox5, mBoxBeforeDrySmpl5, mBoxAfterDrySmpl5);
        }


        /// <summary>
        /// 岩活小石
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetwRock = new Func<decimal, decimal, decimal, decimal>((mBox, mBoxBefore, mBoxAfter) =>
            {
                // Gives the mass lost between before and after drying as a percentage of after-dry
                // mass minus box mass. The arguments come in the order box, before, after, as
                // CalRock passes them.
                return (mBoxBefore - mBoxAfter) * 100 / (mBoxAfter - mBox);
            });

        #endregion 自动计算
    }
}
