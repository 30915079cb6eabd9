/*
 * Holds sample information for the particle density test, exposing each field twice over one
 * backing field. There is a plain property and a P-prefixed one, each raising OnPropertyChanged
 * under its own name. After the base handling, OnValueChangedCals forwards changes named
 * PSpecShape and PRockStra to the SpecShapeChanged and RockStraChanged events with the new value.
 * Subscribers can then react to a different specimen shape or rock structure. Other property names
 * get only the base handling.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test03
{
    /// <summary>
    /// 颗粒密度试验-样品信息
    /// </summary>
    [Serializable]
    public class Test0302SampleEntry : BaseEntry
    {
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field, so
        /// subscribers are not serialized with the entry.
        /// </summary>
        [field: NonSerialized()]
        public event Action<string> SpecShapeChanged;

        [field: NonSerialized()]
        public event Action<string> RockStraChanged;

        #region 属性

        /// <summary>
        /// 样品编号
        /// </summary>
        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                // Plain and P-prefixed setters share a field but notify different names, so a
                // listener keyed on one name does not see writes made through the other.
                this.OnPropertyChanged("SampleCode");
            }
        }
        /// <summary>
        /// 样品说明
        /// </summary>
        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                this.OnPropertyChanged("SampleDesc");
            }
        }
        /// <summary>
        /// 代表数量
        /// </summary>
        private decimal? _reprquantity;

        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                this.OnPropertyChanged("ReprQuantity");
            }
        }
        /// <summary>
        /// 代表数量单位
        /// </summary>
        private string _unit;

        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                this.OnPropertyChanged("Unit");
            }
        }
        /// <summary>
        /// 样品来源类型
        /// </summary>
        private string _sampleorigin;

        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                this.OnPropertyChanged("SampleOrigin");
            }
        }
        /// <summary>
        /// 样品位置
        /// </summary>
        private string _smplplace;

        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                this.OnPropertyChanged("SmplPlace");
            }
        }
        /// <summary>
        /// 取样部位
        /// </summary>
        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                this.OnPropertyChanged("ProjPos");
            }
        }
        /// <summary>
        /// 试件形状
        /// </summary>
        private string _specshape = "立方体";

        /// <summary>
        /// Starts with a preset value rather than null, so a new entry already has a shape before
        /// any selection.
        /// </summary>
        public string SpecShape
        {
            get { return _specshape; }
            set
            {
                // This class's OnValueChangedCals matches only PSpecShape, so writing SpecShape
                // directly does not raise SpecShapeChanged here.
                _specshape = value;
                this.OnPropertyChanged("SpecShape");
            }
        }
        /// <summary>
        /// 岩石结构
        /// </summary>
        private string _rockstra = "有显著层理";

        /// <summary>
        /// Also preset, so RockStra is non-null on a new entry.
        /// </summary>
        public string RockStra
        {
            get { return _rockstra; }
            set
            {
                _rockstra = value;
                this.OnPropertyChanged("RockStra");
            }
        }
        /// <summary>
        /// 孔隙中存在的水
        /// </summary>
        private string _waterstate;

        public string WaterState
        {
            get { return _waterstate; }
            set
            {
                _waterstate = value;
                this.OnPropertyChanged("WaterState");
            }
        }

        /// <summary>
        /// 样品编号
        /// </summary>
        public string PSampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                this.OnPropertyChanged("PSampleCode");
            }
        }
        /// <summary>
        /// 样品说明
        /// </summary>
        public string PSampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                this.OnPropertyChanged("PSampleDesc");
            }
        }
        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? PReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                this.OnPropertyChanged("PReprQuantity");
            }
        }
        /// <summary>
        /// 代表数量单位
        /// </summary>
        public string PUnit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                this.OnPropertyChanged("PUnit");
            }
        }
        /// <summary>
        /// 样品来源类型
        /// </summary>
        public string PSampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                this.OnPropertyChanged("PSampleOrigin");
            }
        }
        /// <summary>
        /// 样品位置
        /// </summary>
        public string PSmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                this.OnPropertyChanged("PSmplPlace");
            }
        }
        /// <summary>
        /// 取样部位
        /// </summary>
        public string PProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                this.OnPropertyChanged("PProjPos");
            }
        }
        /// <summary>
        /// 试件形状
        /// </summary>
        public string PSpecShape
        {
            get { return _specshape; }
            set
            {
                _specshape = value;
                // Notifying as PSpecShape is the path that leads to the SpecShapeChanged event.
                this.OnPropertyChanged("PSpecShape");
            }
        }
        /// <summary>
        /// 岩石结构
        /// </summary>
        public string PRockStra
        {
            get { return _rockstra; }
            set
            {
                _rockstra = value;
                this.OnPropertyChanged("PRockStra");
            }
        }
        /// <summary>
        /// 孔隙中存在的水
        /// </summary>
        public string PWaterState
        {
            get { return _waterstate; }
            set
            {
                _waterstate = value;
                this.OnPropertyChanged("PWaterState");
            }
        }

        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            // The base call runs before the try block, so only exceptions from the event handlers
            // below are logged here before being rethrown.
            base.OnValueChangedCals(propertyName);
            try
            {
                if (propertyName == "PSpecShape")
                {
                    // The null check skips the event when nobody has subscribed; a subscriber's
                    // exception lands in the catch below.
                    if (SpecShapeChanged != null)
                    {
                        // Passes the value read back through the getter, which is the value just
                        // written to _specshape.
                        SpecShapeChanged(PSpecShape);
                    }
                }

                if (propertyName == "PRockStra")
                {
                    if (RockStraChanged != null)
                    {
                        // Same pattern as the shape event, carrying the current rock structure
                        // text.
                        RockStraChanged(PRockStra);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message +
                             "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
