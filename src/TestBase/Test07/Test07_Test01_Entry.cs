/*
 * Holds one compaction test record for stabilized material. A parent entry owns three compaction
 * groups (TP1–TP3), three matching groups of a second detail type (TP4–TP6) and one summary object
 * (TP7), and wires events so that values entered in a compaction group flow on to its paired group
 * and to the summary. Each compaction group keeps a list of measurement rows and pushes its test
 * ID, group number, tube volume and box list down to them. It also derives an optimum moisture and
 * a maximum dry density by fitting a curve through the rows' points. Only PCementLimeGrade,
 * PUsage, wOpti and dMaxDry raise events; the plain database properties store values and at most
 * sync rows or presets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Entry.TestBase.Test01;

//无机结合料稳定试样击实试验
namespace Entry.TestBase.Test07
{
    /// <summary>
    /// Parent record: builds the seven children, links their events, and hands the test ID and the
    /// refresh callbacks down to all of them.
    /// </summary>
    [Serializable]
    public class Test070701Entry : BaseEntry
    {
        /// <summary>
        /// Not serialized, so a copy restored by the runtime serializer has no message callback
        /// until one is assigned; the two-argument constructor passes it to all seven children.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        private string _testserialid;//检测编号
        /// <summary>
        /// TP1–TP3 are the compaction groups, numbered 1–3 by the constructor; each is paired with
        /// the TP4–TP6 entry that has the same number.
        /// </summary>
        private Test070701DetailEntryD1 _TP1;
        public Test070701DetailEntryD1 TP1
        {
            get
            {
                return _TP1;
            }
            set
            {
                _TP1 = value;
            }
        }
        private Test070701DetailEntryD1 _TP2;
        public Test070701DetailEntryD1 TP2
        {
            get
            {
                return _TP2;
            }
            set
            {
                _TP2 = value;
            }
        }
        private Test070701DetailEntryD1 _TP3;
        public Test070701DetailEntryD1 TP3
        {
            get
            {
                return _TP3;
            }
            set
            {
                _TP3 = value;
            }
        }
        /// <summary>
        /// TP4–TP6 receive grade, usage, wOpti and dMaxDry from the compaction group with the same
        /// number, and report their average Rc and Cv to TP7.
        /// </summary>
        private Test070701DetailEntryD3 _TP4;
        public Test070701DetailEntryD3 TP4
        {
            get
            {
                return _TP4;
            }
            set
            {
                _TP4 = value;
            }
        }
        private Test070701DetailEntryD3 _TP5;
        public Test070701DetailEntryD3 TP5
        {
            get
            {
                return _TP5;
            }
            set
            {
                _TP5 = value;
            }
        }
        private Test070701DetailEntryD3 _TP6;
        public Test070701DetailEntryD3 TP6
        {
            get
            {
                return _TP6;
            }
            set
            {
                _TP6 = value;
            }
        }
        /// <summary>
        /// TP7 collects values from all six groups through the event links set up in the
        /// constructor.
        /// </summary>
        private Test070701DetailEntryD5 _TP7;
        public Test070701DetailEntryD5 TP7
        {
            get
            {
                return _TP7;
            }
            set
            {
                _TP7 = value;
            }
        }


        /// <summary>
        /// Setting the ID fans it out to every child at once; the getter only returns the stored
        /// value.
        /// </summary>
        public String TestSerialID
        {
            set
            {
                _testserialid = value;
                InitTestSerialID();
            }
            get
            {
                return _testserialid;
            }
        }
      
        /// <summary>
        /// Creates the children first and then subscribes the receivers, because the handlers are
        /// bound to these exact instances; replacing a TP property later leaves the new object
        /// unlinked.
        /// </summary>
        public Test070701Entry()
        {
            TP1 = new Test070701DetailEntryD1()
            {
                GroupSerial = 1,
            };
            TP2 = new Test070701DetailEntryD1()
            {
                GroupSerial = 2,
            };
            TP3 = new Test070701DetailEntryD1()
            {
                GroupSerial = 3,
            };
            TP4 = new Test070701DetailEntryD3()
            {
                GroupSerial = 1,
            };
            TP5 = new Test070701DetailEntryD3()
            {
                GroupSerial = 2,
            };
            TP6 = new Test070701DetailEntryD3()
            {
                GroupSerial = 3,
            };
            TP7 = new Test070701DetailEntryD5()
            {
            };
            // Group N sends its cement/lime grade to the second-type entry of group N (TP1→TP4,
            // TP2→TP5, TP3→TP6); the event fires only through PCementLimeGrade, not through the
            // plain CementLimeGrade setter.
            TP1.CementLimeGradeChanged += new Test070701EntrySetStr(TP4.SetCementLimeGrade);
            TP2.CementLimeGradeChanged += new Test070701EntrySetStr(TP5.SetCementLimeGrade);
            TP3.CementLimeGradeChanged += new Test070701EntrySetStr(TP6.SetCementLimeGrade);

            TP1.UsageChanged += new Test070701EntrySetDec(TP4.SetUsage);
            TP2.UsageChanged += new Test070701EntrySetDec(TP5.SetUsage);
            TP3.UsageChanged += new Test070701EntrySetDec(TP6.SetUsage);

            TP1.wOptiChanged += new Test070701EntrySetDec(TP4.SetwOpti);
            TP2.wOptiChanged += new Test070701EntrySetDec(TP5.SetwOpti);
            TP3.wOptiChanged += new Test070701EntrySetDec(TP6.SetwOpti);
            TP1.dMaxDryChanged += new Test070701EntrySetDec(TP4.SetdMaxDry);
            TP2.dMaxDryChanged += new Test070701EntrySetDec(TP5.SetdMaxDry);
            TP3.dMaxDryChanged += new Test070701EntrySetDec(TP6.SetdMaxDry);

            // UsageChanged already carries the paired-group handler from above, so a usage change
            // in TP1 calls TP4.SetUsage, then TP7.SetUsage1st, then TP7.SetUsage1nd, in
            // subscription order; TP2 and TP3 follow the same pattern.
            TP1.UsageChanged += new Test070701EntrySetDec(TP7.SetUsage1st);
            TP1.UsageChanged += new Test070701EntrySetDec(TP7.SetUsage1nd);
            TP2.UsageChanged += new Test070701EntrySetDec(TP7.SetUsage2st);
            TP2.UsageChanged += new Test070701EntrySetDec(TP7.SetUsage2nd);
            TP3.UsageChanged += new Test070701EntrySetDec(TP7.SetUsage3st);
            TP3.UsageChanged += new Test070701EntrySetDec(TP7.SetUsage3nd);

            // wOpti and dMaxDry reach TP7 only when SetChart (or another caller of those setters)
            // assigns them, not when rows are edited.
            TP1.wOptiChanged += new Test070701EntrySetDec(TP7.SetwOpti1);
            TP2.wOptiChanged += new Test070701EntrySetDec(TP7.SetwOpti2);
            TP3.wOptiChanged += new Test070701EntrySetDec(TP7.SetwOpti3);

            TP1.dMaxDryChanged += new Test070701EntrySetDec(TP7.SetdMaxDry1);
            TP2.dMaxDryChanged += new Test070701EntrySetDec(TP7.SetdMaxDry2);
            TP3.dMaxDryChanged += new Test070701EntrySetDec(TP7.SetdMaxDry3);

            // Here the flow runs the other way: the second-type groups report their average Rc and
            // Cv up into TP7, so TP7 ends up fed by all six groups.
            TP4.AvgRcChanged += new Test070701EntrySetDec(TP7.SetRcAvg1);
            TP5.AvgRcChanged += new Test070701EntrySetDec(TP7.SetRcAvg2);
            TP6.AvgRcChanged += new Test070701EntrySetDec(TP7.SetRcAvg3);

            TP4.CvChanged += new Test070701EntrySetDec(TP7.SetCv1);
            TP5.CvChanged += new Test070701EntrySetDec(TP7.SetCv2);
            TP6.CvChanged += new Test070701EntrySetDec(TP7.SetCv3);
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the children exist before the callbacks
        /// are handed to them; otherwise the assignments below would hit null children.
        /// </summary>
        public Test070701Entry(Action refreshData, Action refreshMsg)
            : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            TP1.RefreshData = refreshData;
            TP1.RefreshMsg = refreshMsg;
            TP2.RefreshData = refreshData;
            TP2.RefreshMsg = refreshMsg;
            TP3.RefreshData = refreshData;
            TP3.RefreshMsg = refreshMsg;
            TP4.RefreshData = refreshData;
            TP4.RefreshMsg = refreshMsg;
            TP5.RefreshData = refreshData;
            TP5.RefreshMsg = refreshMsg;
            TP6.RefreshData = refreshData;
            TP6.RefreshMsg = refreshMsg;
            TP7.RefreshData = refreshData;
            TP7.RefreshMsg = refreshMsg;
        }
  
        /// <summary>
        /// 初始化子表的检测编号
        /// </summary>
        private void InitTestSerialID()
        {
            // Relies on all seven children being non-null; any failure is logged with its stack
            // trace and rethrown to the caller.
            try
            {
                
                    // Each compaction group passes the ID on to its own rows, filling only rows
                    // that have none.
                    TP1.TestSerialID = TestSerialID;
                
               
                    TP2.TestSerialID = TestSerialID;
              
                    TP3.TestSerialID = TestSerialID;
              
                    TP4.TestSerialID = TestSerialID;
               
                    TP5.TestSerialID = TestSerialID;
               
                    TP6.TestSerialID = TestSerialID;
              
                    TP7.TestSerialID = TestSerialID;
             
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
    }

    /// <summary>
    /// One compaction group: test settings, a list of measurement rows, and the optimum moisture
    /// and maximum dry density derived from them. The P-prefixed and derived setters that notify go
    /// through OnDetailPropertyChanged, which raises the matching event and then the refresh
    /// callback.
    /// </summary>
    [Serializable]
    //以下为d1、d2表的内容
    public class Test070701DetailEntryD1 : BaseEntry
    {
        [NonSerialized]
        public Action RefreshMsg;
        private int _testdata1id;
        private string _testserialid;
        private int? _groupserial;
        private string _cementlimegrade;
        private decimal? _usage;
        private String _method;
        private decimal? _vtube;
        private int? _dropdist;
        private int? _times;
        private decimal? _mhammer;
        private decimal? _oversizecont;
        private decimal? _woversize;
        private decimal? _drelative;
        private string _overProofInfo;
        private decimal? _wopti;
        private decimal? _dmaxdry;
        private decimal? _wopticorrect;
        private decimal? _dmaxdrycorrect;
        /// <summary>
        /// Rows of measurements. The constructor starts this as an empty list, and the sync helpers
        /// below iterate it without a null check.
        /// </summary>
        private List<Test070701DetailEntryD2> detailEntry;

        /// <summary>
        /// The event fields are not serialized, so a restored group raises these events to nobody
        /// until handlers are attached again.
        /// </summary>
        [field: NonSerialized]
        public event Test070701EntrySetStr CementLimeGradeChanged;
        [field: NonSerialized]
        public  event Test070701EntrySetDec UsageChanged;
        [field: NonSerialized]
        public event Test070701EntrySetDec wOptiChanged;
        [field: NonSerialized]
        public event Test070701EntrySetDec dMaxDryChanged;

        /// <summary>
        /// 是否为空白的一行
        /// </summary>
         private bool isNullEntry;
        /// <summary>
        /// Only this class can set it, and the constructor sets it to false; RemoveNullRow reads
        /// each row's own flag, not this one.
        /// </summary>
        public bool IsNullEntry
        {
            get
            {
                return isNullEntry;
            }
            private set
            {
                isNullEntry = value;
            }
        }

        /// <summary>
        /// 指定方式方法
        /// </summary>
        private Dictionary<String, TestMothod> _Methods;
        /// <summary>
        /// Presets keyed by method name; assigning Method or PMethod to one of these keys copies
        /// that preset's four values into this group.
        /// </summary>
        public Dictionary<String, TestMothod> Methods
        {
            get
            {
                return _Methods;
            }
            set
            {
                _Methods = value;
            }
        }

        /// <summary>
        /// 模筒列表
        /// </summary>
        private List<BoxMassMappingEntry> boxList;
        /// <summary>
        /// Setting BoxList passes the new list to every existing row; AddNewRow does the same for
        /// rows added later.
        /// </summary>
        public List<BoxMassMappingEntry> BoxList
        {
            get
            {
                return boxList;
            }
            set
            {
                boxList = value;
                BoxListChanged();
            }
        }
        
        //数据库字段
        public int TestData1ID
        {
            set
            {
                _testdata1id = value;
            }
            get
            {
                return _testdata1id;
            }
        }
       
        /// <summary>
        /// Unlike GroupSerial, pushing the ID down fills only rows whose ID is empty. For example,
        /// rows holding "" and "T-1" set to "T-2" end up as "T-2" and "T-1".
        /// </summary>
        public String TestSerialID
        {
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
            get
            {
                return _testserialid;
            }
        }
     
       /// <summary>
       /// Overwrites every row's group number each time. This also runs from the object initializer
       /// in the parent constructor, while the row list is still empty.
       /// </summary>
       public int? GroupSerial
        {
            set
            {
                _groupserial = value;
                InitGroupSerial();
            }
            get
            {
                return _groupserial;
            }
        }
     
        public string CementLimeGrade
        {
            set
            {
                _cementlimegrade = value;
            }
            get
            {
                return _cementlimegrade;
            }
        }

        /// <summary>
        /// Storing a usage here raises no UsageChanged, so linked groups are updated only through
        /// PUsage.
        /// </summary>
        public decimal? Usage
        {
            set
            {
                _usage = value;
            }
            get
            {
                return _usage;
            }
        }
     
        /// <summary>
        /// Looks up the preset and copies it into Vtube, DropDist, Times and mHammer; the Vtube
        /// write also resyncs every row. An empty or unknown name leaves the current values
        /// unchanged but still calls RefreshData.
        /// </summary>
        public String Method
        {
            set
            {
                _method = value;
                MethodChange();
            }
            get
            {
                return _method;
            }
        }
      
        /// <summary>
        /// Pushes the new volume into every row's Vtube.
        /// </summary>
        public decimal? Vtube
        {
            set
            {
                _vtube = value;
                InitDetailVtube();
            }
            get
            {
                return _vtube;
            }
        }
       
        public int? DropDist
        {
            set
            {
                _dropdist = value;
            }
            get
            {
                return _dropdist;
            }
        }
      
        public int? Times
        {
            set
            {
                _times = value;
            }
            get
            {
                return _times;
            }
        }
     
        public decimal? mHammer
        {
            set
            {
                _mhammer = value;
            }
            get
            {
                return _mhammer;
            }
        }
      
        public decimal? OverSizeCont
        {
            set
            {
                _oversizecont = value;
            }
            get
            {
                return _oversizecont;
            }
        }
       
        public decimal? wOverSize
        {
            set
            {
                _woversize = value;
            }
            get
            {
                return _woversize;
            }
        }

        public decimal? dRelative
        {
            set
            {
                _drelative = value;
            }
            get
            {
                return _drelative;
            }
        }

        //非数据库字段
        [IgnoreProperty]
        public String PCementLimeGrade
        {
            // Shares its backing field with CementLimeGrade, so both names read the same value;
            // only this setter raises CementLimeGradeChanged, which the parent routes to the
            // paired group.
            set
            {
                
                _cementlimegrade = value;
                OnDetailPropertyChanged("PCementLimeGrade");
            }
            get
            {
                return _cementlimegrade;
            }
        }
      
        [IgnoreProperty]
        public decimal? PUsage
        {
            // Writes the same field as Usage; raises UsageChanged first and then RefreshData.
            set
            {
                _usage = value;
                OnDetailPropertyChanged("PUsage");
            }
            get
            {
                return _usage;
            }
        }
     
        [IgnoreProperty]
        public String PMethod
        {
            // Writes the same field as Method, but applies the preset through the P-setters, so
            // rows receive the volume through their PVtube setter rather than Vtube.
            set
            {
                _method = value;
                PMethodChange();
            }
            get
            {
                return _method;
            }
        }
       
        [IgnoreProperty]
        public decimal? PVtube
        {
            // Same field as Vtube; rows are synced through their PVtube setter instead.
            set
            {
                _vtube = value;
                InitDetailPVtube();
            }
            get
            {
                return _vtube;
            }
        }
      
        [IgnoreProperty]
        public int? PDropDist
        {
            // The remaining P-properties share fields with their plain counterparts and, like
            // them, only store the value.
            set
            {
                _dropdist = value;
            }
            get
            {
                return _dropdist;
            }
        }
       
        [IgnoreProperty]
        public int? PTimes
        {
            set
            {
                _times = value;
            }
            get
            {
                return _times;
            }
        }
     
        [IgnoreProperty]
        public decimal? PmHammer
        {
            set
            {
                _mhammer = value;
            }
            get
            {
                return _mhammer;
            }
        }
       
        [IgnoreProperty]
        public decimal? POverSizeCont
        {
            set
            {
                _oversizecont = value;
            }
            get
            {
                return _oversizecont;
            }
        }
       
        [IgnoreProperty]
        public decimal? PwOverSize
        {
            set
            {
                _woversize = value;
            }
            get
            {
                return _woversize;
            }
        }
       
        [IgnoreProperty]
        public decimal? PdRelative
        {
            set
            {
                _drelative = value;
            }
            get
            {
                return _drelative;
            }
        }
      
        //以下为未记入数据库的属性
        [IgnoreProperty]
        public String OverProofInfo
        {
            set
            {
                // "OverProofInfo" matches none of the event names in OnDetailPropertyChanged, so
                // setting it only triggers RefreshData.
                _overProofInfo = value;
                OnDetailPropertyChanged("OverProofInfo");
            }
            get
            {
                return _overProofInfo;
            }
        }
        
        [IgnoreProperty]
        public decimal? wOpti
        {
            set
            {
                // Raises wOptiChanged, which the parent forwards to the paired group and to TP7;
                // within this class SetChart is the caller.
                _wopti = value;
                OnDetailPropertyChanged("wOpti");
            }
            get
            {
                return _wopti;
            }
        }
      
        [IgnoreProperty]
        public decimal? dMaxDry
        {
            set
            {
                _dmaxdry = value;
                OnDetailPropertyChanged("dMaxDry");
            }
            get
            {
                return _dmaxdry;
            }
        }
      
        [IgnoreProperty]
        public decimal? wOptiCorrect
        {
            set
            {
                _wopticorrect = value;
            }
            get
            {
                return _wopticorrect;
            }
        }
      
        [IgnoreProperty]
        public decimal? dMaxDryCorrect
        {
            set
            {
                _dmaxdrycorrect = value;
            }
            get
            {
                return _dmaxdrycorrect;
            }
        }
       
        public List<Test070701DetailEntryD2> DetailEntry
        {
            get
            {
                return detailEntry;
            }
            set
            {
                detailEntry = value;
            }
        }


        /// <summary>
        /// 初始话子表检测编号
        /// </summary>
        private void InitDetailTestSerialID()
        {
            // Throws if detailEntry is null; the constructor starts it as an empty list.
            try
            {
                foreach (var item in detailEntry)
                {
                    if (String.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
       
        /// <summary>
        /// Compares against fixed names, so a name without a branch raises no event. RefreshData
        /// runs afterwards in every case: "PUsage" gives UsageChanged(PUsage) then RefreshData,
        /// while "OverProofInfo" gives only RefreshData.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PCementLimeGrade")
                {
                    // The null check skips events with no subscribers, which is the case for a
                    // group built on its own or restored by serialization.
                    if (CementLimeGradeChanged != null)
                    {
                        CementLimeGradeChanged(PCementLimeGrade);
                    }
                }
                if (propertyName == "PUsage")
                {
                    if (UsageChanged != null)
                    {
                        UsageChanged(PUsage);
                    }
                }
                if (propertyName == "wOpti")
                {
                    if (wOptiChanged != null)
                    {
                        wOptiChanged(wOpti);
                    }
                }
                if (propertyName == "dMaxDry")
                {
                    if (dMaxDryChanged != null)
                    {
                        dMaxDryChanged(dMaxDry);
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }


        public Test070701DetailEntryD1()
        {
            Methods = new Dictionary<string, TestMothod>();
            // The three presets share a drop height and hammer mass and differ in tube volume and
            // blow count; MethodChange and PMethodChange read them by key.
            Methods.Add("甲", new TestMothod()
            {
                Vtube = 997,
                DropDist = 45,
                Times = 27,
                mHammer = 4.5m,
            });
            Methods.Add("乙", new TestMothod()
            {
                Vtube = 2177,
                DropDist = 45,
                Times = 59,
                mHammer = 4.5m,
            });
            Methods.Add("丙", new TestMothod()
            {
                Vtube = 2177,
                DropDist = 45,
                Times = 98,
                mHammer = 4.5m,
            });
            // The lists are created here, before any setter can iterate them; DetailEntry must
            // exist before the parent's object initializer assigns GroupSerial.
            boxList = new List<BoxMassMappingEntry>();
            IsNullEntry = false;
            DetailEntry = new List<Test070701DetailEntryD2>();
        }

        /// <summary>
        /// 计算值发送改变，刷新界面
        /// </summary>
        private void MethodChange()
        {
            try
            {
                if (!String.IsNullOrEmpty(Method))
                {
                    if (Methods.Keys.Contains(Method))
                    {
                        Vtube = Methods[Method].Vtube;
                        DropDist = Methods[Method].DropDist;
                        Times = Methods[Method].Times;
                        mHammer = Methods[Method].mHammer;
                    }
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
        /// <summary>
        /// 计算值发送改变，刷新界面
        /// </summary>
        private void PMethodChange()
        {
            try
            {
                // Reads Method, the field PMethod has just written, so both names resolve presets
                // the same way.
                if (!String.IsNullOrEmpty(Method) && Methods.Keys.Contains(Method))
                {
                       PVtube = Methods[Method].Vtube;
                       PDropDist = Methods[Method].DropDist;
                       PTimes = Methods[Method].Times;
                       PmHammer = Methods[Method].mHammer;
                }
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
        /// <summary>
        /// 同步子表的模筒体积
        /// </summary>
        private void InitDetailPVtube()
        {
            try
            {
                foreach (Test070701DetailEntryD2 item in DetailEntry)
                {
                    item.PVtube = Vtube;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
        private void InitDetailVtube()
        {
            try
            {
                foreach (Test070701DetailEntryD2 item in DetailEntry)
                {
                    item.Vtube = Vtube;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
        /// <summary>
        /// 初始化组号
        /// </summary>
        private void InitGroupSerial()
        {
            try
            {
                foreach (var item in DetailEntry)
                {
                    item.GroupSerial = GroupSerial;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }
        /// <summary>
        /// 模筒质量列表发生变化
        /// </summary>
        private void BoxListChanged()
        {
            try
            {
                foreach (var item in DetailEntry)
                {
                    item.BoxList = BoxList;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw (ex);
            }
        }

        /// <summary>
        /// 由击实曲线计算最佳含水率和最大干密度
        /// </summary>
        public void SetChart()
        {
            // Only a null DetailEntry exits early; an empty list still reaches the curve, with
            // zero points.
            if (DetailEntry == null) return;
            List<ChartPoint> ptArray = new List<ChartPoint>();
            foreach (Test070701DetailEntryD2 item in DetailEntry)
            {
                // Rows missing either value are left out. Each kept row gives one point, with X
                // the average moisture PwAvg and Y the dry density PdDry.
                if (item.PdDry != null & item.PwAvg != null)
                {
                    ChartPoint pt = new ChartPoint();
                    pt.X = (double)item.PwAvg.Value;
                    pt.Y = (double)item.PdDry.Value;
                    ptArray.Add(pt);
                }
            }
            CurveEquation curve = new ChartSpline();
         
            if (curve == null)
                return;
            // The fitted curve's highest point gives both results: a peak at (5.2, 2.19) sets
            // wOpti to 5.2 and dMaxDry to 2.19. Each setter raises its event and RefreshData, so
            // the paired group and TP7 update and the refresh runs twice.
            ChartPoint chartPoint = curve.GetHighestPoint(ptArray);
            if (chartPoint != null)
            {
                wOpti = (decimal)chartPoint.X;
                dMaxDry = (decimal)chartPoint.Y;
            }
            else
            {
                // When no peak is returned, both results are cleared, and the null values are
                // still pushed through the same events.
                wOpti = null;
                dMaxDry = null;
            }
        }


        /// <summary>
        /// 刷新错误信息
        /// </summary>
        /// <param name="value"></param>
        private void SetMsg(string value)
        {
            // A row that still fails keeps its warning shown, whichever row was edited last.
            foreach (var item in DetailEntry)
            {
                // The first row in list order that has a message wins. If row 2 has a message and
                // row 3 sends an empty one, row 2's text is shown; the incoming value is used only
                // when no row has a message.
                if (!string.IsNullOrEmpty(item.OverProofInfo))
                {
                    value = item.OverProofInfo;
                    break;
                }
            }
            // Goes through the OverProofInfo setter, which calls RefreshData.
            OverProofInfo = value;
        }

        public void AddNewRow()
        {
            // Numbers the new row from the current count, so with 3 rows the new row gets
            // TestSerial 4.
            int serial = DetailEntry.Count + 1;
            // The new row copies the group's current ID, group number, tube volume, box list and
            // callbacks; later changes reach it through the sync setters above.
            Test070701DetailEntryD2 entry = new Test070701DetailEntryD2()
            {
                TestSerialID = TestSerialID,
                GroupSerial = GroupSerial,
                TestSerial = serial,
                Vtube = Vtube,
                BoxList = BoxList,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg,
            };
            // Subscribing here lets the row report its message to the group; this class subscribes
            // only rows created by AddNewRow.
            entry.SetMsg += new Action<string>(SetMsg);
            DetailEntry.Add(entry);
            if (RefreshData != null)
            {
                RefreshData();
            }

        }
        /// <summary>
        /// 删除空白行
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates a ToList copy, because removing from the list being enumerated would throw
            // InvalidOperationException. The rows that remain keep their TestSerial values.
            foreach (var item in DetailEntry.ToList())
            {
                if (item.IsNullEntry)
                {
                    DetailEntry.Remove(item);
                }
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
            
        }
    }

   
}
