/*
 * Holds a sample's identity and mix description and tells subscribers when the mix choice changes.
 * The MixtureName, GradationType and AsphType setters go through OnDetailPropertyChanged. It
 * raises SetTModel with a fresh Test090601MixtureNameAndGradationType that carries both current
 * values, or SetAsphType with the asphalt type. The RefreshData delegate and both events are
 * non-serialized, so callbacks are not saved with the data. IsNullEntry is set true by the
 * constructor and by SetNoNull, and CheckNull has an empty body.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    [Serializable]
    public class Test0903SampleEntry : BaseEntry
    {
        /// <summary>
        /// This is a plain public delegate field rather than an event, so NonSerialized applies to
        /// it directly without the field: target.
        /// </summary>
        [NonSerialized]
        public Test0903SampleEntryRefreshData RefreshData;
        [field: NonSerialized]
        public event Test0902SampleEntrySetTModel SetTModel;
        [field: NonSerialized]
        public event TestSetStr SetAsphType;

        private bool isNullEntry;
        private String _testserialid;
        private int _marshallgrouptype = 0;
        private String _samplecode;
        private String _sampledesc;
        private String _mixturename;
        private String _gradationtype;
        private String _asphtype;
        private String _asphgrade;
        private String _projpos;
        private String _smplplace;

        public Test0903SampleEntry()
            : base()
        {
            // Every new entry starts flagged as empty.
            IsNullEntry = true;
        }

        /// <summary>
        /// Chains to this(), so IsNullEntry is already true before the refresh callback is stored.
        /// </summary>
        public Test0903SampleEntry(Test0903SampleEntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        /// <summary>判断明细信息是否为空</summary>
        public Boolean IsNullEntry
        {
            get { return isNullEntry; }
            // Outside code can only read the flag. SetNoNull writes the backing field directly.
            private set { isNullEntry = value; }
        }

        /// <summary>样品标识</summary>
        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>马歇尔柱分组类型</summary>
        public int MarshallGroupType
        {
            get { return _marshallgrouptype; }
            set { _marshallgrouptype = value; }
        }

        /// <summary>试样编号</summary>
        public String SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        /// <summary>试样描述</summary>
        public String SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }

        /// <summary>试样类型</summary>
        public String MixtureName
        {
            get { return _mixturename; }
            set { _mixturename = value; OnDetailPropertyChanged("MixtureName"); }
        }

        /// <summary>砼类别</summary>
        public String GradationType
        {
            get { return _gradationtype; }
            set { _gradationtype = value; OnDetailPropertyChanged("GradationType"); }
        }

        /// <summary>油石比-沥青类型</summary>
        public String AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; OnDetailPropertyChanged("AsphType"); }
        }

        /// <summary>油石比-沥青标号</summary>
        public String AsphGrade
        {
            get { return _asphgrade; }
            set { _asphgrade = value; }
        }

        /// <summary>工程部位</summary>
        public String ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        /// <summary>试样取样地点</summary>
        public String SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }

        #region && Method

        /// <summary>
        /// Both MixtureName and GradationType send the full pair, so a subscriber always gets both
        /// latest values. For example, setting GradationType after MixtureName sends the earlier
        /// MixtureName together with the new GradationType. Each event is skipped when it has no
        /// subscriber. Any exception is written to the log with its stack trace and then rethrown
        /// to the setter's caller.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "MixtureName" || propertyName == "GradationType")
                {
                    if (SetTModel != null)
                        SetTModel(new Test090601MixtureNameAndGradationType() { MixtureName = this.MixtureName, GradationType = this.GradationType });
                }

                if (propertyName == "AsphType") 
                {
                    if (SetAsphType != null)
                        SetAsphType(this.AsphType);
                }

                // Runs after every handled property name, including ones that match no branch.
                CheckNull();
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {
        }

        /// <summary>
        /// Writes the field directly, bypassing the private setter, and sets it to true.
        /// </summary>
        public void SetNoNull()
        {
            isNullEntry = true;
        }

        #endregion
    }
}
