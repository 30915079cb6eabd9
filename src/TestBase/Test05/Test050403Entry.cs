/*
 * Holds the inputs and results of a laboratory concrete mix calculation, and recomputes the
 * dependent results when OnValueChangedCals is told which property changed. Each value lives in
 * one private field that two properties share: a P-prefixed one and an unprefixed one. Each of
 * them raises a change name equal to its own name, except CoefGuarRatio, which raises the P name.
 * OnValueChangedCals tests only P-prefixed names. It runs six blocks in a fixed order: target
 * strength and water-cement ratio, water demand, actual water and the water ratio, cement, sand
 * and gravel with their ratios, and admixture. A block later in the method sees values written
 * earlier in the same call.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 表5-5(b)（通用）吨水泥实验室配合比计算表
    /// </summary>
    [Serializable()]
    public class Test050403Entry : BaseEntry
    {
        #region 私有变量

        /// <summary>
        /// Read only by the first block of OnValueChangedCals, where it is multiplied by
        /// PCoefGuarRatio to form the target strength. It shares _s with S, so writing either one
        /// changes both.
        /// </summary>
        public decimal? PS
        {
            get { return _s; }
            set { _s = value; this.OnPropertyChanged("PS"); }
        }

        /// <summary>
        /// Factor applied to PS in the target strength. It is backed by _coefguarratio, which
        /// CoefGuarRatio also reads and writes.
        /// </summary>
        public decimal? PCoefGuarRatio
        {
            get { return _coefguarratio; }
            set { _coefguarratio = value; this.OnPropertyChanged("PCoefGuarRatio"); }
        }

        /// <summary>
        /// Enters the target strength through the divisor 1 − 1.04 × PCv. Example: 0.1 gives 1 −
        /// 0.104 = 0.896. If that divisor is exactly zero, PAvgStrth28 becomes null, and so do the
        /// ratios the first block derives from it.
        /// </summary>
        public decimal? PCv
        {
            get { return _cv; }
            set { _cv = value; this.OnPropertyChanged("PCv"); }
        }

        /// <summary>
        /// Result of the first block, rounded to three places. It is null whenever PS,
        /// PCoefGuarRatio, PCv or PConcreteDesignStrth is null, and then every ratio set by that
        /// block is null too.
        /// </summary>
        public decimal? PAvgStrth28
        {
            get { return _avgstrth28; }
            set { _avgstrth28 = value; this.OnPropertyChanged("PAvgStrth28"); }
        }

        /// <summary>
        /// Computed from PAvgStrth28, PCementCmprStrth and the coarse aggregate type, then rounded
        /// to two places. The first block copies it into PUseWaterCementRatio and
        /// PWaterCementRatio.
        /// </summary>
        public decimal? PCalcWaterCementRatio
        {
            get { return _calcwatercementratio; }
            set { _calcwatercementratio = value; this.OnPropertyChanged("PCalcWaterCementRatio"); }
        }

        /// <summary>
        /// The ratio the later blocks divide by: once in the water-demand formula, and again to
        /// turn actual water into cement. A zero value makes both PCalcWaterUsage and PCementUsage
        /// null instead of dividing.
        /// </summary>
        public decimal? PUseWaterCementRatio
        {
            get { return _usewatercementratio; }
            set { _usewatercementratio = value; this.OnPropertyChanged("PUseWaterCementRatio"); }
        }

        /// <summary>
        /// Treated as a percentage. The density branch divides 100 by it and the total branch
        /// divides it by 100. In the density branch a zero rate leaves both sand and gravel null.
        /// </summary>
        public decimal? PSandRate
        {
            get { return _sandrate; }
            set { _sandrate = value; this.OnPropertyChanged("PSandRate"); }
        }

        /// <summary>
        /// Linear term in the water-demand formula. Its weight is 0.309 for "碎石" and 0.370 for
        /// "卵石".
        /// </summary>
        public decimal? PSlump
        {
            get { return _slump; }
            set { _slump = value; this.OnPropertyChanged("PSlump"); }
        }

        /// <summary>
        /// Water demand rounded to a whole number. The second block copies it into
        /// PDesignWaterUsage, which then feeds the actual-water step.
        /// </summary>
        public decimal? PCalcWaterUsage
        {
            get { return _calcwaterusage; }
            set { _calcwaterusage = value; this.OnPropertyChanged("PCalcWaterUsage"); }
        }

        /// <summary>
        /// Starting value for the actual water. Naming this property in a call runs the third
        /// block, which applies the PAdmixtureReduceWater percentage to it.
        /// </summary>
        public decimal? PDesignWaterUsage
        {
            get { return _designwaterusage; }
            set { _designwaterusage = value; this.OnPropertyChanged("PDesignWaterUsage"); }
        }

        /// <summary>
        /// Design water after any reduction, rounded to a whole number. It is copied into PWater.
        /// Naming it runs both the cement block and the sand-and-gravel block.
        /// </summary>
        public decimal? PActualWaterUsage
        {
            get { return _actualwaterusage; }
            set { _actualwaterusage = value; this.OnPropertyChanged("PActualWaterUsage"); }
        }

        /// <summary>
        /// Actual water divided by the water-cement ratio in use. Both the sand-and-gravel block
        /// and the admixture block read it.
        /// </summary>
        public decimal? PCementUsage
        {
            get { return _cementusage; }
            set { _cementusage = value; this.OnPropertyChanged("PCementUsage"); }
        }

        /// <summary>
        /// Selects how sand and gravel are found. True uses the density formula. False, the default
        /// from _method, splits a total left after water and cement.
        /// </summary>
        public bool PMethod
        {
            get { return _method; }
            set { _method = value; this.OnPropertyChanged("PMethod"); }
        }

        /// <summary>
        /// Its meaning depends on PMethod. When true, 0.01 times this value is taken off the unit
        /// volume, so it reads as a percentage. When false, it is the total from which water and
        /// cement are subtracted.
        /// </summary>
        public decimal? PdAprtOrAirCont
        {
            get { return _daprtoraircont; }
            set { _daprtoraircont = value; this.OnPropertyChanged("PdAprtOrAirCont"); }
        }

        /// <summary>
        /// Sand quantity, rounded to a whole number, from whichever branch PMethod selects. It is
        /// copied into PFineAggr.
        /// </summary>
        public decimal? PFineAggrUsage
        {
            get { return _fineaggrusage; }
            set { _fineaggrusage = value; this.OnPropertyChanged("PFineAggrUsage"); }
        }

        /// <summary>
        /// Gravel quantity, rounded to a whole number. It is copied into PCoarseAggr.
        /// </summary>
        public decimal? PCoarseAggrUsage
        {
            get { return _coarseaggrusage; }
            set { _coarseaggrusage = value; this.OnPropertyChanged("PCoarseAggrUsage"); }
        }

        public string PCementType
        {
            get { return _cementtype; }
            set { _cementtype = value; this.OnPropertyChanged("PCementType"); }
        }

        public string PCementStrthGrade
        {
            get { return _cementstrthgrade; }
            set { _cementstrthgrade = value; this.OnPropertyChanged("PCementStrthGrade"); }
        }

        public string PCementProdDate
        {
            get { return _cementproddate; }
            set { _cementproddate = value; this.OnPropertyChanged("PCementProdDate"); }
        }

        /// <summary>
        /// Divisor of the cement quantity in the density branch. A zero value leaves sand, and
        /// therefore gravel, null.
        /// </summary>
        public decimal? PdCement
        {
            get { return _dcement; }
            set { _dcement = value; this.OnPropertyChanged("PdCement"); }
        }

        /// <summary>
        /// Subtracted in the water-cement formula after scaling by 0.3595 for "碎石" or 0.4709 for
        /// "卵石". A larger value therefore raises the computed ratio.
        /// </summary>
        public decimal? PCementCmprStrth
        {
            get { return _cementcmprstrth; }
            set { _cementcmprstrth = value; this.OnPropertyChanged("PCementCmprStrth"); }
        }

        public string PCementOrigin
        {
            get { return _cementorigin; }
            set { _cementorigin = value; this.OnPropertyChanged("PCementOrigin"); }
        }

        /// <summary>
        /// Compared by exact string equality with "碎石" and "卵石", and picks the coefficient set in
        /// the first two blocks. When it is null, the second block sets nothing and the third block
        /// clears the actual water.
        /// </summary>
        public string PCoarseAggrType
        {
            get { return _coarseaggrtype; }
            set { _coarseaggrtype = value; this.OnPropertyChanged("PCoarseAggrType"); }
        }

        public decimal? PwCoarseAggr
        {
            get { return _wcoarseaggr; }
            set { _wcoarseaggr = value; this.OnPropertyChanged("PwCoarseAggr"); }
        }

        /// <summary>
        /// Coarse aggregate density in the density branch. It appears in both the numerator and the
        /// denominator of the sand formula.
        /// </summary>
        public decimal? PdAprtCoarseAggr
        {
            get { return _daprtcoarseaggr; }
            set { _daprtcoarseaggr = value; this.OnPropertyChanged("PdAprtCoarseAggr"); }
        }

        public string PCoarseAggrOverallSpcf
        {
            get { return _coarseaggroverallspcf; }
            set { _coarseaggroverallspcf = value; this.OnPropertyChanged("PCoarseAggrOverallSpcf"); }
        }

        public string PCoarseAggrOrigin
        {
            get { return _coarseaggrorigin; }
            set { _coarseaggrorigin = value; this.OnPropertyChanged("PCoarseAggrOrigin"); }
        }

        public string PCoarseAggrSpcf1
        {
            get { return _coarseaggrspcf1; }
            set { _coarseaggrspcf1 = value; this.OnPropertyChanged("PCoarseAggrSpcf1"); }
        }

        public decimal? PCoarseAggrRatio1
        {
            get { return _coarseaggrratio1; }
            set { _coarseaggrratio1 = value; this.OnPropertyChanged("PCoarseAggrRatio1"); }
        }

        public string PCoarseAggrSpcf2
        {
            get { return _coarseaggrspcf2; }
            set { _coarseaggrspcf2 = value; this.OnPropertyChanged("PCoarseAggrSpcf2"); }
        }

        public decimal? PCoarseAggrRatio2
        {
            get { return _coarseaggrratio2; }
            set { _coarseaggrratio2 = value; this.OnPropertyChanged("PCoarseAggrRatio2"); }
        }

        public string PCoarseAggrSpcf3
        {
            get { return _coarseaggrspcf3; }
            set { _coarseaggrspcf3 = value; this.OnPropertyChanged("PCoarseAggrSpcf3"); }
        }

        public decimal? PCoarseAggrRatio3
        {
            get { return _coarseaggrratio3; }
            set { _coarseaggrratio3 = value; this.OnPropertyChanged("PCoarseAggrRatio3"); }
        }

        public string PCoarseAggrSpcf4
        {
            get { return _coarseaggrspcf4; }
            set { _coarseaggrspcf4 = value; this.OnPropertyChanged("PCoarseAggrSpcf4"); }
        }

        public decimal? PCoarseAggrRatio4
        {
            get { return _coarseaggrratio4; }
            set { _coarseaggrratio4 = value; this.OnPropertyChanged("PCoarseAggrRatio4"); }
        }

        public string PFineAggrType
        {
            get { return _fineaggrtype; }
            set { _fineaggrtype = value; this.OnPropertyChanged("PFineAggrType"); }
        }

        public decimal? PwFineAggr
        {
            get { return _wfineaggr; }
            set { _wfineaggr = value; this.OnPropertyChanged("PwFineAggr"); }
        }

        /// <summary>
        /// Fine aggregate density in the density branch. It multiplies both the remaining volume
        /// and the rate term (100 / rate − 1) in the denominator.
        /// </summary>
        public decimal? PdAprtFineAggr
        {
            get { return _daprtfineaggr; }
            set { _daprtfineaggr = value; this.OnPropertyChanged("PdAprtFineAggr"); }
        }

        public decimal? PFineModulus
        {
            get { return _finemodulus; }
            set { _finemodulus = value; this.OnPropertyChanged("PFineModulus"); }
        }

        public string PFineAggrOrigin
        {
            get { return _fineaggrorigin; }
            set { _fineaggrorigin = value; this.OnPropertyChanged("PFineAggrOrigin"); }
        }

        public string PAdmixtureType3
        {
            get { return _admixturetype3; }
            set { _admixturetype3 = value; this.OnPropertyChanged("PAdmixtureType3"); }
        }

        /// <summary>
        /// Percentage of the cement mass taken as admixture. The ratio is this value over 100,
        /// independent of the cement.
        /// </summary>
        public decimal? PAdmixtureUsage3
        {
            get { return _admixtureusage3; }
            set { _admixtureusage3 = value; this.OnPropertyChanged("PAdmixtureUsage3"); }
        }

        /// <summary>
        /// Percentage taken off the design water. When it is null, the actual water equals the
        /// design water unchanged.
        /// </summary>
        public decimal? PAdmixtureReduceWater
        {
            get { return _admixturereducewater; }
            set { _admixturereducewater = value; this.OnPropertyChanged("PAdmixtureReduceWater"); }
        }

        public string PAdmixtureOrigin3
        {
            get { return _admixtureorigin3; }
            set { _admixtureorigin3 = value; this.OnPropertyChanged("PAdmixtureOrigin3"); }
        }

        public string PWaterType
        {
            get { return _watertype; }
            set { _watertype = value; this.OnPropertyChanged("PWaterType"); }
        }

        public string PWaterOrigin
        {
            get { return _waterorigin; }
            set { _waterorigin = value; this.OnPropertyChanged("PWaterOrigin"); }
        }

        public string PAdmixtureType1
        {
            get { return _admixturetype1; }
            set { _admixturetype1 = value; this.OnPropertyChanged("PAdmixtureType1"); }
        }

        public decimal? PAdmixtureUsage1
        {
            get { return _admixtureusage1; }
            set { _admixtureusage1 = value; this.OnPropertyChanged("PAdmixtureUsage1"); }
        }

        public string PAdmixtureOrigin1
        {
            get { return _admixtureorigin1; }
            set { _admixtureorigin1 = value; this.OnPropertyChanged("PAdmixtureOrigin1"); }
        }

        public string PAdmixtureType2
        {
            get { return _admixturetype2; }
            set { _admixturetype2 = value; this.OnPropertyChanged("PAdmixtureType2"); }
        }

        public decimal? PAdmixtureUsage2
        {
            get { return _admixtureusage2; }
            set { _admixtureusage2 = value; this.OnPropertyChanged("PAdmixtureUsage2"); }
        }

        public string PAdmixtureOrigin2
        {
            get { return _admixtureorigin2; }
            set { _admixtureorigin2 = value; this.OnPropertyChanged("PAdmixtureOrigin2"); }
        }

        /// <summary>
        /// Divided by (1 − 1.04 × PCv) and added to PCoefGuarRatio × PS to give the target
        /// strength.
        /// </summary>
        public decimal? PConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            set { _concretedesignstrth = value; this.OnPropertyChanged("PConcreteDesignStrth"); }
        }

        public string PSpecSizeFold
        {
            get { return _specsizefold; }
            set { _specsizefold = value; this.OnPropertyChanged("PSpecSizeFold"); }
        }

        public string PSpecSizeCmpr
        {
            get { return _specsizecmpr; }
            set { _specsizecmpr = value; this.OnPropertyChanged("PSpecSizeCmpr"); }
        }

        public string PMaintenMode
        {
            get { return _maintenmode; }
            set { _maintenmode = value; this.OnPropertyChanged("PMaintenMode"); }
        }

        public string PDesignSlump
        {
            get { return _designslump; }
            set { _designslump = value; this.OnPropertyChanged("PDesignSlump"); }
        }

        public string PMixMode
        {
            get { return _mixmode; }
            set { _mixmode = value; this.OnPropertyChanged("PMixMode"); }
        }

        public string PTampMethod
        {
            get { return _tampmethod; }
            set { _tampmethod = value; this.OnPropertyChanged("PTampMethod"); }
        }

        //实验室配合比
        public decimal? PWaterCementRatio
        {
            // Set only together with PUseWaterCementRatio by the first block, so the lab mix row
            // shows the ratio in use.
            get { return _watercementratio; }
            set { _watercementratio = value; this.OnPropertyChanged("PWaterCementRatio"); }
        }
        public decimal? PCement
        {
            // Copy of PCementUsage taken in the third block before the cement block runs. It is
            // the divisor of the water, sand and gravel ratios.
            get { return _cement; }
            set { _cement = value; this.OnPropertyChanged("PCement"); }
        }
        public decimal? PCoarseAggr
        {
            // Copy of PCoarseAggrUsage made at the end of the sand-and-gravel block.
            get { return _coarseaggr; }
            set { _coarseaggr = value; this.OnPropertyChanged("PCoarseAggr"); }
        }
        public decimal? PFineAggr
        {
            // Copy of PFineAggrUsage made at the end of the sand-and-gravel block.
            get { return _fineaggr; }
            set { _fineaggr = value; this.OnPropertyChanged("PFineAggr"); }
        }
        public decimal? PWater
        {
            // Copy of PActualWaterUsage made in the third block.
            get { return _water; }
            set { _water = value; this.OnPropertyChanged("PWater"); }
        }
        public decimal? PAdmixture
        {
            // Admixture mass from the last block: cement times the PAdmixtureUsage3 percentage,
            // rounded to two places.
            get { return _admixture; }
            set { _admixture = value; this.OnPropertyChanged("PAdmixture"); }
        }


        //相对质量比
        public decimal? PCementRadio
        {
            // Set to 1 by the third block whenever PCement has a value. It is not cleared when
            // PCement is null.
            get { return _cementradio; }
            set { _cementradio = value; this.OnPropertyChanged("PCementRadio"); }
        }
        public decimal? PCoarseAggrRadio
        {
            // Gravel over lab cement, rounded to two places. It is null when either value is
            // missing or the cement is zero.
            get { return _coarseaggrradio; }
            set { _coarseaggrradio = value; this.OnPropertyChanged("PCoarseAggrRadio"); }
        }
        public decimal? PFineAggrRadio
        {
            // Sand over lab cement, rounded to two places. It follows the same null and zero rules
            // as the gravel ratio.
            get { return _fineaggrradio; }
            set { _fineaggrradio = value; this.OnPropertyChanged("PFineAggrRadio"); }
        }
        public decimal? PWaterRadio
        {
            // Water over lab cement, rounded to two places. It is null when either value is
            // missing or the cement is zero.
            get { return _waterradio; }
            set { _waterradio = value; this.OnPropertyChanged("PWaterRadio"); }
        }
        public decimal? PAdmixtureRadio
        {
            // PAdmixtureUsage3 over 100, rounded to three places. Example: 1.5 gives 0.015.
            get { return _admixtureradio; }
            set { _admixtureradio = value; this.OnPropertyChanged("PAdmixtureRadio"); }
        }

        /// <summary>
        /// Shares _s with PS but raises "S", a name OnValueChangedCals does not test.
        /// </summary>
        public decimal? S
        {
            get { return _s; }
            set { _s = value; this.OnPropertyChanged("S"); }
        }

        /// <summary>
        /// Shares _coefguarratio with PCoefGuarRatio and raises the same "PCoefGuarRatio" name.
        /// </summary>
        public decimal? CoefGuarRatio
        {
            get { return _coefguarratio; }
            set { _coefguarratio = value; this.OnPropertyChanged("PCoefGuarRatio"); }
        }

        #endregion



        #region 属性

        public List<Test050403DetailEntry1> DetailEntry1
        {
            // A plain list with no change notification. It stays null until a caller assigns one.
            get { return detailEntry1; }
            set { detailEntry1 = value; }
        }
        public List<Test050403DetailEntry2> DetailEntry2
        {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }
        
        #endregion
        /// <summary>
        /// 返回接口参数
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // Base handling runs first, before any of the six blocks below.
            base.OnValueChangedCals(propertyName);

            // Target-strength block, rerun when any of its inputs or the aggregate type changes.
            // Every output is recomputed or cleared here, so nothing from an earlier input set
            // survives a missing value.
            if (propertyName == "PS" || propertyName == "PCoefGuarRatio" || propertyName == "PCv" || propertyName == "PConcreteDesignStrth" || propertyName == "PCementCmprStrth" || propertyName == "PCoarseAggrType")
            {
                // All four strength inputs must be present. Otherwise the strength and every ratio
                // are cleared in the final else.
                if (PCoefGuarRatio != null && PS != null && PCv != null && PConcreteDesignStrth != null)
                {
                    if (1 - 1.04M * PCv.Value != 0)
                    {
                        // Example: PCoefGuarRatio 1.645, PS 5, design 30, PCv 0.1 gives 8.225 + 30
                        // / 0.896 = 8.225 + 33.48214 = 41.707 after rounding.
                        PAvgStrth28 = (PCoefGuarRatio.Value * PS.Value + PConcreteDesignStrth.Value / (1 - 1.04M * PCv.Value)).RoundNumeric(3);
                    }
                    else
                    {
                        PAvgStrth28 = null;
                    }
                    if (PCoarseAggrType != null && PAvgStrth28 != null && PCementCmprStrth != null)
                    {
                        // Example for "碎石": strength 41.707 and cement strength 42.5 give 41.707 +
                        // 1.0097 − 15.27875 = 27.43795, and 1.5684 / 27.43795 rounds to 0.06. Any
                        // type string other than the two literals leaves the previous
                        // PCalcWaterCementRatio in place.
                        if (PCoarseAggrType == "碎石")
                        {
                            if (PAvgStrth28.Value + 1.0097M - 0.3595M * PCementCmprStrth.Value != 0)
                            {
                                PCalcWaterCementRatio = (1.5684M / (PAvgStrth28.Value + 1.0097M - 0.3595M * PCementCmprStrth.Value)).RoundNumeric(2);
                            }
                            else
                            {
                                PCalcWaterCementRatio = null;
                            }
                        }
                        else if (PCoarseAggrType == "卵石")
                        {
                            // Same form with the "卵石" coefficients. With the values above, 41.707
                            // + 1.5492 − 20.01325 = 23.24295, and 1.2618 / 23.24295 rounds to
                            // 0.05.
                            if (PAvgStrth28.Value + 1.5492M - 0.4709M * PCementCmprStrth.Value != 0)
                            {
                                PCalcWaterCementRatio = (1.2618M / (PAvgStrth28.Value + 1.5492M - 0.4709M * PCementCmprStrth.Value)).RoundNumeric(2);
                            }
                            else
                            {
                                PCalcWaterCementRatio = null;
                            }
                        }
                        // The calculated ratio becomes the ratio in use and the lab mix ratio.
                        // Both are nulled together when the calculation fails, so later blocks
                        // never work with a stale ratio.
                        if (PCalcWaterCementRatio != null)
                        {
                            PUseWaterCementRatio = PCalcWaterCementRatio;
                            this.PWaterCementRatio = PCalcWaterCementRatio;
                        }
                        else
                        {
                            this.PUseWaterCementRatio = null;
                            this.PWaterCementRatio = null;
                        }
                    }
                    else
                    {
                        // Missing aggregate type, target strength or cement strength clears all
                        // three ratios.
                        PCalcWaterCementRatio = null;
                        this.PUseWaterCementRatio = null;
                        this.PWaterCementRatio = null;
                    }
                }
                else
                {
                    PAvgStrth28 = null;
                    PCalcWaterCementRatio = null;
                    this.PUseWaterCementRatio = null;
                    this.PWaterCementRatio = null;
                }
            }
            // Water demand depends on the ratio in use, the sand rate and the slump; a new
            // water-reduction percentage reaches the actual water through the design water.
            if (propertyName == "PUseWaterCementRatio" | propertyName == "PSandRate" || propertyName == "PSlump" || propertyName == "PAdmixtureReduceWater")
            {
                // Slump, sand rate and ratio in use are all required. Without them, the calculated
                // water and the cement are cleared.
                if (PUseWaterCementRatio != null && PSandRate != null && PSlump != null)
                {
                    // With no aggregate type this block changes nothing, and the water values keep
                    // their earlier contents.
                    if (this.PCoarseAggrType != null)
                    {
                        if (PCoarseAggrType == "碎石")
                        {
                            if (PUseWaterCementRatio.Value != 0)
                            {
                                // Example for "碎石": slump 70, ratio 0.5 and sand rate 35 give
                                // 104.97 + 21.63 + 22.54 + 21.35 = 170.49, which rounds to 170.
                                PCalcWaterUsage = (104.97M + 0.309M * PSlump.Value + 11.27M / PUseWaterCementRatio.Value + 0.61M * PSandRate.Value).RoundNumeric(0);
                            }
                            else
                            {
                                PCalcWaterUsage = null;
                            }
                        }
                        else if (PCoarseAggrType == "卵石")
                        {
                            if (this.PUseWaterCementRatio.Value != 0)
                            {
                                // Same form with the "卵石" coefficients. The sand rate enters at
                                // weight 1 instead of 0.61.
                                PCalcWaterUsage = (96.89M + 0.370M * PSlump.Value + 11.24M / PUseWaterCementRatio.Value + 1M * PSandRate.Value).RoundNumeric(0);
                            }
                            else
                            {
                                PCalcWaterUsage = null;
                            }
                        }
                        // The design water always follows the calculated water here, including
                        // being nulled with it.
                        if (this.PCalcWaterUsage != null)
                        {
                            this.PDesignWaterUsage = PCalcWaterUsage;
                        }
                        else
                        {
                            this.PDesignWaterUsage = null;
                        }
                    }

                }
                else
                {
                    // Only the calculated water and the cement are cleared here. The design and
                    // actual water keep their values.
                    PCalcWaterUsage = null;
                    this.PCementUsage = null;
                }
            }
            // Actual-water block. It reruns when the design water or any water-demand input
            // changes. It does nothing unless ratio, sand rate and slump are all present.
            if (propertyName == "PDesignWaterUsage" || propertyName == "PUseWaterCementRatio" || propertyName == "PSandRate" || propertyName == "PSlump")
            {
                if (PUseWaterCementRatio != null && PSandRate != null && PSlump != null)
                {
                    if (PCoarseAggrType != null)
                    {
                        if (PDesignWaterUsage != null && PAdmixtureReduceWater != null)
                        {
                            // Example: design water 170 with a 20 percent reduction gives 170 ×
                            // 0.8 = 136.
                            this.PActualWaterUsage = (PDesignWaterUsage.Value * (1 - this.PAdmixtureReduceWater.Value / 100)).RoundNumeric(0);
                        }
                        else if (PDesignWaterUsage != null && PAdmixtureReduceWater == null)
                        {
                            this.PActualWaterUsage = PDesignWaterUsage;
                        }
                        else
                        {
                            PActualWaterUsage = null;
                        }
                    }
                    else
                    {
                        this.PActualWaterUsage = null;
                    }

                    // PCement takes PCementUsage as it stands now. The cement block further down
                    // recomputes PCementUsage from the new actual water, so PCement can lag until
                    // PCementUsage is named in a later call.
                    this.PWater = PActualWaterUsage;
                    this.PCement = PCementUsage;
                    if (PWater != null && PCement != null && PCement.Value != 0)
                    {
                        // Example: water 136 over cement 272 gives 0.50.
                        this.PWaterRadio = (this.PWater.Value / this.PCement.Value).RoundNumeric(2);
                    }
                    else
                    {
                        this.PWaterRadio = null;
                    }

                    if (PCement != null)
                    {
                        this.PCementRadio = 1;
                    }
                }


            }
            // Cement block. Example: actual water 136 at ratio 0.5 gives 272. It sits before the
            // sand-and-gravel block, so a call naming PActualWaterUsage gives that block the fresh
            // cement.
            if (propertyName == "PActualWaterUsage" || propertyName == "PUseWaterCementRatio")
            {
                if (PUseWaterCementRatio != null && PActualWaterUsage != null && PUseWaterCementRatio.Value != 0)
                {
                    PCementUsage = (this.PActualWaterUsage.Value / this.PUseWaterCementRatio.Value).RoundNumeric(0);
                }
                else
                {
                    PCementUsage = null;
                }
            }
            // Sand and gravel depend on water, cement, the method flag, the densities or assumed
            // total, and the sand rate; the ratios also follow the lab mix cement.
            if (propertyName == "PActualWaterUsage" || propertyName == "PCementUsage" || propertyName == "PCement" || propertyName == "PMethod" || propertyName == "PdAprtOrAirCont" || propertyName == "PdCement" || propertyName == "PSandRate" || propertyName == "PdAprtCoarseAggr" || propertyName == "PdAprtFineAggr")
            {
                // The density branch needs all seven inputs. The total branch needs only the sand
                // rate, total, cement and actual water.
                if (PMethod == true)
                {
                    if (PActualWaterUsage != null && PCementUsage != null && PdCement != null && PdAprtOrAirCont != null && PdAprtFineAggr != null && PdAprtCoarseAggr != null && PSandRate != null)
                    {
                        // The sand rate and both divisors, the density combination and the cement
                        // density, are checked before dividing.
                        if (PSandRate.Value != 0 && PdAprtFineAggr.Value * (100 / PSandRate.Value - 1) + PdAprtCoarseAggr.Value != 0 && PdCement.Value != 0)
                        {
                            // Worked example: water 136, cement 272, cement density 3100, air 1,
                            // sand density 2650, gravel density 2700, rate 35. That gives (1 −
                            // 0.136 − 0.08774 − 0.01) × 2650 × 2700 / (2650 × 1.85714 + 2700) ≈
                            // 5482577 / 7621.43 ≈ 719.
                            PFineAggrUsage = (((1 - PActualWaterUsage.Value / 1000 - PCementUsage.Value / PdCement.Value - 0.01M * PdAprtOrAirCont.Value) * PdAprtFineAggr.Value) * PdAprtCoarseAggr.Value / (PdAprtFineAggr.Value * (100 / PSandRate.Value - 1) + PdAprtCoarseAggr.Value)).RoundNumeric(0);
                        }
                        else
                        {
                            PFineAggrUsage = null;
                        }
                        // The gravel is the sand scaled by (100 - rate) / rate. Example: sand 662
                        // at rate 35 gives 662 × 65 / 35 ≈ 1229. It is cleared with the sand.
                        if (PSandRate.Value != 0 && PFineAggrUsage != null)
                        {
                            PCoarseAggrUsage = ((PFineAggrUsage.Value * (100 - PSandRate.Value)) / PSandRate.Value).RoundNumeric(0);
                        }
                        else
                        {
                            PCoarseAggrUsage = null;
                        }
                    }
                    else
                    {
                        this.PFineAggrUsage = null;
                        this.PCoarseAggrUsage = null;
                    }
                }
                else
                {
                    // Total branch. Example: total 2400, water 136, cement 272 leave 1992. At rate
                    // 35, the sand is 0.35 × 1992 = 697.2, which rounds to 697.
                    if (PSandRate != null && PdAprtOrAirCont != null && PCementUsage != null && PActualWaterUsage != null)
                    {
                        this.PFineAggrUsage = (PSandRate.Value / 100 * (PdAprtOrAirCont.Value - PActualWaterUsage.Value - PCementUsage.Value)).RoundNumeric(0);

                        // Gravel is what remains after the already rounded sand, so sand plus
                        // gravel equals the remainder exactly: 1992 − 697 = 1295.
                        this.PCoarseAggrUsage = (PdAprtOrAirCont.Value - PActualWaterUsage.Value - PCementUsage.Value - PFineAggrUsage.Value).RoundNumeric(0);

                    }
                    else
                    {
                        this.PFineAggrUsage = null;
                        this.PCoarseAggrUsage = null;
                    }
                }
                // The lab mix row takes the new quantities whichever branch ran, including nulls.
                this.PCoarseAggr = PCoarseAggrUsage;
                this.PFineAggr = PFineAggrUsage;
                if (PCement != null && PCoarseAggr != null && PCement.Value != 0)
                {
                    // Example: gravel 1335 over lab cement 272 gives 4.91. The divisor is PCement,
                    // not PCementUsage.
                    this.PCoarseAggrRadio = (PCoarseAggr.Value / PCement.Value).RoundNumeric(2);
                }
                else
                {
                    this.PCoarseAggrRadio = null;
                }
                if (PCement != null && PFineAggr != null && PCement.Value != 0)
                {
                    this.PFineAggrRadio = (PFineAggr.Value / PCement.Value).RoundNumeric(2);
                }
                else
                {
                    this.PFineAggrRadio = null;
                }

            }

            // Admixture block, run when the cement or the admixture percentage changes.
            if (propertyName == "PCementUsage" || propertyName == "PAdmixtureUsage3")
            {
                if (PCementUsage != null && PAdmixtureUsage3 != null)
                {
                    // Example: cement 272 at 1.5 percent gives 272 × 1.5 / 100 = 4.08.
                    this.PAdmixture = (PCementUsage.Value * this.PAdmixtureUsage3.Value / 100).RoundNumeric(2);
                }
                else
                {
                    this.PAdmixture = null;
                }
                if (PAdmixtureUsage3 != null)
                {
                    // The admixture ratio does not depend on the cement, because both quantities
                    // are relative to it.
                    this.PAdmixtureRadio = (PAdmixtureUsage3.Value / 100).RoundNumeric(3);
                }
                else
                {
                    this.PAdmixtureRadio = null;
                }
            }
        }
        #region 表2-5(d)

        #region 私有变量
        /// <summary>
        /// Every field below backs both a P-prefixed and an unprefixed property, so the two names
        /// always read the same value.
        /// </summary>
        private decimal? _concretedesignstrth;
        private string _specsizefold;
        private string _specsizecmpr;
        private string _maintenmode;
        private string _designslump;
        private string _mixmode;
        private string _tampmethod;
        private decimal? _watercementratio;
        private decimal? _cement;
        private decimal? _coarseaggr;
        private decimal? _fineaggr;
        private decimal? _water;
        private decimal? _admixture;
        private decimal? _cementradio;
        private decimal? _coarseaggrradio;
        private decimal? _fineaggrradio;
        private decimal? _waterradio;
        private decimal? _admixtureradio;
        /// <summary>
        /// Read and written through both PS and S.
        /// </summary>
        private decimal? _s;
        private decimal? _coefguarratio;
        private decimal? _cv;
        private decimal? _avgstrth28;
        private decimal? _calcwatercementratio;
        private decimal? _usewatercementratio;
        private decimal? _sandrate;
        private decimal? _slump;
        private decimal? _calcwaterusage;
        private decimal? _designwaterusage;
        private decimal? _actualwaterusage;
        private decimal? _cementusage;
        /// <summary>
        /// Holds an air percentage or a total quantity, depending on _method. See PdAprtOrAirCont.
        /// </summary>
        private decimal? _daprtoraircont;
        private decimal? _fineaggrusage;
        private decimal? _coarseaggrusage;
        private string _cementtype;
        private string _cementstrthgrade;
        private string _cementproddate;
        private decimal? _dcement;
        private decimal? _cementcmprstrth;
        private string _cementorigin;
        private string _coarseaggrtype;
        private decimal? _wcoarseaggr;
        private decimal? _daprtcoarseaggr;
        private string _coarseaggroverallspcf;
        private string _coarseaggrorigin;
        private string _coarseaggrspcf1;
        private decimal? _coarseaggrratio1;
        private string _coarseaggrspcf2;
        private decimal? _coarseaggrratio2;
        private string _coarseaggrspcf3;
        private decimal? _coarseaggrratio3;
        private string _coarseaggrspcf4;
        private decimal? _coarseaggrratio4;
        private string _fineaggrtype;
        private decimal? _wfineaggr;
        private decimal? _daprtfineaggr;
        private decimal? _finemodulus;
        private string _fineaggrorigin;
        private string _admixturetype3;
        private decimal? _admixtureusage3;
        private decimal? _admixturereducewater;
        private string _admixtureorigin3;
        private string _watertype;
        private string _waterorigin;
        private string _admixturetype1;
        private decimal? _admixtureusage1;
        private string _admixtureorigin1;
        private string _admixturetype2;
        private decimal? _admixtureusage2;
        private string _admixtureorigin2;
        /// <summary>
        /// Neither list is created here, so DetailEntry1 and DetailEntry2 return null until
        /// assigned.
        /// </summary>
        private List<Test050403DetailEntry1> detailEntry1;
        private List<Test050403DetailEntry2> detailEntry2;
        /// <summary>
        /// False by default, so the total branch of the sand-and-gravel block applies until PMethod
        /// is set.
        /// </summary>
        private bool _method = false;
        #endregion

        #region 属性
        /// <summary>
        /// The unprefixed properties raise their own names. OnValueChangedCals tests none of these
        /// names.
        /// </summary>
        public decimal? ConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            set { _concretedesignstrth = value; this.OnPropertyChanged("ConcreteDesignStrth"); }
        }
        public string SpecSizeFold
        {
            get { return _specsizefold; }
            set { _specsizefold = value; this.OnPropertyChanged("SpecSizeFold"); }
        }
        public string SpecSizeCmpr
        {
            get { return _specsizecmpr; }
            set { _specsizecmpr = value; this.OnPropertyChanged("SpecSizeCmpr"); }
        }
        public string MaintenMode
        {
            get { return _maintenmode; }
            set { _maintenmode = value; this.OnPropertyChanged("MaintenMode"); }
        }
        public string DesignSlump
        {
            get { return _designslump; }
            set { _designslump = value; this.OnPropertyChanged("DesignSlump"); }
        }
        public string MixMode
        {
            get { return _mixmode; }
            set { _mixmode = value; this.OnPropertyChanged("MixMode"); }
        }
        public string TampMethod
        {
            get { return _tampmethod; }
            set { _tampmethod = value; this.OnPropertyChanged("TampMethod"); }
        }

        //实验室配合比
        public decimal? WaterCementRatio
        {
            get { return _watercementratio; }
            set { _watercementratio = value; this.OnPropertyChanged("WaterCementRatio"); }
        }
        public decimal? Cement
        {
            get { return _cement; }
            set { _cement = value; this.OnPropertyChanged("Cement"); }
        }
        public decimal? CoarseAggr
        {
            get { return _coarseaggr; }
            set { _coarseaggr = value; this.OnPropertyChanged("CoarseAggr"); }
        }
        public decimal? FineAggr
        {
            get { return _fineaggr; }
            set { _fineaggr = value; this.OnPropertyChanged("FineAggr"); }
        }
        public decimal? Water
        {
            get { return _water; }
            set { _water = value; this.OnPropertyChanged("Water"); }
        }
        public decimal? Admixture
        {
            get { return _admixture; }
            set { _admixture = value; this.OnPropertyChanged("Admixture"); }
        }


        //相对质量比
        public decimal? CementRadio
        {
            get { return _cementradio; }
            set { _cementradio = value; this.OnPropertyChanged("CementRadio"); }
        }
        public decimal? CoarseAggrRadio
        {
            get { return _coarseaggrradio; }
            set { _coarseaggrradio = value; this.OnPropertyChanged("CoarseAggrRadio"); }
        }
        public decimal? FineAggrRadio
        {
            get { return _fineaggrradio; }
            set { _fineaggrradio = value; this.OnPropertyChanged("FineAggrRadio"); }
        }
        public decimal? WaterRadio
        {
            get { return _waterradio; }
            set { _waterradio = value; this.OnPropertyChanged("WaterRadio"); }
        }
        public decimal? AdmixtureRadio
        {
            get { return _admixtureradio; }
            set { _admixtureradio = value; this.OnPropertyChanged("AdmixtureRadio"); }
        }

        /// <summary>
        /// Same field as PCv. Writing here changes the value the strength formula reads, but raises
        /// only "Cv".
        /// </summary>
        public decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; this.OnPropertyChanged("Cv"); }
        }
        public decimal? AvgStrth28
        {
            get { return _avgstrth28; }
            set { _avgstrth28 = value; this.OnPropertyChanged("AvgStrth28"); }
        }
        public decimal? CalcWaterCementRatio
        {
            get { return _calcwatercementratio; }
            set { _calcwatercementratio = value; this.OnPropertyChanged("CalcWaterCementRatio"); }
        }
        public decimal? UseWaterCementRatio
        {
            get { return _usewatercementratio; }
            set { _usewatercementratio = value; this.OnPropertyChanged("UseWaterCementRatio"); }
        }
        public decimal? SandRate
        {
            get { return _sandrate; }
            set { _sandrate = value; this.OnPropertyChanged("SandRate"); }
        }
        public decimal? Slump
        {
            get { return _slump; }
            set { _slump = value; this.OnPropertyChanged("Slump"); }
        }
        public decimal? CalcWaterUsage
        {
            get { return _calcwaterusage; }
            set { _calcwaterusage = value; this.OnPropertyChanged("CalcWaterUsage"); }
        }
        public decimal? DesignWaterUsage
        {
            get { return _designwaterusage; }
            set { _designwaterusage = value; this.OnPropertyChanged("DesignWaterUsage"); }
        }
        public decimal? ActualWaterUsage
        {
            get { return _actualwaterusage; }
            set { _actualwaterusage = value; this.OnPropertyChanged("ActualWaterUsage"); }
        }
        public decimal? CementUsage
        {
            get { return _cementusage; }
            set { _cementusage = value; this.OnPropertyChanged("CementUsage"); }
        }
        /// <summary>
        /// Same flag as PMethod. True selects the density branch and false selects the total
        /// branch.
        /// </summary>
        public bool Method
        {
            get { return _method; }
            set { _method = value; this.OnPropertyChanged("Method"); }
        }
        /// <summary>
        /// Same field as PdAprtOrAirCont, with the same two meanings that depend on Method.
        /// </summary>
        public decimal? dAprtOrAirCont
        {
            get { return _daprtoraircont; }
            set { _daprtoraircont = value; this.OnPropertyChanged("dAprtOrAirCont"); }
        }
        public decimal? FineAggrUsage
        {
            get { return _fineaggrusage; }
            set { _fineaggrusage = value; this.OnPropertyChanged("FineAggrUsage"); }
        }
        public decimal? CoarseAggrUsage
        {
            get { return _coarseaggrusage; }
            set { _coarseaggrusage = value; this.OnPropertyChanged("CoarseAggrUsage"); }
        }
        public string CementType
        {
            get { return _cementtype; }
            set { _cementtype = value; this.OnPropertyChanged("CementType"); }
        }
        public string CementStrthGrade
        {
            get { return _cementstrthgrade; }
            set { _cementstrthgrade = value; this.OnPropertyChanged("CementStrthGrade"); }
        }
        public string CementProdDate
        {
            get { return _cementproddate; }
            set { _cementproddate = value; this.OnPropertyChanged("CementProdDate"); }
        }
        
        public decimal? dCement
        {
            get { return _dcement; }
            set { _dcement = value; this.OnPropertyChanged("dCement"); }
        }
        public decimal? CementCmprStrth
        {
            get { return _cementcmprstrth; }
            set { _cementcmprstrth = value; this.OnPropertyChanged("CementCmprStrth"); }
        }
        public string CementOrigin
        {
            get { return _cementorigin; }
            set { _cementorigin = value; this.OnPropertyChanged("CementOrigin"); }
        }
        public string CoarseAggrType
        {
            get { return _coarseaggrtype; }
            set { _coarseaggrtype = value; this.OnPropertyChanged("CoarseAggrType"); }
        }
        public decimal? wCoarseAggr
        {
            get { return _wcoarseaggr; }
            set { _wcoarseaggr = value; this.OnPropertyChanged("wCoarseAggr"); }
        }
        public decimal? dAprtCoarseAggr
        {
            get { return _daprtcoarseaggr; }
            set { _daprtcoarseaggr = value; this.OnPropertyChanged("dAprtCoarseAggr"); }
        }
        public string CoarseAggrOverallSpcf
        {
            get { return _coarseaggroverallspcf; }
            set { _coarseaggroverallspcf = value; this.OnPropertyChanged("CoarseAggrOverallSpcf"); }
        }
        public string CoarseAggrOrigin
        {
            get { return _coarseaggrorigin; }
            set { _coarseaggrorigin = value; this.OnPropertyChanged("CoarseAggrOrigin"); }
        }
        public string CoarseAggrSpcf1
        {
            get { return _coarseaggrspcf1; }
            set { _coarseaggrspcf1 = value; this.OnPropertyChanged("CoarseAggrSpcf1"); }
        }
        public decimal? CoarseAggrRatio1
        {
            get { return _coarseaggrratio1; }
            set { _coarseaggrratio1 = value; this.OnPropertyChanged("CoarseAggrRatio1"); }
        }
        public string CoarseAggrSpcf2
        {
            get { return _coarseaggrspcf2; }
            set { _coarseaggrspcf2 = value; this.OnPropertyChanged("CoarseAggrSpcf2"); }
        }
        public decimal? CoarseAggrRatio2
        {
            get { return _coarseaggrratio2; }
            set { _coarseaggrratio2 = value; this.OnPropertyChanged("CoarseAggrRatio2"); }
        }
        public string CoarseAggrSpcf3
        {
            get { return _coarseaggrspcf3; }
            set { _coarseaggrspcf3 = value; this.OnPropertyChanged("CoarseAggrSpcf3"); }
        }
        public decimal? CoarseAggrRatio3
        {
            get { return _coarseaggrratio3; }
            set { _coarseaggrratio3 = value; this.OnPropertyChanged("CoarseAggrRatio3"); }
        }
        public string CoarseAggrSpcf4
        {
            get { return _coarseaggrspcf4; }
            set { _coarseaggrspcf4 = value; this.OnPropertyChanged("CoarseAggrSpcf4"); }
        }
        public decimal? CoarseAggrRatio4
        {
            get { return _coarseaggrratio4; }
            set { _coarseaggrratio4 = value; this.OnPropertyChanged("CoarseAggrRatio4"); }
        }
        public string FineAggrType
        {
            get { return _fineaggrtype; }
            set { _fineaggrtype = value; this.OnPropertyChanged("FineAggrType"); }
        }
        public decimal? wFineAggr
        {
            get { return _wfineaggr; }
            set { _wfineaggr = value; this.OnPropertyChanged("wFineAggr"); }
        }
        public decimal? dAprtFineAggr
        {
            get { return _daprtfineaggr; }
            set { _daprtfineaggr = value; this.OnPropertyChanged("dAprtFineAggr"); }
        }
        public decimal? FineModulus
        {
            get { return _finemodulus; }
            set { _finemodulus = value; this.OnPropertyChanged("FineModulus"); }
        }
        public string FineAggrOrigin
        {
            get { return _fineaggrorigin; }
            set { _fineaggrorigin = value; this.OnPropertyChanged("FineAggrOrigin"); }
        }
        public string AdmixtureType3
        {
            get { return _admixturetype3; }
            set { _admixturetype3 = value; this.OnPropertyChanged("AdmixtureType3"); }
        }
        public decimal? AdmixtureUsage3
        {
            get { return _admixtureusage3; }
            set { _admixtureusage3 = value; this.OnPropertyChanged("AdmixtureUsage3"); }
        }
        /// <summary>
        /// Same field as PAdmixtureReduceWater: the percentage taken off the design water.
        /// </summary>
        public decimal? AdmixtureReduceWater
        {
            get { return _admixturereducewater; }
            set { _admixturereducewater = value; this.OnPropertyChanged("AdmixtureReduceWater"); }
        }
        public string AdmixtureOrigin3
        {
            get { return _admixtureorigin3; }
            set { _admixtureorigin3 = value; this.OnPropertyChanged("AdmixtureOrigin3"); }
        }
        public string WaterType
        {
            get { return _watertype; }
            set { _watertype = value; this.OnPropertyChanged("WaterType"); }
        }
        public string WaterOrigin
        {
            get { return _waterorigin; }
            set { _waterorigin = value; this.OnPropertyChanged("WaterOrigin"); }
        }
        public string AdmixtureType1
        {
            get { return _admixturetype1; }
            set { _admixturetype1 = value; this.OnPropertyChanged("AdmixtureType1"); }
        }
        public decimal? AdmixtureUsage1
        {
            get { return _admixtureusage1; }
            set { _admixtureusage1 = value; this.OnPropertyChanged("AdmixtureUsage1"); }
        }
        public string AdmixtureOrigin1
        {
            get { return _admixtureorigin1; }
            set { _admixtureorigin1 = value; this.OnPropertyChanged("AdmixtureOrigin1"); }
        }
        public string AdmixtureType2
        {
            get { return _admixturetype2; }
            set { _admixturetype2 = value; this.OnPropertyChanged("AdmixtureType2"); }
        }
        public decimal? AdmixtureUsage2
        {
            get { return _admixtureusage2; }
            set { _admixtureusage2 = value; this.OnPropertyChanged("AdmixtureUsage2"); }
        }
        /// <summary>
        /// Backed by _admixtureorigin2, which PAdmixtureOrigin2 also exposes.
        /// </summary>
        public string AdmixtureOrigin2
        {
            get { return _admixtureorigin2; }
            set { _admixtureorigin2 = value; this.OnPropertyChanged("AdmixtureOrigin2"); }
        }
        #endregion
        #endregion
    }
}
