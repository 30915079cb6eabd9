/*
 * Holds one detail row with two parallel measurements, first (Fst) and second (Snd), and derives
 * results from them. Each value lives in one field that is exposed twice: a plain property that
 * only stores it, and a P-prefixed property that also raises OnPropertyChanged. OnValueChangedCals
 * turns an entered value into derived ones: V5 as the absolute difference of V3 and V4, a
 * percentage from V5, AvgMolarity and mLime, and then the mean of the two percentages. Derived
 * values are written through P setters, whose reported names are the triggers for the next step.
 */
using System;
using System.Collections.Generic;
using Entry.TestBase.Test01;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070403DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// OperateTime defaults to the moment the row object is created, and Upload and Download
        /// start at 0.
        /// </summary>
        private DateTime _operatetime = System.DateTime.Now;
        private int _upload = 0;
        private int _download = 0;

        private int _testdata2id;
        private string _testserialid;
        private string _operator;
        private decimal? _mlimefst;
        private decimal? _v3fst;
        private decimal? _v4fst;
        private decimal? _v5fst;
        private decimal? _pctcamgfst;
        private decimal? _mlimesnd;
        private decimal? _v3snd;
        private decimal? _v4snd;
        private decimal? _v5snd;
        private decimal? _pctcamgsnd;
        private decimal? _avgpctcamg;
        private int? _testserial;
        private decimal? _avgmolarity;

        /// <summary>
        /// The plain properties below only store values; assigning them starts no recalculation.
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        public decimal? mLimeFst
        {
            get { return _mlimefst; }
            set { _mlimefst = value; }
        }

        public decimal? V3Fst
        {
            get { return _v3fst; }
            set { _v3fst = value; }
        }

        public decimal? V4Fst
        {
            get { return _v4fst; }
            set { _v4fst = value; }
        }

        public decimal? V5Fst
        {
            get { return _v5fst; }
            set { _v5fst = value; }
        }

        public decimal? PctCaMgFst
        {
            get { return _pctcamgfst; }
            set { _pctcamgfst = value; }
        }

        public decimal? mLimeSnd
        {
            get { return _mlimesnd; }
            set { _mlimesnd = value; }
        }

        public decimal? V3Snd
        {
            get { return _v3snd; }
            set { _v3snd = value; }
        }

        public decimal? V4Snd
        {
            get { return _v4snd; }
            set { _v4snd = value; }
        }

        public decimal? V5Snd
        {
            get { return _v5snd; }
            set { _v5snd = value; }
        }

        public decimal? PctCaMgSnd
        {
            get { return _pctcamgsnd; }
            set { _pctcamgsnd = value; }
        }

        public decimal? AvgPctCaMg
        {
            get { return _avgpctcamg; }
            set { _avgpctcamg = value; }
        }

        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// AvgMolarity serves both runs; its P form is the one setter that calls OnValueChangedCals
        /// directly instead of OnPropertyChanged.
        /// </summary>
        public decimal? AvgMolarity { get => _avgmolarity; set => _avgmolarity = value; }
        /// <summary>
        /// P-prefixed setters write the same fields as the plain ones, then report their own
        /// property name through OnPropertyChanged.
        /// </summary>
        public int PTestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; OnPropertyChanged("PTestData2ID"); }
        }

        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; OnPropertyChanged("PTestSerialID"); }
        }

        public string POperator
        {
            get { return _operator; }
            set { _operator = value; OnPropertyChanged("POperator"); }
        }

        public DateTime POperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; OnPropertyChanged("POperateTime"); }
        }

        public decimal? PmLimeFst
        {
            get { return _mlimefst; }
            set { _mlimefst = value; OnPropertyChanged("PmLimeFst"); }
        }

        public decimal? PV3Fst
        {
            get { return _v3fst; }
            set { _v3fst = value; OnPropertyChanged("PV3Fst"); }
        }

        public decimal? PV4Fst
        {
            get { return _v4fst; }
            set { _v4fst = value; OnPropertyChanged("PV4Fst"); }
        }

        public decimal? PV5Fst
        {
            get { return _v5fst; }
            set { _v5fst = value; OnPropertyChanged("PV5Fst"); }
        }

        public decimal? PPctCaMgFst
        {
            get { return _pctcamgfst; }
            set { _pctcamgfst = value; OnPropertyChanged("PPctCaMgFst"); }
        }

        public decimal? PmLimeSnd
        {
            get { return _mlimesnd; }
            set { _mlimesnd = value; OnPropertyChanged("PmLimeSnd"); }
        }

        public decimal? PV3Snd
        {
            get { return _v3snd; }
            set { _v3snd = value; OnPropertyChanged("PV3Snd"); }
        }

        public decimal? PV4Snd
        {
            get { return _v4snd; }
            set { _v4snd = value; OnPropertyChanged("PV4Snd"); }
        }

        public decimal? PV5Snd
        {
            get { return _v5snd; }
            set { _v5snd = value; OnPropertyChanged("PV5Snd"); }
        }

        public decimal? PPctCaMgSnd
        {
            get { return _pctcamgsnd; }
            set { _pctcamgsnd = value; OnPropertyChanged("PPctCaMgSnd"); }
        }

        public decimal? PAvgPctCaMg
        {
            get { return _avgpctcamg; }
            set { _avgpctcamg = value; OnPropertyChanged("PAvgPctCaMg"); }
        }

        public int PUpload
        {
            get { return _upload; }
            set { _upload = value; OnPropertyChanged("PUpload"); }
        }

        public int PDownload
        {
            get { return _download; }
            set { _download = value; OnPropertyChanged("PDownload"); }
        }

        /// <summary>
        /// Because the name goes straight to OnValueChangedCals, and PAvgMolarity appears in both
        /// percentage branches, one assignment recomputes PPctCaMgFst and PPctCaMgSnd in the same
        /// call.
        /// </summary>
        public decimal? PAvgMolarity
        {
            get { return _avgmolarity; }
            set { _avgmolarity = value; OnValueChangedCals("PAvgMolarity"); }
        }



        public Test070403DetailEntry2()
        {
        }

        /// <summary>
        /// The result does not depend on argument order: 25.3 and 10.1 give 15.2, as do 10.1 and
        /// 25.3.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetV = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };

        /// <summary>
        /// Takes V5, molarity and lime mass in that order and computes arg1 × arg2 × 0.028 ÷ arg3 ×
        /// 100. With V5 15.2, molarity 0.1 and mass 0.5: 15.2 × 0.1 × 0.028 = 0.04256, ÷ 0.5 =
        /// 0.08512, × 100 = 8.512. An arg3 of zero would throw DivideByZeroException for decimal,
        /// so callers check for it first.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal> GetPctCaMg = (arg1, arg2, arg3) =>
        {
            return (arg1 * arg2 * 0.028m) / arg3 * 100;
        };

        /// <summary>
        /// Only the branches whose trigger names equal propertyName run in a given call, so one
        /// call usually advances a single step; later steps are keyed on the names that earlier
        /// steps' setters report.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // V5 goes through RoundNumeric with one decimal place; if either reading is
                // missing, V5 is set to null rather than left holding an old result.
                if (propertyName == "PV3Fst" || propertyName == "PV4Fst")
                {
                    if ((PV3Fst != null) && (PV4Fst != null))
                    {
                        PV5Fst = Utlity.DataConvert.RoundNumeric(GetV(PV3Fst.Value, PV4Fst.Value), 1);
                    }
                    else
                    {
                        PV5Fst = null;
                    }
                }
                // The second run follows the same rule with its own fields.
                if (propertyName == "PV3Snd" || propertyName == "PV4Snd")
                {
                    if ((PV3Snd != null) && (PV4Snd != null))
                    {
                        PV5Snd = Utlity.DataConvert.RoundNumeric(GetV(PV3Snd.Value, PV4Snd.Value), 1);
                    }
                    else
                    {
                        PV5Snd = null;
                    }
                }
                if (propertyName == "PV5Fst" || propertyName == "PmLimeFst" || propertyName == "PAvgMolarity")
                {
                    // All three inputs must be present and the lime mass must be non-zero, which
                    // guards the division in GetPctCaMg; otherwise the percentage is cleared. A
                    // zero molarity is not rejected and gives a zero product.
                    if ((PV5Fst != null) && (PAvgMolarity != null) && (PmLimeFst != null) && PmLimeFst != 0)
                    {
                        PPctCaMgFst = Utlity.DataConvert.RoundNumeric(GetPctCaMg(PV5Fst.Value, PAvgMolarity.Value, PmLimeFst.Value), 2);
                    }
                    else
                    {
                        PPctCaMgFst = null;
                    }
                }
                // Mirrors the first run; PAvgMolarity is listed here too, so a molarity change
                // updates both percentages.
                if (propertyName == "PV5Snd" || propertyName == "PmLimeSnd" || propertyName == "PAvgMolarity")
                {
                    if ((PV5Snd != null) && (PAvgMolarity != null) && (PmLimeSnd != null) && PmLimeSnd != 0)
                    {
                        PPctCaMgSnd = Utlity.DataConvert.RoundNumeric(GetPctCaMg(PV5Snd.Value, PAvgMolarity.Value, PmLimeSnd.Value), 2);
                    }
                    else
                    {
                        PPctCaMgSnd = null;
                    }
                }
                if (propertyName == "PPctCaMgFst" || propertyName == "PPctCaMgSnd")
                {
                    // Both percentages go to GetAve as nullable values, so a missing run is passed
                    // as null rather than dropped here; a non-null result is rounded with two
                    // decimals.
                    List<decimal?> testPointDatas = new List<decimal?>()
                    {
                        PPctCaMgFst,
                        PPctCaMgSnd
                    };

                    var avgSingle = Utlity.TestCalculate.GetAve(testPointDatas);
                    if (avgSingle == null)
                    {
                        PAvgPctCaMg = null;
                    }
                    else
                    {
                        PAvgPctCaMg = Utlity.DataConvert.RoundNumeric(avgSingle.Value, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with message and stack trace, then rethrown to the caller.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
