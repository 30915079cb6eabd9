/*
 * Holds a test record with up to three detail rows and the inputs those rows share. When
 * OnValueChangedCals receives the name of a changed P property, it copies the test method, VRock,
 * dCleanWater and dWax down to every row and recomputes PPorosity from PdDryAvg and PdRock. Rows
 * call back into AutoAvg with a type code, and AutoAvg averages one of three per-row values into
 * PdNatureAvg, PdSatuAvg or PdDryAvg. Apart from TestSerialID, each plain property shares its
 * field with a P-prefixed twin, and only the twin raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test03
{
    [Serializable]
    public class Test030501Entry : BaseEntry
    {
        /// <summary>
        /// Caps the number of rows AddNewRow will create.
        /// </summary>
        public const int DETAIL_COUNT = 3;
        public const string TEST_METHOD0 = "量积法";
        public const string TEST_METHOD1 = "水中称量法";
        public const string TEST_METHOD2 = "蜡封法";

        /// <summary>
        /// NonSerialized, so it is null after deserialization. OnValueChangedCals checks it for
        /// null before calling.
        /// </summary>
        [NonSerialized]
        private Test030501EntrySetLocation SetLocation;

        public Test030501Entry() {
            detailEntry = new List<Test030501DetailEntry>();
        }

        /// <summary>
        /// refreshData is stored in the inherited RefreshData, which AddNewRow also hands to each
        /// new row.
        /// </summary>
        public Test030501Entry(Action refreshData, Test030501EntrySetLocation setLocation) 
            : this() {
            RefreshData = refreshData;
            SetLocation = setLocation;
        }

        private string _testserialid;
        public string TestSerialID {
            get { return _testserialid; }
            set {
                _testserialid = value;
            }
        }

        private int _testmethod = 0;
        public int TestMethod {
            get { return _testmethod; }
            set {
                _testmethod = value;
            }
        }

        private decimal? _vrock;
        public decimal? VRock {
            get { return _vrock; }
            set {
                _vrock = value;
            }
        }


        private decimal? _drock;
        public decimal? dRock {
            get { return _drock; }
            set {
                _drock = value;
            }
        }


        private decimal? _dcleanwater;
        public decimal? dCleanWater {
            get { return _dcleanwater; }
            set {
                _dcleanwater = value;
            }
        }

        private decimal? _dwax;
        public decimal? dWax {
            get { return _dwax; }
            set {
                _dwax = value;
            }
        }

        private decimal? _dnatureavg;
        public decimal? dNatureAvg {
            get { return _dnatureavg; }
            set {
                _dnatureavg = value;
            }
        }

        private decimal? _dsatuavg;
        public decimal? dSatuAvg {
            get { return _dsatuavg; }
            set {
                _dsatuavg = value;
            }
        }

        private decimal? _ddryavg;
        public decimal? dDryAvg {
            get { return _ddryavg; }
            set {
                _ddryavg = value;
            }
        }

        private decimal? _porosity;
        public decimal? Porosity {
            get { return _porosity; }
            set {
                _porosity = value;
            }
        }

        #region Auto

        /// <summary>
        /// Porosity in percent, computed as (1 - arg1 / arg2) * 100, where arg1 is the dry average
        /// and arg2 is dRock. For example, 2.50 and 2.70 give about 7.41, which is kept to 1
        /// decimal as 7.4.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPorosity = (arg1, arg2) => (1 - arg1 / arg2) * 100;

        #endregion

        #region Property
        /// <summary>
        /// Shares _testmethod with TestMethod. Only this setter raises the "PTestMethod" name that
        /// OnValueChangedCals reacts to.
        /// </summary>
        public int PTestMethod {
            get { return _testmethod; }
            set {
                _testmethod = value;
                OnPropertyChanged("PTestMethod");
            }
        }

        public decimal? PVRock {
            get { return _vrock; }
            set {
                _vrock = value;
                OnPropertyChanged("PVRock");
            }
        }


        public decimal? PdRock {
            get { return _drock; }
            set {
                _drock = value;
                OnPropertyChanged("PdRock");
            }
        }


        public decimal? PdCleanWater {
            get { return _dcleanwater; }
            set {
                _dcleanwater = value;
                OnPropertyChanged("PdCleanWater");
            }
        }

        public decimal? PdWax {
            get { return _dwax; }
            set {
                _dwax = value;
                OnPropertyChanged("PdWax");
            }
        }

        public decimal? PdNatureAvg {
            get { return _dnatureavg; }
            set {
                _dnatureavg = value;
                OnPropertyChanged("PdNatureAvg");
            }
        }

        public decimal? PdSatuAvg {
            get { return _dsatuavg; }
            set {
                _dsatuavg = value;
                OnPropertyChanged("PdSatuAvg");
            }
        }

        public decimal? PdDryAvg {
            get { return _ddryavg; }
            set {
                _ddryavg = value;
                OnPropertyChanged("PdDryAvg");
            }
        }

        public decimal? PPorosity {
            get { return _porosity; }
            set {
                _porosity = value;
                OnPropertyChanged("PPorosity");
            }
        }


        private List<Test030501DetailEntry> detailEntry;
        public List<Test030501DetailEntry> DetailEntry {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #endregion



        #region OnValueChangedCals

        public override void OnValueChangedCals(string propertyName) {
            try {
                // A method change first calls SetLocation, then pushes the method to every row,
                // and also reaches the porosity check below.
                if (propertyName == "PTestMethod") {
                    if (SetLocation != null) {
                        SetLocation();
                    }

                    foreach (Test030501DetailEntry o in DetailEntry) {
                        o.PTestMethod = PTestMethod;
                    }
                }


                // VRock, dCleanWater and dWax are pushed down the same way. dRock and the three
                // averages are not copied to rows.
                if (propertyName == "PVRock") {
                    foreach (Test030501DetailEntry o in DetailEntry) {
                        o.PVRock = PVRock;
                    }
                }

                if (propertyName == "PdCleanWater") {
                    foreach (Test030501DetailEntry o in DetailEntry) {
                        o.PdCleanWater = PdCleanWater;
                    }
                }

                if (propertyName == "PdWax") {
                    foreach (Test030501DetailEntry o in DetailEntry) {
                        o.PdWax = PdWax;
                    }
                }

                // Porosity is recomputed when either input or the method changes. A missing input
                // or a zero PdRock clears it instead of dividing.
                if (propertyName == "PdDryAvg" || propertyName == "PdRock" || propertyName == "PTestMethod") {
                    if (PdDryAvg != null && PdRock != null
                        && PdRock != 0) {
                            PPorosity = DataConvert.RoundNumeric(GetPorosity(PdDryAvg.Value, PdRock.Value), 1);
                    } else {
                        PPorosity = null;
                    }
                }
            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// iType picks the per-row value: 0 averages dNature, 1 averages dSatu and 2 averages dDry.
        /// Any other value changes nothing. Rows with no value still add a null entry, which leaves
        /// TestCalculate.GetAve to decide how nulls count.
        /// </summary>
        public void AutoAvg(int iType) {
            List<decimal?> values;
            switch (iType) {
                case 0:
                    values = DetailEntry.Select(o => o.dNature).ToList();
                    decimal? result0 = TestCalculate.GetAve(values);
                    if (result0 == null) {
                        PdNatureAvg = null;
                    } else {
                        // A null average clears the stored value rather than leaving a stale one.
                        // Other results are kept to 2 decimals.
                        PdNatureAvg = DataConvert.RoundNumeric(result0.Value, 2);
                    } 
                    break;
                case 1:
                    values = DetailEntry.Select(o => o.dSatu).ToList();
                    decimal? result1 = TestCalculate.GetAve(values);
                    if (result1 == null) {
                        PdSatuAvg = null;
                    } else {
                        PdSatuAvg = DataConvert.RoundNumeric(result1.Value, 2);
                    }
                    break;
                case 2:
                    values = DetailEntry.Select(o => o.dDry).ToList();
                    decimal? result2 = TestCalculate.GetAve(values);
                    if (result2 == null) {
                        PdDryAvg = null;
                    } else {
                        // PdDryAvg raises the name that OnValueChangedCals uses to recompute
                        // porosity, so a new dry average can also change PPorosity.
                        PdDryAvg = DataConvert.RoundNumeric(result2.Value, 2);
                    }
                    break;
            }
        }
        #endregion

        public void AddNewRow() {
            if (DetailEntry.Count >= Test030501Entry.DETAIL_COUNT)
                return;

            // The new row starts with the entry's current method, VRock, dCleanWater and dWax, the
            // same values OnValueChangedCals pushes later, so earlier and later rows agree.
            // TestSerial is the 1-based position, from 1 to 3.
            Test030501DetailEntry entity = new Test030501DetailEntry() {
                RefreshData=RefreshData,
                TestSerial=DetailEntry.Count+1,
                TestMethod=TestMethod,
                VRock=VRock,
                dCleanWater=dCleanWater,
                dWax=dWax,
            };
            // This subscription lets a row ask the entry to rerun AutoAvg.
            entity.AutoAvg += new Test030501EntryAutoAvg(AutoAvg);

            DetailEntry.Add(entity);

            if (RefreshData != null)
                RefreshData();
        }
    }
}
