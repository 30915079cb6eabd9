/*
 * Keeps test records grouped in pairs: each group holds two detail rows, and a header carries the
 * strength grade, diameter and area that both rows share. Saved groups live in DataSource, keyed
 * by an integer group number, while Current holds the two rows being edited. SaveCurrent copies
 * the working rows into the group named by groupSerial and SetCurrent copies them back, with the
 * header fields written alongside. A diameter change passed to OnValueChangedCals looks up or
 * computes the area, then copies grade, diameter and area into both working rows. Each row's own
 * OnValueChangedCals recomputes yield and limit strength from its area and loads, and elongation
 * from its two gauges.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Utlity;
namespace Entry.TestBase.Test10
{
    /// <summary>
    /// 遇toe 自动数据处理实体  无烧结版
    /// 实体版本
    /// </summary>
    [Serializable]   
    public class Test100101Entry : TestGroupEntry<Test100101DetailEntry>
    {        
        [field: NonSerialized]
        public event Test100101DetailSetArea SetArea;
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private int? _specgroupid;
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        private string _strthgrade;
        public string StrthGrade
        {
            get { return _strthgrade; }
            set { _strthgrade = value; }
        }

        private decimal? _d;
        public decimal? D
        {
            get { return _d; }
            set { _d = value; }
        }

        private decimal? _area;
        public decimal? Area
        {
            get { return _area; }
            set { _area = value; }
        }

        /// <summary>
        /// Both names read and write the same backing field; only this P-form pushes the new ID
        /// into every row, and it raises no change notice. Assigning TestSerialID leaves the rows
        /// untouched.
        /// </summary>
        [IgnoreProperty]
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }

        /// <summary>
        /// Like the P-properties after it, this shares its field with the plain property and adds a
        /// change notice, so code that assigns the plain name (D, Area, StrthGrade) gets no
        /// notification.
        /// </summary>
        [IgnoreProperty]
        public int? PSpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                OnPropertyChanged("PSpecGroupID");
            }
        }

        [IgnoreProperty]
        public string PStrthGrade
        {
            get { return _strthgrade; }
            set
            {
                _strthgrade = value;
                OnPropertyChanged("PStrthGrade");
            }
        }

        [IgnoreProperty]
        public decimal? PD
        {
            get { return _d; }
            set
            {
                _d = value;
                OnPropertyChanged("PD");
            }
        }

        [IgnoreProperty]
        public decimal? PArea
        {
            get { return _area; }
            set
            {
                _area = value;
                OnPropertyChanged("PArea");
            }
        }        
        
        
        /// <summary>
        /// 面积查询键值
        /// </summary>
        private Dictionary<decimal, decimal> rdic = new Dictionary<decimal, decimal>();

        /// <summary>
        /// 构造
        /// </summary>
        public Test100101Entry() 
        {

            // Sets no cap on the number of groups and two rows per group. GroupSize is assigned
            // before InitDataSource runs, so anything that reads it during that call sees 2.
            // OnValueChangedCals below indexes Current[0] and Current[1], so it needs at least two
            // working rows.
            this.MaxGroup = NO_LIMITED;
            this.IsLimitedGroup = false;
            this.GroupSize = 2;
            //获得数据来源表
            this.InitDataSource();

            // Fills the diameter-to-area table once per instance. SetDictionary uses Add, so
            // running it a second time on the same dictionary would throw on the first duplicate
            // key.
            SetDictionary(rdic);
        }
        /// <summary>
        /// Reacts to a changed header property by name, after the base handling. Grade, diameter
        /// and area are each copied into both working rows, and a null header value clears the row
        /// value as well.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PStrthGrade")
            {
                if (StrthGrade != null)
                {
                    Current[0].PStrthGrade = PStrthGrade;
                    Current[1].PStrthGrade = PStrthGrade;
                }
                else
                {
                    Current[0].PStrthGrade = null;
                    Current[1].PStrthGrade = null;
                }
            }            
            // The header area is settled before the diameter reaches the rows. The rows' PD setter
            // does no recalculation, so their strengths change only through the PArea assignments.
            if (propertyName == "PD")//直径变更
            {
                // Sets the header PArea from the new PD, or to null when PD is null.
                SetAreaValue();
                if (PD != null)
                {
                    Current[0].PD = PD;
                    Current[1].PD = PD;
                }
                else
                {
                    Current[0].PD = null;
                    Current[1].PD = null;
                }
            }
            if (propertyName == "PArea")//面积变更
            {
                if (PArea != null)
                {
                    // Each row's PArea setter calls that row's OnValueChangedCals, so both rows
                    // recompute yield and limit strength from this area straight away.
                    Current[0].PArea = PArea;
                    Current[1].PArea = PArea;
                }
                else
                {
                    Current[0].PArea = null;
                    Current[1].PArea = null;
                }              
                
                     
            }
        }

        /// <summary>
        /// Copies the header test serial ID into every stored row of every group and into both
        /// working rows.
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Keys are group numbers; each maps to the stored rows of that group.
                foreach (int Key in DataSource.Keys)
                {
                    foreach(Test100101DetailEntry t in DataSource[Key])
                    {
                        t.TestSerialID = this.TestSerialID;
                    }
                }

                foreach(Test100101DetailEntry t in Current)
                {
                    t.TestSerialID = this.TestSerialID;
                }
                 
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows, so a failure while walking the
                // groups still reaches the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + (ex.StackTrace));
                throw ex;
            }
        }

        /// <summary>
        /// 设置查询字典
        /// </summary>
        /// <param name="rdic"></param>
        private void SetDictionary(Dictionary<decimal,decimal>rdic)
        {
            // Maps each listed diameter to the area SetAreaValue returns for it. Decimal keys
            // compare by value, so a PD of 6.50 still finds the 6.5 entry.
            rdic.Add(6m, 28.27m);
            rdic.Add(6.5m, 33.18m);
            rdic.Add(8m, 50.27m);
            rdic.Add(10m, 78.54m);            
            rdic.Add(12m, 113.1m);
            rdic.Add(14m, 153.9m);
            rdic.Add(16m, 201.1m);
            rdic.Add(18m, 254.5m);
            rdic.Add(20m, 314.2m);
            rdic.Add(22m, 380.1m);
            rdic.Add(25m, 490.9m);
            rdic.Add(28m, 615.8m);
            rdic.Add(32m, 804.2m);
            rdic.Add(36m, 1018m);
            rdic.Add(40m, 1257m);
            rdic.Add(50m, 1964m);
        }
        //判断detailEntry是否需要添加到DataSource
        public  bool IsNeedAdd(Test100101DetailEntry detailEntry)
        {
            // Returns false only when the grade and every measured and result field are empty. The
            // serial, group and test-number fields are not checked, so a row that carries only
            // identifiers counts as blank. A single filled value, such as PL alone, makes the
            // result true.
            if (
                String.IsNullOrEmpty(detailEntry.StrthGrade) &&
                detailEntry.PD == null &&
                detailEntry.PArea == null &&
                detailEntry.PL == null &&
                detailEntry.Pm == null &&
                detailEntry.PGauge == null &&
                detailEntry.PYieldLoad == null &&
                detailEntry.PYieldStrth == null &&
                detailEntry.PLimitLoad == null &&
                detailEntry.PLimitStrth == null &&
                String.IsNullOrEmpty(detailEntry.PFractureType) &&
                detailEntry.PFractureGauge == null &&
                detailEntry.PElonRate == null &&
                detailEntry.PDbend == null &&
                detailEntry.PBendAngle == null &&
                detailEntry.PBendTimes == null &&
                String.IsNullOrEmpty(detailEntry.PRslt) &&
                detailEntry.PrBend == null
                    )
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 设置面积值
        /// </summary>
        public void SetAreaValue()
        {
            // A diameter in the table returns the listed area, so PD 20 finds its entry without
            // computing anything. A PD of 0 falls through to the formula and gives area 0, and a
            // row given area 0 sets its strengths to null.
            if (PD != null)
            {
                if (rdic.ContainsKey((decimal)PD))
                {
                    // PD is known to be non-null here, so the cast cannot throw.
                    PArea = rdic[(decimal)PD];
                }
                else
                {
                    decimal t = (decimal)PD;
                    // Diameters not in the table fall back to pi*d*d/4 rounded to 2 places, so
                    // d=30 gives 706.86 mm², in the same unit as the table (d=20 gives 314.2).
                    PArea = DataConvert.RoundNumeric((t * (decimal)PD / 4 * Convert.ToDecimal(Math.PI)), 2);
                }
                
            }
            else
            {
                // A cleared diameter clears the area as well.
                PArea = null;
            }
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public override void InitCurrent()
        {
           // Appends GroupSize fresh rows to Current, which is two rows with the constructor's
           // setting.
           for (int i = 0; i < GroupSize; i++)
           {
               Test100101DetailEntry tempEntry = new Test100101DetailEntry();
               Current.Add(tempEntry);
           }
        }

        /// <summary>
        /// 初始化条目
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        /// <param name="tSerial"></param>
        public override void InitItem(Test100101DetailEntry t, int gSerial, int tSerial)
        {
            // Stamps a stored row with its group number in SpecGroupID, its position within the
            // group in TestSerial, and the header test serial ID.
            t.SpecGroupID = gSerial;
            t.TestSerial = tSerial;
            t.TestSerialID = TestSerialID;
        }

        /// <summary>
        /// 保存当前组
        /// </summary>
        public override void SaveCurrent()
        {
            // Copies each working row into the same position of the group named by groupSerial.
            // The lambda pairs up properties whose names and types both match.
            for (int i = 0; i < GroupSize; i++)
            {
                //EntityModel根据公共字段复制内容
                EntityModelUtil.EntityToModelGroup(Current[i],DataSource[groupSerial][i],(p1,p2)=>{return p1.Name == p2.Name && p1.PropertyType==p2.PropertyType;});
                //尺寸参数在统一组，所以并未赋值
                DataSource[groupSerial][i].PD = PD;
                // Assigning PArea on the stored row runs that row's OnValueChangedCals, so its
                // yield and limit strength are recomputed from the header area and its own loads
                // during the save.
                DataSource[groupSerial][i].PArea = PArea;
                DataSource[groupSerial][i].PStrthGrade = PStrthGrade;
            }
        }

        /// <summary>
        /// 设置当前组
        /// </summary>
        public override void SetCurrent()
        {
            // Does the reverse of SaveCurrent: each stored row of group groupSerial is copied into
            // the working row at the same index, and the header then takes diameter, area and
            // grade from that row.
            for (int i = 0; i < GroupSize; i++)
            {
                //EntityModel根据公共字段复制内容
                EntityModelUtil.EntityToModelGroup(DataSource[groupSerial][i], Current[i], (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
                //尺寸参数在统一组，所以并未赋值                
                this.PD = DataSource[groupSerial][i].D;
                // The header is overwritten on each pass, so with two rows it ends with row 1's
                // values. PArea is assigned after PD, so the stored area is the last area written
                // even if the PD change produces a new one.
                this.PArea = DataSource[groupSerial][i].Area;
                this.PStrthGrade = DataSource[groupSerial][i].StrthGrade;
            }            
        }

        /// <summary>
        /// setcurrent public方法 供外部调用
        /// </summary>
        public void SetCurrentPublic()
        {
            // Forwards to SetCurrent, so it loads whichever group groupSerial names at the time of
            // the call.
            this.SetCurrent();
        }

        /// <summary>
        /// 新增组
        /// </summary>
        /// <returns></returns>
        public int AddNewGroup()
        {
            // With keys 1 and 3 the result is 4, so a gap in the numbering is not refilled. The
            // new key is passed to InitGroup and returned to the caller.
            int maxGroup = 1;
            if (DataSource != null && DataSource.Keys.Any())
            {
                // Next group number is one past the largest key; an empty DataSource starts at 1.
                maxGroup = DataSource.Keys.Max() + 1;
            }
            InitGroup(maxGroup);
            return maxGroup;
        }
    }
    /// <summary>
    /// 遇toe 自动数据处理实体  条目
    /// 实体版本
    /// </summary>
    [Serializable]    
    public class Test100101DetailEntry : TestGroupDetail
    {
        /// <summary>
        /// In this class too, each plain property and its P-form share one backing field. Most
        /// P-setters only raise a change notice, PArea runs the recalculation directly, and PD,
        /// PTestSerialID, PSpecGroupID, PStrthGrade and PTestSerial only store the value.
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private int? _specgroupid;
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        private string _strthgrade;
        public string StrthGrade
        {
            get { return _strthgrade; }
            set { _strthgrade = value; }
        }

        private decimal? _d;
        public decimal? D
        {
            get { return _d; }
            set { _d = value; }
        }

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _area;
        public decimal? Area
        {
            get { return _area; }
            set { _area = value; }
        }

        private decimal? _l;
        public decimal? L
        {
            get { return _l; }
            set { _l = value; }
        }

        private decimal? _m;
        public decimal? m
        {
            get { return _m; }
            set { _m = value; }
        }

        private decimal? _gauge;
        public decimal? Gauge
        {
            get { return _gauge; }
            set { _gauge = value; }
        }

        private decimal? _yieldload;
        public decimal? YieldLoad
        {
            get { return _yieldload; }
            set { _yieldload = value; }
        }

        private decimal? _yieldstrth;
        public decimal? YieldStrth
        {
            get { return _yieldstrth; }
            set { _yieldstrth = value; }
        }

        private decimal? _limitload;
        public decimal? LimitLoad
        {
            get { return _limitload; }
            set { _limitload = value; }
        }

        private decimal? _limitstrth;
        public decimal? LimitStrth
        {
            get { return _limitstrth; }
            set { _limitstrth = value; }
        }

        private string _fracturetype;
        public string FractureType
        {
            get { return _fracturetype; }
            set { _fracturetype = value; }
        }

        private decimal? _fracturegauge;
        public decimal? FractureGauge
        {
            get { return _fracturegauge; }
            set { _fracturegauge = value; }
        }

        private decimal? _elonrate;
        public decimal? ElonRate
        {
            get { return _elonrate; }
            set { _elonrate = value; }
        }

        private decimal? _dbend;
        public decimal? Dbend
        {
            get { return _dbend; }
            set { _dbend = value; }
        }

        private decimal? _bendangle;
        public decimal? BendAngle
        {
            get { return _bendangle; }
            set { _bendangle = value; }
        }

        private string _rslt;
        public string Rslt
        {
            get { return _rslt; }
            set { _rslt = value; }
        }

        private decimal? _rbend;
        public decimal? rBend
        {
            get { return _rbend; }
            set { _rbend = value; }
        }

        private int? _bendtimes;
        public int? BendTimes
        {
            get { return _bendtimes; }
            set { _bendtimes = value; }
        }


        [IgnoreProperty]
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        [IgnoreProperty]
        public int? PSpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        [IgnoreProperty]
        public string PStrthGrade
        {
            get { return _strthgrade; }
            set { _strthgrade = value; }
        }

        [IgnoreProperty]
        public decimal? PD
        {
            // Stores the diameter only; no notice or recalculation follows.
            get { return _d; }
            set { _d = value; }
        }

        [IgnoreProperty]
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        [IgnoreProperty]
        public decimal? PArea
        {
            get { return _area; }
            set 
            { 
                _area = value;
                // Calls OnValueChangedCals directly instead of OnPropertyChanged, so setting the
                // area recomputes yield and limit strength at once.
                OnValueChangedCals("PArea");                
            }
        }

        [IgnoreProperty]
        public decimal? PL
        {
            get { return _l; }
            set { _l = value; OnPropertyChanged("PL"); }
        }

        [IgnoreProperty]
        public decimal? Pm
        {
            get { return _m; }
            set { _m = value; OnPropertyChanged("Pm"); }
        }

        [IgnoreProperty]
        public decimal? PGauge
        {
            get { return _gauge; }
            set { _gauge = value; OnPropertyChanged("PGauge"); }
        }

        [IgnoreProperty]
        public decimal? PYieldLoad
        {
            get { return _yieldload; }
            set 
            { 
                _yieldload = value;
                OnPropertyChanged("PYieldLoad");                
            }
        }

        [IgnoreProperty]
        public decimal? PYieldStrth
        {
            get { return _yieldstrth; }
            set { _yieldstrth = value; OnPropertyChanged("PYieldStrth"); }
        }

        [IgnoreProperty]
        public decimal? PLimitLoad
        {
            get { return _limitload; }
            set
            {
                _limitload = value;
                OnPropertyChanged("PLimitLoad");
            }
        }

        [IgnoreProperty]
        public decimal? PLimitStrth
        {
            get { return _limitstrth; }
            set { _limitstrth = value; OnPropertyChanged("PLimitStrth"); }
        }

        [IgnoreProperty]
        public string PFractureType
        {
            get { return _fracturetype; }
            set { _fracturetype = value; OnPropertyChanged("PFractureType"); }
        }

        [IgnoreProperty]
        public decimal? PFractureGauge
        {
            get { return _fracturegauge; }
            set
            {
                _fracturegauge = value;
                OnPropertyChanged("PFractureGauge");
            }
        }

        [IgnoreProperty]
        public decimal? PElonRate
        {
            get { return _elonrate; }
            set { _elonrate = value; OnPropertyChanged("PElonRate"); }
        }

        [IgnoreProperty]
        public decimal? PDbend
        {
            get { return _dbend; }
            set { _dbend = value; OnPropertyChanged("PDbend"); }
        }

        [IgnoreProperty]
        public decimal? PBendAngle
        {
            get { return _bendangle; }
            set { _bendangle = value; OnPropertyChanged("PBendAngle"); }
        }

        [IgnoreProperty]
        public string PRslt
        {
            get { return _rslt; }
            set { _rslt = value; OnPropertyChanged("PRslt"); }
        }

        [IgnoreProperty]
        public decimal? PrBend
        {
            get { return _rbend; }
            set { _rbend = value; OnPropertyChanged("PrBend"); }
        }

        [IgnoreProperty]
        public int? PBendTimes
        {
            get { return _bendtimes; }
            set { _bendtimes = value; OnPropertyChanged("PBendTimes"); }
        }
        
    /// <summary>
    /// 值变更处理方法
    /// </summary>
    /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // A change to area or yield load recomputes yield strength, rounded to a whole number.
            // For example, a yield load of 120 on area 201.1 gives 596.72, which rounds to 597.
            if(propertyName =="PArea" || propertyName=="PYieldLoad")
            {
                // A zero area would make the division fail, so it is handled like a missing input.
                if(PArea != null && PYieldLoad!=null && PArea!=0)
                {
                    PYieldStrth = DataConvert.RoundNumeric( (GetYieldStrth((decimal)PYieldLoad,(decimal)PArea)),0);
                }
                else
                {
                    // Clearing either input clears the strength, so a stale result does not remain
                    // after its load or area is removed.
                    PYieldStrth=null;
                }
            }
            // A change to area or limit load recomputes limit strength the same way. For example,
            // 150 on area 314.2 gives 477.40, which rounds to 477.
            if(propertyName =="PArea" || propertyName=="PLimitLoad")
            {               
                if(PArea != null && PLimitLoad!=null && PArea!=0)
                {
                    PLimitStrth = DataConvert.RoundNumeric((GetLimitStrth((decimal)PLimitLoad, (decimal)PArea)), 0);
                }
                else
                {
                    PLimitStrth = null;
                }
            }
            // A change to either gauge recomputes the elongation rate; a zero original gauge leads
            // to null instead of a division.
            if(propertyName == "PFractureGauge" || propertyName =="PGauge")
            {
                if(PFractureGauge != null && PGauge != null && PGauge != 0)
                {
                    // Rounding the doubled percentage to a whole number and halving it gives steps
                    // of 0.5. For example, gauges 123.3 and 100 give 23.3, doubled to 46.6,
                    // rounded to 47, then halved to 23.5.
                    PElonRate = DataConvert.RoundNumeric((GetElonRate((decimal)PFractureGauge, (decimal)PGauge) * 2), 0) / 2;
                }
                else
                {
                    PElonRate = null;
                }
            }
        }

        /// <summary>
        /// 设置面积
        /// </summary>
        /// <param name="value"></param>
        public void SetArea(decimal? value)
        {
            // Goes through PArea, so the row's strengths are recomputed; SetD, by contrast, only
            // stores the diameter.
            PArea = value;
        }

        /// <summary>
        /// 设置直径
        /// </summary>
        /// <param name="value"></param>
        public void SetD(decimal? value)
        {
            PD = value;
        }

        /// <summary>
        /// 屈服强度 公式
        /// </summary>
        private Func<decimal,decimal,decimal>GetYieldStrth=(arg1,arg2)=>
        {
            // Load in kN times 1000 over area in mm² gives MPa, so 100 kN on 314.2 (d=20) gives
            // 318.27 before rounding.
            return arg1*1000/arg2;
        };

        /// <summary>
        /// 极限强度 公式
        /// </summary>
        private Func<decimal,decimal,decimal>GetLimitStrth=(arg1,arg2)=>
        {
            // Same calculation as the yield formula, applied to the limit load; callers reject a
            // null or zero area first.
            return arg1 * 1000 / arg2;
        };

        /// <summary>
        /// Percentage growth of the fracture gauge over the original gauge: 118 against 100 gives
        /// 18. The caller checks for a zero original gauge before calling.
        /// </summary>
        private Func<decimal,decimal,decimal>GetElonRate=(arg1,arg2)=>
        {
            return (arg1 - arg2) * 100 / arg2;
        };
    }
}
