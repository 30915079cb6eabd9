/*
 * Holds one test detail row that turns two masses and two correction values into a content figure
 * (PAsphCont) and a ratio figure (POilStoneRatio), using the formula chosen by PCalcFormula. Every
 * P-prefixed setter stores its value and calls OnDetailPropertyChanged. That method recomputes
 * PAsphCont and then POilStoneRatio through their own setters, so one input change re-enters it in
 * a nested way. Each call then raises the averaging events and RefreshData and refreshes
 * IsNullEntry. The unprefixed properties share the same backing fields but store values without
 * recalculating or notifying.
 */
using System;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test090502DetailEntry : BaseEntry
    {
        #region 委托回调函数

        /// <summary>
        /// Excluded from serialization, so a deserialized copy has no RefreshData handler. When one
        /// is set, it is invoked at the end of every OnDetailPropertyChanged call, nested calls
        /// included.
        /// </summary>
        [NonSerialized]
        public Test090502EntryRefreshData RefreshData;

        [NonSerialized]
        public Test090502EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated backing field, because an
        /// event cannot carry the attribute itself. This event is raised only when the notification
        /// name is "PAsphCont".
        /// </summary>
        [field: NonSerialized]
        public event Test090502EntryAutoAvg AutoAvgAsphCont;

        [field: NonSerialized]
        public event Test090502EntryAutoAvg AutoAvgOilStoneRatio;

        /// <summary>
        /// Computes the loss as a percentage of the first mass, minus both corrections, with null
        /// treated as 0. For example, 1000 and 950 with 0.2 and 0.1 give 50*100/1000 - 0.2 - 0.1 =
        /// 4.7. Callers rule out a zero first mass.
        /// </summary>
        private Func<decimal, decimal, decimal?, decimal?, decimal> GetAsphContF1 = (arg1, arg2, arg3, arg4) =>
        {
            if (arg3 == null) arg3 = 0;
            if (arg4 == null) arg4 = 0;

            return (arg1 - arg2) * 100 / arg1 - (decimal)arg3 - (decimal)arg4;
        };

        /// <summary>
        /// Converts a percentage p into p/(100-p)*100. For example, 4.7 gives 4.7/95.3*100 ≈
        /// 4.9318, which the caller rounds with 2 places. Callers skip the value 100, which would
        /// divide by zero.
        /// </summary>
        private Func<decimal, decimal> GetOilStoneRatioF1 = (arg1) =>
        {
            return arg1 / (100 - arg1) * 100;
        };

        /// <summary>
        /// Unlike F1, the correction here is a multiplier, and null becomes 1, which leaves the
        /// result unchanged. For example, 1000 and 950 with no correction give 50/1000*100*1 = 5.
        /// </summary>
        private Func<decimal, decimal, decimal?, decimal> GetAsphContF2 = (arg1, arg2, arg3) =>
        {
            if (arg3 == null) arg3 = 1;
            return (arg1 - arg2) / arg1 * 100 * (decimal)arg3;
        };

        /// <summary>
        /// Same computation as GetOilStoneRatioF1, kept as a separate field for the second formula
        /// case.
        /// </summary>
        private Func<decimal, decimal> GetOilStoneRatioF2 = (arg1) =>
        {
            return arg1 / (100 - arg1) * 100;
        };

        /// <summary>
        /// Adds the correction instead of subtracting it, with null treated as 0. For example, 1000
        /// and 950 with a correction of 2 give 5 + 2 = 7.
        /// </summary>
        private Func<decimal, decimal, decimal?, decimal> GetAsphContF3 = (arg1, arg2, arg3) =>
        {
            if (arg3 == null) arg3 = 0;
            return (arg1 - arg2) * 100 / arg1 + (decimal)arg3;
        };

        /// <summary>
        /// Divides the first argument by the second minus the first, then adds the correction. For
        /// example, 51 and 1000 with a correction of 2 give 51/949*100 + 2 ≈ 7.3741.
        /// </summary>
        private Func<decimal, decimal, decimal?, decimal> GetOilStoneRatioF3 = (arg1, arg2, arg3) =>
        {
            if (arg3 == null) arg3 = 0;
            return arg1 / (arg2 - arg1) * 100 + (decimal)arg3;
        };

        /// <summary>
        /// Scales the mass difference up by the correction taken as a percent, with null treated as
        /// 0. For example, 1000 and 950 with a correction of 2 give 50*1.02 = 51, which becomes
        /// GetOilStoneRatioF3's first argument.
        /// </summary>
        private Func<decimal, decimal, decimal?, decimal> GetAsph = (arg1, arg2, arg3) =>
        {
            if (arg3 == null) arg3 = 0;
            return (arg1 - arg2) * ((decimal)arg3 / 100 + 1);
        };
        #endregion

        /// <summary>
        /// Starts true, is recomputed by CheckNull after each notification, and is forced back to
        /// true by SetNoNull.
        /// </summary>
        private bool isNullEntry;
        public bool IsNullEntry
        {
            get { return isNullEntry; }
            private set { isNullEntry = value; }
        }

        public Test090502DetailEntry()
        {
            this.IsNullEntry = true;
        }

        /// <summary>
        /// Because the PAsphCont and POilStoneRatio setters call back into this method, setting
        /// PmSpecBefore runs a nested "PAsphCont" pass, which itself runs a nested "POilStoneRatio"
        /// pass. The outer call then recomputes the ratio once more in its second block. The
        /// recursion ends because "POilStoneRatio" matches neither recalculation block. As a
        /// result, RefreshData fires once per pass.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if ((propertyName == "PCalcFormula") ||
                    (propertyName == "PmSpecBefore") ||
                    (propertyName == "PmSpecAfter") ||
                    (propertyName == "PCcorrect") ||
                    (propertyName == "PC_Tcpst"))
                {
                    // An empty or null formula label clears the content figure whatever the masses
                    // are.
                    if (string.IsNullOrEmpty(this.PCalcFormula))
                    {
                        this.PAsphCont = default(decimal?);
                    }
                    else
                    {
                        switch (this.PCalcFormula)
                        {
                            case "软件默认公式":
                                // Both masses must be present and the first nonzero, because every
                                // content formula divides by it.
                                if (this.PmSpecBefore != null &&
                                    this.PmSpecAfter != null &&
                                    this.PmSpecBefore != 0)
                                {
                                    this.PAsphCont =
                                        Utlity.DataConvert.RoundNumeric(
                                            this.GetAsphContF1((decimal)this.PmSpecBefore,
                                                (decimal)this.PmSpecAfter,
                                                this.PCcorrect,
                                                this.PC_Tcpst), 2);
                                }
                                else
                                {
                                    this.PAsphCont = default(decimal?);
                                }
                                break;

                            case "北京航天航宇型号JTRS-8SP设备公式":
                                if (this.PmSpecBefore != null &&
                                    this.PmSpecAfter != null &&
                                    this.PmSpecBefore != 0)
                                {
                                    this.PAsphCont =
                                        Utlity.DataConvert.RoundNumeric(
                                            this.GetAsphContF2((decimal)this.PmSpecBefore,
                                                (decimal)this.PmSpecAfter,
                                                this.PCcorrect), 2);
                                }
                                else
                                {
                                    this.PAsphCont = default(decimal?);
                                }
                                break;

                            case "北京航天航宇型号HYRS-6设备公式":
                                if (this.PmSpecBefore != null &&
                                    this.PmSpecAfter != null &&
                                    this.PmSpecBefore != 0)
                                {
                                    this.PAsphCont =
                                        Utlity.DataConvert.RoundNumeric(
                                            this.GetAsphContF3((decimal)this.PmSpecBefore,
                                                (decimal)this.PmSpecAfter,
                                                this.PCcorrect), 2);
                                }
                                else
                                {
                                    this.PAsphCont = default(decimal?);
                                }
                                break;

                            // A label that matches no case clears the result instead of keeping a
                            // stale value.
                            default:
                                this.PAsphCont = default(decimal?);
                                break;
                        }
                    }
                }

                // Also listens for "PAsphCont", so a direct assignment to PAsphCont recomputes the
                // ratio from it in the first two formula cases.
                if ((propertyName == "PCalcFormula") ||
                    (propertyName == "PmSpecBefore") ||
                    (propertyName == "PmSpecAfter") ||
                    (propertyName == "PAsphCont"))
                {
                    if (string.IsNullOrEmpty(this.PCalcFormula))
                    {
                        this.POilStoneRatio = default(decimal?);
                    }
                    else
                    {
                        switch (this.PCalcFormula)
                        {
                            case "软件默认公式":
                                // A content value of 100 would make the ratio's denominator 100 -
                                // p zero.
                                if (this.PAsphCont != null && this.PAsphCont != 100)
                                {
                                    this.POilStoneRatio =
                                    Utlity.DataConvert.RoundNumeric(this.GetOilStoneRatioF1((decimal)this.PAsphCont), 2);
                                }
                                else
                                {
                                    this.POilStoneRatio = default(decimal?);
                                }
                                break;

                            case "北京航天航宇型号JTRS-8SP设备公式":
                                if (this.PAsphCont != null && this.PAsphCont != 100)
                                {
                                    this.POilStoneRatio =
                                    Utlity.DataConvert.RoundNumeric(this.GetOilStoneRatioF2((decimal)this.PAsphCont), 2);
                                }
                                else
                                {
                                    this.POilStoneRatio = default(decimal?);
                                }
                                break;

                            case "北京航天航宇型号HYRS-6设备公式":
                                // The HYRS-6 ratio is computed from the masses, not from
                                // PAsphCont. PmSpecBefore equal to GetAsph's result would divide by
                                // zero inside GetOilStoneRatioF3, so the ratio is cleared instead.
                                if (this.PmSpecBefore != null && this.PmSpecAfter != null)
                                {
                                    decimal? temp = this.GetAsph((decimal)this.PmSpecBefore, (decimal)this.PmSpecAfter, this.PCcorrect);
                                    if (temp != null && temp != this.PmSpecBefore)
                                    {
                                        this.POilStoneRatio = Utlity.DataConvert.RoundNumeric(this.GetOilStoneRatioF3((decimal)temp, (decimal)this.PmSpecBefore, this.PCcorrect), 2);
                                    }
                                    else
                                    {
                                        this.POilStoneRatio = default(decimal?);
                                    }
                                }
                                else
                                {
                                    this.POilStoneRatio = default(decimal?);
                                }
                                break;

                            default:
                                this.POilStoneRatio = default(decimal?);
                                break;
                        }
                    }
                }

                // The averaging events fire only for the property that was actually assigned, so
                // recomputed values raise them from inside their own nested call.
                if (propertyName == "PAsphCont")
                {
                    if (AutoAvgAsphCont != null)
                    {
                        AutoAvgAsphCont();
                    }
                }

                if (propertyName == "POilStoneRatio")
                {
                    if (AutoAvgOilStoneRatio != null)
                    {
                        AutoAvgOilStoneRatio();
                    }
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }

                // Runs after the handlers, so RefreshData handlers still see the previous
                // IsNullEntry value.
                CheckNull();
            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then rethrows. An exception from a nested pass
                // is logged again by each enclosing pass as it propagates.
                Utlity.LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private int _testdata1id;
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// Shares its backing field with PmSpecBefore. Assigning through this property skips
        /// recalculation, events and the IsNullEntry update.
        /// </summary>
        private decimal? _mspecbefore;
        public decimal? mSpecBefore
        {
            get { return _mspecbefore; }
            set
            {
                _mspecbefore = value;
            }
        }

        private decimal? _mspecafter;
        public decimal? mSpecAfter
        {
            get { return _mspecafter; }
            set
            {
                _mspecafter = value;
            }
        }

        private decimal? _ccorrect;
        public decimal? Ccorrect
        {
            get { return _ccorrect; }
            set
            {
                _ccorrect = value;
            }
        }

        private decimal? _c_tcpst;
        public decimal? C_Tcpst
        {
            get { return _c_tcpst; }
            set
            {
                _c_tcpst = value;
            }
        }

        private decimal? _asphcont;
        public decimal? AsphCont
        {
            get { return _asphcont; }
            set
            {
                _asphcont = value;
            }
        }

        private decimal? _oilstoneratio;
        public decimal? OilStoneRatio
        {
            get { return _oilstoneratio; }
            set { _oilstoneratio = value; }
        }
        /// <summary>
        /// Any assignment, including the same value or null, triggers the full recalculation chain.
        /// </summary>
        public decimal? PmSpecBefore
        {
            get { return _mspecbefore; }
            set
            {
                _mspecbefore = value;
                OnDetailPropertyChanged("PmSpecBefore");
            }
        }

        public decimal? PmSpecAfter
        {
            get { return _mspecafter; }
            set
            {
                _mspecafter = value;
                OnDetailPropertyChanged("PmSpecAfter");
            }
        }

        public decimal? PCcorrect
        {
            get { return _ccorrect; }
            set
            {
                _ccorrect = value;
                OnDetailPropertyChanged("PCcorrect");
            }
        }

        public decimal? PC_Tcpst
        {
            get { return _c_tcpst; }
            set
            {
                _c_tcpst = value;
                OnDetailPropertyChanged("PC_Tcpst");
            }
        }

        /// <summary>
        /// Assigning here overwrites any value the formulas produced until the next input change
        /// recomputes it.
        /// </summary>
        public decimal? PAsphCont
        {
            get { return _asphcont; }
            set
            {
                _asphcont = value;
                OnDetailPropertyChanged("PAsphCont");
            }
        }

        /// <summary>
        /// "POilStoneRatio" is not an input to either recalculation block, so this setter only
        /// raises AutoAvgOilStoneRatio and RefreshData and updates IsNullEntry.
        /// </summary>
        public decimal? POilStoneRatio
        {
            get { return _oilstoneratio; }
            set
            {
                _oilstoneratio = value;
                OnDetailPropertyChanged("POilStoneRatio");
            }
        }

        private string _calcformula;

        /// <summary>
        /// Stores the label without recalculating, unlike PCalcFormula.
        /// </summary>
        public string CalcFormula
        {
            get { return _calcformula; }
            set { _calcformula = value; }
        }

        /// <summary>
        /// The label is compared exactly against the switch's case strings, so any other text
        /// clears both results.
        /// </summary>
        public string PCalcFormula
        {
            get { return _calcformula; }
            set
            {
                _calcformula = value;
                OnDetailPropertyChanged("PCalcFormula");
            }
        }


        /// <summary>
        /// Considers only the four raw inputs. The formula label and the two computed results do
        /// not affect it.
        /// </summary>
        private void CheckNull()
        {
            this.IsNullEntry = this.mSpecBefore == null && this.mSpecAfter == null && this.Ccorrect == null && this.C_Tcpst == null;
        }

        /// <summary>
        /// Sets IsNullEntry to true regardless of the current field values, and it stays true until
        /// the next notification runs CheckNull.
        /// </summary>
        public void SetNoNull()
        {
            this.IsNullEntry = true;
        }
    }
}
