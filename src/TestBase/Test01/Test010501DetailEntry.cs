/*
 * Records two parallel determinations, suffixed 1 and 2, and derives a result for each plus a
 * combined value. P-prefixed setters store into the backing field shared with the plain property
 * and call OnValueChangedCals, while plain setters only store. A change to any mass or SGliquid
 * input of one side recomputes that side's PSG. Assigning PSG re-enters the method, which clears
 * the message through SetMsg and then sets PAvgSG from whichever results exist, or reports the
 * 0.02 limit and leaves PAvgSG null. The formulas are public static delegates shared by every
 * instance.
 */
using System;
using Entry.TestBase.Test01;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable()]
    public class Test010501DetailEntry : BaseEntry
    {
        /// <summary>
        /// The handler receives text to display. An empty string is sent to clear it before every
        /// average recalculation.
        /// </summary>
        [field: NonSerialized]
        public event Test010501EntrySetStr SetMsg;
        /// <summary>
        /// Sent through SetMsg when both results exist and differ by more than 0.02, and PAvgSG is
        /// then set to null.
        /// </summary>
        private const string WAvgMessage = "两次试验结果的平行差值＞0.02，请重新试验！";
        private int? _testserial;
        private string _bottle1;
        private decimal? _t1;
        private decimal? _sgliquid1;
        private decimal? _mbottle1;
        private decimal? _mbottledrysoil1;
        private decimal? _mbottleliquid1;
        private decimal? _mbottleliquidsoil1;
        private decimal? _sg1;
        private string _bottle2;
        private decimal? _t2;
        private decimal? _sgliquid2;
        private decimal? _mbottle2;
        private decimal? _mbottledrysoil2;
        private decimal? _mbottleliquid2;
        private decimal? _mbottleliquidsoil2;
        private decimal? _sg2;
        private decimal? _avgsg;
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
            }
        }
        public string Bottle1
        {
            get { return _bottle1; }
            set
            {
                _bottle1 = value;
            }
        }
        public decimal? T1
        {
            get { return _t1; }
            set
            {
                _t1 = value;
            }
        }
        public decimal? SGliquid1
        {
            get { return _sgliquid1; }
            set
            {
                _sgliquid1 = value;
            }
        }
        public decimal? mBottle1
        {
            get { return _mbottle1; }
            set
            {
                _mbottle1 = value;
            }
        }
        public decimal? mBottleDrySoil1
        {
            get { return _mbottledrysoil1; }
            set
            {
                _mbottledrysoil1 = value;
            }
        }
        public decimal? mBottleLiquid1
        {
            get { return _mbottleliquid1; }
            set
            {
                _mbottleliquid1 = value;
            }
        }
        public decimal? mBottleLiquidSoil1
        {
            get { return _mbottleliquidsoil1; }
            set
            {
                _mbottleliquidsoil1 = value;
            }
        }
        public decimal? SG1
        {
            get { return _sg1; }
            set
            {
                _sg1 = value;
            }
        }
        public string Bottle2
        {
            get { return _bottle2; }
            set
            {
                _bottle2 = value;
            }
        }
        public decimal? T2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
            }
        }
        public decimal? SGliquid2
        {
            get { return _sgliquid2; }
            set
            {
                _sgliquid2 = value;
            }
        }
        public decimal? mBottle2
        {
            get { return _mbottle2; }
            set
            {
                _mbottle2 = value;
            }
        }
        public decimal? mBottleDrySoil2
        {
            get { return _mbottledrysoil2; }
            set
            {
                _mbottledrysoil2 = value;
            }
        }
        public decimal? mBottleLiquid2
        {
            get { return _mbottleliquid2; }
            set
            {
                _mbottleliquid2 = value;
            }
        }
        public decimal? mBottleLiquidSoil2
        {
            get { return _mbottleliquidsoil2; }
            set
            {
                _mbottleliquidsoil2 = value;
            }
        }
        public decimal? SG2
        {
            get { return _sg2; }
            set
            {
                _sg2 = value;
            }
        }
        public decimal? AvgSG
        {
            get { return _avgsg; }
            set
            {
                _avgsg = value;
            }
        }
        /// <summary>
        /// TestSerial, the bottle names, T1 and T2 are stored, and their P-setters call
        /// OnValueChangedCals, but no branch in this class uses them in a calculation.
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnValueChangedCals("PTestSerial");
            }
        }
        public string PBottle1
        {
            get { return _bottle1; }
            set
            {
                _bottle1 = value;
                OnValueChangedCals("PBottle1");
            }
        }
        public decimal? PT1
        {
            get { return _t1; }
            set
            {
                _t1 = value;
                OnValueChangedCals("PT1");
            }
        }
        public decimal? PSGliquid1
        {
            get { return _sgliquid1; }
            set
            {
                _sgliquid1 = value;
                OnValueChangedCals("PSGliquid1");
            }
        }
        public decimal? PmBottle1
        {
            get { return _mbottle1; }
            set
            {
                _mbottle1 = value;
                OnValueChangedCals("PmBottle1");
            }
        }
        public decimal? PmBottleDrySoil1
        {
            get { return _mbottledrysoil1; }
            set
            {
                _mbottledrysoil1 = value;
                OnValueChangedCals("PmBottleDrySoil1");
            }
        }
        public decimal? PmBottleLiquid1
        {
            get { return _mbottleliquid1; }
            set
            {
                _mbottleliquid1 = value;
                OnValueChangedCals("PmBottleLiquid1");
            }
        }
        public decimal? PmBottleLiquidSoil1
        {
            get { return _mbottleliquidsoil1; }
            set
            {
                _mbottleliquidsoil1 = value;
                OnValueChangedCals("PmBottleLiquidSoil1");
            }
        }
        public decimal? PSG1
        {
            get { return _sg1; }
            set
            {
                _sg1 = value;
                OnValueChangedCals("PSG1");
            }
        }
        public string PBottle2
        {
            get { return _bottle2; }
            set
            {
                _bottle2 = value;
                OnValueChangedCals("PBottle2");
            }
        }
        public decimal? PT2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
                OnValueChangedCals("PT2");
            }
        }
        public decimal? PSGliquid2
        {
            get { return _sgliquid2; }
            set
            {
                _sgliquid2 = value;
                OnValueChangedCals("PSGliquid2");
            }
        }
        public decimal? PmBottle2
        {
            get { return _mbottle2; }
            set
            {
                _mbottle2 = value;
                OnValueChangedCals("PmBottle2");
            }
        }
        public decimal? PmBottleDrySoil2
        {
            get { return _mbottledrysoil2; }
            set
            {
                _mbottledrysoil2 = value;
                OnValueChangedCals("PmBottleDrySoil2");
            }
        }
        public decimal? PmBottleLiquid2
        {
            get { return _mbottleliquid2; }
            set
            {
                _mbottleliquid2 = value;
                OnValueChangedCals("PmBottleLiquid2");
            }
        }
        public decimal? PmBottleLiquidSoil2
        {
            get { return _mbottleliquidsoil2; }
            set
            {
                _mbottleliquidsoil2 = value;
                OnValueChangedCals("PmBottleLiquidSoil2");
            }
        }
        public decimal? PSG2
        {
            get { return _sg2; }
            set
            {
                _sg2 = value;
                OnValueChangedCals("PSG2");
            }
        }
        /// <summary>
        /// Setting this re-enters OnValueChangedCals with "PAvgSG", which matches no branch here,
        /// so the chain of recalculation stops.
        /// </summary>
        public decimal? PAvgSG
        {
            get { return _avgsg; }
            set
            {
                _avgsg = value;
                OnValueChangedCals("PAvgSG");
            }
        }
        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs first for every name, including names that match no branch below.
            base.OnValueChangedCals(propertyName);
            // Only the five mass and SGliquid inputs of determination 1 trigger this block.
            if (propertyName == "PmBottleDrySoil1" || propertyName == "PmBottle1" || propertyName == "PSGliquid1" ||
                propertyName == "PmBottleLiquid1" || propertyName == "PmBottleLiquidSoil1")
            {
                // All five inputs must be present, and GetSG's denominator (dry mass plus
                // PmBottleLiquid1 minus PmBottleLiquidSoil1) must be non-zero, or decimal division
                // would throw. Otherwise PSG1 is cleared.
                if (PmBottleDrySoil1 != null && PmBottle1 != null && PSGliquid1 != null && PmBottleLiquid1 != null &&
                    PmBottleLiquidSoil1 != null && GetmDry(PmBottleDrySoil1.Value, PmBottle1.Value) + PmBottleLiquid1.Value - PmBottleLiquidSoil1.Value != 0)
                {
                    // Example: PmBottle1 30 and PmBottleDrySoil1 45 give a dry mass of 15. With
                    // PSGliquid1 1.000, PmBottleLiquid1 130 and PmBottleLiquidSoil1 139.4, the
                    // denominator is 130 + 15 - 139.4 = 5.6, so 15 * 1.000 / 5.6 = 2.678571...,
                    // which is rounded to three places, about 2.679.
                    PSG1 = DataConvert.RoundNumeric(GetSG(GetmDry(PmBottleDrySoil1.Value, PmBottle1.Value), PSGliquid1.Value,
                        PmBottleLiquid1.Value, PmBottleLiquidSoil1.Value), 3);
                }
                else
                {
                    PSG1 = null;
                }
            }
            if (propertyName == "PmBottleDrySoil2" || propertyName == "PmBottle2" || propertyName == "PSGliquid2" ||
               propertyName == "PmBottleLiquid2" || propertyName == "PmBottleLiquidSoil2")
            {
                // Same rule for determination 2, which reads only its own fields, so one side can
                // be complete while the other stays null.
                if (PmBottleDrySoil2 != null && PmBottle2 != null && PSGliquid2 != null && PmBottleLiquid2 != null &&
                    PmBottleLiquidSoil2 != null && GetmDry(PmBottleDrySoil2.Value, PmBottle2.Value) + PmBottleLiquid2.Value - PmBottleLiquidSoil2.Value != 0)
                {
                    PSG2 = DataConvert.RoundNumeric(GetSG(GetmDry(PmBottleDrySoil2.Value, PmBottle2.Value), PSGliquid2.Value,
                        PmBottleLiquid2.Value, PmBottleLiquidSoil2.Value), 3);
                }
                else
                {
                    PSG2 = null;
                }
            }
            if (propertyName == "PSG1" || propertyName == "PSG2")
            {
                // Cleared first, so a message left by an earlier out-of-range pair disappears once
                // either result changes.
                if (SetMsg != null) SetMsg(string.Empty);
                if (PSG1 != null && PSG2 != null)
                {
                    // Example: 2.679 and 2.665 differ by 0.014, within the limit, so the mean
                    // 2.672 is stored as 2.67. By contrast, 2.679 and 2.650 differ by 0.029, which
                    // sets the message and clears PAvgSG.
                    if (IsOverDiff(PSG1.Value, PSG2.Value))
                    {
                        if (SetMsg != null) SetMsg(WAvgMessage);
                        PAvgSG = null;
                    }
                    else
                    {
                        PAvgSG = DataConvert.RoundNumeric(GetSGAvg(PSG1.Value, PSG2.Value), 2);
                    }

                }
                else if (PSG1 != null)
                {
                    // With one result missing, the other stands alone, rounded to two places, and
                    // no difference check applies.
                    PAvgSG = DataConvert.RoundNumeric(PSG1.Value, 2);
                }
                else if (PSG2 != null)
                {
                    PAvgSG = DataConvert.RoundNumeric(PSG2.Value, 2);
                }
                else
                {
                    PAvgSG = null;
                }
            }
        }
        /// <summary>
        /// Dry mass is the first argument minus the second, and both determinations use it.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetmDry = (arg1, arg2) => { return arg1 - arg2; };
        /// <summary>
        /// Arguments are, in order, dry mass, SGliquid, mBottleLiquid and mBottleLiquidSoil. The
        /// caller checks beforehand that arg3 + arg1 - arg4 is non-zero.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetSG = (arg1, arg2, arg3, arg4) => { return (arg1 * arg2) / (arg3 + arg1 - arg4); };
        public static Func<decimal, decimal, decimal> GetSGAvg = (arg1, arg2) => { return (arg1 + arg2) / 2; };
        /// <summary>
        /// Only a difference strictly above 0.02 counts, so a difference of exactly 0.02 still
        /// yields an average.
        /// </summary>
        public static Func<decimal, decimal, bool> IsOverDiff = (w1, w2) =>
        {
            decimal w = Math.Abs(w1 - w2);
            // 改为绝对值
            if (w > 0.02m)
            {
                return true;
            }
            return false;
        };
        public bool CheckIsNull()
        {
            // Returns true only when every raw input of both determinations is null or empty.
            // TestSerial and the derived SG and AvgSG values are not checked.
            if (string.IsNullOrEmpty(PBottle1) && string.IsNullOrEmpty(PBottle2)
                && PmBottle1 == null && PmBottle2 == null && PmBottleDrySoil1 == null
                && PmBottleDrySoil2 == null && PmBottleLiquid1 == null
                && PmBottleLiquid2 == null && PmBottleLiquidSoil1 == null && PmBottleLiquidSoil2 == null
                && PSGliquid1 == null && PSGliquid2 == null && PT1 == null && PT2 == null)
            {
                return true;
            }
            return false;
        }
    }
}
