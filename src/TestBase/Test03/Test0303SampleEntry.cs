/*
 * A serializable sample record for one test series that holds descriptive fields and raises a
 * change notification on each assignment. Only SpecShape is acted on here: when OnValueChangedCals
 * receives that property name, it hands the current shape to any handler of SetSpecType. Listeners
 * can use that to adjust shape-dependent settings. The other properties only store their values
 * and notify.
 */
using System;


namespace Entry.TestBase.Test03
{
    /// <summary>
    /// 钢筋原材抽样
    /// </summary>
    [Serializable]
    public class Test0303SampleEntry : BaseEntry
    {
        #region 属性
        /// <summary>
        /// 试验序列
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; OnPropertyChanged("TestSerialID"); }
        }

        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;
        public string SampleCode
        {
            get { return this._samplecode; }
            set { this._samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        private string _sampledesc;
        public string SampleDesc
        {
            get { return this._sampledesc; }
            set { this._sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        /// <summary>
        /// 代表数量
        /// </summary>
        private decimal? _reprquantity;
        public decimal? ReprQuantity
        {
            get { return this._reprquantity; }
            set { this._reprquantity = value; OnPropertyChanged("ReprQuantity"); }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string _unit;
        public string Unit
        {
            get { return this._unit; }
            set { this._unit = value; OnPropertyChanged("Unit"); }
        }

        /// <summary>
        /// 样品来源
        /// </summary>
        private string _sampleorigin;
        public string SampleOrigin
        {
            get { return this._sampleorigin; }
            set { this._sampleorigin = value; OnPropertyChanged("SampleOrigin"); }
        }

        /// <summary>
        /// 取样地点
        /// </summary>
        private string _smplplace;
        public string SmplPlace
        {
            get { return this._smplplace; }
            set { this._smplplace = value; OnPropertyChanged("SmplPlace"); }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        private string _projpos;
        public string ProjPos
        {
            get { return this._projpos; }
            set { this._projpos = value; OnPropertyChanged("ProjPos"); }
        }
        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field behind the
        /// event, so subscribed handlers are left out when the record is serialized. After
        /// deserialization the event has no subscribers until they are attached again.
        /// </summary>
        [field: NonSerialized]
        public event Test07.TestSetStr SetSpecType;

        /// <summary>
        /// 规格尺寸
        /// </summary>
        private string _specshape = "立方体";
        /// <summary>
        /// A new record starts with this shape rather than null, so the shape-change handler has a
        /// value to pass even before the user picks one.
        /// </summary>
        public string SpecShape
        {
            get { return this._specshape; }
            set { this._specshape = value; OnPropertyChanged("SpecShape"); }
        }
        #endregion

        public Test0303SampleEntry() { }

        /// <summary>
        /// Reacts only to SpecShape; every other property name falls through with no effect, and
        /// base.OnValueChangedCals is not called from here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            if (propertyName == "SpecShape")
            {
                // Handlers receive the shape as it is now, so they see the value just assigned.
                // With no subscribers, nothing happens.
                if (this.SetSpecType != null)
                    this.SetSpecType(this.SpecShape);
            }
        }
    }
}
