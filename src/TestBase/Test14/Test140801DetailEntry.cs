/*
 * Holds the detail rows for two road deflection tests and keeps their derived values up to date as
 * inputs are set. Test140801DetailEntry stores five measurement points, each with two readings V
 * at times t. From these it derives a per-point Cw and then an average of the points that have
 * one. Test140501DetailEntry stores left and right dial readings, a beam type and a temperature
 * coefficient, and derives the displayed and the measured deflection for each side. Both classes
 * recalculate inside an OnValueChangedCals override that their property setters call with the
 * property's name, and both offer CheckIsNull to detect a row with nothing entered.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test14
{
	/// <summary>
	/// Describe:积雪冻融双弯沉检测
	/// CreateTime:2016-11-07 19:16:32
	/// ModifiedTime:2016-11-07 19:16:32
	/// </summary>
	[Serializable]
    public class Test140801DetailEntry : BaseEntry
	{
        #region 属性
        /// <summary>
        /// Backing field shared by TestSerial and PTestSerial; every field in this region is
        /// exposed twice in the same way, a plain property that only stores and a P-prefixed
        /// property that stores and then calls OnValueChangedCals with its own name.
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// Desc:试验段落编号
        /// Nullable:False
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
            }
        }
        /// <summary>
        /// Start of point 1's group: stake, position, the two V/t reading pairs and the derived Cw.
        /// Points 2 to 5 repeat this group field for field, and each group feeds only its own Cw.
        /// </summary>
        private string _stake1;
        /// <summary>
        /// Desc:测点桩号1
        /// Nullable:False
        /// </summary>
        public string Stake1
        {
            get
            {
                return _stake1;
            }
            set
            {
                _stake1 = value;
            }
        }
        private string _position1;
        /// <summary>
        /// Desc:测点位置1
        /// Nullable:False
        /// </summary>
        public string Position1
        {
            get
            {
                return _position1;
            }
            set
            {
                _position1 = value;
            }
        }
        /// <summary>
        /// First reading V for point 1; it is one of the four inputs to GetCw, together with tFst1,
        /// VSnd1 and tSnd1.
        /// </summary>
        private decimal? _vfst1;
        /// <summary>
        /// Desc:V1
        /// Nullable:True
        /// </summary>
        public decimal? VFst1
        {
            get
            {
                return _vfst1;
            }
            // Assigning through VFst1 stores the value without calling OnValueChangedCals, so Cw1
            // and AvgCw keep their old values; PVFst1 is the path that recalculates them.
            set
            {
                _vfst1 = value;
            }
        }
        /// <summary>
        /// Time paired with VFst1; GetCw divides by tSnd1 minus this value.
        /// </summary>
        private decimal? _tfst1;
        /// <summary>
        /// Desc:t1
        /// Nullable:True
        /// </summary>
        public decimal? tFst1
        {
            get
            {
                return _tfst1;
            }
            set
            {
                _tfst1 = value;
            }
        }
        /// <summary>
        /// Second reading V for point 1; Cw1 grows with how far it lies above VFst1.
        /// </summary>
        private decimal? _vsnd1;
        /// <summary>
        /// Desc:V2
        /// Nullable:True
        /// </summary>
        public decimal? VSnd1
        {
            get
            {
                return _vsnd1;
            }
            set
            {
                _vsnd1 = value;
            }
        }
        /// <summary>
        /// Time paired with VSnd1; when it equals tFst1, OnValueChangedCals sets Cw1 to null
        /// instead of dividing by zero.
        /// </summary>
        private decimal? _tsnd1;
        /// <summary>
        /// Desc:T2
        /// Nullable:True
        /// </summary>
        public decimal? tSnd1
        {
            get
            {
                return _tsnd1;
            }
            set
            {
                _tsnd1 = value;
            }
        }
        /// <summary>
        /// Derived rate for point 1, written by OnValueChangedCals through PCw1. Writing it through
        /// Cw1 leaves AvgCw unchanged.
        /// </summary>
        private decimal? _cw1;
        /// <summary>
        /// Desc:Cw1
        /// Nullable:True
        /// </summary>
        public decimal? Cw1
        {
            get
            {
                return _cw1;
            }
            set
            {
                _cw1 = value;
            }
        }
        private string _stake2;
        /// <summary>
        /// Desc:测点桩号2
        /// Nullable:False
        /// </summary>
        public string Stake2
        {
            get
            {
                return _stake2;
            }
            set
            {
                _stake2 = value;
            }
        }
        private string _position2;
        /// <summary>
        /// Desc:测点位置2
        /// Nullable:False
        /// </summary>
        public string Position2
        {
            get
            {
                return _position2;
            }
            set
            {
                _position2 = value;
            }
        }
        /// <summary>
        /// Point 2's first reading; it plays the same role as VFst1, but only for Cw2.
        /// </summary>
        private decimal? _vfst2;
        /// <summary>
        /// Desc:V1
        /// Nullable:True
        /// </summary>
        public decimal? VFst2
        {
            get
            {
                return _vfst2;
            }
            set
            {
                _vfst2 = value;
            }
        }
        private decimal? _tfst2;
        /// <summary>
        /// Desc:t1
        /// Nullable:True
        /// </summary>
        public decimal? tFst2
        {
            get
            {
                return _tfst2;
            }
            set
            {
                _tfst2 = value;
            }
        }
        private decimal? _vsnd2;
        /// <summary>
        /// Desc:V2
        /// Nullable:True
        /// </summary>
        public decimal? VSnd2
        {
            get
            {
                return _vsnd2;
            }
            set
            {
                _vsnd2 = value;
            }
        }
        private decimal? _tsnd2;
        /// <summary>
        /// Desc:T2
        /// Nullable:True
        /// </summary>
        public decimal? tSnd2
        {
            get
            {
                return _tsnd2;
            }
            set
            {
                _tsnd2 = value;
            }
        }
        private decimal? _cw2;
        /// <summary>
        /// Desc:Cw2
        /// Nullable:True
        /// </summary>
        public decimal? Cw2
        {
            get
            {
                return _cw2;
            }
            set
            {
                _cw2 = value;
            }
        }
        private string _stake3;
        /// <summary>
        /// Desc:测点桩号3
        /// Nullable:False
        /// </summary>
        public string Stake3
        {
            get
            {
                return _stake3;
            }
            set
            {
                _stake3 = value;
            }
        }
        private string _position3;
        /// <summary>
        /// Desc:测点位置3
        /// Nullable:False
        /// </summary>
        public string Position3
        {
            get
            {
                return _position3;
            }
            set
            {
                _position3 = value;
            }
        }
        /// <summary>
        /// Point 3's first reading, feeding only Cw3.
        /// </summary>
        private decimal? _vfst3;
        /// <summary>
        /// Desc:V1
        /// Nullable:True
        /// </summary>
        public decimal? VFst3
        {
            get
            {
                return _vfst3;
            }
            set
            {
                _vfst3 = value;
            }
        }
        private decimal? _tfst3;
        /// <summary>
        /// Desc:t1
        /// Nullable:True
        /// </summary>
        public decimal? tFst3
        {
            get
            {
                return _tfst3;
            }
            set
            {
                _tfst3 = value;
            }
        }
        private decimal? _vsnd3;
        /// <summary>
        /// Desc:V2
        /// Nullable:True
        /// </summary>
        public decimal? VSnd3
        {
            get
            {
                return _vsnd3;
            }
            set
            {
                _vsnd3 = value;
            }
        }
        private decimal? _tsnd3;
        /// <summary>
        /// Desc:T2
        /// Nullable:True
        /// </summary>
        public decimal? tSnd3
        {
            get
            {
                return _tsnd3;
            }
            set
            {
                _tsnd3 = value;
            }
        }
        private decimal? _cw3;
        /// <summary>
        /// Desc:Cw3
        /// Nullable:True
        /// </summary>
        public decimal? Cw3
        {
            get
            {
                return _cw3;
            }
            set
            {
                _cw3 = value;
            }
        }
        private string _stake4;
        /// <summary>
        /// Desc:测点桩号4
        /// Nullable:False
        /// </summary>
        public string Stake4
        {
            get
            {
                return _stake4;
            }
            set
            {
                _stake4 = value;
            }
        }
        private string _position4;
        /// <summary>
        /// Desc:测点位置4
        /// Nullable:False
        /// </summary>
        public string Position4
        {
            get
            {
                return _position4;
            }
            set
            {
                _position4 = value;
            }
        }
        /// <summary>
        /// Point 4's first reading, feeding only Cw4.
        /// </summary>
        private decimal? _vfst4;
        /// <summary>
        /// Desc:V1
        /// Nullable:True
        /// </summary>
        public decimal? VFst4
        {
            get
            {
                return _vfst4;
            }
            set
            {
                _vfst4 = value;
            }
        }
        private decimal? _tfst4;
        /// <summary>
        /// Desc:t1
        /// Nullable:True
        /// </summary>
        public decimal? tFst4
        {
            get
            {
                return _tfst4;
            }
            set
            {
                _tfst4 = value;
            }
        }
        private decimal? _vsnd4;
        /// <summary>
        /// Desc:V2
        /// Nullable:True
        /// </summary>
        public decimal? VSnd4
        {
            get
            {
                return _vsnd4;
            }
            set
            {
                _vsnd4 = value;
            }
        }
        private decimal? _tsnd4;
        /// <summary>
        /// Desc:T2
        /// Nullable:True
        /// </summary>
        public decimal? tSnd4
        {
            get
            {
                return _tsnd4;
            }
            set
            {
                _tsnd4 = value;
            }
        }
        private decimal? _cw4;
        /// <summary>
        /// Desc:Cw4
        /// Nullable:True
        /// </summary>
        public decimal? Cw4
        {
            get
            {
                return _cw4;
            }
            set
            {
                _cw4 = value;
            }
        }
        private string _stake5;
        /// <summary>
        /// Desc:测点桩号5
        /// Nullable:False
        /// </summary>
        public string Stake5
        {
            get
            {
                return _stake5;
            }
            set
            {
                _stake5 = value;
            }
        }
        private string _position5;
        /// <summary>
        /// Desc:测点位置5
        /// Nullable:False
        /// </summary>
        public string Position5
        {
            get
            {
                return _position5;
            }
            set
            {
                _position5 = value;
            }
        }
        /// <summary>
        /// Point 5's first reading, feeding only Cw5.
        /// </summary>
        private decimal? _vfst5;
        /// <summary>
        /// Desc:V1
        /// Nullable:True
        /// </summary>
        public decimal? VFst5
        {
            get
            {
                return _vfst5;
            }
            set
            {
                _vfst5 = value;
            }
        }
        private decimal? _tfst5;
        /// <summary>
        /// Desc:t1
        /// Nullable:True
        /// </summary>
        public decimal? tFst5
        {
            get
            {
                return _tfst5;
            }
            set
            {
                _tfst5 = value;
            }
        }
        private decimal? _vsnd5;
        /// <summary>
        /// Desc:V2
        /// Nullable:True
        /// </summary>
        public decimal? VSnd5
        {
            get
            {
                return _vsnd5;
            }
            set
            {
                _vsnd5 = value;
            }
        }
        private decimal? _tsnd5;
        /// <summary>
        /// Desc:T2
        /// Nullable:True
        /// </summary>
        public decimal? tSnd5
        {
            get
            {
                return _tsnd5;
            }
            set
            {
                _tsnd5 = value;
            }
        }
        /// <summary>
        /// Last of the five derived rates; together with Cw1 to Cw4 it is averaged into AvgCw.
        /// </summary>
        private decimal? _cw5;
        /// <summary>
        /// Desc:Cw5
        /// Nullable:True
        /// </summary>
        public decimal? Cw5
        {
            get
            {
                return _cw5;
            }
            set
            {
                _cw5 = value;
            }
        }
        /// <summary>
        /// Mean of whichever Cw1 to Cw5 are non-null, as computed by GetAvg. It is null when none
        /// of them has a value.
        /// </summary>
        private decimal? _avgcw;
        /// <summary>
        /// Desc:平均值
        /// Nullable:True
        /// </summary>
        public decimal? AvgCw
        {
            get
            {
                return _avgcw;
            }
            set
            {
                _avgcw = value;
            }
        }
        /// <summary>
        /// Reads and writes the same _testserial as TestSerial, but also calls OnValueChangedCals.
        /// No branch there reacts to this name, so only the base class sees the change.
        /// </summary>
        public int? PTestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
                // The string passed here must match the literal that OnValueChangedCals compares
                // against; renaming the property without updating both places would silently stop
                // the recalculation.
                OnValueChangedCals("PTestSerial");
            }
        }
        public string PStake1
        {
            get
            {
                return _stake1;
            }
            set
            {
                _stake1 = value;
                OnValueChangedCals("PStake1");
            }
        }
        public string PPosition1
        {
            get
            {
                return _position1;
            }
            set
            {
                _position1 = value;
                OnValueChangedCals("PPosition1");
            }
        }
        public decimal? PVFst1
        {
            get
            {
                return _vfst1;
            }
            set
            {
                _vfst1 = value;
                // Setting a point's V or t through its P property is what triggers the Cw
                // recalculation for that point.
                OnValueChangedCals("PVFst1");
            }
        }
        public decimal? PtFst1
        {
            get
            {
                return _tfst1;
            }
            set
            {
                _tfst1 = value;
                OnValueChangedCals("PtFst1");
            }
        }
        public decimal? PVSnd1
        {
            get
            {
                return _vsnd1;
            }
            set
            {
                _vsnd1 = value;
                OnValueChangedCals("PVSnd1");
            }
        }
        public decimal? PtSnd1
        {
            get
            {
                return _tsnd1;
            }
            set
            {
                _tsnd1 = value;
                OnValueChangedCals("PtSnd1");
            }
        }
        public decimal? PCw1
        {
            get
            {
                return _cw1;
            }
            set
            {
                _cw1 = value;
                // Because PCw1 notifies in turn, computing Cw1 chains straight into recalculating
                // PAvgCw, so one reading change updates both the point's rate and the average.
                OnValueChangedCals("PCw1");
            }
        }
        public string PStake2
        {
            get
            {
                return _stake2;
            }
            set
            {
                _stake2 = value;
                OnValueChangedCals("PStake2");
            }
        }
        public string PPosition2
        {
            get
            {
                return _position2;
            }
            set
            {
                _position2 = value;
                OnValueChangedCals("PPosition2");
            }
        }
        public decimal? PVFst2
        {
            get
            {
                return _vfst2;
            }
            set
            {
                _vfst2 = value;
                OnValueChangedCals("PVFst2");
            }
        }
        public decimal? PtFst2
        {
            get
            {
                return _tfst2;
            }
            set
            {
                _tfst2 = value;
                OnValueChangedCals("PtFst2");
            }
        }
        public decimal? PVSnd2
        {
            get
            {
                return _vsnd2;
            }
            set
            {
                _vsnd2 = value;
                OnValueChangedCals("PVSnd2");
            }
        }
        public decimal? PtSnd2
        {
            get
            {
                return _tsnd2;
            }
            set
            {
                _tsnd2 = value;
                OnValueChangedCals("PtSnd2");
            }
        }
        public decimal? PCw2
        {
            get
            {
                return _cw2;
            }
            set
            {
                _cw2 = value;
                OnValueChangedCals("PCw2");
            }
        }
        public string PStake3
        {
            get
            {
                return _stake3;
            }
            set
            {
                _stake3 = value;
                OnValueChangedCals("PStake3");
            }
        }
        public string PPosition3
        {
            get
            {
                return _position3;
            }
            set
            {
                _position3 = value;
                OnValueChangedCals("PPosition3");
            }
        }
        public decimal? PVFst3
        {
            get
            {
                return _vfst3;
            }
            set
            {
                _vfst3 = value;
                OnValueChangedCals("PVFst3");
            }
        }
        public decimal? PtFst3
        {
            get
            {
                return _tfst3;
            }
            set
            {
                _tfst3 = value;
                OnValueChangedCals("PtFst3");
            }
        }
        public decimal? PVSnd3
        {
            get
            {
                return _vsnd3;
            }
            set
            {
                _vsnd3 = value;
                OnValueChangedCals("PVSnd3");
            }
        }
        public decimal? PtSnd3
        {
            get
            {
                return _tsnd3;
            }
            set
            {
                _tsnd3 = value;
                OnValueChangedCals("PtSnd3");
            }
        }
        public decimal? PCw3
        {
            get
            {
                return _cw3;
            }
            set
            {
                _cw3 = value;
                OnValueChangedCals("PCw3");
            }
        }
        public string PStake4
        {
            get
            {
                return _stake4;
            }
            set
            {
                _stake4 = value;
                OnValueChangedCals("PStake4");
            }
        }
        public string PPosition4
        {
            get
            {
                return _position4;
            }
            set
            {
                _position4 = value;
                OnValueChangedCals("PPosition4");
            }
        }
        public decimal? PVFst4
        {
            get
            {
                return _vfst4;
            }
            set
            {
                _vfst4 = value;
                OnValueChangedCals("PVFst4");
            }
        }
        public decimal? PtFst4
        {
            get
            {
                return _tfst4;
            }
            set
            {
                _tfst4 = value;
                OnValueChangedCals("PtFst4");
            }
        }
        public decimal? PVSnd4
        {
            get
            {
                return _vsnd4;
            }
            set
            {
                _vsnd4 = value;
                OnValueChangedCals("PVSnd4");
            }
        }
        public decimal? PtSnd4
        {
            get
            {
                return _tsnd4;
            }
            set
            {
                _tsnd4 = value;
                OnValueChangedCals("PtSnd4");
            }
        }
        public decimal? PCw4
        {
            get
            {
                return _cw4;
            }
            set
            {
                _cw4 = value;
                OnValueChangedCals("PCw4");
            }
        }
        public string PStake5
        {
            get
            {
                return _stake5;
            }
            set
            {
                _stake5 = value;
                OnValueChangedCals("PStake5");
            }
        }
        public string PPosition5
        {
            get
            {
                return _position5;
            }
            set
            {
                _position5 = value;
                OnValueChangedCals("PPosition5");
            }
        }
        public decimal? PVFst5
        {
            get
            {
                return _vfst5;
            }
            set
            {
                _vfst5 = value;
                OnValueChangedCals("PVFst5");
            }
        }
        public decimal? PtFst5
        {
            get
            {
                return _tfst5;
            }
            set
            {
                _tfst5 = value;
                OnValueChangedCals("PtFst5");
            }
        }
        public decimal? PVSnd5
        {
            get
            {
                return _vsnd5;
            }
            set
            {
                _vsnd5 = value;
                OnValueChangedCals("PVSnd5");
            }
        }
        public decimal? PtSnd5
        {
            get
            {
                return _tsnd5;
            }
            set
            {
                _tsnd5 = value;
                OnValueChangedCals("PtSnd5");
            }
        }
        public decimal? PCw5
        {
            get
            {
                return _cw5;
            }
            set
            {
                _cw5 = value;
                OnValueChangedCals("PCw5");
            }
        }
        public decimal? PAvgCw
        {
            get
            {
                return _avgcw;
            }
            set
            {
                _avgcw = value;
                // No branch in OnValueChangedCals tests "PAvgCw", so the chain of recalculations
                // that started with a reading change stops here.
                OnValueChangedCals("PAvgCw");
            }
        }
        #endregion

        #region 计算
        /// <summary>
        /// Recalculates the derived values after a P-prefixed setter ran. A V or t change
        /// recomputes that point's Cw. Writing that Cw re-enters this method under its PCw name,
        /// which recomputes the average.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            // The base handling runs first, before any derived value is rewritten.
            base.OnValueChangedCals(PropertyName);
            // Point 1 is recomputed only when one of its own four inputs changed; a change to
            // another point leaves Cw1 alone.
            if (PropertyName == "PVFst1" || PropertyName == "PtFst1" || PropertyName == "PVSnd1" || PropertyName == "PtSnd1")
            {
                // All four values must be present and the two times must differ. Example: VFst1 =
                // 100, tFst1 = 2, VSnd1 = 130, tSnd1 = 5 gives (130 - 100) / (5 - 2) * 60 = 600,
                // which then goes through DataConvert.RoundNumeric with 0. A missing value or
                // equal times set PCw1 to null.
                if (PVFst1 != null && PtFst1 != null && PVSnd1 != null && PtSnd1 != null && (PtSnd1 - PtFst1 != 0))
                    PCw1 = DataConvert.RoundNumeric(GetCw(PVFst1.Value, PtFst1.Value, PVSnd1.Value, PtSnd1.Value), 0);
                else
                    PCw1 = null;
            }
            // Same rule for point 2, writing PCw2; points 3, 4 and 5 below follow the same pattern
            // with their own fields.
            if (PropertyName == "PVFst2" || PropertyName == "PtFst2" || PropertyName == "PVSnd2" || PropertyName == "PtSnd2")
            {
                if (PVFst2 != null && PtFst2 != null && PVSnd2 != null && PtSnd2 != null && (PtSnd2 - PtFst2 != 0))
                    PCw2 = DataConvert.RoundNumeric(GetCw(PVFst2.Value, PtFst2.Value, PVSnd2.Value, PtSnd2.Value), 0);
                else
                    PCw2 = null;
            }
            if (PropertyName == "PVFst3" || PropertyName == "PtFst3" || PropertyName == "PVSnd3" || PropertyName == "PtSnd3")
            {
                if (PVFst3 != null && PtFst3 != null && PVSnd3 != null && PtSnd3 != null && (PtSnd3 - PtFst3 != 0))
                    PCw3 = DataConvert.RoundNumeric(GetCw(PVFst3.Value, PtFst3.Value, PVSnd3.Value, PtSnd3.Value), 0);
                else
                    PCw3 = null;
            }
            if (PropertyName == "PVFst4" || PropertyName == "PtFst4" || PropertyName == "PVSnd4" || PropertyName == "PtSnd4")
            {
                if (PVFst4 != null && PtFst4 != null && PVSnd4 != null && PtSnd4 != null && (PtSnd4 - PtFst4 != 0))
                    PCw4 = DataConvert.RoundNumeric(GetCw(PVFst4.Value, PtFst4.Value, PVSnd4.Value, PtSnd4.Value), 0);
                else
                    PCw4 = null;
            }
            if (PropertyName == "PVFst5" || PropertyName == "PtFst5" || PropertyName == "PVSnd5" || PropertyName == "PtSnd5")
            {
                if (PVFst5 != null && PtFst5 != null && PVSnd5 != null && PtSnd5 != null && (PtSnd5 - PtFst5 != 0))
                    PCw5 = DataConvert.RoundNumeric(GetCw(PVFst5.Value, PtFst5.Value, PVSnd5.Value, PtSnd5.Value), 0);
                else
                    PCw5 = null;
            }
            // Any change to one of the five Cw values re-averages all five, so clearing one Cw
            // also removes it from the mean.
            if (PropertyName == "PCw1" || PropertyName == "PCw2" || PropertyName == "PCw3" || PropertyName == "PCw4" || PropertyName == "PCw5")
            {
                // GetAvg skips null entries. Example: PCw1 = 600, PCw3 = 300 and the other three
                // null gives (600 + 300) / 2 = 450.
                decimal? tmp = GetAvg(PCw1, PCw2, PCw3, PCw4, PCw5);
                // A null result means no point has a Cw, and PAvgCw becomes null rather than 0.
                if (tmp != null)
                    PAvgCw = DataConvert.RoundNumeric(Convert.ToDecimal(tmp), 0);
                else
                    PAvgCw = null;
            }
        }

        /// <summary>
        /// Reports whether every point field and the average are empty. TestSerial is not checked,
        /// so a row that only has a serial still counts as empty.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(PStake1)
                && string.IsNullOrEmpty(PPosition1)
                && PVFst1 == null
                && PtFst1 == null
                && PVSnd1 == null
                && PtSnd1 == null
                && PCw1 == null
                 && string.IsNullOrEmpty(PStake2)
                && string.IsNullOrEmpty(PPosition2)
                && PVFst2 == null
                && PtFst2 == null
                && PVSnd2 == null
                && PtSnd2 == null
                && PCw2 == null
                 && string.IsNullOrEmpty(PStake3)
                && string.IsNullOrEmpty(PPosition3)
                && PVFst3 == null
                && PtFst3 == null
                && PVSnd3 == null
                && PtSnd3 == null
                && PCw3 == null
                 && string.IsNullOrEmpty(PStake4)
                && string.IsNullOrEmpty(PPosition4)
                && PVFst4 == null
                && PtFst4 == null
                && PVSnd4 == null
                && PtSnd4 == null
                && PCw4 == null
                 && string.IsNullOrEmpty(PStake5)
                && string.IsNullOrEmpty(PPosition5)
                && PVFst5 == null
                && PtFst5 == null
                && PVSnd5 == null
                && PtSnd5 == null
                && PCw5 == null
                && PAvgCw == null)
            {
                // Reached only when every stake and position string is null or empty and every
                // numeric point value and AvgCw are null.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Averages only the arguments that have values, dividing by how many were present rather
        /// than by five.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5)
        {
            // Starting from 0 rather than null keeps the sum non-null, because null arguments are
            // never added.
            decimal?  sum = 0M;
            int c = 0;
            if (exp1 != null)
            {
                sum += exp1;
                ++c;
            }
            if (exp2 != null)
            {
                sum += exp2;
                ++c;
            }
            if (exp3 != null)
            {
                sum += exp3;
                ++c;
            }
            if (exp4 != null)
            {
                sum += exp4;
                ++c;
            }
            if (exp5 != null)
            {
                sum += exp5;
                ++c;
            }
            // With no values present there is nothing to divide by, so the method returns null
            // instead of dividing by zero.
            if (c == 0)
                return null;
            // Example: inputs 10, null, 20, null, 30 give sum 60 and c = 3, so the method returns
            // 20.
            return sum / c;
        }

        /// <summary>
        /// Delegate field that each instance initialises; OnValueChangedCals calls it only after
        /// checking that t2 differs from t1.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCw = delegate(decimal v1, decimal t1, decimal v2, decimal t2)
            {
                // Change in V divided by change in t, scaled by 60. Example: v1 = 100, t1 = 2, v2
                // = 130, t2 = 5 gives 30 / 3 * 60 = 600.
                return (v2 - v1) / (t2 - t1) * 60;
            };
        #endregion
	}




    /// <summary>
	/// Describe:积雪冻融融双弯沉检测
	/// CreateTime:2016-11-05 17:56:38
	/// ModifiedTime:2016-11-05 17:56:38
	/// </summary>
	[Serializable]
    public class Test140501DetailEntry : BaseEntry
	{
        #region 字典信息
        /// <summary>
        /// DflcType is compared to this text with ordinary string equality, so only an exact match
        /// selects the first formula in OnValueChangedCals.
        /// </summary>
        private const string CONTENT_DflcType1 = "3.6m贝克曼梁";
        /// <summary>
        /// Exact match selects the second formula, which multiplies the displayed value by TCoef.
        /// Any other DflcType leaves the measured values as they were.
        /// </summary>
        private const string CONTENT_DflcType2 = "5.4m贝克曼梁";
        #endregion

        #region Model
        /// <summary>
        /// Stored and passed to OnValueChangedCals, but no calculation here reads it.
        /// </summary>
        private string _cartype;
        private string _dflctype;
        /// <summary>
        /// Coefficient applied to the measured deflection. The first beam type treats null as 1,
        /// while the second yields null results without it.
        /// </summary>
        private decimal? _tcoef;
        private int? _testserial;
        private string _stake;
        /// <summary>
        /// Whole-number dial reading for the left side; doubled it gives LeftDflcBefore.
        /// </summary>
        private decimal? _leftdflc1;
        /// <summary>
        /// Left-side reading that only the first beam type's formula uses, weighted by 6.
        /// </summary>
        private decimal? _leftdflc2;
        /// <summary>
        /// Derived from LeftDflc1 alone. A value set directly is overwritten whenever LeftDflc1 or
        /// RightDflc1 changes.
        /// </summary>
        private decimal? _leftdflcbefore;
        /// <summary>
        /// Final left-side result, written by OnValueChangedCals according to DflcType.
        /// </summary>
        private decimal? _leftdflcafter;
        private decimal? _rightdflc1;
        private decimal? _rightdflc2;
        private decimal? _rightdflcbefore;
        private decimal? _rightdflcafter;
        /// <summary>
        ///  试验车类型
        /// </summary>
        public string CarType
        {
            // Notifies with "CarType", which no branch in OnValueChangedCals tests, so no derived
            // value changes.
            set { _cartype = value; OnValueChangedCals("CarType"); }
            get { return _cartype; }
        }
        /// <summary>
        ///  弯沉车类型
        /// </summary>
        public string DflcType
        {
            // A change of beam type re-runs the measured deflection calculation for both sides.
            set { _dflctype = value; OnValueChangedCals("DflcType"); }
            get { return _dflctype; }
        }
        /// <summary>
        ///  温度系数
        /// </summary>
        public decimal? TCoef
        {
            // A new coefficient re-runs the measured deflection calculation for both sides.
            set { _tcoef = value; OnValueChangedCals("TCoef"); }
            get { return _tcoef; }
        }
        /// <summary>
        ///  试验段落编号
        /// </summary>
        public int? TestSerial
        {
            // Notifies like the other setters, but nothing is recalculated from the serial.
            set { _testserial = value; OnValueChangedCals("TestSerial"); }
            get { return _testserial; }
        }
        /// <summary>
        ///  桩号
        /// </summary>
        public string Stake
        {
            set { _stake = value; OnValueChangedCals("Stake"); }
            get { return _stake; }
        }
        /// <summary>
        ///  左侧弯沉整读数1
        /// </summary>
        public decimal? LeftDflc1
        {
            // Triggers both branches: the displayed values are rebuilt first, then the measured
            // values.
            set { _leftdflc1 = value; OnValueChangedCals("LeftDflc1"); }
            get { return _leftdflc1; }
        }
        /// <summary>
        ///  左侧弯沉小数读数2
        /// </summary>
        public decimal? LeftDflc2
        {
            set { _leftdflc2 = value; OnValueChangedCals("LeftDflc2"); }
            get { return _leftdflc2; }
        }
        /// <summary>
        ///  左侧表显弯沉值
        /// </summary>
        public decimal? LeftDflcBefore
        {
            // Setting this re-enters OnValueChangedCals under "LeftDflcBefore", which recomputes
            // both measured values, so the second beam type's result follows the new displayed
            // value at once.
            set { _leftdflcbefore = value; OnValueChangedCals("LeftDflcBefore"); }
            get { return _leftdflcbefore; }
        }
        /// <summary>
        ///  左侧实测弯沉l
        /// </summary>
        public decimal? LeftDflcAfter
        {
            // No branch tests "LeftDflcAfter", so writing the result does not start a further
            // recalculation.
            set { _leftdflcafter = value; OnValueChangedCals("LeftDflcAfter"); }
            get { return _leftdflcafter; }
        }

        /// <summary>
        /// Left-side range flag. It is stored and notified only; no calculation or CheckIsNull
        /// reads it.
        /// </summary>
        private bool _isleftoverproof = false;
        /// <summary>
        ///  左侧是否大于百分表量程
        /// </summary>
        public bool IsLeftOverProof
        {
            set { _isleftoverproof = value; OnValueChangedCals("IsLeftOverProof"); }
            get { return _isleftoverproof; }
        }

        /// <summary>
        ///  右侧弯沉整读数1
        /// </summary>
        public decimal? RightDflc1
        {
            set { _rightdflc1 = value; OnValueChangedCals("RightDflc1"); }
            get { return _rightdflc1; }
        }
        /// <summary>
        ///  右侧弯沉小数读数2
        /// </summary>
        public decimal? RightDflc2
        {
            set { _rightdflc2 = value; OnValueChangedCals("RightDflc2");  }
            get { return _rightdflc2; }
        }
        /// <summary>
        ///  右侧表显弯沉值
        /// </summary>
        public decimal? RightDflcBefore
        {
            set { _rightdflcbefore = value; OnValueChangedCals("RightDflcBefore"); }
            get { return _rightdflcbefore; }
        }
        /// <summary>
        ///  右侧实测弯沉l
        /// </summary>
        public decimal? RightDflcAfter
        {
            set { _rightdflcafter = value; OnValueChangedCals("RightDflcAfter"); }
            get { return _rightdflcafter; }
        }

        /// <summary>
        /// Right-side range flag, handled the same way as the left one.
        /// </summary>
        private bool _isrightoverproof = false;
        /// <summary>
        ///  右侧是否大于百分表量程
        /// </summary>
        public bool IsRightOverProof
        {
            set { _isrightoverproof = value; OnValueChangedCals("IsRightOverProof"); }
            get { return _isrightoverproof; }
        }
        #endregion

        #region 计算
        /// <summary>
        /// Derives the displayed and measured deflections for both sides whenever an input property
        /// changes. Setting a displayed value re-enters this method, so one LeftDflc1 change runs
        /// the measured calculation several times; each run reads the same state and so gives the
        /// same result.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Both sides are rebuilt even when only one side's first reading changed.
            if (propertyName=="LeftDflc1"||propertyName== "RightDflc1")
            {
                // Example: LeftDflc1 = 25 gives LeftDflcBefore = 50. A null reading clears the
                // displayed value.
                if (LeftDflc1 != null)
                    LeftDflcBefore = DataConvert.RoundNumeric(LeftDflc1.Value * 2, 2);
                else
                    LeftDflcBefore = null;
                // The right side uses the same doubling as the left.
                if (RightDflc1 != null)
                    RightDflcBefore = DataConvert.RoundNumeric(RightDflc1.Value * 2, 2);
                else
                    RightDflcBefore = null;
            }
            // The displayed values are in this list, so the nested calls from the first branch
            // also land here.
            if (propertyName == "DflcType" || propertyName == "TCoef" || 
                propertyName == "LeftDflc1" || propertyName == "LeftDflc2" ||
                propertyName == "RightDflc1" || propertyName == "RightDflc2"||
                propertyName == "RightDflcBefore" || propertyName== "LeftDflcBefore")
            {
                // For the first beam type a missing coefficient counts as 1; the second beam type
                // uses TCoef directly and does not use t.
                decimal? t;
                if (TCoef == null)
                    t = 1;
                else
                    t = TCoef;
                // For the first beam type the result is built from the raw readings, and the
                // displayed values are not used.
                if (DflcType == CONTENT_DflcType1)//3.6m贝克曼梁
                {
                    // Example: LeftDflc1 = 25, LeftDflc2 = 3, TCoef = 1.1 gives (50 + 18) * 1.1 =
                    // 74.8. Either reading missing clears LeftDflcAfter.
                    if (LeftDflc1 != null && LeftDflc2 != null)
                        LeftDflcAfter = DataConvert.RoundNumeric(((LeftDflc1.Value * 2) + (LeftDflc2.Value * 6)) * t.Value, 2);
                    else
                        LeftDflcAfter = null;
                    if (RightDflc1 != null && RightDflc2 != null)
                        RightDflcAfter = DataConvert.RoundNumeric(((RightDflc1.Value * 2) + (RightDflc2.Value * 6)) * t.Value, 2);
                    else
                        RightDflcAfter = null;
                }
                else if (DflcType == CONTENT_DflcType2)//5.4m贝克曼梁
                {
                    // The second beam type needs both TCoef and the displayed value. Example:
                    // LeftDflcBefore = 50 and TCoef = 0.95 give 47.5; a null TCoef clears the
                    // result.
                    if (TCoef != null && LeftDflcBefore != null)
                        LeftDflcAfter = DataConvert.RoundNumeric(LeftDflcBefore.Value * TCoef.Value, 2);
                    else
                        LeftDflcAfter = null;
                    if (TCoef != null && RightDflcBefore != null)
                        RightDflcAfter = DataConvert.RoundNumeric(RightDflcBefore.Value * TCoef.Value, 2);
                    else
                        RightDflcAfter = null;
                }
            }

        }

        /// <summary>
        /// True when the stake and all eight left and right deflection values are empty. CarType,
        /// DflcType, TCoef, TestSerial and the two range flags are not checked.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(Stake)
                && LeftDflc1 == null
                && LeftDflc2 == null
                && LeftDflcBefore == null
                && LeftDflcAfter == null
                && RightDflc1 == null
                && RightDflc2 == null
                && RightDflcBefore == null
                && RightDflcAfter == null)
            {
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
