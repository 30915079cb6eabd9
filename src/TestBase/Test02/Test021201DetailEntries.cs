/*
 * Holds the two detail row types of a slag angularity test. In the first type, OnValueChangedCals
 * turns a change of the three masses into a new loose void ratio, and turns a change of either
 * void ratio into a new angularity; a new angularity raises AutoAvgAngularity for whoever keeps
 * the average. The second type keeps per-group totals, and setting its particle count invokes its
 * own AutoAvgAngularity delegate. Both types pair plain properties, which only store, with
 * P-prefixed properties over the same fields, and both offer SetDetailNull to clear a row while
 * keeping its keys.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

using Utlity;

namespace Entry.TestBase.Test02
{
    #region 试验明细
    [Serializable]
    public class Test021201DetailEntry : BaseEntry
    {
        /// <summary>
        /// NonSerialized keeps the delegate and its targets out of the serialized row; after
        /// deserialization it is null until reassigned.
        /// </summary>
        [NonSerialized]
        public Test021201EntryRefreshData RefreshData;//刷新数据函数
        /// <summary>
        /// Backing store of the AutoAvgAngularity event, NonSerialized for the same reason, so a
        /// deserialized row starts with no subscribers.
        /// </summary>
        [NonSerialized]
        private Test021201EntryAutoAvgAngularity _autoAvgAngularity;//平均棱角性计算
        /// <summary>
        /// 平均棱角性计算
        /// </summary>
        public event Test021201EntryAutoAvgAngularity AutoAvgAngularity
        {
            // Synchronized add and remove take a lock on this instance, so concurrent
            // subscriptions do not lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _autoAvgAngularity += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _autoAvgAngularity -= value; }
        }

        #region Model
        /// <summary>
        /// Each field is shared by a plain property and a P-prefixed one: loading through the plain
        /// ones fills the row without any change notification, while the P setters also call
        /// OnPropertyChanged with their own name, the names OnValueChangedCals matches.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        private int? _testserial;
        private decimal? _mcontainer;
        private decimal? _mcontainerwater;
        private decimal? _mcontaineaggr;
        private decimal? _dbulkrelative;
        private decimal? _dlooserelative;
        private decimal? _angularity;
		public int TestData1ID
		{
			set{ _testdata1id=value;}
			get{return _testdata1id;}
		}

		public string TestSerialID
		{
			set{ _testserialid=value;}
			get{return _testserialid;}
		}

		public int? TestSerial
		{
			set{ _testserial=value;}
            get { return _testserial; }
		}

        /// <summary>
        /// 方孔筛内容器质量
        /// </summary>
		public decimal? mContainer
		{
			set{ _mcontainer=value;}
			get{return _mcontainer;}
		}

        /// <summary>
        /// 容器加炉渣松散状态试样质量 
        /// </summary>
		public decimal? mContainerWater
		{
			set{ _mcontainerwater=value;}
			get{return _mcontainerwater;}
		}

        /// <summary>
        /// 方孔筛内容器和炉渣总质量 
        /// </summary>
		public decimal? mContaineAggr
		{
			set{ _mcontaineaggr=value;}
			get{return _mcontaineaggr;}
		}

		public decimal? dBulkRelative
		{
			set{ _dbulkrelative=value;}
			get{return _dbulkrelative;}
		}

        public decimal? dLooseRelative
		{
			set{ _dlooserelative=value;}
			get{return _dlooserelative;}
		}

        /// <summary>
        /// 棱角性
        /// </summary>
		public decimal? Angularity
		{
			set{ _angularity=value;}
			get{return _angularity;}
		}
        #endregion Model

        #region PropertyModel
        /// <summary>
        /// Unlike the other P properties, this setter calls no OnPropertyChanged, so a serial
        /// number change is never reported.
        /// </summary>
        public int? PTestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }

        /// <summary>
        /// 方孔筛内容器质量
        /// </summary>
        public decimal? PmContainer
        {
            set { _mcontainer = value; OnPropertyChanged("PmContainer"); }
            get { return _mcontainer; }
        }

        /// <summary>
        /// 容器加炉渣松散状态试样质量 
        /// </summary>
        public decimal? PmContainerWater
        {
            set { _mcontainerwater = value; OnPropertyChanged("PmContainerWater"); }
            get { return _mcontainerwater; }
        }

        /// <summary>
        /// 方孔筛内容器和炉渣总质量 
        /// </summary>
        public decimal? PmContaineAggr
        {
            set { _mcontaineaggr = value; OnPropertyChanged("PmContaineAggr"); }
            get { return _mcontaineaggr; }
        }

        /// <summary>
        /// 0.5mm～4.75mm炉渣颗粒的紧密间隙率d(%)
        /// </summary>
        public decimal? PdBulkRelative
        {
            set { _dbulkrelative = value; OnPropertyChanged("PdBulkRelative"); }
            get { return _dbulkrelative; }
        }

        /// <summary>
        /// 0.5mm～4.75mm炉渣颗粒的松散间隙率d(%)
        /// </summary>
        public decimal? PdLooseRelative
        {
            set { _dlooserelative = value; OnPropertyChanged("PdLooseRelative"); }
            get { return _dlooserelative; }
        }

        /// <summary>
        /// 棱角性
        /// </summary>
        public decimal? PAngularity
        {
            set { _angularity = value; OnPropertyChanged("PAngularity"); }
            get { return _angularity; }
        }

        /// <summary>
        /// Both average properties write this field without notification, so storing the average
        /// cannot re-enter the calculation chain.
        /// </summary>
        private decimal? _avgangularity;
        public decimal? AvgAngularity
        {
            set { _avgangularity = value; }
            get { return _avgangularity; }
        }

        public decimal? PAvgAngularity
        {
            set { _avgangularity = value; }
            get { return _avgangularity; }
        }

        #endregion PropertyModel

        /// <summary>
        /// Each stage writes a P property whose name is a later branch's trigger:
        /// AutodLooseRelative sets PdLooseRelative, which the second branch matches, and
        /// AutoAngularity sets PAngularity, which the third branch turns into the average callback.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PmContainer"
                    || propertyName == "PmContainerWater"
                    || propertyName == "PmContaineAggr")
                { AutodLooseRelative(); }

                if (propertyName == "PdBulkRelative"
                    || propertyName == "PdLooseRelative")
                { AutoAngularity(); }

                if (propertyName == "PAngularity")
                {
                    // With no subscriber the new angularity is only stored and no average is
                    // computed.
                    if (_autoAvgAngularity != null)
                    {
                        _autoAvgAngularity();
                    }

                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and rethrown, so the caller that set
                // the property still sees it.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 0.5mm～4.75mm炉渣颗粒的松散间隙率d(%)计算
        /// </summary>
        private void AutodLooseRelative()
        {
            // Any missing mass, or a container-with-sample mass equal to the container mass (a
            // zero divisor), clears the result to null instead of leaving a value from older
            // inputs.
            if (!PmContainer.HasValue 
                ||!PmContainerWater.HasValue
                ||!PmContaineAggr.HasValue
                ||PmContainerWater.Value== PmContainer.Value)
                {
                    PdLooseRelative = null;
                    return;}

            
            // Example: masses 600, 1100 and 100 give (600 − 100) / (1100 − 100) = 0.5, then
            // rounded to 1 place by RoundNumeric.
            PdLooseRelative = DataConvert.RoundNumeric(
            this.GetdLooseRelative(PmContaineAggr.Value, PmContainerWater.Value, PmContainer.Value),1);
        }
        /// <summary>
        /// Arguments in order: total container-and-slag mass, container-with-loose-sample mass,
        /// container mass; the container mass is subtracted from both.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetdLooseRelative = (mca, mcw, mc) =>
        {
            return  (mca - mc) / (mcw - mc);
        };

        /// <summary>
        /// 棱角性计算
        /// </summary>
        private void AutoAngularity()
        {
            // A missing void ratio, or a zero compact void ratio used as divisor, clears the
            // angularity to null.
            if (!PdBulkRelative.HasValue 
                || !PdLooseRelative.HasValue
                 || PdBulkRelative.Value==0)
                {
                    PAngularity = null;
                    return;
                }

            // Example: loose 40 and compact 50 give (1 − 40 / 50) × 100 = 20.0.
            PAngularity = DataConvert.RoundNumeric(this.GetAngularity(PdLooseRelative.Value, PdBulkRelative.Value),1);
        }
        /// <summary>
        /// 棱角性计算
        /// </summary>
        private Func<decimal, decimal, decimal> GetAngularity = (dlr, dbr) =>
        {
            return (1 - dlr / dbr) * 100;
        };

        #region Method
        /// <summary>
        /// Copies every property from a fresh instance onto this one, resetting all entered and
        /// derived values. The key properties are excluded so the row keeps its identity.
        /// </summary>
        public void SetDetailNull()
        {
            Test021201DetailEntry detail = new Test021201DetailEntry();
            // The predicate returns true only for properties matching by name and type, and false
            // for the four key properties, so identifiers and serial number survive the reset.
            EntityModelUtil.EntityToModel<Test021201DetailEntry, Test021201DetailEntry>(detail, this, new Func<PropertyInfo, PropertyInfo, bool>((p1, p2) =>
            {
                //过滤掉（model,Entry类）没有的属性
                if (p1.Name == "TestData1ID" || p1.Name == "TestSerialID" || p1.Name == "TestSerial" || p1.Name == "PTestSerial") return false;

                return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
            }));
        }

        private void CheckNull()
        {
        }

        #endregion Method
    }
    #endregion

    #region 试验明细
    /// <summary>
    /// Per-group row: unlike the first type, its AutoAvgAngularity is a public delegate field, so
    /// any holder may assign or invoke it directly.
    /// </summary>
    [Serializable]
    public class Test021201DetailEntry2 : BaseEntry
    {
        [NonSerialized]
        public Test021201EntryRefreshData RefreshData;//刷新数据函数
        [NonSerialized]
        public Test021201EntryAutoAvgAngularity AutoAvgAngularity;//平均棱角性计算

        #region Model
        private int _testdata2id;
        private string _testserialid;
        private int? _testserial;
        private decimal? _msmpl;
        private decimal? _tsmplall;
        private decimal? _avgangularity;
		public int TestData2ID
		{
			set{ _testdata2id=value;}
			get{return _testdata2id;}
		}

		public string TestSerialID
		{
			set{ _testserialid=value;}
			get{return _testserialid;}
		}

		public int? TestSerial
		{
			set{ _testserial=value;}
            get { return _testserial; }
		}

        /// <summary>
        /// 每组颗粒试样刻度总质量
        /// </summary>
		public decimal? mSmpl
		{
			set{ _msmpl=value;}
			get{return _msmpl;}
		}

        /// <summary>
        /// 每组颗粒体积总个数
        /// </summary>
		public decimal? tSmplAll
		{
			set{ _tsmplall=value;}
			get{return _tsmplall;}
		}

        /// <summary>
        /// 平均棱角性
        /// </summary>
		public decimal? AvgAngularity
		{
			set{ _avgangularity=value;}
			get{return _avgangularity;}
		}

        #endregion Model

        #region PropertyModel
        public int? PTestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }

        /// <summary>
        /// 每组颗粒试样刻度总质量
        /// </summary>
        public decimal? PmSmpl
        {
            set { _msmpl = value;  }
            get { return _msmpl; }
        }

        /// <summary>
        /// 每组颗粒体积总个数
        /// </summary>
        public decimal? PtSmplAll
        {
            // The setter calls OnValueChangedCals itself rather than OnPropertyChanged, so the
            // average callback runs immediately on each new count.
            set { _tsmplall = value; OnValueChangedCals("PtSmplAll"); }
            get { return _tsmplall; }
        }

        /// <summary>
        /// 平均棱角性
        /// </summary>
        public decimal? PAvgAngularity
        {
            // Neither average property reports a change, so writing the result triggers nothing
            // further.
            set { _avgangularity = value; }
            get { return _avgangularity; }
        }
        #endregion PropertyModel

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only the particle count triggers the callback, and only when a delegate is
                // assigned.
                if (propertyName == "PtSmplAll")
                {
                    if (AutoAvgAngularity != null)
                    {
                        AutoAvgAngularity();
                    }

                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #region Method

        /// <summary>
        /// 在使用前，使用该函数处理赋值相关和事件相关的只
        /// </summary>
        public void SetDetailNull()
        {
            Test021201DetailEntry2 detail = new Test021201DetailEntry2();
            // Same reset as in the first row type, with TestData2ID as the excluded key in place
            // of TestData1ID.
            EntityModelUtil.EntityToModel<Test021201DetailEntry2, Test021201DetailEntry2>(detail, this, new Func<PropertyInfo, PropertyInfo, bool>((p1, p2) =>
            {
                //过滤掉（model,Entry类）没有的属性
                if (p1.Name == "TestData2ID" || p1.Name == "TestSerialID" || p1.Name == "TestSerial" || p1.Name == "PTestSerial") return false;
                return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
            }));
   
            
        }

        private void CheckNull()
        {
        }

        #endregion Method
    }
    #endregion 试验明细

}
