/*
 * Holds one chloride-content detail row made of two parallel runs (Fst and Snd), plus the average
 * molarity of the two runs. Each run has a Na2CO3 mass, two volume readings, their derived volume
 * and a derived molarity. Every value can be reached through a plain property and through a
 * P-prefixed property; both write the same field, but only the P-prefixed one calls
 * OnPropertyChanged with its own name. OnValueChangedCals recomputes by property name in a fixed
 * order: volume from the two readings, then molarity from mass and volume, then the average of
 * both molarities, then the MolarityAvg callback. Each step assigns a P-property whose name is a
 * trigger tested by a later step.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 氯化物含量明细表实体
    /// </summary>
    [Serializable]
    public class Test070403DetailEntry : Entry.BaseEntry
    {

        #region 属性实体
        /// <summary>
        /// Both property families share these backing fields, so a value written through either
        /// side is visible through the other.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the moment the entry is constructed, not to the time it is saved.
        /// </summary>
        private DateTime _operatetime = System.DateTime.Now;
        /// <summary>
        /// Fst and Snd mark the two runs; each has a mass, readings V1 and V2, their absolute
        /// difference V and a molarity from mass and V.
        /// </summary>
        private decimal? _mna2co3fst;
        private decimal? _v1fst;
        private decimal? _v2fst;
        private decimal? _vfst;
        private decimal? _molarityfst;
        private decimal? _mna2co3snd;
        private decimal? _v1snd;
        private decimal? _v2snd;
        private decimal? _vsnd;
        private decimal? _molaritysnd;
        private decimal? _avgmolarity;
        private int? _testserial;
        #endregion

        #region Model
        /// <summary>
        /// 1,2,3,4----对应明细1234
        /// </summary>
        public int? TestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }

        /// <summary>
        /// OnValueChangedCals tests only P-prefixed names, so a plain setter never matches one of
        /// its branches.
        /// </summary>
        public int TestData1ID
        {
            set { _testdata1id = value; }
            get { return _testdata1id; }
        }
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }
        public DateTime OperateTime
        {
            set { _operatetime = value; }
            get { return _operatetime; }
        }
        public decimal? mNa2CO3Fst
        {
            set { _mna2co3fst = value; }
            get { return _mna2co3fst; }
        }
        public decimal? V1Fst
        {
            set { _v1fst = value; }
            get { return _v1fst; }
        }
        public decimal? V2Fst
        {
            set { _v2fst = value; }
            get { return _v2fst; }
        }
        public decimal? VFst
        {
            set { _vfst = value; }
            get { return _vfst; }
        }
        public decimal? MolarityFst
        {
            set { _molarityfst = value; }
            get { return _molarityfst; }
        }
        public decimal? mNa2CO3Snd
        {
            set { _mna2co3snd = value; }
            get { return _mna2co3snd; }
        }
        public decimal? V1Snd
        {
            set { _v1snd = value; }
            get { return _v1snd; }
        }
        public decimal? V2Snd
        {
            set { _v2snd = value; }
            get { return _v2snd; }
        }
        public decimal? VSnd
        {
            set { _vsnd = value; }
            get { return _vsnd; }
        }
        public decimal? MolaritySnd
        {
            set { _molaritysnd = value; }
            get { return _molaritysnd; }
        }
        public decimal? AvgMolarity
        {
            set { _avgmolarity = value; }
            get { return _avgmolarity; }
        }
        #endregion

        /// <summary>
        /// Upload and Download default to 0; the plain setters raise no notification, while PUpload
        /// and PDownload do.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }

        private int _download = 0;
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }

        /// <summary>
        /// Invoked only when OnValueChangedCals receives PAvgMolarity; being NonSerialized, it is
        /// null after deserialization until the owner assigns it again.
        /// </summary>
        [NonSerialized]
        public Action MolarityAvg;

        #region 属性
        /// <summary>
        /// Each P-setter stores the field before notifying, so anything reading the property during
        /// the notification sees the new value.
        /// </summary>
        public int PTestData1ID
        {
            set
            {
                _testdata1id = value;
                OnPropertyChanged("PTestData1ID");
            }
            get { return _testdata1id; }
        }
        public string PTestSerialID
        {
            set
            {
                _testserialid = value;
                OnPropertyChanged("PTestSerialID");
            }
            get { return _testserialid; }
        }
        public string POperator
        {
            set
            {
                _operator = value;
                OnPropertyChanged("POperator");
            }
            get { return _operator; }
        }
        public DateTime POperateTime
        {
            set
            {
                _operatetime = value;
                OnPropertyChanged("POperateTime");
            }
            get { return _operatetime; }
        }
        public decimal? PmNa2CO3Fst
        {
            set
            {
                _mna2co3fst = value;
                OnPropertyChanged("PmNa2CO3Fst");
            }
            get { return _mna2co3fst; }
        }
        public decimal? PV1Fst
        {
            set
            {
                _v1fst = value;
                OnPropertyChanged("PV1Fst");
            }
            get { return _v1fst; }
        }
        public decimal? PV2Fst
        {
            set
            {
                _v2fst = value;
                OnPropertyChanged("PV2Fst");
            }
            get { return _v2fst; }
        }
        public decimal? PVFst
        {
            set
            {
                _vfst = value;
                OnPropertyChanged("PVFst");
            }
            get { return _vfst; }
        }
        public decimal? PMolarityFst
        {
            set
            {
                _molarityfst = value;
                OnPropertyChanged("PMolarityFst");
            }
            get { return _molarityfst; }
        }
        public decimal? PmNa2CO3Snd
        {
            set
            {
                _mna2co3snd = value;
                OnPropertyChanged("PmNa2CO3Snd");
            }
            get { return _mna2co3snd; }
        }
        public decimal? PV1Snd
        {
            set
            {
                _v1snd = value;
                OnPropertyChanged("PV1Snd");
            }
            get { return _v1snd; }
        }
        public decimal? PV2Snd
        {
            set
            {
                _v2snd = value;
                OnPropertyChanged("PV2Snd");
            }
            get { return _v2snd; }
        }
        public decimal? PVSnd
        {
            set
            {
                _vsnd = value;
                OnPropertyChanged("PVSnd");
            }
            get { return _vsnd; }
        }
        public decimal? PMolaritySnd
        {
            set
            {
                _molaritysnd = value;
                OnPropertyChanged("PMolaritySnd");
            }
            get { return _molaritysnd; }
        }
        public decimal? PAvgMolarity
        {
            set
            {
                _avgmolarity = value;
                OnPropertyChanged("PAvgMolarity");
            }
            get { return _avgmolarity; }
        }
        public int PUpload
        {
            set { _upload = value; OnPropertyChanged("PUpload"); }
            get { return _upload; }
        }

        public int PDownload
        {
            set { _download = value; OnPropertyChanged("PDownload"); }
            get { return _download; }
        }

        #endregion

        public Test070403DetailEntry()
        {
        }

        /// <summary>
        /// Each property name matches at most one branch below; names that match none, including
        /// every plain property name, change nothing.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PV1Fst"
                    || propertyName == "PV2Fst")
                {
                    // Both readings are required; clearing either one sets PVFst to null rather
                    // than leaving a volume computed from an old reading.
                    if (PV1Fst != null && PV2Fst != null)
                    {
                        PVFst = Utlity.DataConvert.RoundNumeric(GetV(PV1Fst.Value, PV2Fst.Value), 1);
                    }
                    else
                    {
                        PVFst = null;
                    }
                }
                if (propertyName == "PV1Snd"
                    || propertyName == "PV2Snd")
                {
                    if (PV1Snd != null && PV2Snd != null)
                    {
                        PVSnd = Utlity.DataConvert.RoundNumeric(GetV(PV1Snd.Value, PV2Snd.Value), 1);
                    }
                    else
                    {
                        PVSnd = null;
                    }
                }
                if (propertyName == "PmNa2CO3Fst"
                    || propertyName == "PVFst")
                {
                    // Multiplying by 0.053 does not change whether PVFst is zero, so this guard
                    // excludes V = 0, which would divide by zero in GetMolarityFst. For example, m
                    // = 0.5300 and V = 10.0 give 0.53 / 0.53 = 1.0000, kept at four places.
                    if (PmNa2CO3Fst != null && PVFst != null && PVFst * Convert.ToDecimal(0.053) != 0)
                    {
                        PMolarityFst = Utlity.DataConvert.RoundNumeric(GetMolarityFst(PmNa2CO3Fst.Value, PVFst.Value), 4);
                    }
                    else
                    {
                        PMolarityFst = null;
                    }
                }
                if (propertyName == "PmNa2CO3Snd"
                    || propertyName == "PVSnd")
                {
                    if (PmNa2CO3Snd != null && PVSnd != null && PVSnd * Convert.ToDecimal(0.053) != 0)
                    {
                        // The second run goes through the same GetMolarityFst formula as the
                        // first.
                        PMolaritySnd = Utlity.DataConvert.RoundNumeric(GetMolarityFst(PmNa2CO3Snd.Value, PVSnd.Value), 4);
                    }
                    else
                    {
                        PMolaritySnd = null;
                    }
                }
                if (propertyName == "PMolarityFst"
                    || propertyName == "PMolaritySnd"
                    )
                {
                    // Both molarities are added even when null, so GetAve decides how a missing
                    // run counts; a null result clears PAvgMolarity instead of being rounded.
                    List<decimal?> co = new List<decimal?>();
                    co.Add(PMolarityFst);
                    co.Add(PMolaritySnd);
                    decimal? result = Utlity.TestCalculate.GetAve(co);

                    if (result == null)
                    {
                        PAvgMolarity = null;
                    }
                    else
                    {
                        PAvgMolarity = Utlity.DataConvert.RoundNumeric(result.Value, 4);
                    }
                }
                // The callback is keyed to the average's own name, so it fires after the average
                // is assigned and not on the upstream inputs.
                if (propertyName == "PAvgMolarity")
                {
                    if (MolarityAvg != null)
                    {
                        MolarityAvg();
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged with its message and stack trace, then thrown again so the
                // caller still receives the failure.
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }


        //V-V1-V2
        public static Func<decimal, decimal, decimal> GetV = new Func<decimal, decimal, decimal>((arg1, arg2) =>
        {
            // The absolute value makes the order of the readings irrelevant: 25.3 and 5.1 give
            // 20.2 either way, and the caller keeps one place.
            return Math.Abs(arg1 - arg2);
        });

        //MolarityFst
        public static Func<decimal, decimal, decimal> GetMolarityFst = new Func<decimal, decimal, decimal>((arg1, arg2) =>
        {
            // Molarity = m / (V × 0.053). For m = 1.0600 and V = 20.0 this gives 1.0600 / 1.06 =
            // 1.0000.
            return arg1 / (arg2 * Convert.ToDecimal(0.053));
        });
    }
}
