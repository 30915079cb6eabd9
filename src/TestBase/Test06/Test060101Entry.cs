/*
 * Holds one test's results as scalar values plus eleven detail lists, which start empty and grow
 * through the AddNewRow methods. Each scalar has a plain property and a P-prefixed property that
 * also raises a change notification. Rows added to lists 6 to 11 receive SetValue as their
 * callback. SetValue takes a property name, recomputes the derived totals from the first row of
 * those lists and then calls RefreshData. OnValueChangedCals handles changes on the entry itself:
 * it passes the PIsContain flag to the column callback and to list-2 rows, and derives PNaKEqui
 * and PNaK from the two equivalent totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test06
{
    [Serializable]
    public class Test060101Entry : BaseEntry
    {
        #region 成员变量



        public const int DETAIL_COUNT = 1;
        public const int DETAIL1_COUNT = 3;
        public const int DETAIL2_COUNT = 3;
        /// <summary>
        /// NonSerialized leaves this delegate out when the entry is serialized, so after
        /// deserialization it is null. OnValueChangedCals checks for null before calling it.
        /// </summary>
        [NonSerialized]
        public Action<bool> SetColumns = null;

        private string _testserialid;
        private string _ph_method;
        private decimal? _ph;
        private decimal? _negativeionequi;
        private decimal? _negativeion;
        private decimal? _mgequi;
        private decimal? _mg;
        private decimal? _positiveionequi;
        private decimal? _positiveion;
        private decimal? _nakequi;
        private decimal? _nak;
        /// <summary>
        /// Eleven detail lists, each created empty by the constructor. SetValue reads only index 0
        /// of lists 6 to 11.
        /// </summary>
        private List<Test060101DetailEntry1> detailEntry1;
        private List<Test060101DetailEntry2> detailEntry2;
        private List<Test060101DetailEntry3> detailEntry3;
        private List<Test060101DetailEntry4> detailEntry4;
        private List<Test060101DetailEntry5> detailEntry5;
        private List<Test060101DetailEntry6> detailEntry6;
        private List<Test060101DetailEntry7> detailEntry7;
        private List<Test060101DetailEntry8> detailEntry8;
        private List<Test060101DetailEntry9> detailEntry9;
        private List<Test060101DetailEntry10> detailEntry10;
        private List<Test060101DetailEntry11> detailEntry11;
        #endregion

        #region 属性
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }

            set
            {
                _testserialid = value;
            }
        }
        /// <summary>
        /// Backed by _iscontain, which is declared further down with a default of false. AddNewRow2
        /// copies this value into each new row.
        /// </summary>
        public bool IsContain
        {
            get
            {
                return _iscontain;
            }

            set
            {
                _iscontain = value;
            }
        }
        public string pH_Method
        {
            get
            {
                return _ph_method;
            }

            set
            {
                _ph_method = value;
            }
        }
        public decimal? pH
        {
            get
            {
                return _ph;
            }

            set
            {
                _ph = value;
            }
        }
        public decimal? NegativeIonEqui
        {
            get
            {
                return _negativeionequi;
            }

            set
            {
                _negativeionequi = value;
            }
        }
        public decimal? NegativeIon
        {
            get
            {
                return _negativeion;
            }

            set
            {
                _negativeion = value;
            }
        }
        public decimal? MgEqui
        {
            get
            {
                return _mgequi;
            }

            set
            {
                _mgequi = value;
            }
        }
        public decimal? Mg
        {
            get
            {
                return _mg;
            }

            set
            {
                _mg = value;
            }
        }
        public decimal? PositiveIonEqui
        {
            get
            {
                return _positiveionequi;
            }

            set
            {
                _positiveionequi = value;
            }
        }
        public decimal? PositiveIon
        {
            get
            {
                return _positiveion;
            }

            set
            {
                _positiveion = value;
            }
        }
        public decimal? NaKEqui
        {
            get
            {
                return _nakequi;
            }

            set
            {
                _nakequi = value;
            }
        }
        public decimal? NaK
        {
            get
            {
                return _nak;
            }

            set
            {
                _nak = value;
            }
        }


        /// <summary>
        /// The P-prefixed properties share the backing fields of the plain ones. Every set raises
        /// OnPropertyChanged under the property's own name, even when the value has not changed.
        /// The calculation code in this class writes only through these.
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                OnPropertyChanged("PTestSerialID");
            }
        }
        /// <summary>
        /// Raises the notification under "PIsContain", the same name that OnValueChangedCals checks
        /// to update the columns and the list-2 rows.
        /// </summary>
        public bool PIsContain
        {
            get { return _iscontain; }
            set
            {
                _iscontain = value;
                OnPropertyChanged("PIsContain");
            }
        }
        public string PpH_Method
        {
            get { return _ph_method; }
            set
            {
                _ph_method = value;
                OnPropertyChanged("PpH_Method");
            }
        }
        public decimal? PpH
        {
            get { return _ph; }
            set
            {
                _ph = value;
                OnPropertyChanged("PpH");
            }
        }
        public decimal? PNegativeIonEqui
        {
            get { return _negativeionequi; }
            set
            {
                _negativeionequi = value;
                OnPropertyChanged("PNegativeIonEqui");
            }
        }
        public decimal? PNegativeIon
        {
            get { return _negativeion; }
            set
            {
                _negativeion = value;
                OnPropertyChanged("PNegativeIon");
            }
        }
        public decimal? PMgEqui
        {
            get { return _mgequi; }
            set
            {
                _mgequi = value;
                OnPropertyChanged("PMgEqui");
            }
        }
        public decimal? PMg
        {
            get { return _mg; }
            set
            {
                _mg = value;
                OnPropertyChanged("PMg");
            }
        }
        public decimal? PPositiveIonEqui
        {
            get { return _positiveionequi; }
            set
            {
                _positiveionequi = value;
                OnPropertyChanged("PPositiveIonEqui");
            }
        }
        public decimal? PPositiveIon
        {
            get { return _positiveion; }
            set
            {
                _positiveion = value;
                OnPropertyChanged("PPositiveIon");
            }
        }
        public decimal? PNaKEqui
        {
            get { return _nakequi; }
            set
            {
                _nakequi = value;
                OnPropertyChanged("PNaKEqui");
            }
        }
        public decimal? PNaK
        {
            get { return _nak; }
            set
            {
                _nak = value;
                OnPropertyChanged("PNaK");
            }
        }

        /// <summary>
        /// The list properties return the stored lists themselves, so callers that add or remove
        /// rows change this entry directly.
        /// </summary>
        public List<Test060101DetailEntry1> DetailEntry1
        {
            get
            {
                return detailEntry1;
            }

            set
            {
                detailEntry1 = value;
            }
        }
        public List<Test060101DetailEntry2> DetailEntry2
        {
            get
            {
                return detailEntry2;
            }

            set
            {
                detailEntry2 = value;
            }
        }
        public List<Test060101DetailEntry3> DetailEntry3
        {
            get
            {
                return detailEntry3;
            }

            set
            {
                detailEntry3 = value;
            }
        }
        public List<Test060101DetailEntry4> DetailEntry4
        {
            get
            {
                return detailEntry4;
            }

            set
            {
                detailEntry4 = value;
            }
        }
        public List<Test060101DetailEntry5> DetailEntry5
        {
            get
            {
                return detailEntry5;
            }

            set
            {
                detailEntry5 = value;
            }
        }
        public List<Test060101DetailEntry6> DetailEntry6
        {
            get
            {
                return detailEntry6;
            }

            set
            {
                detailEntry6 = value;
            }
        }
        public List<Test060101DetailEntry7> DetailEntry7
        {
            get
            {
                return detailEntry7;
            }

            set
            {
                detailEntry7 = value;
            }
        }
        public List<Test060101DetailEntry8> DetailEntry8
        {
            get
            {
                return detailEntry8;
            }

            set
            {
                detailEntry8 = value;
            }
        }
        public List<Test060101DetailEntry9> DetailEntry9
        {
            get
            {
                return detailEntry9;
            }

            set
            {
                detailEntry9 = value;
            }
        }
        public List<Test060101DetailEntry10> DetailEntry10
        {
            get
            {
                return detailEntry10;
            }

            set
            {
                detailEntry10 = value;
            }
        }
        public List<Test060101DetailEntry11> DetailEntry11
        {
            get
            {
                return detailEntry11;
            }

            set
            {
                detailEntry11 = value;
            }
        }
        #endregion

        /// <summary>
        /// Arithmetic shared by SetValue and OnValueChangedCals. Each equivalent is the difference
        /// of two totals, and each paired value is that equivalent times a fixed factor: 12.16 in
        /// GetMg and 23 in GetNaK. For example, GetMg(1.5) = 1.5 * 12.16 = 18.24.
        /// </summary>
        Func<decimal, decimal, decimal> GetMgEqui = (arg1, arg2) => arg1 - arg2;
        Func<decimal, decimal> GetMg = (arg1) => arg1 * (decimal)12.16;
        Func<decimal, decimal, decimal> GetNaKEqui = (arg1, arg2) => arg1 - arg2;
        Func<decimal, decimal> GetNaK = (arg1) => arg1 * 23;

        /// <summary>
        /// Creates all eleven lists empty, so neither the AddNewRow methods nor SetValue meet a
        /// null list after construction. SetValue still needs rows to be present.
        /// </summary>
        public Test060101Entry()
        {
            detailEntry1 = new List<Test060101DetailEntry1>();
            detailEntry2 = new List<Test060101DetailEntry2>();
            detailEntry3 = new List<Test060101DetailEntry3>();
            detailEntry4 = new List<Test060101DetailEntry4>();
            detailEntry5 = new List<Test060101DetailEntry5>();
            detailEntry6 = new List<Test060101DetailEntry6>();
            detailEntry7 = new List<Test060101DetailEntry7>();
            detailEntry8 = new List<Test060101DetailEntry8>();
            detailEntry9 = new List<Test060101DetailEntry9>();
            detailEntry10 = new List<Test060101DetailEntry10>();
            detailEntry11 = new List<Test060101DetailEntry11>();

        }

        /// <summary>
        /// Chains to the parameterless constructor, then stores the column and refresh callbacks.
        /// Either may be null, since every call site in this class checks before calling.
        /// </summary>
        public Test060101Entry(Action<bool> setColumns, Action refreshData) : this()
        {
            SetColumns = setColumns;
            RefreshData = refreshData;
        }

        /// <summary>
        /// Backing field for IsContain and PIsContain; it stays false until set.
        /// </summary>
        bool _iscontain = false;

        /// <summary>
        /// 自动计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs first, before any of this entry's own derived values are
                // touched.
                base.OnValueChangedCals(propertyName);

                // A change of the flag goes to the column callback and is copied onto every
                // existing row of DetailEntry2. Rows added later take the flag from AddNewRow2
                // instead.
                if (propertyName == "PIsContain")
                {
                    if (SetColumns != null)
                    {
                        SetColumns(PIsContain);
                    }
                    foreach (var item in DetailEntry2)
                    {
                        item.PIsContain = PIsContain;
                    }
                }

                // The NaK pair depends on both equivalent totals, so a change to either one
                // recomputes both values.
                if (propertyName == "PNegativeIonEqui" || propertyName == "PPositiveIonEqui")
                {
                    // Both totals are required. If either is null, the two derived values are
                    // cleared together instead of being computed from partial data.
                    if (PNegativeIonEqui != null && PPositiveIonEqui != null)
                    {

                        // Subtracts the positive total from the negative one and rounds to four
                        // places; PNaK is then taken from that rounded value. For example, 5.2 and
                        // 3.1 give PNaKEqui 2.1 and PNaK 2.1 * 23 = 48.3.
                        PNaKEqui = DataConvert.RoundNumeric(GetNaKEqui(PNegativeIonEqui.Value, PPositiveIonEqui.Value), 4);
                        PNaK = DataConvert.RoundNumeric(GetNaK(PNaKEqui.Value), 4);

                    }
                    else
                    {
                        PNaKEqui = null;
                        PNaK = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is written to the log with its message and stack trace, then thrown
                // on to the caller, so the calculation still stops.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 数值联动
        /// </summary>
        /// <param name="propertyName"></param>
        public void SetValue(string propertyName)
        {
            #region 粉色区
            // Rows of lists 6 to 11 call this with the name of their changed property. Each branch
            // reads row 0 of the lists it uses, so those lists must already hold a row or the
            // index throws ArgumentOutOfRangeException. This Mg branch comes first because the
            // positive totals below read PMgEqui and PMg.
            if (propertyName == "PHardEqui" || propertyName == "PCaEqui")
            {
                // Both PHardEqui and PCaEqui are needed; for example, 3.5 and 2.0 give PMgEqui 1.5
                // and PMg 18.24. If either is null, the Mg pair is cleared.
                if (DetailEntry10[0].PHardEqui != null && DetailEntry11[0].PCaEqui != null)
                {
                    PMgEqui = DataConvert.RoundNumeric(GetMgEqui(DetailEntry10[0].PHardEqui.Value, DetailEntry11[0].PCaEqui.Value), 4);
                    PMg = DataConvert.RoundNumeric(GetMg(PMgEqui.Value), 4);
                }
                else
                {
                    PMgEqui = null;
                    PMg = null;
                }
            }
            if (propertyName == "PCO3Equi" || propertyName == "PHCO3Equi" || propertyName == "PClEqui" || propertyName == "PSO4Equi")
            {
                // Collects the four equivalents from the first rows of lists 6 to 9; any of them
                // may be null.
                var currentValues = new List<decimal?> { DetailEntry6[0].PCO3Equi, DetailEntry7[0].PHCO3Equi, DetailEntry8[0].PClEqui, DetailEntry9[0].PSO4Equi };
                // LINQ Sum over nullable decimals skips nulls and returns 0 when all of them are
                // null. This count check makes an all-null set give null instead of 0.
                if (currentValues.Count(p => p != null) == 0)
                {
                    PNegativeIonEqui = null;
                }
                else
                {
                    // A partial set is summed from the values present: PCO3Equi null, PHCO3Equi
                    // 1.2, PClEqui 0.8 and PSO4Equi null give 2.0.
                    PNegativeIonEqui = DataConvert.RoundNumeric(currentValues.Sum().Value, 4);
                }
            }
            // Applies the same null rules to the non-equivalent values of the same four rows.
            if (propertyName == "PCO3" || propertyName == "PHCO3" || propertyName == "PCL" || propertyName == "PSO4")
            {
                var currentValues = new List<decimal?> { DetailEntry6[0].PCO3, DetailEntry7[0].PHCO3, DetailEntry8[0].PCL, DetailEntry9[0].PSO4 };
                if (currentValues.Count(p => p != null) == 0)
                {
                    PNegativeIon = null;
                }
                else
                {
                    PNegativeIon = DataConvert.RoundNumeric(currentValues.Sum().Value, 4);
                }
            }
            // Also reacts to PHardEqui, because that change has just recomputed PMgEqui in the
            // first branch. For example, PCaEqui 2.0 plus PMgEqui 1.5 gives 3.5.
            if (propertyName == "PCaEqui" || propertyName == "PMgEqui" || propertyName == "PHardEqui")
            {
                var currentValues = new List<decimal?> { DetailEntry11[0].PCaEqui, PMgEqui };
                if (currentValues.Count(p => p != null) == 0)
                {
                    PPositiveIonEqui = null;
                }
                else
                {
                    PPositiveIonEqui = DataConvert.RoundNumeric(currentValues.Sum().Value, 4);
                }
            }
            // Adds PCa from list 11 to PMg under the same null rules. PHardEqui is included
            // because it changes PMg above.
            if (propertyName == "PCa" || propertyName == "PMg" || propertyName == "PHardEqui")
            {
                var currentValues = new List<decimal?> { DetailEntry11[0].PCa, PMg };
                if (currentValues.Count(p => p != null) == 0)
                {
                    PPositiveIon = null;
                }
                else
                {
                    PPositiveIon = DataConvert.RoundNumeric(currentValues.Sum().Value, 4);
                }
            }
            #endregion

            // RefreshData is called once, after all branches, so the caller sees every recomputed
            // total together.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #region 添加行记录


        /// <summary>
        /// Each AddNewRow method silently does nothing once its list holds MAX_DETAIL rows.
        /// Otherwise it appends one row and calls RefreshData if one is set.
        /// </summary>
        public void AddNewRow1()
        {
            if (!(DetailEntry1.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry1();
            // Serial numbers start at 1 and follow the current count, so a list that already has 2
            // rows gives the new row serial 3.
            entry.TestSerial = DetailEntry1.Count + 1;
            DetailEntry1.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow2()
        {
            if (!(DetailEntry2.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry2();
            entry.TestSerial = DetailEntry2.Count + 1;
            // The new row starts with the entry's current flag, matching what OnValueChangedCals
            // pushes to existing rows.
            entry.IsContain = IsContain;
            DetailEntry2.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow3()
        {
            if (!(DetailEntry3.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry3();
            // Rows of lists 3 to 5 get no serial number and no callback.
            DetailEntry3.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow4()
        {
            if (!(DetailEntry4.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry4();
            DetailEntry4.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow5()
        {
            if (!(DetailEntry5.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry5();
            DetailEntry5.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow6()
        {
            if (!(DetailEntry6.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry6();
            // Wires the row to SetValue so it can report a changed property and have the totals
            // recomputed. Rows of lists 6 to 11 all get this callback.
            entry.SetValue = SetValue;
            DetailEntry6.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow7()
        {
            if (!(DetailEntry7.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry7();
            entry.SetValue = SetValue;
            DetailEntry7.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow8()
        {
            if (!(DetailEntry8.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry8();
            entry.SetValue = SetValue;
            DetailEntry8.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow9()
        {
            if (!(DetailEntry9.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry9();
            entry.SetValue = SetValue;
            DetailEntry9.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow10()
        {
            if (!(DetailEntry10.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry10();
            // List 10 rows supply PHardEqui, which the Mg branch of SetValue reads.
            entry.SetValue = SetValue;
            DetailEntry10.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        public void AddNewRow11()
        {
            if (!(DetailEntry11.Count < MAX_DETAIL)) return;
            var entry = new Test060101DetailEntry11();
            // List 11 rows supply PCaEqui and PCa, which feed both the Mg pair and the positive
            // totals in SetValue.
            entry.SetValue = SetValue;
            DetailEntry11.Add(entry);
            if (RefreshData != null) { RefreshData(); }
        }
        #endregion
    }
}
