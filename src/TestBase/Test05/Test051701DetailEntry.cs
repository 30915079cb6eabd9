/*
 * Holds three concrete compression specimens and recalculates areas, strengths, age and a
 * representative strength as inputs arrive. Each P-prefixed property writes the same field as its
 * unprefixed twin and then calls OnValueChangedCals. That method chooses by property name: a spec
 * size change loads the coefficient, default dimensions and areas. A date change recomputes age,
 * and a change to any group's dimensions or load recomputes all three strengths and the
 * representative value, after which RefreshData is raised. State chosen by SetCoefValue (dCoef,
 * dValue1, dValue2, calcSign) is read by every later calculation, so strengths appear only after a
 * recognized spec size has been set.
 */
using System;
using System.Collections;
using Utlity;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// As a serializable entry, every field not marked NonSerialized is stored, including the ratio
    /// table and the calcSign state, so a restored entry keeps its chosen formula. SetMsg and
    /// RefreshData are excluded and come back null, which is why every call site checks them first.
    /// </summary>
    [Serializable]
    public class Test051701DetailEntry: BaseEntry
    {
        /// <summary>
        /// 检查时弹出的消息
        /// </summary>
        [field: NonSerialized]
        public Test051701EntryShowMessage SetMsg;

        /// <summary>
        /// 如果为工程芯样试件，则要指定长径比和抗压强度的折算系数表
        /// </summary>
        Hashtable _cmprStrthCorrectCoef;

        /// <summary>
        /// Maps a height-to-diameter ratio to a correction factor and is read only by the
        /// six-argument CmprStrthCalc. It must be assigned before that runs, because ContainsKey is
        /// called on it directly. Keys must be boxed decimals: Hashtable matches through
        /// decimal.Equals, which never equals a double or string key.
        /// </summary>
        public Hashtable CmprStrthCorrectCoef
        {
            get { return _cmprStrthCorrectCoef; }
            set { _cmprStrthCorrectCoef = value; }
        }

        /// <summary>
        /// 为了视图数据刷新所进行的性能测试
        /// </summary>
        [field: NonSerialized]
        public Action RefreshData;

        #region 私有变量
        private string _specsize;
        /// <summary>
        /// dCoef, dValue1 and dValue2 are the correction factor and default dimension pair set by
        /// SetCoefValue; they stay null until a recognized spec size arrives.
        /// </summary>
        private decimal? dCoef;
        private decimal? dValue1;
        private decimal? dValue2;
        /// <summary>
        /// Stays 0 until SetCoefValue recognizes a spec size. At 0 neither the area nor the
        /// strength switch does anything, and SetLenValue clears the heights.
        /// </summary>
        private int calcSign = 0;   //用于标识计算方法，1：长方体 2：圆柱形 3：非标准圆柱形

        private Nullable<int>   _specgroupid;                   
        private string           _projpos;                    
        private Nullable<DateTime>   _formdate;                   
        private Nullable<DateTime>   _spectestdate;               
        private Nullable<int>   _age;                        
        private Nullable<decimal>   _len1;                      
        private Nullable<decimal>   _width1;                    
        private Nullable<decimal>   _area1;                     
        private Nullable<decimal>   _l1_1;                      
        private Nullable<decimal>   _l2_1;                      
        private Nullable<decimal>   _limitload1;                
        private Nullable<decimal>   _cmprstrth1;                
        private Nullable<decimal>   _len2;                      
        private Nullable<decimal>   _width2;                    
        private Nullable<decimal>   _area2;                     
        private Nullable<decimal>   _l1_2;                      
        private Nullable<decimal>   _l2_2;                      
        private Nullable<decimal>   _limitload2;                
        private Nullable<decimal>   _cmprstrth2;                
        private Nullable<decimal>   _len3;                      
        private Nullable<decimal>   _width3;                    
        private Nullable<decimal>   _area3;                     
        private Nullable<decimal>   _l1_3;                      
        private Nullable<decimal>   _l2_3;                      
        private Nullable<decimal>   _limitload3;                
        private Nullable<decimal>   _cmprstrth3;                
        private Nullable<decimal>   _avgcmprstrth;              
        private string           _avgcmprstrthprop;           
 

        /// <summary>
        /// 关键信息，用于插入与修改记录
        /// </summary>
        public string SpecSize
        {
            // SpecSize and PSpecSize share _specsize, but only PSpecSize runs SetDetailData, so
            // loading a value through SpecSize leaves dCoef, dValue1, dValue2 and calcSign as they
            // were.
            get { return _specsize; }
            set { _specsize = value; }
        }

        #endregion

        #region 公有属性

		/// <summary>
		/// The unprefixed properties store their field with no side effect; the P-prefixed ones
		/// below write the same fields and then trigger recalculation.
		/// </summary>
		public Nullable<int>  SpecGroupID              
		{                                                
		  get { return _specgroupid; }                   
		  set { _specgroupid = value; }                  
		}                                                

		public string           ProjPos                   
		{                                                
		  get { return _projpos; }                       
		  set { _projpos = value; }                     
		}                                                

		public Nullable<DateTime>  FormDate                  
		{                                                
		  get { return _formdate; }                      
		  set { _formdate = value; }                     
		}                                                

		public Nullable<DateTime>  SpecTestDate              
		{                                                
		  get { return _spectestdate; }                  
		  set { _spectestdate = value; }                 
		}                                                

		public Nullable<int>  Age                        
		{                                                
		  get { return _age; }                           
		  set { _age = value; }                          
		}                                                

		public Nullable<decimal>  Len1                      
		{                                                
		  get { return _len1; }                          
		  set { _len1 = value; }                         
		}                                                

		public Nullable<decimal>  Width1                    
		{                                                
		  get { return _width1; }                        
		  set { _width1 = value; }                       
		}                                                

		/// <summary>
		/// Depending on calcSign, the Area fields hold either length times width or the mean
		/// diameter; the non-standard branch never writes them.
		/// </summary>
		public Nullable<decimal>  Area1                     
		{                                                
		  get { return _area1; }                         
		  set { _area1 = value; }                        
		}                                                

		/// <summary>
		/// The L1 and L2 fields are the two heights the non-standard branch averages; SetLenValue
		/// clears them unless calcSign is 1 or 2.
		/// </summary>
		public Nullable<decimal>  L1_1                      
		{                                                
		  get { return _l1_1; }                          
		  set { _l1_1 = value; }                         
		}                                                

		public Nullable<decimal>  L2_1                      
		{                                                
		  get { return _l2_1; }                          
		  set { _l2_1 = value; }                         
		}                                                

		public Nullable<decimal>  LimitLoad1                
		{                                                
		  get { return _limitload1; }                    
		  set { _limitload1 = value; }                   
		}                                                

		public Nullable<decimal>  CmprStrth1                
		{                                                
		  get { return _cmprstrth1; }                    
		  set { _cmprstrth1 = value; }                   
		}                                                

		public Nullable<decimal>  Len2                      
		{                                                
		  get { return _len2; }                          
		  set { _len2 = value; }                         
		}                                                

		public Nullable<decimal>  Width2                    
		{                                                
		  get { return _width2; }                        
		  set { _width2 = value; }                       
		}                                                

		public Nullable<decimal>  Area2                     
		{                                                
		  get { return _area2; }                         
		  set { _area2 = value; }                        
		}                                                

		public Nullable<decimal>  L1_2                      
		{                                                
		  get { return _l1_2; }                          
		  set { _l1_2 = value; }                         
		}                                                

		public Nullable<decimal>  L2_2                      
		{                                                
		  get { return _l2_2; }                          
		  set { _l2_2 = value; }                         
		}                                                

		public Nullable<decimal>  LimitLoad2                
		{                                                
		  get { return _limitload2; }                    
		  set { _limitload2 = value; }                   
		}                                                

		public Nullable<decimal>  CmprStrth2                
		{                                                
		  get { return _cmprstrth2; }                    
		  set { _cmprstrth2 = value; }                   
		}                                                

		public Nullable<decimal>  Len3                      
		{                                                
		  get { return _len3; }                          
		  set { _len3 = value; }                         
		}                                                

		public Nullable<decimal>  Width3                    
		{                                                
		  get { return _width3; }                        
		  set { _width3 = value; }                       
		}                                                

		public Nullable<decimal>  Area3                     
		{                                                
		  get { return _area3; }                         
		  set { _area3 = value; }                        
		}                                                

		public Nullable<decimal>  L1_3                      
		{                                                
		  get { return _l1_3; }                          
		  set { _l1_3 = value; }                         
		}                                                

		public Nullable<decimal>  L2_3                      
		{                                                
		  get { return _l2_3; }                          
		  set { _l2_3 = value; }                         
		}                                                

        public Nullable<decimal> LimitLoad3
		{                                                
		  get { return _limitload3; }                    
		  set { _limitload3 = value; }                   
		}

        public Nullable<decimal> CmprStrth3
		{                                                
		  get { return _cmprstrth3; }                    
		  set { _cmprstrth3 = value; }                   
		}

        /// <summary>
        /// CmprStrthCalcs writes this through the unprefixed setter, so storing the result triggers
        /// no further calculation.
        /// </summary>
        public Nullable<decimal> AvgCmprStrth
		{                                                
		  get { return _avgcmprstrth; }                  
		  set { _avgcmprstrth = value; }                 
		}



		/// <summary>
		/// Records how AvgCmprStrth was reached: "平均值" for the mean, "中值" for the median, an empty
		/// string when the spread rejects the set, and null when any group strength is missing.
		/// </summary>
		public string AvgCmprStrthProp
		{                                                
		  get { return _avgcmprstrthprop; }              
		  set { _avgcmprstrthprop = value; }             
		}                                                

        public string PSpecSize
        {
            get { return _specsize; }
            // Runs SetDetailData, which itself sets many P properties and so re-enters
            // OnValueChangedCals repeatedly before this call returns.
            set { _specsize = value; OnValueChangedCals("PSpecSize"); }
        }

        public Nullable<int> PSpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; OnValueChangedCals("PSpecGroupID"); }
        }

        public string PProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnValueChangedCals("PProjPos"); }
        }

        public Nullable<DateTime> PFormDate
        {
            get { return _formdate; }
            set { _formdate = value; OnValueChangedCals("PFormDate"); }
        }

        public Nullable<DateTime> PSpecTestDate
        {
            get { return _spectestdate; }
            set { _spectestdate = value; OnValueChangedCals("PSpecTestDate"); }
        }

        public Nullable<int> PAge
        {
            get { return _age; }
            // MyAgeCalcs sets this. "PAge" matches no branch, so only the base method and
            // RefreshData run.
            set { _age = value; OnValueChangedCals("PAge"); }
        }

        public Nullable<decimal> PLen1
        {
            get { return _len1; }
            set { _len1 = value; OnValueChangedCals("PLen1"); }
        }

        public Nullable<decimal> PWidth1
        {
            get { return _width1; }
            set { _width1 = value; OnValueChangedCals("PWidth1"); }
        }

        public Nullable<decimal> PArea1
        {
            get { return _area1; }
            // The area and strength setters are written by the calculations; their names match no
            // branch, so writing them does not loop back into CmprStrthCalcs.
            set { _area1 = value; OnValueChangedCals("PArea1"); }
        }

        public Nullable<decimal> PL1_1
        {
            get { return _l1_1; }
            set { _l1_1 = value; OnValueChangedCals("PL1_1"); }
        }

        public Nullable<decimal> PL2_1
        {
            get { return _l2_1; }
            set { _l2_1 = value; OnValueChangedCals("PL2_1"); }
        }

        public Nullable<decimal> PLimitLoad1
        {
            get { return _limitload1; }
            set { _limitload1 = value; OnValueChangedCals("PLimitLoad1"); }
        }

        public Nullable<decimal> PCmprStrth1
        {
            get { return _cmprstrth1; }
            // Entering a strength by hand does not refresh the representative value, because only
            // dimension and load names call CmprStrthCalcs.
            set { _cmprstrth1 = value; OnValueChangedCals("PCmprStrth1"); }
        }

        public Nullable<decimal> PLen2
        {
            get { return _len2; }
            set { _len2 = value; OnValueChangedCals("PLen2"); }
        }

        public Nullable<decimal> PWidth2
        {
            get { return _width2; }
            set { _width2 = value; OnValueChangedCals("PWidth2"); }
        }

        public Nullable<decimal> PArea2
        {
            get { return _area2; }
            set { _area2 = value; OnValueChangedCals("PArea2"); }
        }

        public Nullable<decimal> PL1_2
        {
            get { return _l1_2; }
            set { _l1_2 = value; OnValueChangedCals("PL1_2"); }
        }

        public Nullable<decimal> PL2_2
        {
            get { return _l2_2; }
            set { _l2_2 = value; OnValueChangedCals("PL2_2"); }
        }

        public Nullable<decimal> PLimitLoad2
        {
            get { return _limitload2; }
            set { _limitload2 = value; OnValueChangedCals("PLimitLoad2"); }
        }

        public Nullable<decimal> PCmprStrth2
        {
            get { return _cmprstrth2; }
            set { _cmprstrth2 = value; OnValueChangedCals("PCmprStrth2"); }
        }

        public Nullable<decimal> PLen3
        {
            get { return _len3; }
            set { _len3 = value; OnValueChangedCals("PLen3"); }
        }

        public Nullable<decimal> PWidth3
        {
            get { return _width3; }
            set { _width3 = value; OnValueChangedCals("PWidth3"); }
        }

        public Nullable<decimal> PArea3
        {
            get { return _area3; }
            set { _area3 = value; OnValueChangedCals("PArea3"); }
        }

        public Nullable<decimal> PL1_3
        {
            get { return _l1_3; }
            set { _l1_3 = value; OnValueChangedCals("PL1_3"); }
        }

        public Nullable<decimal> PL2_3
        {
            get { return _l2_3; }
            set { _l2_3 = value; OnValueChangedCals("PL2_3"); }
        }

        public Nullable<decimal> PLimitLoad3
        {
            get { return _limitload3; }
            set { _limitload3 = value; OnValueChangedCals("PLimitLoad3"); }
        }

        public Nullable<decimal> PCmprStrth3
        {
            get { return _cmprstrth3; }
            set { _cmprstrth3 = value; OnValueChangedCals("PCmprStrth3"); }
        }

        public Nullable<decimal> PAvgCmprStrth
		{                                                
		  get { return _avgcmprstrth; }                  
		  // Unlike the other P properties, this pair does not call OnValueChangedCals.
		  set { _avgcmprstrth = value; }               
		}

        public string PAvgCmprStrthProp
        {
            get { return _avgcmprstrthprop; }
            set { _avgcmprstrthprop = value; }
        }  

        #endregion
        
        /// <summary>
        /// 值改变后的计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs first, before any of the calculations here.
            base.OnValueChangedCals(propertyName);

            #region 砼规格改变后，自动更新底部的长度与直径
            if (propertyName == "PSpecSize")
            {
                // While SetDetailData sets PLen1, PWidth1 and the rest, each nested setter
                // re-enters this method and runs CmprStrthCalcs. calcSign has already been updated
                // by then, so strengths are recomputed several times during one spec change.
                SetDetailData();
            }
            #endregion

            #region 计算养护龄期
            if (propertyName == "PSpecTestDate" || propertyName == "PFormDate")
            {
                // Only the two date names recompute age; setting PAge itself matches neither.
                MyAgeCalcs();
            }
            #endregion

            #region 计算抗压强度
            //第一组
            if (propertyName == "PLen1" || propertyName == "PWidth1" || propertyName == "PL1_1" || propertyName == "PL2_1" || propertyName == "PLimitLoad1")
            {
                // A change in any group recomputes all three groups and the representative value,
                // not just the edited group.
                CmprStrthCalcs();
            }

            //第2组
            if (propertyName == "PLen2" || propertyName == "PWidth2" || propertyName == "PL1_2" || propertyName == "PL2_2" || propertyName == "PLimitLoad2")
            {
                CmprStrthCalcs();
            }

            //第3组
            if (propertyName == "PLen3" || propertyName == "PWidth3" || propertyName == "PL1_3" || propertyName == "PL2_3" || propertyName == "PLimitLoad3")
            {
                CmprStrthCalcs();
            }

            #endregion

            //通知UI做数据刷新
            if (RefreshData != null)
            {
                // Raised after every P setter, including the nested ones the calculations make, so
                // one user edit can notify the view many times.
                RefreshData();
            }
        }

        #region 龄期计算
        //计算龄期
        private void MyAgeCalcs()
        {
            // Both dates are needed; if either is null the age is cleared.
            if ((PSpecTestDate != null) && (PFormDate != null))
            {
                // TimeSpan.Days is the whole-day part, so a span of 27.5 days gives 27.
                TimeSpan age = (DateTime)PSpecTestDate - (DateTime)PFormDate;
                // Spans outside the Int16 range give null. For example, a test date 28 days after
                // the form date gives 28, and a test date before the form date gives a negative
                // age.
                if (age.Days > 32767 || age.Days < -32768)
                {
                    PAge = null;
                }
                else
                {
                    PAge = (int)age.Days;
                }
            }
            else
            {
                PAge = null;
            }
        }
        #endregion

        #region 砼强度等级改变后，默认赋值工作
        /// <summary>
        /// 砼强度等级改变后，默认赋值工作
        /// </summary>
        public void SetDetailData()
        {
            // The order matters: SetCoefValue must set calcSign and the default pair before
            // SetLenValue copies them and SetAreaValue branches on calcSign.
            SetCoefValue();

            SetLenValue();

            SetAreaValue();
        }

        /// <summary>
        /// 根据规格设置系数
        /// </summary>
        private void SetCoefValue()
        {
            // With no default branch, a spec size that matches no case, including null, leaves
            // dCoef, dValue1, dValue2 and calcSign at their previous values, so the earlier
            // formula keeps applying.
            switch (PSpecSize)
            {
                //计算公式为：f=F/A
                #region 100×100×300;计算系数0.95;长×宽mm
                case "100×100×300":        //计算公式为：f=F/A
                    // The decimal(double) constructor keeps at most 15 significant digits, so this
                    // yields exactly 0.95. Cuboid sizes set calcSign 1 with equal length and
                    // width.
                    dCoef = new decimal(0.95);
                    dValue1 = 100;
                    dValue2 = 100;
                    calcSign = 1;
                    break;
                #endregion

                #region 150×150×300;计算系数1;长×宽mm
                case "150×150×300":
                    dCoef = 1;
                    dValue1 = 150;
                    dValue2 = 150;
                    calcSign = 1;
                    break;
                #endregion

                #region 200×200×400;计算系数1.05;长×宽mm
                case "200×200×400":
                    dCoef = new decimal(1.05);
                    dValue1 = 200;
                    dValue2 = 200;
                    calcSign = 1;
                    break;
                #endregion

                //计算公式为：f=4F/πd2
                #region φ150×300;计算系数1;高×直径mm
                case "φ150×300":            //计算公式为：f=4F/πd2
                    // Cylinder sizes set calcSign 2. Both values hold the diameter, so the mean
                    // that CommonCalc takes with sign 2 reproduces it.
                    dCoef = 1;
                    dValue1 = 150;
                    dValue2 = 150;
                    calcSign = 2;
                    break;
                #endregion

                #region φ100×200;计算系数0.95;高×直径mm
                case "φ100×200":
                    dCoef = new decimal(0.95);
                    dValue1 = 100;
                    dValue2 = 100;
                    calcSign = 2;
                    break;
                #endregion

                #region φ200×400;计算系数1.05;高×直径mm
                case "φ200×400":
                    dCoef = new decimal(1.05);
                    dValue1 = 200;
                    dValue2 = 200;
                    calcSign = 2;
                    break;
                #endregion

                //计算公式为：f=4F·(K/A)/πd2
                #region φ150×L(非标准);计算系数1;高×直径mm
                case "φ150×L(非标准)":      //计算公式为：f=4F·(K/A)/πd2
                    // Non-standard cores set calcSign 3. The dimension pair then serves as two
                    // diameter readings, and the heights come from the L1 and L2 fields through
                    // the ratio table.
                    dCoef = 1;
                    dValue1 = 150;
                    dValue2 = 150;
                    calcSign = 3;
                    break;
                #endregion

                #region φ100×L(非标准);计算系数0.95;高×直径mm
                case "φ100×L(非标准)":
                    dCoef = new decimal(0.95);
                    dValue1 = 100;
                    dValue2 = 100;
                    calcSign = 3;
                    break;
                #endregion

                #region φ200×L(非标准);计算系数1.05;高×直径mm
                case "φ200×L(非标准)":
                    dCoef = new decimal(1.05);
                    dValue1 = 200;
                    dValue2 = 200;
                    calcSign = 3;
                    break;
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// 设置长度值，公共
        /// </summary>
        private void SetLenValue()
        {
            #region 设置默认底部长度与直径
            // These are null when no spec has been recognized. Each assignment re-enters
            // OnValueChangedCals and triggers CmprStrthCalcs.
            PLen1 = dValue1;
            PWidth1 = dValue2;

            PLen2 = dValue1;
            PWidth2 = dValue2;

            PLen3 = dValue1;
            PWidth3 = dValue2;
            #endregion

            #region 工程芯样试件没有测上下高度
            // This also runs for calcSign 0. For calcSign 3 the strengths stay null until heights
            // are entered, because the six-argument CmprStrthCalc needs at least one height.
            if (calcSign != 1 && calcSign != 2)
            {
                PL1_1 = null;           //清空上高值
                PL1_2 = null;
                PL1_3 = null;
                PL2_1 = null;           //清空下高值
                PL2_2 = null;
                PL2_3 = null;
            }

            #endregion


        }

        /// <summary>
        /// 设置面积
        /// </summary>
        private void SetAreaValue()
        {
            // calcSign 0 matches no case, so the areas keep their old values.
            switch (calcSign)           //长方体、圆柱体面积不同，计算公式也略有不同
            {
                case 1:
                    PArea1 = CommonCalc(PLen1, PWidth1, 1);
                    PArea2 = CommonCalc(PLen2, PWidth2, 1);
                    PArea3 = CommonCalc(PLen3, PWidth3, 1);
                    break;
                case 2:
                    PArea1 = CommonCalc(PLen1, PWidth1, 2);
                    PArea2 = CommonCalc(PLen2, PWidth2, 2);
                    PArea3 = CommonCalc(PLen3, PWidth3, 2);
                    break;
                case 3:
                    // Clears any earlier message before the three calls, each of which may post
                    // the invalid-ratio text again.
                    if (SetMsg != null)
                    {
                        SetMsg(string.Empty);
                    }

                    // Case 3 skips the area fields entirely and computes strengths straight from
                    // diameters and heights.
                    PCmprStrth1 = CmprStrthCalc(this.PLimitLoad1, dCoef, this.PLen1, this.PWidth1, this.PL1_1, this.PL2_1);
                    PCmprStrth2 = CmprStrthCalc(this.PLimitLoad2, dCoef, this.PLen2, this.PWidth2, this.PL1_2, this.PL2_2);
                    PCmprStrth3 = CmprStrthCalc(this.PLimitLoad3, dCoef, this.PLen3, this.PWidth3, this.PL1_3, this.PL2_3);
                    break;
            }
        }

        /// <summary>
        /// 计算长度，公共化
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <param name="sign">1：面积 2：直径</param>
        /// <returns></returns>
        public Nullable<decimal> CommonCalc(Nullable<decimal> d1, Nullable<decimal> d2, int sign)
        {
            // Returns null if either input is null or sign is neither 1 nor 2. For example, 100
            // and 100 with sign 1 give 10000, and 150 and 152 with sign 2 give 151.
            if (d1 != null && d2 != null)
            {
                if (sign == 1)
                {
                    return DataConvert.RoundNumeric((decimal)d1 * (decimal)d2, 1);      //面积
                }
                if (sign == 2)
                {
                    return DataConvert.RoundNumeric(((decimal)d1 + (decimal)d2) / 2, 1);     //直径
                }

            }
            return null;
        }


        /// <summary>
        /// 抗压强度计算
        /// </summary>
        public void CmprStrthCalcs()
        {
            // With calcSign 0 no strength is computed, but the representative-value step below
            // still runs on whatever strengths are stored.
            switch (calcSign)
            {
                case 1:

                    PArea1 = CommonCalc(PLen1, PWidth1, 1);
                    PArea2 = CommonCalc(PLen2, PWidth2, 1);
                    PArea3 = CommonCalc(PLen3, PWidth3, 1);

                    // Example for 100×100×300 with a load of 300: the area is 10000, and
                    // 300×1000×0.95/10000 = 28.5.
                    PCmprStrth1 = CmprStrthCalc(this.PLimitLoad1, dCoef, this.PArea1, 1);
                    PCmprStrth2 = CmprStrthCalc(this.PLimitLoad2, dCoef, this.PArea2, 1);
                    PCmprStrth3 = CmprStrthCalc(this.PLimitLoad3, dCoef, this.PArea3, 1);
                    break;
                case 2:
                    // With sign 2, CommonCalc stores the mean diameter in the area fields. Area1
                    // reads the same field PArea1 just wrote and is passed on as a diameter.
                    PArea1 = CommonCalc(PLen1, PWidth1, 2);
                    PArea2 = CommonCalc(PLen2, PWidth2, 2);
                    PArea3 = CommonCalc(PLen3, PWidth3, 2);

                    PCmprStrth1 = CmprStrthCalc(this.PLimitLoad1, dCoef, this.Area1, 2);
                    PCmprStrth2 = CmprStrthCalc(this.PLimitLoad2, dCoef, this.Area2, 2);
                    PCmprStrth3 = CmprStrthCalc(this.PLimitLoad3, dCoef, this.Area3, 2);
                    break;
                case 3:
                    if (SetMsg != null)
                    {
                        SetMsg(string.Empty);
                    }

                    // Each call may post "长径比无效" through SetMsg, so a bad ratio in all three
                    // groups sends the message three times.
                    PCmprStrth1 = CmprStrthCalc(this.PLimitLoad1, dCoef, this.PLen1, this.PWidth1, this.PL1_1, this.PL2_1);
                    PCmprStrth2 = CmprStrthCalc(this.PLimitLoad2, dCoef, this.PLen2, this.PWidth2, this.PL1_2, this.PL2_2);
                    PCmprStrth3 = CmprStrthCalc(this.PLimitLoad3, dCoef, this.PLen3, this.PWidth3, this.PL1_3, this.PL2_3);
                    break;
            }

            //计算平均强度代表值
	         if(CmprStrth1 != null && CmprStrth2 != null && CmprStrth3 != null)
             {
                 // Reads the unprefixed getters, which are the same fields the P setters above
                 // just wrote. The sorted copy puts the median at index 1.
                 decimal[] arrCmprStrth = new decimal[3] { (decimal)CmprStrth1, (decimal)CmprStrth2, (decimal)CmprStrth3 };
                 Array.Sort<decimal>(arrCmprStrth);      //排序，求中值
	             
                // Both gaps are measured from the median and compared with 15% of the median.
                decimal sec3fir = arrCmprStrth[2] - arrCmprStrth[1];    //较大值减中间值

                decimal sec2fir = arrCmprStrth[1] - arrCmprStrth[0];    //中间值减较小值

                 //0.15 * f2
                 decimal condition = arrCmprStrth[1] * new decimal(0.15);
                 //如果较大值减中间值大于0.15 * f2
                 if(sec3fir > condition)
                 {
                     //较大值与较小值与中间值相比都大于0.15 * f2，则无效
                     if(sec2fir > condition)
                     {
                         // Both gaps exceed the limit, so the set is rejected. Example: [20, 28,
                         // 35] has a limit of 4.2 and gaps of 7 and 8.
                         AvgCmprStrth = null;
                         AvgCmprStrthProp = "";
                     }
                     else
                     {
                         //取中间值
                         AvgCmprStrth = arrCmprStrth[1];
                         // Only the upper gap exceeds the limit, so the median is used. Example:
                         // [25, 28, 35] has an upper gap of 7 and a lower gap of 3, which gives
                         // 28.
                         AvgCmprStrthProp = "中值";

                     }
                 }
                 else           //较大值与中间值的差值小于等于0.15*f2
                 {
                     if(sec2fir > condition)
                     {
                         // Only the lower gap exceeds the limit, so the median is again used.
                         // Example: [20, 28, 30] gives 28.
                         AvgCmprStrth = arrCmprStrth[1];
                         AvgCmprStrthProp = "中值";
                     }
                     else
                     {
                         // Example: [25, 28, 30] has gaps of 2 and 3, both within 4.2, so 83/3 ≈
                         // 27.67 goes to RoundNumeric with 1.
                         AvgCmprStrth = DataConvert.RoundNumeric((arrCmprStrth[0] + arrCmprStrth[1] + arrCmprStrth[2]) / new decimal(3), 1);
                         AvgCmprStrthProp = "平均值";
                     }
                 }
	         }
             else
             {
                 // A missing group strength yields a null label, distinct from the empty label of
                 // a rejected set.
                 AvgCmprStrth = null;
                 AvgCmprStrthProp = null;

             }

        }


        /// <summary>
        /// 抗压强度计算（长方体、圆柱体）
        /// </summary>
        /// <param name="d1">试验荷载</param>
        /// <param name="d2">修正系数</param>
        /// <param name="d3">受压面积</param>
        /// <param name="sign">1：长方体 2：圆柱体</param>
        /// <returns></returns>
        private decimal? CmprStrthCalc(decimal? d1, decimal? d2, decimal? d3, int sign)
        {
            // A zero area or diameter is rejected before it can reach a division.
            if (d1 != null && d2!=null && d3 != null && d3!=0)
            {
                if (sign == 1)
                {
                    // With sign 1, d3 is an area and the result is load×1000×coefficient/area.
                    return DataConvert.RoundNumeric((decimal)d1 * 1000 * (decimal)d2 / (decimal)d3, 1);
                }
                if (sign == 2)
                {
                    // With sign 2, d3 is a diameter. π·d² is computed in double and converted, and
                    // the factor 4 below turns it into F/(πd²/4). Example: load 500, coefficient 1
                    // and diameter 150 give 2,000,000/(π×22500) ≈ 28.29.
                    decimal circleArea = Convert.ToDecimal((Math.PI * Math.Pow((double)(decimal)d3, 2)));

                    return DataConvert.RoundNumeric(((decimal)d1 * 1000 * 4 * (decimal)d2) / circleArea, 1);
                }
                
            }
            return null;
        }

        /// <summary>
        /// 计算抗压强度，非标试件计算
        /// </summary>
        /// <returns></returns>
        private decimal? CmprStrthCalc(decimal? d1, decimal? d2, decimal? d3, decimal? d4, decimal? d5, decimal? d6)
        {
            // Needs the load and coefficient plus at least one diameter reading (d3, d4) and at
            // least one height (d5, d6).
            if (d1 != null && d2 != null && ((d3 != null || d4 != null) && (d5 != null || d6 !=null)))
            {
                decimal? c_ratio = null;
                
                //上下直径取平均
                decimal dValue4circle = 0;
                //上下高度取平均
                decimal dValue4height = 0;

                #region 计算平均直径
                if (d3 != null && d4 != null)
                {
                    // When one reading of a pair is missing, the other is used alone. The outer
                    // check guarantees at least one, so 0 remains only when 0 was entered.
                    dValue4circle = ((decimal)d3 + (decimal)d4) / 2;
                }
                else if (d3 != null && d4 == null)
                {
                    dValue4circle = (decimal)d3;
                }
                else if (d3 == null && d4 != null)
                {
                    dValue4circle = (decimal)d4;
                }
                #endregion

                #region 计算平均高度
                //上下高度取平均
                if (d5 != null && d6 != null)
                {
                    dValue4height = ((decimal)d5 + (decimal)d6) / 2;
                }
                else if (d5 != null && d6 == null)
                {
                    dValue4height = (decimal)d5;
                }
                else if (d5 == null && d6 != null)
                {
                    dValue4height = (decimal)d6;
                }
                #endregion

                // A zero mean diameter gives no result, since the ratio would divide by zero.
                if (dValue4circle == 0)
                {
                    return null;
                }
                // Example: diameters 100 and 100 with heights 100 and 102 give 101/100 = 1.01,
                // which must exist as a key in the table.
                c_ratio = DataConvert.RoundNumeric((decimal)dValue4height / dValue4circle, 2);    //计算长径比

                // The lookup uses the rounded ratio as a boxed decimal. With no matching key, the
                // message is posted and no strength is produced.
                if (CmprStrthCorrectCoef.ContainsKey(c_ratio))
                {
                    // From here on, c_ratio holds the table's correction factor rather than the
                    // ratio.
                    c_ratio = Convert.ToDecimal(CmprStrthCorrectCoef[c_ratio]);
                }
                else
                {
                    c_ratio = null;
      
                    if (SetMsg != null)
                    {
                        SetMsg("长径比无效，无法计算试验结果");
                    }

                    return null;
                }

                decimal circleArea = Convert.ToDecimal((Math.PI * Math.Pow((double)dValue4circle, 2)));

                // Example: load 200, coefficient 0.95, table factor 1 and diameter 100 give
                // 760000/(π×10000) ≈ 24.19.
                return DataConvert.RoundNumeric(((decimal)d1 * 1000 * 4 * (decimal)d2 * (decimal)c_ratio) / circleArea, 1);
            }
            

            return null;
            

        }

    }
}
