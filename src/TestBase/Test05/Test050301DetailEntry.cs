/*
 * Holds the test record for three specimens and keeps its derived values (area, strength Ec,
 * average and age) in step with the raw inputs. Each value lives in one backing field exposed
 * twice: plain properties tagged with MapField names only store it, while the P-prefixed
 * properties store it and then call OnValueChangedCals with their own name. That method dispatches
 * on the name: the spec size fills in lengths and areas, the two dates give the age, length and
 * width give a specimen's area, and loads, area and four dial readings give its Ec; the three Ec
 * values give AvgEc. Derived values are themselves written through P setters, so one input change
 * cascades (PL1 to PArea1 to PEc1 to PAvgEc) and re-enters the method at each step. calcSign is
 * set only from the spec size and selects the square or circular formulas, so a known spec size
 * must be set before any area or strength can be derived.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 混凝土抗压强度检测-诊所及混凝土试块留置试验记录
    /// </summary>
    [Serializable]
    public class Test050301DetailEntry : BaseEntry
    {
        #region Constants

        /// <summary>
        /// SetCoefValue compares PSpecSize to these strings exactly, so a size written any other
        /// way matches no case; the first three select the square formulas (calcSign 1), the φ ones
        /// the circular formulas (calcSign 2).
        /// </summary>
        public const string SIZE100 = "100×100×300";
        public const string SIZE150 = "150×150×400";
        public const string SIZE200 = "200×200×400";
        public const string SIZEF100 = "φ100×200";
        public const string SIZEF150 = "φ150×300";
        public const string SIZEF200 = "φ200×400";

        #endregion

        #region Variables

        /// <summary>
        /// Filled by SetCoefValue from the spec size: dValue1 and dValue2 become the default length
        /// and width, and dValue3 the default area for square sizes (150 gives 22500) but the
        /// diameter itself for circular sizes (φ150 gives 150). They are null until a known size is
        /// seen and keep their last values when an unrecognised size is set.
        /// </summary>
        decimal? dValue1 = null; //长
        decimal? dValue2 = null; //宽
        decimal? dValue3 = null; //面积(圆形时为直径)
        /// <summary>
        /// Stays 0 until SetCoefValue meets a known size; with 0, both CommonCalc and CmprStrthCalc
        /// return null, so no area or strength is derived.
        /// </summary>
        int calcSign;//1为正方形,2为圆形

        //下面的参数都在试压报告那里显示
        private int? _specgroupid = null; //规格组号
        private string _projpos = null; //工程部位
        private DateTime? _formdate = null; //成型日期
        private DateTime? _spectestdate = null; //试压日期
        private int? _age = null; //试压龄期

        #region 1试块

        private decimal? _l1 = null;  //长
        private decimal? _width1 = null; //宽
        private decimal? _area1 = null; //面积
        /// <summary>
        /// For each specimen the two loads, the area and the four dial readings are the seven
        /// inputs of CmprStrthCalc, and Ec holds its rounded result, so Ec is overwritten whenever
        /// one of those inputs changes through a P setter.
        /// </summary>
        private decimal? _f0_1 = null;  //P0
        private decimal? _fa1 = null;  //Pa
        private decimal? _dfmtleft0_1 = null;  //左细0
        private decimal? _dfmtright0_1 = null; //右细0
        private decimal? _dfmtleft_a1 = null; //左细a
        private decimal? _dfmtright_a1 = null; //右细a
        private decimal? _ec1 = null; //强度代表值

        #endregion

        #region 2试块

        /// <summary>
        /// Same layout as specimen 1; each specimen has its own blocks in OnValueChangedCals, so
        /// specimens affect one another only through the average.
        /// </summary>
        private decimal? _l2 = null;  //长
        private decimal? _width2 = null; //宽
        private decimal? _area2 = null; //面积
        private decimal? _f0_2 = null;  //P0
        private decimal? _fa2 = null;  //Pa
        private decimal? _dfmtleft0_2 = null;  //左细0
        private decimal? _dfmtright0_2 = null; //右细0
        private decimal? _dfmtleft_a2 = null; //左细a
        private decimal? _dfmtright_a2 = null; //右细a
        private decimal? _ec2 = null; //强度代表值

        #endregion

        #region 3试块

        private decimal? _l3 = null;  //长
        private decimal? _width3 = null; //宽
        private decimal? _area3 = null; //面积
        private decimal? _f0_3 = null;  //P0
        private decimal? _fa3 = null;  //Pa
        private decimal? _dfmtleft0_3 = null;  //左细0
        private decimal? _dfmtright0_3 = null; //右细0
        private decimal? _dfmtleft_a3 = null; //左细a
        private decimal? _dfmtright_a3 = null; //右细a
        private decimal? _ec3 = null; //强度代表值

        #endregion

        /// <summary>
        /// Set only while Ec1, Ec2 and Ec3 all have values; otherwise OnValueChangedCals clears it.
        /// </summary>
        private decimal? _avgec = null; //平均强度代表值
        private string _specsize = null; //规格型号

        #endregion

        #region 页面显示部分
        
        /// <summary>
        /// These properties share their backing fields with the P-prefixed ones but trigger no
        /// recalculation, so assigning through them (as SetInitLenValue does) can leave Area and Ec
        /// out of step with the lengths and readings.
        /// </summary>
        [MapField("SPECGROUPID", "int")]
        public int? SpecGroupID
        {
            get { return this._specgroupid; }
            set { _specgroupid = value; }
        }
                
        [MapField("PROJPOS", "string")]
        public string ProjPos
        {
            get { return this._projpos; }
            set { _projpos = value; }
        }
                
        [MapField("SPECSIZE", "string")]
        public string SpecSize
        {
            get { return this._specsize; }
            set { _specsize = value; }
        }
                
        [MapField("FORMDATE", "DateTime")]
        public DateTime? FormDate
        {
            get { return this._formdate; }
            set { _formdate = value; }
        }
                
        [MapField("SPECTESTDATE", "DateTime")]
        public DateTime? SpecTestDate
        {
            get { return this._spectestdate; }
            set { _spectestdate = value; }
        }

        [MapField("AGE", "int")]
        public int? Age
        {
            get { return this._age; }
            set { _age = value; }
        }

        #region 1试块

        [MapField("L1", "decimal")]
        public decimal? L1
        {
            get { return this._l1; }
            set { _l1 = value; }
        }

        [MapField("WIDTH1", "decimal")]
        public decimal? Width1
        {
            get { return this._width1; }
            set { _width1 = value; }
        }

        [MapField("AREA1", "decimal")]
        public decimal? Area1
        {
            get { return this._area1; }
            set { _area1 = value; }
        }

        [MapField("F0_1", "decimal")]
        public decimal? F0_1
        {
            get { return this._f0_1; }
            set { _f0_1 = value; }
        }

        [MapField("FA1", "decimal")]
        public decimal? Fa1
        {
            get { return this._fa1; }
            set { _fa1 = value; }
        }

        [MapField("DFMTLEFT0_1", "decimal")]
        public decimal? DfmtLeft0_1
        {
            get { return this._dfmtleft0_1; }
            set { _dfmtleft0_1 = value; }
        }
                
        [MapField("DFMTRIGHT0_1", "decimal")]
        public decimal? DfmtRight0_1
        {
            get { return this._dfmtright0_1; }
            set { _dfmtright0_1 = value; }
        }

        [MapField("DFMTLEFT_A1", "decimal")]
        public decimal? DfmtLeft_a1
        {
            get { return this._dfmtleft_a1; }
            set { _dfmtleft_a1 = value; }
        }
                
        [MapField("DFMTRIGHT_A1", "decimal")]
        public decimal? DfmtRight_a1
        {
            get { return this._dfmtright_a1; }
            set { _dfmtright_a1 = value; }
        }

        [MapField("EC1", "decimal")]
        public decimal? Ec1
        {
            get { return this._ec1; }
            set { _ec1 = value; }
        }

        #endregion

        #region 2试块

        [MapField("L2", "decimal")]
        public decimal? L2
        {
            get { return this._l2; }
            set { _l2 = value; }
        }
                
        [MapField("WIDTH2", "decimal")]
        public decimal? Width2
        {
            get { return this._width2; }
            set { _width2 = value; }
        }
                
        [MapField("AREA2", "decimal")]
        public decimal? Area2
        {
            get { return this._area2; }
            set { _area2 = value; }
        }
                
        [MapField("F0_2", "decimal")]
        public decimal? F0_2
        {
            get { return this._f0_2; }
            set { _f0_2 = value; }
        }
                
        [MapField("FA2", "decimal")]
        public decimal? Fa2
        {
            get { return this._fa2; }
            set { _fa2 = value; }
        }
                
        [MapField("DFMTLEFT0_2", "decimal")]
        public decimal? DfmtLeft0_2
        {
            get { return this._dfmtleft0_2; }
            set { _dfmtleft0_2 = value; }
        }
                
        [MapField("DFMTRIGHT0_2", "decimal")]
        public decimal? DfmtRight0_2
        {
            get { return this._dfmtright0_2; }
            set { _dfmtright0_2 = value; }
        }
                
        [MapField("DFMTLEFT_A2", "decimal")]
        public decimal? DfmtLeft_a2
        {
            get { return this._dfmtleft_a2; }
            set { _dfmtleft_a2 = value; }
        }
                
        [MapField("DFMTRIGHT_A2", "decimal")]
        public decimal? DfmtRight_a2
        {
            get { return this._dfmtright_a2; }
            set { _dfmtright_a2 = value; }
        }
                
        [MapField("EC2", "decimal")]
        public decimal? Ec2
        {
            get { return this._ec2; }
            set { _ec2 = value; }
        }

        #endregion

        #region 3试块

        [MapField("L3", "decimal")]
        public decimal? L3
        {
            get { return this._l3; }
            set { _l3 = value; }
        }
                
        [MapField("WIDTH3", "decimal")]
        public decimal? Width3
        {
            get { return this._width3; }
            set { _width3 = value; }
        }
                
        [MapField("AREA3", "decimal")]
        public decimal? Area3
        {
            get { return this._area3; }
            set { _area3 = value; }
        }
                
        [MapField("F0_3", "decimal")]
        public decimal? F0_3
        {
            get { return this._f0_3; }
            set { _f0_3 = value; }
        }
                
        [MapField("FA3", "decimal")]
        public decimal? Fa3
        {
            get { return this._fa3; }
            set { _fa3 = value; }
        }
                
        [MapField("DFMTLEFT0_3", "decimal")]
        public decimal? DfmtLeft0_3
        {
            get { return this._dfmtleft0_3; }
            set { _dfmtleft0_3 = value; }
        }
                
        [MapField("DFMTRIGHT0_3", "decimal")]
        public decimal? DfmtRight0_3
        {
            get { return this._dfmtright0_3; }
            set { _dfmtright0_3 = value; }
        }
                
        [MapField("DFMTLEFT_A3", "decimal")]
        public decimal? DfmtLeft_a3
        {
            get { return this._dfmtleft_a3; }
            set { _dfmtleft_a3 = value; }
        }
                
        [MapField("DFMTRIGHT_A3", "decimal")]
        public decimal? DfmtRight_a3
        {
            get { return this._dfmtright_a3; }
            set { _dfmtright_a3 = value; }
        }
                
        [MapField("EC3", "decimal")]
        public decimal? Ec3
        {
            get { return this._ec3; }
            set { _ec3 = value; }
        }

        #endregion

        [MapField("AVGEC", "decimal")]
        public decimal? AvgEc
        {
            get { return this._avgec; }
            set { _avgec = value; }
        }

        #endregion

        #region 用于自动计算的属性

        /// <summary>
        /// Each P property writes its field first and only then calls OnValueChangedCals, because
        /// the handlers read the new value back through the getters. The name string must match a
        /// literal tested in OnValueChangedCals exactly, or the change triggers no recalculation.
        /// </summary>
        public int? PSpecGroupID
        {
            get { return this._specgroupid; }
            set
            {
                _specgroupid = value;
                OnValueChangedCals("PSpecGroupID");
            }
        }

        public string PProjPos
        {
            get { return this._projpos; }
            set
            {
                _projpos = value;
                OnValueChangedCals("PProjPos");
            }
        }

        public DateTime? PFormDate
        {
            get { return this._formdate; }
            set
            {
                _formdate = value;
                OnValueChangedCals("PFormDate");
            }
        }

        public DateTime? PSpecTestDate
        {
            get { return this._spectestdate; }
            set
            {
                _spectestdate = value;
                OnValueChangedCals("PSpecTestDate");
            }
        }

        /// <summary>
        /// PAge matches no branch in OnValueChangedCals, so setting it only runs the base handler
        /// and a refresh.
        /// </summary>
        public int? PAge
        {
            get { return this._age; }
            set
            {
                _age = value;
                OnValueChangedCals("PAge");
            }
        }

        #region 1试块

        /// <summary>
        /// Changing PL1 or PWidth1 recomputes Area1, and through the chain of P setters also Ec1
        /// and AvgEc.
        /// </summary>
        public decimal? PL1
        {
            get { return this._l1; }
            set
            {
                _l1 = value;
                OnValueChangedCals("PL1");
            }
        }

        public decimal? PWidth1
        {
            get { return this._width1; }
            set
            {
                _width1 = value;
                OnValueChangedCals("PWidth1");
            }
        }

        /// <summary>
        /// Written both directly and by SetAreaValue1; either way it feeds CmprStrthCalc for
        /// specimen 1. For circular sizes it holds the diameter, not an area.
        /// </summary>
        public decimal? PArea1
        {
            get { return this._area1; }
            set
            {
                _area1 = value;
                OnValueChangedCals("PArea1");
            }
        }

        public decimal? PF0_1
        {
            get { return this._f0_1; }
            set
            {
                _f0_1 = value;
                OnValueChangedCals("PF0_1");
            }
        }

        public decimal? PFa1
        {
            get { return this._fa1; }
            set
            {
                _fa1 = value;
                OnValueChangedCals("PFa1");
            }
        }

        public decimal? PDfmtLeft0_1
        {
            get { return this._dfmtleft0_1; }
            set
            {
                _dfmtleft0_1 = value;
                OnValueChangedCals("PDfmtLeft0_1");
            }
        }

        public decimal? PDfmtRight0_1
        {
            get { return this._dfmtright0_1; }
            set
            {
                _dfmtright0_1 = value;
                OnValueChangedCals("PDfmtRight0_1");
            }
        }

        public decimal? PDfmtLeft_a1
        {
            get { return this._dfmtleft_a1; }
            set
            {
                _dfmtleft_a1 = value;
                OnValueChangedCals("PDfmtLeft_a1");
            }
        }

        public decimal? PDfmtRight_a1
        {
            get { return this._dfmtright_a1; }
            set
            {
                _dfmtright_a1 = value;
                OnValueChangedCals("PDfmtRight_a1");
            }
        }

        /// <summary>
        /// Normally written by OnValueChangedCals; a direct assignment still updates PAvgEc but is
        /// replaced as soon as any of specimen 1's inputs changes.
        /// </summary>
        public decimal? PEc1
        {
            get { return this._ec1; }
            set
            {
                _ec1 = value;
                OnValueChangedCals("PEc1");
            }
        }

        #endregion

        #region 2试块

        public decimal? PL2
        {
            get { return this._l2; }
            set
            {
                _l2 = value;
                OnValueChangedCals("PL2");
            }
        }

        public decimal? PWidth2
        {
            get { return this._width2; }
            set
            {
                _width2 = value;
                OnValueChangedCals("PWidth2");
            }
        }

        public decimal? PArea2
        {
            get { return this._area2; }
            set
            {
                _area2 = value;
                OnValueChangedCals("PArea2");
            }
        }

        public decimal? PF0_2
        {
            get { return this._f0_2; }
            set
            {
                _f0_2 = value;
                OnValueChangedCals("PF0_2");
            }
        }

        public decimal? PFa2
        {
            get { return this._fa2; }
            set
            {
                _fa2 = value;
                OnValueChangedCals("PFa2");
            }
        }

        public decimal? PDfmtLeft0_2
        {
            get { return this._dfmtleft0_2; }
            set
            {
                _dfmtleft0_2 = value;
                OnValueChangedCals("PDfmtLeft0_2");
            }
        }

        public decimal? PDfmtRight0_2
        {
            get { return this._dfmtright0_2; }
            set
            {
                _dfmtright0_2 = value;
                OnValueChangedCals("PDfmtRight0_2");
            }
        }

        public decimal? PDfmtLeft_a2
        {
            get { return this._dfmtleft_a2; }
            set
            {
                _dfmtleft_a2 = value;
                OnValueChangedCals("PDfmtLeft_a2");
            }
        }

        public decimal? PDfmtRight_a2
        {
            get { return this._dfmtright_a2; }
            set
            {
                _dfmtright_a2 = value;
                OnValueChangedCals("PDfmtRight_a2");
            }
        }

        public decimal? PEc2
        {
            get { return this._ec2; }
            set
            {
                _ec2 = value;
                OnValueChangedCals("PEc2");
            }
        }

        #endregion

        #region 3试块

        public decimal? PL3
        {
            get { return this._l3; }
            set
            {
                _l3 = value;
                OnValueChangedCals("PL3");
            }
        }

        public decimal? PWidth3
        {
            get { return this._width3; }
            set
            {
                _width3 = value;
                OnValueChangedCals("PWidth3");
            }
        }

        public decimal? PArea3
        {
            get { return this._area3; }
            set
            {
                _area3 = value;
                OnValueChangedCals("PArea3");
            }
        }

        public decimal? PF0_3
        {
            get { return this._f0_3; }
            set
            {
                _f0_3 = value;
                OnValueChangedCals("PF0_3");
            }
        }

        public decimal? PFa3
        {
            get { return this._fa3; }
            set
            {
                _fa3 = value;
                OnValueChangedCals("PFa3");
            }
        }

        public decimal? PDfmtLeft0_3
        {
            get { return this._dfmtleft0_3; }
            set
            {
                _dfmtleft0_3 = value;
                OnValueChangedCals("PDfmtLeft0_3");
            }
        }

        public decimal? PDfmtRight0_3
        {
            get { return this._dfmtright0_3; }
            set
            {
                _dfmtright0_3 = value;
                OnValueChangedCals("PDfmtRight0_3");
            }
        }

        public decimal? PDfmtLeft_a3
        {
            get { return this._dfmtleft_a3; }
            set
            {
                _dfmtleft_a3 = value;
                OnValueChangedCals("PDfmtLeft_a3");
            }
        }

        public decimal? PDfmtRight_a3
        {
            get { return this._dfmtright_a3; }
            set
            {
                _dfmtright_a3 = value;
                OnValueChangedCals("PDfmtRight_a3");
            }
        }

        public decimal? PEc3
        {
            get { return this._ec3; }
            set
            {
                _ec3 = value;
                OnValueChangedCals("PEc3");
            }
        }

        #endregion

        /// <summary>
        /// Matches no recalculation branch, so setting it leads only to the base handler and a
        /// refresh.
        /// </summary>
        public decimal? PAvgEc
        {
            get { return this._avgec; }
            set
            {
                _avgec = value;
                OnValueChangedCals("PAvgEc");
            }
        }

        /// <summary>
        /// Setting this reruns SetDetailData, which overwrites the length, width and area of all
        /// three specimens with the defaults for the new size.
        /// </summary>
        public string PSpecSize
        {
            get { return this._specsize; }
            set
            {
                _specsize = value;
                OnValueChangedCals("PSpecSize");
            }
        }

        #endregion

        #region 对外提供方法

        /// <summary>
        /// 值变更计算
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handler runs before any of the recalculation below.
            base.OnValueChangedCals(propertyName);
            // SetDetailData assigns lengths through P setters, and each assignment re-enters this
            // method, so areas and strengths are recomputed in those nested calls rather than in
            // this one.
            if (propertyName == "PSpecSize")
            {
                SetDetailData();
            }
            //试压龄期
            if (propertyName == "PSpecTestDate" ||
                propertyName == "PFormDate")
            {
                // Either date recomputes the age; if the other date is still missing, the age is
                // cleared.
                MyAgeCalcs();
            }
            //1试块
            if (propertyName == "PL1" ||
                propertyName == "PWidth1")
            {
                // The new area is written through PArea1, which re-enters this method and reaches
                // the strength block below.
                SetAreaValue1();
            }
            // Any of the seven strength inputs recomputes Ec1; a missing input, an unknown size, a
            // zero area or equal dial averages all give null, which clears Ec1 instead of leaving
            // a stale value.
            if (propertyName == "PFa1" ||
                propertyName == "PF0_1" ||
                propertyName == "PArea1" ||
                propertyName == "PDfmtLeft_a1" ||
                propertyName == "PDfmtRight_a1" ||
                propertyName == "PDfmtLeft0_1" ||
                propertyName == "PDfmtRight0_1")
            {
                decimal? ecVal1 = CmprStrthCalc(PFa1, PF0_1, PArea1, PDfmtLeft_a1, PDfmtRight_a1, PDfmtLeft0_1, PDfmtRight0_1);
                if (ecVal1.HasValue)
                {
                    // Assigning PEc1 re-enters this method with "PEc1" and refreshes the average
                    // before this call continues.
                    PEc1 = DataConvert.RoundNumInt(ecVal1.Value, 2);
                }
                else
                {
                    PEc1 = null;
                }
            }
            //2试块
            if (propertyName == "PL2" ||
                propertyName == "PWidth2")
            {
                SetAreaValue2();
            }
            if (propertyName == "PFa2" ||
                propertyName == "PF0_2" ||
                propertyName == "PArea2" ||
                propertyName == "PDfmtLeft_a2" ||
                propertyName == "PDfmtRight_a2" ||
                propertyName == "PDfmtLeft0_2" ||
                propertyName == "PDfmtRight0_2")
            {
                // Same strength calculation as for specimen 1, fed with specimen 2's fields.
                decimal? ecVal2 = CmprStrthCalc(PFa2, PF0_2, PArea2, PDfmtLeft_a2, PDfmtRight_a2, PDfmtLeft0_2, PDfmtRight0_2);
                if (ecVal2.HasValue)
                {
                    PEc2 = DataConvert.RoundNumInt(ecVal2.Value, 2);
                }
                else
                {
                    PEc2 = null;
                }
            }
            //3试块
            if (propertyName == "PL3" ||
                propertyName == "PWidth3")
            {
                SetAreaValue3();
            }
            if (propertyName == "PFa3" ||
                propertyName == "PF0_3" ||
                propertyName == "PArea3" ||
                propertyName == "PDfmtLeft_a3" ||
                propertyName == "PDfmtRight_a3" ||
                propertyName == "PDfmtLeft0_3" ||
                propertyName == "PDfmtRight0_3")
            {
                // Same strength calculation as for specimen 1, fed with specimen 3's fields.
                decimal? ecVal3 = CmprStrthCalc(PFa3, PF0_3, PArea3, PDfmtLeft_a3, PDfmtRight_a3, PDfmtLeft0_3, PDfmtRight0_3);
                if (ecVal3.HasValue)
                {
                    PEc3 = DataConvert.RoundNumInt(ecVal3.Value, 2);
                }
                else
                {
                    PEc3 = null;
                }
            }
            //平均值
            if (propertyName == "PEc1" ||
                propertyName == "PEc2" ||
                propertyName == "PEc3")
            {
                // One missing strength clears the average, so a partial record never shows an
                // average of fewer than three values.
                if (PEc1 != null && PEc2 != null && PEc3 != null)
                {
                    // Ec is in MPa (loads in N) to 100 MPa: 30100, 31000 and 29800 give 90900 / 3 = 30300.
                    PAvgEc = DataConvert.RoundNumInt(GetAvg3(PEc1.Value, PEc2.Value, PEc3.Value), 2);
                }
                else
                {
                    PAvgEc = null;
                }
            }
            //通知刷新
            if (RefreshData != null)
            {
                // Runs at the end of every call, nested ones included, so one input change can
                // refresh several times: a PL1 change arrives here for PAvgEc, PEc1, PArea1 and
                // finally PL1.
                RefreshData();
            }
        }

        #region 上面使用到的自定义的方法

        #region 通用方法

        /// <summary>
        /// 试压龄期计算
        /// </summary>
        private void MyAgeCalcs()
        {
            // Both dates are required; otherwise the age is cleared.
            if (PSpecTestDate != null && PFormDate != null)
            {
                // Days counts whole days and drops any partial day: formed at 08:00 and tested at
                // 07:00 twenty-eight days later gives 27 days 23 hours, so 27. It is negative when
                // the test date is before the forming date.
                TimeSpan times = PSpecTestDate.Value - PFormDate.Value;
                // Differences outside the Int16 range are stored as null instead of as an age.
                if (times.Days <= short.MaxValue && times.Days >= short.MinValue)
                {
                    PAge = times.Days;
                }
                else
                {
                    PAge = null;
                }
            }
            else
            {
                PAge = null;
            }
        }

        #endregion

        /// <summary>
        /// 根据规格型号值自动带出尺寸和面积的值
        /// </summary>
        public void SetDetailData()
        {
            //根据规格型号设置系数值
            SetCoefValue();
            //根据上面的系数值设置尺寸值
            SetLenValue();
            //根据上面的各个尺寸值计算出面积值
            SetAreaValue();
        }

        /// <summary>
        /// 设置规格信息
        /// </summary>
        public void SetInitDetailData()
        {
            //根据规格型号设置系数值
            SetCoefValue();
            //设置长,宽,面积等初值
            SetInitLenValue();
        }
        /// <summary>
        /// 设置系数
        /// </summary>
        private void SetCoefValue()
        {
            // SetDetailData and SetInitDetailData call this first because SetLenValue,
            // SetInitLenValue and CommonCalc read the coefficients and calcSign it sets. With no
            // default case, a null or unrecognised size changes nothing and the previous size's
            // values stay in effect.
            switch (PSpecSize)
            {
                // Square sizes: length and width default to the section edge, and dValue3 is their
                // product.
                case SIZE100:
                    dValue1 = 100;
                    dValue2 = 100;
                    dValue3 = 10000;
                    calcSign = 1;
                    break;
                case SIZE150:
                    dValue1 = 150;
                    dValue2 = 150;
                    dValue3 = 22500;
                    calcSign = 1;
                    break;
                case SIZE200:
                    dValue1 = 200;
                    dValue2 = 200;
                    dValue3 = 40000;
                    calcSign = 1;
                    break;
                // Circular sizes: length, width and dValue3 all hold the diameter, which matches
                // what CommonCalc returns for calcSign 2.
                case SIZEF100:
                    dValue1 = 100;
                    dValue2 = 100;
                    dValue3 = 100;
                    calcSign = 2;
                    break;
                case SIZEF150:
                    dValue1 = 150;
                    dValue2 = 150;
                    dValue3 = 150;
                    calcSign = 2;
                    break;
                case SIZEF200:
                    dValue1 = 200;
                    dValue2 = 200;
                    dValue3 = 200;
                    calcSign = 2;
                    break;
            }
        }
        /// <summary>
        /// 设置长宽的值
        /// </summary>
        private void SetLenValue()
        {
            // Each assignment goes through a P setter and re-enters OnValueChangedCals. PL1 is set
            // while PWidth1 still holds its old value, which gives an interim area that is
            // replaced when PWidth1 is set and again by SetAreaValue afterwards.
            PL1 = dValue1;
            PWidth1 = dValue2;
            PL2 = dValue1;
            PWidth2 = dValue2;
            PL3 = dValue1;
            PWidth3 = dValue2;
        }
        /// <summary>
        /// 设置长宽的初始值
        /// </summary>
        private void SetInitLenValue()
        {
            // Plain setters bypass OnValueChangedCals, so the areas are taken directly from
            // dValue3 without rounding, and no Ec or average is recomputed; a null coefficient
            // writes null.
            L1 = dValue1;
            Width1 = dValue2;
            Area1 = dValue3;
            L2 = dValue1;
            Width2 = dValue2;
            Area2 = dValue3;
            L3 = dValue1;
            Width3 = dValue2;
            Area3 = dValue3;
        }
        /// <summary>
        /// 设置面积的值
        /// </summary>
        private void SetAreaValue()
        {
            // In SetDetailData this runs after SetLenValue, so the final areas come from the
            // complete new length and width pairs.
            SetAreaValue1();
            SetAreaValue2();
            SetAreaValue3();
        }
        /// <summary>
        /// 设置面积的值1
        /// </summary>
        private void SetAreaValue1()
        {
            // CommonCalc returns length × width for square sizes (100.2 and 99.8 give 9999.96
            // before rounding) and their mean for circular ones; a null result clears the area.
            decimal? areaVal1 = CommonCalc(PL1, PWidth1);
            if (areaVal1.HasValue)
            {
                // The area is rounded to one decimal place; Ec is rounded to 100 MPa.
                PArea1 = DataConvert.RoundNumeric(areaVal1.Value, 1);
            }
            else
            {
                PArea1 = null;
            }
        }
        /// <summary>
        /// 设置面积的值2
        /// </summary>
        private void SetAreaValue2()
        {
            // The rounded value is written through PArea2, so Ec2 is recomputed as well.
            decimal? areaVal2 = CommonCalc(PL2, PWidth2);
            if (areaVal2.HasValue)
            {
                PArea2 = DataConvert.RoundNumeric(areaVal2.Value, 1);
            }
            else
            {
                PArea2 = null;
            }
        }
        /// <summary>
        /// 设置面积的值3
        /// </summary>
        private void SetAreaValue3()
        {
            // The rounded value is written through PArea3, so Ec3 is recomputed as well.
            decimal? areaVal3 = CommonCalc(PL3, PWidth3);
            if (areaVal3.HasValue)
            {
                PArea3 = DataConvert.RoundNumeric(areaVal3.Value, 1);
            }
            else
            {
                PArea3 = null;
            }
        }
        /// <summary>
        /// 普通的计算面积方法
        /// </summary>
        /// <param name="d1">长</param>
        /// <param name="d2">宽</param>
        /// <returns>面积</returns>
        private decimal? CommonCalc(decimal? d1, decimal? d2)
        {
            // Both values are needed; if either is null the result is null.
            if (d1 != null && d2 != null)
            {
                if (calcSign == 1)
                {
                    return GetdAera(d1.Value, d2.Value);
                }
                else if (calcSign == 2)
                {
                    // For circular sizes the result is the mean diameter (149.6 and 150.4 give
                    // 150.0), which CmprStrthCalc then squares.
                    return GetAvg(d1.Value, d2.Value);
                }
            }
            // Also reached when calcSign is neither 1 nor 2, which is the case before any known
            // spec size has been set.
            return null;
        }
        /// <summary>
        /// 抗压强度代表值计算
        /// </summary>
        /// <param name="d1">Pa</param>
        /// <param name="d2">P0</param>
        /// <param name="d3">面积(圆形时为直径)</param>
        /// <param name="d4">左细a</param>
        /// <param name="d5">右细a</param>
        /// <param name="d6">左细0</param>
        /// <param name="d7">右细0</param>
        /// <returns>抗压强度代表值</returns>
        private decimal? CmprStrthCalc(decimal? d1, decimal? d2, decimal? d3, decimal? d4, decimal? d5, decimal? d6, decimal? d7)
        {
            // All seven inputs are required; any null returns null.
            if (d1.HasValue
                && d2.HasValue
                && d3.HasValue
                && d4.HasValue
                && d5.HasValue
                && d6.HasValue
                && d7.HasValue)
            {
                if (calcSign == 1)
                {
                    // This guard prevents division by zero: both the difference of the two dial
                    // averages and the area (or diameter) must be nonzero.
                    if ((d4 + d5) / 2M - (d6 + d7) / 2M != 0 && d3 != 0)
                    {
                        // (Pa − P0) / area × 150 / (mean of the a readings − mean of the 0
                        // readings). Example: Pa 700000, P0 25000 and area 22500 give 30; readings
                        // 2.10 and 2.20 average 2.15, readings 0.60 and 0.70 average 0.65, so 150
                        // / 1.5 = 100 and the result is 3000.
                        return (d1 - d2) / d3 * (150 / ((d4 + d5) / 2M - (d6 + d7) / 2M));
                    }
                }
                else if (calcSign == 2)
                {
                    if ((d4 + d5) / 2M - (d6 + d7) / 2M != 0 && d3 != 0)
                    {
                        // The load difference is divided by π·d²/4, with d the stored diameter,
                        // and then scaled the same way as above. Example: d 100 and Pa − P0 =
                        // 78540 give 314160 / 31415.93 ≈ 10.0 before the scaling factor.
                        return (d1 - d2) * 4 / (3.14159265358979M * d3 * d3) * (150 / ((d4 + d5) / 2M - (d6 + d7) / 2M));
                    }
                }
            }
            // Also reached for calcSign 0 and when a guard fails, so the caller clears Ec in each
            // of those cases.
            return null;
        }

        /// <summary>
        /// Area of a rectangular section, used when calcSign is 1.
        /// </summary>
        private Func<decimal, decimal, decimal> GetdAera = (arg1, arg2) => arg1 * arg2;
        /// <summary>
        /// Mean of two values, used as the diameter when calcSign is 2.
        /// </summary>
        private Func<decimal, decimal, decimal> GetAvg = (arg1, arg2) => ((arg1 + arg2) / 2M);
        /// <summary>
        /// Mean of the three strengths, taken before OnValueChangedCals rounds it.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetAvg3 = (arg1, arg2, arg3) => ((arg1 + arg2 + arg3) / 3M);

        /// <summary>
        /// 判断记录是否为空记录
        /// </summary>
        /// <returns>是否</returns>
        public bool CheckIsNull()
        {
            // Only the twelve dial readings, the six loads and the project position are checked.
            // Lengths, widths, areas, dates, spec size and Ec are ignored, so a record that holds
            // only the defaults filled in from a spec size still counts as empty.
            if (PDfmtLeft_a1 == null
                && PDfmtLeft_a2 == null
                && PDfmtLeft_a3 == null
                && PDfmtLeft0_1 == null
                && PDfmtLeft0_2 == null
                && PDfmtLeft0_3 == null
                && PDfmtRight_a1 == null
                && PDfmtRight_a2 == null
                && PDfmtRight_a3 == null
                && PDfmtRight0_1 == null
                && PDfmtRight0_2 == null
                && PDfmtRight0_3 == null
                && PF0_1 == null
                && PF0_2 == null
                && PF0_3 == null
                && PFa1 == null
                && PFa2 == null
                && PFa3 == null
                && (PProjPos == null || PProjPos == string.Empty))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #endregion
    }
}
