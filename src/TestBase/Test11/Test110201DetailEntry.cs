/*
 * Holds one Rockwell hardness test record with up to three readings, and keeps its depth, numeric
 * hardness and formatted hardness fields in step. Each P-prefixed setter stores its field and then
 * calls OnValueChangedCals with its own name; the un-prefixed properties write the same fields
 * without that call. With PGetHardMode false, depths become numeric hardness values, GetAvg
 * averages them, and the values are formatted as strings such as "60.0HRC". With it true, typed
 * hardness strings are parsed back into numbers by ParseHard and re-signed when the scale or head
 * type changes. Recalculation is re-entrant, because setters used inside OnValueChangedCals call
 * it again with their own names.
 */
using System;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 硬度试验实体类
    /// </summary>
    [Serializable]
    public class Test110201DetailEntry : BaseEntry
    {
        #region 属性

        #region ormapping_define
        /// <summary>
        /// 压头类型
        /// </summary>
        private string _headtype;
        /// <summary>
        /// 标尺（洛氏硬度）
        /// </summary>
        private string _scale;
        /// <summary>
        /// 是否实测硬度
        /// </summary>
        private bool _gethardmode;       
        /// <summary>
        /// 相应硬度组号
        /// </summary>
        private int? _specgroupid;        
        /// <summary>
        /// 第一次压入深度
        /// </summary>
        private decimal? _h1;
        /// <summary>
        /// 第二次压入深度
        /// </summary>
        private decimal? _h2;
        /// <summary>
        /// 第三次压入深度
        /// </summary>
        private decimal? _h3;
        /// <summary>
        /// 表面洛氏硬度,计算值(第一次压入的表面硬度)
        /// </summary>
        private decimal? _calchard1;
        /// <summary>
        /// 表面洛氏硬度,计算值(第二次压入的表面硬度)
        /// </summary>
        private decimal? _calchard2;
        /// <summary>
        /// 表面洛氏硬度,计算值(第三次压入的表面硬度)
        /// </summary>
        private decimal? _calchard3;
        /// <summary>
        /// 表面洛氏硬度1
        /// </summary>
        private string _hard1;
        /// <summary>
        /// 表面洛氏硬度2
        /// </summary>
        private string _hard2;
        /// <summary>
        /// 表面洛氏硬度3
        /// </summary>
        private string _hard3;
        /// <summary>
        /// 表面洛氏硬度平均值（计算值）
        /// </summary>
        private decimal? _avgcalchard;
        /// <summary>
        /// 表面洛氏硬度平均值
        /// </summary>
        private string _avghard;
       


        /// <summary>
        /// 压头类型
        /// </summary>
        public string HeadType
        {
            // Shares _headtype with PHeadType. This setter writes the field only and never calls
            // OnValueChangedCals, so no depth, hardness or sign text is refreshed when it is used.
            get { return _headtype; }
            set { _headtype = value; }
        }
        /// <summary>
        /// 刻度（标尺）
        /// </summary>
        public string Scale
        {
            // Scale is matched by exact, case-sensitive text ("A", "15N", "30T" and so on) in
            // OnValueChangedCals. A value outside those lists still gets depth results from the
            // 100 and 0.001 branch, but no formatted hardness string.
            get { return _scale; }
            set { _scale = value; }
        }
        /// <summary>
        /// 是否实测硬度
        /// </summary>
        public bool GetHardMode
        {
            // False means hardness is derived from the depths h1 to h3. True means the Hard1 to
            // Hard3 strings are typed in and the numbers are read from them.
            get { return _gethardmode; }
            set { _gethardmode = value; }
        }
        /// <summary>
        /// 相应硬度组号
        /// </summary>
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }
        /// <summary>
        /// 试验序号1(读数序号)
        /// </summary>
        public int? TestSerial1
        {
            // The three serial fields start at 1, 2 and 3 (declared at the end of the class), so a
            // new record already numbers its readings. OnValueChangedCals never reads them.
            get { return _testserial1; }
            set { _testserial1 = value; }
        }
        /// <summary>
        /// 试验序号2(读数序号)
        /// </summary>
        public int? TestSerial2
        {
            get { return _testserial2; }
            set { _testserial2 = value; }
        }
        /// <summary>
        /// 试验序号3(读数序号)
        /// </summary>
        public int? TestSerial3
        {
            get { return _testserial3; }
            set { _testserial3 = value; }
        }
        /// <summary>
        /// 第一次压入深度
        /// </summary>
        public decimal? h1
        {
            // Depths are read only by the PGetHardMode false branch. When the measured mode is
            // active and the head type, scale or mode changes, they are cleared to null.
            get { return _h1; }
            set { _h1 = value; }
        }
        /// <summary>
        /// 第二次压入深度
        /// </summary>
        public decimal? h2
        {
            get { return _h2; }
            set { _h2 = value; }
        }
        /// <summary>
        /// 第三次压入深度
        /// </summary>
        public decimal? h3
        {
            get { return _h3; }
            set { _h3 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度,计算值(第一次压入的表面硬度)
        /// </summary>
        public decimal? CalcHard1
        {
            // Holds the numeric hardness for reading 1. In computed mode it comes from h1; in
            // measured mode it is parsed from Hard1.
            get { return _calchard1; }
            set { _calchard1 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度,计算值(第二次压入的表面硬度)
        /// </summary>
        public decimal? CalcHard2
        {
            get { return _calchard2; }
            set { _calchard2 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度,计算值(第三次压入的表面硬度)
        /// </summary>
        public decimal? CalcHard3
        {
            get { return _calchard3; }
            set { _calchard3 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度1
        /// </summary>
        public string Hard1
        {
            // Holds the display text, for example "60.0HRC" or "80.0HRBS": a number with one
            // decimal, then "HR", the scale and, for ball scales, an "S" or "W" sign.
            get { return _hard1; }
            set { _hard1 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度2
        /// </summary>
        public string Hard2
        {
            get { return _hard2; }
            set { _hard2 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度3
        /// </summary>
        public string Hard3
        {
            get { return _hard3; }
            set { _hard3 = value; }
        }
        /// <summary>
        /// 表面洛氏硬度平均值（计算值）
        /// </summary>
        public decimal? AvgCalcHard
        {
            // Holds the average of whichever CalcHard values are present, as produced by GetAvg.
            // It is null when none of them are.
            get { return _avgcalchard; }
            set { _avgcalchard = value; }
        }
        /// <summary>
        /// 表面洛氏硬度平均值
        /// </summary>
        public string AvgHard
        {
            get { return _avghard; }
            set { _avghard = value; }
        }

        #endregion

        #endregion


        #region 简化列名

        /// <summary>
        /// 压头类型
        /// </summary>
        public string PHeadType
        {
            // Use the P-prefixed properties for edits that must recalculate. Each passes its own
            // name, for example "PHeadType", and that name is the only thing OnValueChangedCals
            // matches on.
            get { return _headtype; }
            set
            {
                _headtype = value;
                OnValueChangedCals("PHeadType");
            }
        }
        /// <summary>
        /// 刻度（标尺）
        /// </summary>
        public string PScale
        {
            get { return _scale; }
            set
            {
                _scale = value;
                OnValueChangedCals("PScale");
            }
        }
        /// <summary>
        /// 是否实测硬度
        /// </summary>
        public bool PGetHardMode
        {
            get { return _gethardmode; }
            set
            {
                _gethardmode = value;
                // Switching the mode reruns the branch for the new mode. Setting it to true clears
                // the depths and re-signs existing hardness strings; setting it to false
                // recomputes hardness from the depths, which are null if they were cleared
                // earlier.
                OnValueChangedCals("PGetHardMode");
            }
        }
        /// <summary>
        /// 相应硬度组号
        /// </summary>
        public int? PSpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                OnValueChangedCals("PSpecGroupID");
            }
        }
        /// <summary>
        /// 试验序号1(读数序号)
        /// </summary>
        public int? PTestSerial1
        {
            get { return _testserial1; }
            set
            {
                _testserial1 = value;
                // The serial setters notify like the rest, but no case in OnValueChangedCals lists
                // their names, so only the base class reacts.
                OnValueChangedCals("PTestSerial1");
            }
        }
        /// <summary>
        /// 试验序号2(读数序号)
        /// </summary>
        public int? PTestSerial2
        {
            get { return _testserial2; }
            set
            {
                _testserial2 = value;
                OnValueChangedCals("PTestSerial2");
            }
        }
        /// <summary>
        /// 试验序号3(读数序号)
        /// </summary>
        public int? PTestSerial3
        {
            get { return _testserial3; }
            set
            {
                _testserial3 = value;
                OnValueChangedCals("PTestSerial3");
            }
        }
        /// <summary>
        /// 第一次压入深度
        /// </summary>
        public decimal? Ph1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
                // In computed mode this recalculates all three CalcHard values and the average,
                // not only reading 1. In measured mode no case lists "Ph1", so the base call is
                // the only effect.
                OnValueChangedCals("Ph1");
            }
        }
        /// <summary>
        /// 第二次压入深度
        /// </summary>
        public decimal? Ph2
        {
            get { return _h2; }
            set
            {
                _h2 = value;
                OnValueChangedCals("Ph2");
            }
        }
        /// <summary>
        /// 第三次压入深度
        /// </summary>
        public decimal? Ph3
        {
            get { return _h3; }
            set
            {
                _h3 = value;
                OnValueChangedCals("Ph3");
            }
        }
        /// <summary>
        /// 表面洛氏硬度,计算值(第一次压入的表面硬度)
        /// </summary>
        public decimal? PCalcHard1
        {
            get { return _calchard1; }
            set
            {
                _calchard1 = value;
                // OnValueChangedCals itself uses this setter. The nested call reformats all three
                // hardness strings and the average string from whatever values are current at that
                // moment; the later assignments in the outer call bring them up to date.
                OnValueChangedCals("PCalcHard1");
            }
        }
        /// <summary>
        /// 表面洛氏硬度,计算值(第二次压入的表面硬度)
        /// </summary>
        public decimal? PCalcHard2
        {
            get { return _calchard2; }
            set
            {
                _calchard2 = value;
                OnValueChangedCals("PCalcHard2");
            }
        }
        /// <summary>
        /// 表面洛氏硬度,计算值(第三次压入的表面硬度)
        /// </summary>
        public decimal? PCalcHard3
        {
            get { return _calchard3; }
            set
            {
                _calchard3 = value;
                OnValueChangedCals("PCalcHard3");
            }
        }
        /// <summary>
        /// 表面洛氏硬度1
        /// </summary>
        public string PHard1
        {
            get { return _hard1; }
            set
            {
                _hard1 = value;
                // In measured mode this nested call parses all three strings again and resets the
                // average. In computed mode no case lists "PHard1", so assigning the formatted
                // text does not loop back.
                OnValueChangedCals("PHard1");
            }
        }
        /// <summary>
        /// 表面洛氏硬度2
        /// </summary>
        public string PHard2
        {
            get { return _hard2; }
            set { _hard2 = value;
            OnValueChangedCals("PHard2");
            }
        }
        /// <summary>
        /// 表面洛氏硬度3
        /// </summary>
        public string PHard3
        {
            get { return _hard3; }
            set { _hard3 = value;
            OnValueChangedCals("PHard3");
            }
        }
        /// <summary>
        /// 表面洛氏硬度平均值（计算值）
        /// </summary>
        public decimal? PAvgCalcHard
        {
            get { return _avgcalchard; }
            set { _avgcalchard = value;
            // Notifying "PAvgCalcHard" is what refreshes PAvgHard in both modes. Without it the
            // average text would go stale when the readings change.
            OnValueChangedCals("PAvgCalcHard");
            }
        }
        /// <summary>
        /// 表面洛氏硬度平均值
        /// </summary>
        public string PAvgHard
        {
            get { return _avghard; }
            set { _avghard = value;
            OnValueChangedCals("PAvgHard");
            }
        }  
        #endregion

        #region OnValueChangedCals 属性变化计算逻辑

        /// <summary>
        /// Runs after every P-prefixed setter. The base class handles the name first, and then one
        /// of two branches runs, chosen by PGetHardMode. Each branch reacts only to the property
        /// names it lists, and nested setter calls come back here with their own names.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base class is called before any recalculation here, so it sees the change before
            // derived fields are rewritten.
            base.OnValueChangedCals(propertyName);           
            // Computed mode turns depths into hardness values and then into strings, and treats
            // the strings as output only.
            if (PGetHardMode == false)
            {
                //压入深度 与 计算硬度列示联动计算 h 107    
                if (propertyName == "PScale" || propertyName == "PGetHardMode" || propertyName == "Ph1" || propertyName == "Ph2" || propertyName == "Ph3")
                {
                    // With no scale set, neither the formula nor the sign is known, so the
                    // CalcHard values are left as they were.
                    if (PScale != null)
                    {
                        // exp1 is the value at zero depth and exp2 is the depth per hardness unit;
                        // the hardness is exp1 - h / exp2.
                        decimal exp1 = 0M;
                        decimal exp2 = 0M;
                        //A、C、D 表盘读数＝100-h/0.002
                        if (PScale == "A" || PScale == "C" || PScale == "D")
                        {
                            // Example: scale C with h1 = 0.08 gives 100 - 0.08 / 0.002 = 100 - 40
                            // = 60, which is formatted later as "60.0HRC".
                            exp1 = 100;
                            exp2 = 0.002M;
                        }
                        //B、E、F、G、H、K 表盘读数＝130-h/0.002mm
                        else if (PScale == "B" || PScale == "E" || PScale == "F" || PScale == "G" || PScale == "H" || PScale == "K")
                        {
                            // Example: scale B with h1 = 0.1 gives 130 - 0.1 / 0.002 = 130 - 50 =
                            // 80, which is formatted later as "80.0HRBS" with a steel ball or
                            // "80.0HRBW" otherwise.
                            exp1 = 130;
                            exp2 = 0.002M;                            
                        }
                        //15N、30N、45N、15T、30T、45T 表盘读数＝100-h/0.001mm
                        else
                        {
                            // This branch is reached by every other non-null scale, including text
                            // that none of the formatting cases below match. Example: 15N with h =
                            // 0.02 gives 100 - 20 = 80.
                            exp1 = 100;
                            exp2 = 0.001M;
                        }

                        if (Ph1.HasValue)
                        {
                            // The result is passed to DataConvert.RoundNumeric with 1. Each
                            // assignment goes through PCalcHard1, which re-enters this method and
                            // rebuilds the hardness strings before the next reading is computed.
                            PCalcHard1 = DataConvert.RoundNumeric(exp1 - Ph1.Value / exp2, 1);
                        }
                        else
                        {
                            // A missing depth clears its hardness, so a reading that was removed
                            // drops out of the average.
                            PCalcHard1 = null;
                        }
                        if (Ph2.HasValue)
                        {
                            PCalcHard2 = DataConvert.RoundNumeric(exp1 - Ph2.Value / exp2, 1);
                        }
                        else
                        {
                            PCalcHard2 = null;
                        }
                        if (Ph3.HasValue)
                        {
                            PCalcHard3 = DataConvert.RoundNumeric(exp1 - Ph3.Value / exp2, 1);
                        }
                        else
                        {
                            PCalcHard3 = null;
                        }

                       // Runs only after all three readings are updated, so the average covers the
                       // new values. Setting it re-enters and rewrites PAvgHard through the block
                       // below.
                       PAvgCalcHard= GetAvg(PCalcHard1, PCalcHard2, PCalcHard3, 1);                      
                    }
                }



                //表面洛氏硬度1、表面洛氏硬度2、表面洛氏硬度3、表面洛氏硬度平均值（计算值）与 压入深度（读数）计算硬度 联动计算 h 117
                if (propertyName == "PHeadType" || propertyName == "PScale" || propertyName == "PGetHardMode" || propertyName == "PCalcHard1" || propertyName == "PCalcHard2" || propertyName == "PCalcHard3" || propertyName == "PAvgCalcHard")
                {
                    // This block formats text from the numbers already stored. It also runs on a
                    // head type change alone, which only the ball scales use for their sign.
                    if (PScale != null)
                    {
                        //A、C、D、15N、30N、45N 标识为“HR硬度符号”，未指定该标识时，默认为标识。
                        if (PScale == "A" || PScale == "C" || PScale == "D" || PScale == "15N" || PScale == "30N" || PScale == "45N")
                        {
                            if (PCalcHard1.HasValue)
                            {
                                // "{0:0.0}" always prints one decimal, so a value of 60 shows as
                                // "60.0HRC".
                                PHard1 = string.Format("{0}HR{1}", string.Format("{0:0.0}", PCalcHard1), PScale);
                            }
                            else
                            {
                                PHard1 = null;
                            }

                            if (PCalcHard2.HasValue)
                            {
                                PHard2 = string.Format("{0}HR{1}", string.Format("{0:0.0}", PCalcHard2), PScale);
                            }
                            else
                            {
                                PHard2 = null;
                            }

                            if (PCalcHard3.HasValue)
                            {
                                PHard3 = string.Format("{0}HR{1}", string.Format("{0:0.0}", PCalcHard3), PScale);
                            }
                            else
                            {
                                PHard3 = null;
                            }

                            if (PAvgCalcHard.HasValue)
                            {
                                PAvgHard = string.Format("{0}HR{1}", string.Format("{0:0.0}", PAvgCalcHard), PScale);
                            }
                            else
                            {
                                PAvgHard = null;
                            }
                        }

                        //B、E、F、G、H、K、15T、30T、45T与压头类型（球）有关，若采用了钢球标识“S”，若采用了硬质合金球标识“W”  
                        else if (PScale == "B" || PScale == "E" || PScale == "F" || PScale == "G" || PScale == "H" || PScale == "K" || PScale == "15T" || PScale == "30T" || PScale == "45T")
                        {
                            //压头类型（球）标识
                            string sign = null;

                            // Only the exact text "钢球" gives "S"; any other head type, including
                            // null, gives "W".
                            if (PHeadType == "钢球")
                            {
                                sign = "S";
                            }
                            else
                            {
                                sign = "W";
                            }

                            if (PCalcHard1.HasValue)
                            {
                                PHard1 = string.Format("{0}HR{1}{2}", string.Format("{0:0.0}", PCalcHard1), PScale, sign);
                            }
                            else
                            {
                                PHard1 = null;
                            }

                            if (PCalcHard2.HasValue)
                            {
                                PHard2 = string.Format("{0}HR{1}{2}", string.Format("{0:0.0}", PCalcHard2), PScale, sign);
                            }
                            else
                            {
                                PHard2 = null;
                            }

                            if (PCalcHard3.HasValue)
                            {
                                PHard3 = string.Format("{0}HR{1}{2}", string.Format("{0:0.0}", PCalcHard3), PScale, sign);
                            }
                            else
                            {
                                PHard3 = null;
                            }

                            if (PAvgCalcHard.HasValue)
                            {
                                PAvgHard = string.Format("{0}HR{1}{2}", string.Format("{0:0.0}", PAvgCalcHard), PScale, sign);
                            }
                            else
                            {
                                PAvgHard = null;
                            }
                        }
                    }
                }


            }
            else
            {
                //表面洛氏硬度：
                if (propertyName == "PHeadType" || propertyName == "PScale" || propertyName == "PGetHardMode")
                {
                    //压入深度表清空 W 221
                    Ph1 = null;
                    // The clearing assignments go through Ph1 to Ph3, but in measured mode no case
                    // lists their names, so they cause no further recalculation.
                    Ph2 = null;
                    Ph3 = null;

                    //A、C、D、15N、30N、45N 标识为“HR硬度符号”，未指定该标识时，默认为标识。
                    string hardsign = string.Empty;

                    // hardsign stays empty for a null scale or one outside both lists. With a null
                    // scale the strings are not touched; with an unlisted scale they keep only
                    // their number.
                    if (PScale != null)
                    {
                        if (PScale == "A" || PScale == "C" || PScale == "D" || PScale == "15N" || PScale == "30N" || PScale == "45N")
                        {
                            // Example: scale C gives "HRC", so an existing "62.5HRB" is rewritten
                            // to "62.5HRC".
                            hardsign = string.Format("HR{0}", PScale);
                        }
                        //B、E、F、G、H、K、15T、30T、45T与压头类型（球）有关，若采用了钢球标识“S”，若采用了硬质合金球标识“W” 
                        else if (PScale == "B" || PScale == "E" || PScale == "F" || PScale == "G" || PScale == "H" || PScale == "K" || PScale == "15T" || PScale == "30T" || PScale == "45T")
                        {
                            //压头类型（球）标识
                            string sign = null;
                            if (PHeadType == "钢球")
                            {
                                sign = "S";
                            }
                            else
                            {
                                sign = "W";
                            }

                            // Example: scale B with a steel ball gives "HRBS", so "62.5HRC"
                            // becomes "62.5HRBS".
                            hardsign = string.Format("HR{0}{1}", PScale, sign);
                        }

                        //表面洛氏硬度，下属值
                        if (!string.IsNullOrEmpty(PHard1))
                        {
                            // RemoveEmptyEntries means a value that starts with "HR" yields the
                            // text after it as element [0], not an empty number; a value that is
                            // only "HR" keeps just the new sign.
                            PHard1 = string.Format("{0}{1}",PHard1.Split(new string[] { "HR" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(), hardsign);
                        }
                        // Each rewrite triggers the "PHard" case below, which parses all three
                        // strings again and resets the average, so a scale change also refreshes
                        // CalcHard and PAvgCalcHard.
                        if (!string.IsNullOrEmpty(PHard2))
                        {
                            PHard2 = string.Format("{0}{1}", PHard2.Split(new string[] { "HR" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(), hardsign);
                        }
                        if (!string.IsNullOrEmpty(PHard3))
                        {
                            PHard3 = string.Format("{0}{1}", PHard3.Split(new string[] { "HR" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(), hardsign);
                        }
                    }
                }

                // Manual entry: the number is the text before the first "HR", or the whole string
                // if it has none. Text that is not a number gives no value, and the number is
                // read using the current culture.
                if (propertyName == "PHard1" || propertyName == "PHard2" || propertyName == "PHard3")
                {
                    // An empty or null string clears its number rather than keeping the old value.
                    if (!string.IsNullOrEmpty(PHard1))
                    {
                        PCalcHard1 = ParseHard(PHard1);
                    }
                    else
                    {
                        PCalcHard1 = null;
                    }

                    if (!string.IsNullOrEmpty(PHard2))
                    {
                        PCalcHard2 = ParseHard(PHard2);
                    }
                    else
                    {
                        PCalcHard2 = null;
                    }

                    if (!string.IsNullOrEmpty(PHard3))
                    {
                        PCalcHard3 = ParseHard(PHard3);
                    }
                    else
                    {
                        PCalcHard3 = null;
                    }

                    // Uses the same averaging as computed mode. Setting it re-enters and runs the
                    // block below, which writes PAvgHard.
                    PAvgCalcHard = GetAvg(PCalcHard1, PCalcHard2, PCalcHard3, 1);
                }

                //表面洛氏硬度平均值：
                if (propertyName == "PAvgCalcHard" || propertyName == "PHeadType" || propertyName == "PScale" || propertyName == "PGetHardMode")
                {
                    // Only the average string is written here. The per-reading strings in this
                    // mode stay as the user typed them, apart from the re-signing above.
                    if (PScale != null)
                    {
                        //A、C、D、15N、30N、45N 标识为“HR硬度符号”，未指定该标识时，默认为标识。
                        if (PScale == "A" || PScale == "C" || PScale == "D" || PScale == "15N" || PScale == "30N" || PScale == "45N")
                        {
                            if (PAvgCalcHard.HasValue)
                            {
                                // Example: readings 60.0, 61.0 and 62.0 average to 61.0, shown as
                                // "61.0HRA" on scale A.
                                PAvgHard = string.Format("{0}HR{1}", string.Format("{0:0.0}", PAvgCalcHard), PScale);
                            }
                            else
                            {
                                PAvgHard = null;
                            }
                        }

                        //B、E、F、G、H、K、15T、30T、45T与压头类型（球）有关，若采用了钢球标识“S”，若采用了硬质合金球标识“W”  
                        else if (PScale == "B" || PScale == "E" || PScale == "F" || PScale == "G" || PScale == "H" || PScale == "K" || PScale == "15T" || PScale == "30T" || PScale == "45T")
                        {
                            //压头类型（球）标识
                            string sign = null;

                            if (PHeadType == "钢球")
                            {
                                sign = "S";
                            }
                            else
                            {
                                sign = "W";
                            }

                            if (PAvgCalcHard.HasValue)
                            {
                                PAvgHard = string.Format("{0}HR{1}{2}", string.Format("{0:0.0}", PAvgCalcHard), PScale, sign);
                            }
                            else
                            {
                                PAvgHard = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the number before the first "HR"; returns null when there is no number.
        /// </summary>
        private decimal? ParseHard(string hard)
        {
            // Splitting on "HR" with RemoveEmptyEntries makes "62.5HRC" give "62.5" and "C", and a
            // string without "HR" gives itself as the only part.
            string[] parts = hard.Split(new string[] { "HR" }, StringSplitOptions.RemoveEmptyEntries);
            decimal value;
            // TryParse with no culture argument follows the current culture's decimal separator.
            // Text such as "abc" fails and gives null rather than an exception.
            if (parts.Length > 0 && decimal.TryParse(parts[0], out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Averages only the values that are present, passes the mean to DataConvert.RoundNumeric
        /// with len, and returns null when all three are null. Each case of the three-way null
        /// pattern is listed out.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            decimal? result = null;
            if (exp1.HasValue && exp2.HasValue && exp3.HasValue)
            {
                // Example: 60.0, 61.0 and 61.5 sum to 182.5, and dividing by 3 gives about 60.83
                // before rounding.
                result = DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            }
            else if (!exp1.HasValue && exp2.HasValue && exp3.HasValue)
            {
                // Example: reading 1 missing, with 61.0 and 62.0 present, gives 123 / 2 = 61.5.
                result = DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            }
            else if (exp1.HasValue && !exp2.HasValue && exp3.HasValue)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            }
            else if (exp1.HasValue && exp2.HasValue && !exp3.HasValue)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1.HasValue && !exp2.HasValue && !exp3.HasValue)
            {
                // A single present value is returned rounded rather than averaged.
                result = DataConvert.RoundNumeric(exp1.Value, len);
            }
            else if (!exp1.HasValue && exp2.HasValue && !exp3.HasValue)
            {
                result = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (!exp1.HasValue && !exp2.HasValue && exp3.HasValue)
            {
                result = DataConvert.RoundNumeric(exp3.Value, len);
            }
            return result;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // Uses the un-prefixed properties and ignores head type, scale, mode, spec group and
            // serials. AvgHard counts as empty only when it is null, while Hard1 to Hard3 also
            // count as empty when they are "".
            if (!h1.HasValue && !h2.HasValue && !h3.HasValue && !CalcHard1.HasValue && !CalcHard2.HasValue && !CalcHard3.HasValue && string.IsNullOrEmpty(Hard1) && string.IsNullOrEmpty(Hard2) && string.IsNullOrEmpty(Hard3) && !AvgCalcHard.HasValue && AvgHard == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

       
        #endregion
        /// <summary>
        /// 试验序号1(读数序号)
        /// </summary>
        private int? _testserial1 = 1;
        /// <summary>
        /// 试验序号2(读数序号)
        /// </summary>
        private int? _testserial2 = 2;
        /// <summary>
        /// 试验序号3(读数序号)
        /// </summary>
        private int? _testserial3 = 3;
         
    }
}
