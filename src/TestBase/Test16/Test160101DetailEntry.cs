/*
 * Holds one test area's readings Rebd1 to Rebd16 together with the inputs and results derived from
 * them, and recomputes those results whenever an input property is set. Each input setter stores
 * its value and then calls OnValueChangedCals with its own name. Once all sixteen readings are
 * present, the override runs three steps in order. GetAvgRebd drops the three highest and three
 * lowest readings, averages the other ten and colours the dropped ones. AutoRebdCorrect applies
 * angle and casting-face lookups from Utlity.CorrectCache16 to that average. AutoStrth looks up a
 * strength from the corrected value, CarbDepth and ConcreteType. All results are written back into
 * this object's own properties, so a caller only sets inputs and then reads AvgRebd, RebdCorrect,
 * Strth, the colours and RebdColorRecord.
 */
using System;

namespace Entry.TestBase.Test16
{
    /// <summary>
    /// State lives in private backing fields. The derived values, the colours and the colour record
    /// are stored next to the inputs rather than computed on read, so any copy of the fields
    /// carries the last computed results with it.
    /// </summary>
    [Serializable]
    public class Test160101DetailEntry : BaseEntry
    {
        #region Properties

        /// <summary>
        /// A plain nullable number whose setter does not call OnValueChangedCals, so setting it
        /// never starts a recalculation.
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 测试孔编号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// There is one colour per reading, Rebd1Color to Rebd16Color, and each starts at None. In
        /// this class only GetAvgRebd assigns them: Pink and Green mark the readings it leaves out
        /// of the average. Their setters do not call OnValueChangedCals, so colouring never
        /// triggers a recalculation.
        /// </summary>
        private DataColor _rebd1Color = DataColor.None;
        public DataColor Rebd1Color
        {
            get { return _rebd1Color; }
            set { _rebd1Color = value; }
        }

        private DataColor _rebd2Color = DataColor.None;
        public DataColor Rebd2Color
        {
            get { return _rebd2Color; }
            set { _rebd2Color = value; }
        }

        private DataColor _rebd3Color = DataColor.None;
        public DataColor Rebd3Color
        {
            get { return _rebd3Color; }
            set { _rebd3Color = value; }
        }

        private DataColor _rebd4Color = DataColor.None;
        public DataColor Rebd4Color
        {
            get { return _rebd4Color; }
            set { _rebd4Color = value; }
        }        

        private DataColor _rebd5Color = DataColor.None;
        public DataColor Rebd5Color
        {
            get { return _rebd5Color; }
            set { _rebd5Color = value; }
        }        

        private DataColor _rebd6Color = DataColor.None;
        public DataColor Rebd6Color
        {
            get { return _rebd6Color; }
            set { _rebd6Color = value; }
        }        

        private DataColor _rebd7Color = DataColor.None;
        public DataColor Rebd7Color
        {
            get { return _rebd7Color; }
            set { _rebd7Color = value; }
        }        

        private DataColor _rebd8Color = DataColor.None;
        public DataColor Rebd8Color
        {
            get { return _rebd8Color; }
            set { _rebd8Color = value; }
        }        

        private DataColor _rebd9Color = DataColor.None;
        public DataColor Rebd9Color
        {
            get { return _rebd9Color; }
            set { _rebd9Color = value; }
        }        

        private DataColor _rebd10Color = DataColor.None;
        public DataColor Rebd10Color
        {
            get { return _rebd10Color; }
            set { _rebd10Color = value; }
        }        
        
        private DataColor _rebd11Color = DataColor.None;
        public DataColor Rebd11Color
        {
            get { return _rebd11Color; }
            set { _rebd11Color = value; }
        }        

        private DataColor _rebd12Color = DataColor.None;
        public DataColor Rebd12Color
        {
            get { return _rebd12Color; }
            set { _rebd12Color = value; }
        }        

        private DataColor _rebd13Color = DataColor.None;
        public DataColor Rebd13Color
        {
            get { return _rebd13Color; }
            set { _rebd13Color = value; }
        }        

        private DataColor _rebd14Color = DataColor.None;
        public DataColor Rebd14Color
        {
            get { return _rebd14Color; }
            set { _rebd14Color = value; }
        }
        
        private DataColor _rebd15Color = DataColor.None;
        public DataColor Rebd15Color
        {
            get { return _rebd15Color; }
            set { _rebd15Color = value; }
        }        

        /// <summary>
        /// Rebd16Color closes the set. GetAvgRebd copies the sixteen colours in Rebd order into
        /// RebdColorRecord, so adding or removing a reading means changing the colour block, both
        /// colouring passes and the record loop together.
        /// </summary>
        private DataColor _rebd16Color = DataColor.None;
        public DataColor Rebd16Color
        {
            get { return _rebd16Color; }
            set { _rebd16Color = value; }
        }        

        /// <summary>
        /// Used only by AutoStrth. Setting it still reruns the whole chain through
        /// OnValueChangedCals, including GetAvgRebd and the recolouring, not just the strength
        /// lookup.
        /// </summary>
        private decimal? _carbdepth;
        /// <summary>
        /// 碳化深度
        /// </summary>
        public decimal? CarbDepth
        {
            get { return _carbdepth; }
            set
            {
                // The field is written before OnValueChangedCals runs because the recalculation
                // reads the properties, not the name argument. Swapping the two lines would
                // compute with the old value. Every notifying setter below follows the same order.
                _carbdepth = value;
                OnValueChangedCals("CarbDepth");
            }
        }

        /// <summary>
        /// Text handed to CorrectCache16.GetAngleCorrect. The exact text 水平 skips the angle lookup
        /// entirely. A null or empty value makes AutoRebdCorrect return null, so RebdCorrect is
        /// cleared and Strth becomes the placeholder ——.
        /// </summary>
        private string _anglecorrect;
        /// <summary>
        /// 角度修正
        /// </summary>
        public string AngleCorrect
        {
            get { return _anglecorrect; }
            set
            {
                _anglecorrect = value;
                OnValueChangedCals("AngleCorrect");
            }
        }

        /// <summary>
        /// Text handed to CorrectCache16.GetRebdCorrect. Only null skips the casting-face step; an
        /// empty string is still passed to the lookup.
        /// </summary>
        private string _castareacorrect;
        /// <summary>
        /// 浇注面修正
        /// </summary>
        public string CastAreaCorrect
        {
            get { return _castareacorrect; }
            set
            {
                _castareacorrect = value;
                OnValueChangedCals("CastAreaCorrect");
            }
        }

        /// <summary>
        /// Its setter calls OnValueChangedCals, but AreaCode is not in the override's list of input
        /// names. It therefore only reaches the base handler and recomputes nothing here.
        /// CheckIsNull treats a null or empty AreaCode as blank.
        /// </summary>
        private string _areacode;
        /// <summary>
        /// 测区编号
        /// </summary>
        public string AreaCode
        {
            get { return _areacode; }
            set
            {
                _areacode = value;
                OnValueChangedCals("AreaCode");
            }
        }

        /// <summary>
        /// Each of Rebd1 to Rebd16 reruns the calculation when set. While any of the sixteen is
        /// null the three results are cleared, so entering readings one by one produces results
        /// only when the last missing value arrives.
        /// </summary>
        private decimal? _rebd1;
        /// <summary>
        /// 回弹值1
        /// </summary>
        public decimal? Rebd1
        {
            get { return _rebd1; }
            set
            {
                _rebd1 = value;
                OnValueChangedCals("Rebd1");
            }
        }

        private decimal? _rebd2;
        /// <summary>
        /// 回弹值2
        /// </summary>
        public decimal? Rebd2
        {
            get { return _rebd2; }
            set
            {
                _rebd2 = value;
                OnValueChangedCals("Rebd2");
            }
        }

        private decimal? _rebd3;
        /// <summary>
        /// 回弹值3
        /// </summary>
        public decimal? Rebd3
        {
            get { return _rebd3; }
            set
            {
                _rebd3 = value;
                OnValueChangedCals("Rebd3");
            }
        }

        private decimal? _rebd4;
        /// <summary>
        /// 回弹值4
        /// </summary>
        public decimal? Rebd4
        {
            get { return _rebd4; }
            set
            {
                _rebd4 = value;
                OnValueChangedCals("Rebd4");
            }
        }

        private decimal? _rebd5;
        /// <summary>
        /// 回弹值5
        /// </summary>
        public decimal? Rebd5
        {
            get { return _rebd5; }
            set
            {
                _rebd5 = value;
                OnValueChangedCals("Rebd5");
            }
        }

        private decimal? _rebd6;
        /// <summary>
        /// 回弹值6
        /// </summary>
        public decimal? Rebd6
        {
            get { return _rebd6; }
            set
            {
                _rebd6 = value;
                OnValueChangedCals("Rebd6");
            }
        }

        private decimal? _rebd7;
        /// <summary>
        /// 回弹值7
        /// </summary>
        public decimal? Rebd7
        {
            get { return _rebd7; }
            set
            {
                _rebd7 = value;
                OnValueChangedCals("Rebd7");
            }
        }

        private decimal? _rebd8;
        /// <summary>
        /// 回弹值8
        /// </summary>
        public decimal? Rebd8
        {
            get { return _rebd8; }
            set
            {
                _rebd8 = value;
                OnValueChangedCals("Rebd8");
            }
        }

        private decimal? _rebd9;
        /// <summary>
        /// 回弹值9
        /// </summary>
        public decimal? Rebd9
        {
            get { return _rebd9; }
            set
            {
                _rebd9 = value;
                OnValueChangedCals("Rebd9");
            }
        }

        private decimal? _rebd10;
        /// <summary>
        /// 回弹值10
        /// </summary>
        public decimal? Rebd10
        {
            get { return _rebd10; }
            set
            {
                _rebd10 = value;
                OnValueChangedCals("Rebd10");
            }
        }

        private decimal? _rebd11;
        /// <summary>
        /// 回弹值11
        /// </summary>
        public decimal? Rebd11
        {
            get { return _rebd11; }
            set
            {
                _rebd11 = value;
                OnValueChangedCals("Rebd11");
            }
        }

        private decimal? _rebd12;
        /// <summary>
        /// 回弹值12
        /// </summary>
        public decimal? Rebd12
        {
            get { return _rebd12; }
            set
            {
                _rebd12 = value;
                OnValueChangedCals("Rebd12");
            }
        }

        private decimal? _rebd13;
        /// <summary>
        /// 回弹值13
        /// </summary>
        public decimal? Rebd13
        {
            get { return _rebd13; }
            set
            {
                _rebd13 = value;
                OnValueChangedCals("Rebd13");
            }
        }

        private decimal? _rebd14;
        /// <summary>
        /// 回弹值14
        /// </summary>
        public decimal? Rebd14
        {
            get { return _rebd14; }
            set
            {
                _rebd14 = value;
                OnValueChangedCals("Rebd14");
            }
        }

        private decimal? _rebd15;
        /// <summary>
        /// 回弹值15
        /// </summary>
        public decimal? Rebd15
        {
            get { return _rebd15; }
            set
            {
                _rebd15 = value;
                OnValueChangedCals("Rebd15");
            }
        }

        private decimal? _rebd16;
        /// <summary>
        /// 回弹值16
        /// </summary>
        public decimal? Rebd16
        {
            get { return _rebd16; }
            set
            {
                _rebd16 = value;
                OnValueChangedCals("Rebd16");
            }
        }

        /// <summary>
        /// Written by OnValueChangedCals from GetAvgRebd. Its setter passes the name AvgRebd, which
        /// the override does not react to, so assigning it inside the recalculation does not
        /// re-enter it. Adding AvgRebd, RebdCorrect or Strth to that list would make the
        /// recalculation call itself.
        /// </summary>
        private decimal? _avgrebd;
        /// <summary>
        /// 平均回弹
        /// </summary>
        public decimal? AvgRebd
        {
            get { return _avgrebd; }
            set
            {
                _avgrebd = value;
                OnValueChangedCals("AvgRebd");
            }
        }

        /// <summary>
        /// Holds AutoRebdCorrect's result rounded with precision 1, or null. AutoStrth reads this
        /// property rather than taking a parameter, so RebdCorrect must be assigned before
        /// AutoStrth is called.
        /// </summary>
        private decimal? _rebdcorrect;
        /// <summary>
        /// 回弹修正
        /// </summary>
        public decimal? RebdCorrect
        {
            get { return _rebdcorrect; }
            set
            {
                _rebdcorrect = value;
                OnValueChangedCals("RebdCorrect");
            }
        }

        /// <summary>
        /// Has three states. It is null while any reading is missing, the text —— when all readings
        /// exist but no strength could be looked up, and otherwise the looked-up value as text.
        /// CheckIsNull counts only null as empty, so —— keeps a row from looking blank.
        /// </summary>
        private string _strth;
        /// <summary>
        /// 强度推定
        /// </summary>
        public string Strth
        {
            get { return _strth; }
            set
            {
                _strth = value;
                OnValueChangedCals("Strth");
            }
        }

        /// <summary>
        /// Comma-separated colour codes for Rebd1 to Rebd16 in order, rebuilt by GetAvgRebd: 0 for
        /// None, 1 for Green and 2 for Pink. An example record is 2,2,2,0,...,1,1,1, with sixteen
        /// codes and no trailing comma when every colour is one of those three. Its setter does not
        /// trigger a recalculation.
        /// </summary>
        private string _rebdcolorrecord;
        /// <summary>
        /// 回弹颜色记录
        /// </summary>
        public string RebdColorRecord
        {
            get { return _rebdcolorrecord; }
            set { _rebdcolorrecord = value; }
        }

        /// <summary>
        /// Starts at the literal shown and is passed unchanged to CorrectCache16.GetStrth. Changing
        /// it reruns the full recalculation, although only the strength lookup depends on it.
        /// </summary>
        private string _concretetype = "一般混凝土";
        public string ConcreteType
        {
            get { return _concretetype; }
            set
            {
                _concretetype = value;
                OnValueChangedCals("ConcreteType");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calls the base handler first, then recalculates only for the input names listed.
        /// AreaCode and the result names AvgRebd, RebdCorrect and Strth fall through. That is what
        /// lets the assignments below notify without looping back into this method.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "ConcreteType" || propertyName == "CarbDepth" || propertyName == "AngleCorrect" || propertyName == "CastAreaCorrect" || propertyName == "Rebd1" ||
                propertyName == "Rebd2" || propertyName == "Rebd3" || propertyName == "Rebd4" || propertyName == "Rebd5" || propertyName == "Rebd6" ||
                propertyName == "Rebd7" || propertyName == "Rebd8" || propertyName == "Rebd9" || propertyName == "Rebd10" || propertyName == "Rebd11" ||
                propertyName == "Rebd12" || propertyName == "Rebd13" || propertyName == "Rebd14" || propertyName == "Rebd15" || propertyName == "Rebd16")
            {
                // All sixteen readings must be present. GetAvgRebd casts each argument straight to
                // decimal, which throws InvalidOperationException on a null, so this check is its
                // precondition.
                if (Rebd1 != null && Rebd2 != null && Rebd3 != null && Rebd4 != null && Rebd5 != null &&
                    Rebd6 != null && Rebd7 != null && Rebd8 != null && Rebd9 != null && Rebd10 != null &&
                    Rebd11 != null && Rebd12 != null && Rebd13 != null && Rebd14 != null && Rebd15 != null && Rebd16 != null)
                {
                    // Besides returning the trimmed mean, GetAvgRebd recolours every reading and
                    // rebuilds RebdColorRecord. The final argument 1 is the precision handed to
                    // RoundNumeric. For example, readings 30 to 45 in any order give 37.5.
                    AvgRebd = GetAvgRebd(Rebd1, Rebd2, Rebd3, Rebd4, Rebd5, Rebd6, Rebd7, Rebd8, Rebd9, Rebd10, Rebd11, Rebd12, Rebd13, Rebd14, Rebd15, Rebd16, 1);
                    // AutoRebdCorrect reads the AvgRebd property, so it has to run after the line
                    // above. It is evaluated twice, once for the null test and once for the value,
                    // and each call builds its own CorrectCache16.
                    if (AutoRebdCorrect() != null)
                    {
                        // The cast relies on the non-null result just tested. The value is rounded
                        // through RoundNumeric with 1 as the precision argument before it is
                        // stored.
                        RebdCorrect = Utlity.DataConvert.RoundNumeric((decimal)AutoRebdCorrect(), 1);
                    }
                    else
                    {
                        RebdCorrect = null;
                    }

                    // This block must come after RebdCorrect is assigned, because AutoStrth reads
                    // it. When RebdCorrect or CarbDepth is null, Strth gets the placeholder ——
                    // rather than null, which marks it as calculated but without an estimate.
                    if (AutoStrth() == null)
                    {
                        Strth = "——";
                    }
                    else
                    {
                        // Otherwise Strth stores the text of a second AutoStrth call, made with
                        // the same inputs as the test above.
                        Strth = string.Format("{0:0.0}", AutoStrth().ToString());
                    }
                }
                else
                {
                    // Any missing reading clears all three results. These assignments go through
                    // the notifying setters, but their names are outside the list above, so
                    // nothing recurses.
                    AvgRebd = null;
                    RebdCorrect = null;
                    Strth = null;
                }
            }
        }

        /// <summary>
        /// Computes a trimmed mean of the sixteen readings and marks the excluded ones. It sorts a
        /// copy, then colours each reading against the third-smallest value tempsort[2] and the
        /// third-largest value tempsort[13]. It then sums the ten sorted values in positions 3 to
        /// 12 and divides by ten. All sixteen arguments must be non-null. For example, readings 30,
        /// 31, ..., 45 leave 30, 31, 32 Pink and 43, 44, 45 Green, and the mean is 375 / 10 = 37.5.
        /// </summary>
        private decimal? GetAvgRebd(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5, decimal? exp6, decimal? exp7, decimal? exp8, decimal? exp9,
            decimal? exp10,decimal? exp11, decimal? exp12, decimal? exp13, decimal? exp14, decimal? exp15, decimal? exp16, int len)
        {
            //求总和
            decimal? totalcount = 0;
            // The divisor for the ten readings left after dropping three at each end. It has to
            // match the range of the summing loop near the end of the method.
            int tempcount = 10;

            // A sorted copy is used so that the exp parameters keep Rebd order, which the
            // colouring needs to decide each reading's own colour.
            decimal[] tempsort = new decimal[16];
            tempsort[0] = (decimal)exp1;
            tempsort[1] = (decimal)exp2;
            tempsort[2] = (decimal)exp3;
            tempsort[3] = (decimal)exp4;
            tempsort[4] = (decimal)exp5;
            tempsort[5] = (decimal)exp6;
            tempsort[6] = (decimal)exp7;
            tempsort[7] = (decimal)exp8;
            tempsort[8] = (decimal)exp9;
            tempsort[9] = (decimal)exp10;
            tempsort[10] = (decimal)exp11;
            tempsort[11] = (decimal)exp12;
            tempsort[12] = (decimal)exp13;
            tempsort[13] = (decimal)exp14;
            tempsort[14] = (decimal)exp15;
            tempsort[15] = (decimal)exp16;

            //冒泡排序
            int i = 0;
            int j = 0;
            decimal tempvalue;
            // An ascending bubble sort. After pass i, the i + 1 largest values sit at the end, so
            // the inner loop stops at 15 - i. Equal values are kept, so duplicates end up in
            // adjacent slots, which the tie handling below depends on.
            for (i = 0; i < 15; i++)
            {
                for (j = 0; j < 15 - i; j++)
                {
                    if (tempsort[j] > tempsort[j + 1])
                    {
                        tempvalue = tempsort[j + 1];
                        tempsort[j + 1] = tempsort[j];
                        tempsort[j] = tempvalue;
                    }
                }
            }

            // Running counts of Green and Pink readings. They carry through both passes, and the
            // second pass uses them to cap each colour at three.
            int greencount = 0;
            // First pass. A reading strictly above tempsort[13] can only be one of the two
            // largest, and one strictly below tempsort[2] one of the two smallest, so this pass
            // colours at most two of each. Readings equal to a boundary are set to None here and
            // settled by the second pass. With 30 to 45, for example, 44 and 45 turn Green and 30
            // and 31 turn Pink.
            int pinkcount = 0;

            //规则颜色控制
            if ((decimal)exp1 > tempsort[13])
            {
                Rebd1Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp1 < tempsort[2])
                {
                    Rebd1Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    // Every reading gets a colour in this pass, including None, so colours left
                    // from an earlier run are always overwritten.
                    Rebd1Color = DataColor.None;
                }
            }

            if ((decimal)exp2 > tempsort[13])
            {
                Rebd2Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp2 < tempsort[2])
                {
                    Rebd2Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    Rebd2Color = DataColor.None;
                }
            }

            if ((decimal)exp3 > tempsort[13])
            {
                Rebd3Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp3 < tempsort[2])
                {
                    Rebd3Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    Rebd3Color = DataColor.None;
                }
            }

            if ((decimal)exp4 > tempsort[13])
            {
                Rebd4Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp4 < tempsort[2])
                {
                    Rebd4Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    Rebd4Color = DataColor.None;
                }
            }

            if ((decimal)exp5 > tempsort[13])
            {
                Rebd5Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp5 < tempsort[2])
                {
                    Rebd5Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    Rebd5Color = DataColor.None;
                }
            }

            if ((decimal)exp6 > tempsort[13])
            {
                Rebd6Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp6 < tempsort[2])
                {
                    Rebd6Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    Rebd6Color = DataColor.None;
                }
            }

            if ((decimal)exp7 > tempsort[13])
            {
                Rebd7Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp7 < tempsort[2])
                {
                    // From Rebd7 on, the counter is incremented before the colour is set; the
                    // order within the block changes nothing.
                    pinkcount++;
                    Rebd7Color = DataColor.Pink;
                }
                else
                {
                    Rebd7Color = DataColor.None; 
                }
            }

            if ((decimal)exp8 > tempsort[13])
            {
                Rebd8Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp8 < tempsort[2])
                {
                    pinkcount++;
                    Rebd8Color = DataColor.Pink;
                }
                else
                {
                    Rebd8Color = DataColor.None;
                }
            }

            if ((decimal)exp9 > tempsort[13])
            {
                Rebd9Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp9 < tempsort[2])
                {
                    pinkcount++;
                    Rebd9Color = DataColor.Pink;
                }
                else
                {
                    Rebd9Color = DataColor.None;
                }
            }

            if ((decimal)exp10 > tempsort[13])
            {
                Rebd10Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp10 < tempsort[2])
                {
                    pinkcount++;
                    Rebd10Color = DataColor.Pink;
                }
                else
                {
                    Rebd10Color = DataColor.None;
                }
            }

            if ((decimal)exp11 > tempsort[13])
            {
                Rebd11Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp11 < tempsort[2])
                {
                    pinkcount++;
                    Rebd11Color = DataColor.Pink;
                }
                else
                {
                    Rebd11Color = DataColor.None;
                }
            }

            if ((decimal)exp12 > tempsort[13])
            {
                Rebd12Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp12 < tempsort[2])
                {
                    pinkcount++;
                    Rebd12Color = DataColor.Pink;
                }
                else
                {
                    Rebd12Color = DataColor.None;
                }
            }

            if ((decimal)exp13 > tempsort[13])
            {
                Rebd13Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp13 < tempsort[2])
                {
                    pinkcount++;
                    Rebd13Color = DataColor.Pink;
                }
                else
                {
                    Rebd13Color = DataColor.None;
                }
            }

            if ((decimal)exp14 > tempsort[13])
            {
                Rebd14Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp14 < tempsort[2])
                {
                    pinkcount++;
                    Rebd14Color = DataColor.Pink;
                }
                else
                {
                    Rebd14Color = DataColor.None;
                }
            }

            if ((decimal)exp15 > tempsort[13])
            {
                Rebd15Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp15 < tempsort[2])
                {
                    pinkcount++;
                    Rebd15Color = DataColor.Pink;
                }
                else
                {
                    Rebd15Color = DataColor.None;
                }
            }

            if ((decimal)exp16 > tempsort[13])
            {
                Rebd16Color = DataColor.Green;
                greencount++;
            }
            else
            {
                if ((decimal)exp16 < tempsort[2])
                {
                    pinkcount++;
                    Rebd16Color = DataColor.Pink;
                }
                else
                {
                    Rebd16Color = DataColor.None;
                }
            }

            //特殊颜色控制
            if ((decimal)exp1 == tempsort[2])
            {
                // Second pass, in Rebd1 to Rebd16 order. A reading equal to tempsort[2] becomes
                // Pink while fewer than three are Pink, so a tie at the boundary is filled up to
                // three by taking the lowest-numbered readings first. For example, with sorted
                // values 30, 31, 31, 31, ... and Rebd2 to Rebd4 all 31, the first pass makes only
                // 30 Pink. Here Rebd2 and Rebd3 turn Pink and Rebd4 stays None.
                if (pinkcount < 3)
                {
                    Rebd1Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    // Pink is already full. If tempsort[2] equals tempsort[13], all twelve middle
                    // sorted values are equal, so this reading also ties for the top three and
                    // becomes Green while fewer than three are Green. For example, sixteen
                    // readings of 40 give Rebd1 to Rebd3 Pink, Rebd4 to Rebd6 Green, the rest
                    // None, and a mean of 40.
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd1Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            // Both colours already hold three, so the reading counts as one of the
                            // ten kept values and is shown uncoloured.
                            Rebd1Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd1Color = DataColor.None;
                    }
                }
            }
            else
            {
                // A reading equal to tempsort[13] but not to tempsort[2] fills the Green slots up
                // to three, lowest-numbered first. Readings matching neither boundary keep their
                // first-pass colour. After both passes there are exactly three Pink and three
                // Green readings, the same six values the average leaves out.
                if ((decimal)exp1 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd1Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd1Color = DataColor.None;
                    }
                }
            }

            // The same tie rules repeat for Rebd2 to Rebd16. Because the counters carry over, the
            // lower-numbered reading wins any tie for the last Pink or Green slot.
            if ((decimal)exp2 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd2Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd2Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd2Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd2Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp2 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd2Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd2Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp3 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd3Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd3Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd3Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd3Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp3 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd3Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd3Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp4 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd4Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd4Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd4Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd4Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp4 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd4Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd4Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp5 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd5Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd5Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd5Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd5Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp5 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd5Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd5Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp6 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd6Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd6Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd6Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd6Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp6 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd6Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd6Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp7 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd7Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd7Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd7Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd7Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp7 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd7Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd7Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp8 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd8Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd8Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd8Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd8Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp8 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd8Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd8Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp9 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd9Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd9Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd9Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd9Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp9 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd9Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd9Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp10 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd10Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd10Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd10Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd10Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp10 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd10Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd10Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp11 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd11Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd11Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd11Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd11Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp11 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd11Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd11Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp12 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd12Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd12Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd12Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd12Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp12 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd12Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd12Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp13 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd13Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd13Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd13Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd13Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp13 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd13Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd13Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp14 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd14Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd14Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd14Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd14Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp14 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd14Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd14Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp15 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd15Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd15Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd15Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd15Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp15 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd15Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd15Color = DataColor.None;
                    }
                }
            }

            if ((decimal)exp16 == tempsort[2])
            {
                if (pinkcount < 3)
                {
                    Rebd16Color = DataColor.Pink;
                    pinkcount++;
                }
                else
                {
                    if (tempsort[2] == tempsort[13])
                    {
                        if (greencount < 3)
                        {
                            Rebd16Color = DataColor.Green;
                            greencount++;
                        }
                        else
                        {
                            Rebd16Color = DataColor.None;
                        }
                    }
                    else
                    {
                        Rebd16Color = DataColor.None;
                    }
                }
            }
            else
            {
                if ((decimal)exp16 == tempsort[13])
                {
                    if (greencount < 3)
                    {
                        Rebd16Color = DataColor.Green;
                        greencount++;
                    }
                    else
                    {
                        Rebd16Color = DataColor.None;
                    }
                }
            }

            //记录颜色
            DataColor[] tempcolorrecord = new DataColor[16];
            // A snapshot of the final colours in Rebd order, so the record below can be built in a
            // loop.
            tempcolorrecord[0] = Rebd1Color;
            tempcolorrecord[1] = Rebd2Color;
            tempcolorrecord[2] = Rebd3Color;
            tempcolorrecord[3] = Rebd4Color;
            tempcolorrecord[4] = Rebd5Color;
            tempcolorrecord[5] = Rebd6Color;
            tempcolorrecord[6] = Rebd7Color;
            tempcolorrecord[7] = Rebd8Color;
            tempcolorrecord[8] = Rebd9Color;
            tempcolorrecord[9] = Rebd10Color;
            tempcolorrecord[10] = Rebd11Color;
            tempcolorrecord[11] = Rebd12Color;
            tempcolorrecord[12] = Rebd13Color;
            tempcolorrecord[13] = Rebd14Color;
            tempcolorrecord[14] = Rebd15Color;
            tempcolorrecord[15] = Rebd16Color;

            // Reset first, so the record is rebuilt from scratch instead of being appended to the
            // previous run's text.
            RebdColorRecord = string.Empty;

            for(i=0;i<16; i++)
            {
                // Each colour becomes one code followed by a comma: None gives 0, Green gives 1
                // and Pink gives 2.
                switch (tempcolorrecord[i])
                {
                    case DataColor.None:
                        RebdColorRecord += "0,";
                        break;
                    case DataColor.Green:
                        RebdColorRecord += "1,";
                        break;
                    case DataColor.Pink:
                        RebdColorRecord += "2,";
                        break;
                }
            }

            // Drops the final separator, so sixteen codes give fifteen commas, for example
            // 2,0,0,...,1.
            RebdColorRecord = RebdColorRecord.TrimEnd(',');

            // Sums sorted positions 3 to 12, the ten values between the three smallest and the
            // three largest. With readings 30 to 45 that is 33 through 42, a total of 375.
            for (i = 3; i < (16 - 3); i++)
            {
                totalcount += tempsort[i];
            }

            if (totalcount == 0 && tempcount == 0)
            {
                return null;
            }

            // Divides the total by ten and passes len, which the caller sets to 1, to
            // RoundNumeric. For example, 375 / 10 gives 37.5.
            return Utlity.DataConvert.RoundNumeric(Convert.ToDecimal(totalcount / tempcount), len);
        }

        /// <summary>
        /// Corrects AvgRebd for test angle and casting face, using lookups from a new
        /// Utlity.CorrectCache16. It returns null when AvgRebd is null, when AngleCorrect is null
        /// or empty, or when the angle lookup returns null. For the angle text 水平 the angle step is
        /// skipped. Otherwise the angle correction is added first, and the casting-face correction
        /// is looked up at the angle-corrected value and then added as well.
        /// </summary>
        private decimal? AutoRebdCorrect()
        {
            // Both inputs are needed. A null or empty AngleCorrect goes to the final else and
            // yields null, which in turn clears RebdCorrect.
            if (AvgRebd != null && string.IsNullOrEmpty(AngleCorrect) == false)
            {
                // A fresh cache object is built on every call; this class keeps nothing between
                // calls.
                Utlity.CorrectCache16 cache = new Utlity.CorrectCache16();
                if (AngleCorrect == "水平")
                {
                    if (CastAreaCorrect != null)
                    {
                        // The horizontal case adds only the casting-face correction, looked up at
                        // the raw average. The addition is lifted over decimal?, so a null operand
                        // makes the whole result null.
                        return AvgRebd + (AvgRebd == null ? null : cache.GetRebdCorrect((decimal)AvgRebd, CastAreaCorrect));
                    }
                    else
                    {
                        // With no casting-face text the average passes through unchanged, so
                        // RebdCorrect ends up equal to AvgRebd rounded.
                        return AvgRebd;
                    }
                }
                else
                {
                    // The angle correction is looked up from the raw average and the angle text. A
                    // null result aborts the whole correction.
                    decimal? tempAngleCorrect = cache.GetAngleCorrect((decimal)AvgRebd, AngleCorrect);
                    if (tempAngleCorrect != null)
                    {
                        if (CastAreaCorrect != null)
                        {
                            // The casting-face correction is looked up at the angle-corrected
                            // value, not at the raw average, and then both corrections are added
                            // to the average. For example, if AvgRebd were 37.5 and the angle
                            // lookup gave -2.0, the casting-face lookup would receive 35.5 and its
                            // result would be added to 35.5.
                            return (cache.GetRebdCorrect((decimal)tempAngleCorrect + (decimal)AvgRebd, CastAreaCorrect) + (decimal)tempAngleCorrect) + (decimal)AvgRebd;
                        }
                        else
                        {
                            return (decimal)tempAngleCorrect + (decimal)AvgRebd; 
                        }
                    }
                    else
                    {
                        // The angle lookup failed. Returning null makes RebdCorrect null, and
                        // through AutoStrth makes Strth the placeholder ——.
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the strength from RebdCorrect, CarbDepth and ConcreteType. It returns null if
        /// either of the first two is null, which OnValueChangedCals turns into the placeholder
        /// text rather than clearing Strth.
        /// </summary>
        private decimal? AutoStrth()
        {
            if (RebdCorrect != null && CarbDepth != null)
            {
                Utlity.CorrectCache16 cache = new Utlity.CorrectCache16();
                // The casts rely on the null test above. ConcreteType is passed as it stands,
                // including null if a caller has set it so.
                return cache.GetStrth((decimal)RebdCorrect, (decimal)CarbDepth, ConcreteType);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true only when AreaCode is null or empty and all sixteen readings and the three
        /// results are null, meaning nothing that feeds or comes out of the calculation has been
        /// entered or computed. TestSerial, CarbDepth, AngleCorrect, CastAreaCorrect, ConcreteType
        /// and the colours are not checked, so a row with only those filled still counts as empty.
        /// A Strth of —— makes the result false.
        /// </summary>
        public bool CheckIsNull()
        {
            //初始参数是否为空
            if (string.IsNullOrEmpty(AreaCode) && Rebd1 == null &&
                Rebd2 == null && Rebd3 == null && Rebd4 == null && Rebd5 == null &&
                Rebd6 == null && Rebd7 == null && Rebd8 == null && Rebd9 == null &&
                Rebd10 == null && Rebd11 == null && Rebd12 == null && Rebd13 == null &&
                Rebd14 == null && Rebd15 == null && Rebd16 == null &&
                AvgRebd == null && RebdCorrect == null && Strth == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
