/*
 * Holds the description of one rock sample and tells listeners when its rock property text
 * changes. Each setter raises OnPropertyChanged with its own name. OnValueChangedCals acts only on
 * the name RockProp and passes the current RockProp value to the SetRockProp event. Exceptions on
 * that path are logged and then thrown again.
 */
using System;
using Utlity;


namespace Entry.TestBase.Test03
{
    #region 岩石

    [Serializable]
    public class Test0304SampleEntry : BaseEntry
    {
        #region 定义事件
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing field. Subscribers are not
        /// written out with the object, and the event is empty after deserialization.
        /// </summary>
        [field: NonSerialized]
        public event SetRockProp SetRockProp;
        #endregion

        #region 全局变量
        //试样编号
        private string _samplecode;
        //试样描述
        private string _sampledesc;
        //代表数量
        private decimal? _reprquantity;
        //单位
        private string _unit;
        //来样情况
        private string _sampleorigin;
        //取样或加工地点
        private string _smplplace;
        //工程部位
        private string _projpos;
        //岩石性状
        private string _rockprop = "层理均匀";
        #endregion

        #region 属性

        /// <summary>
        /// 试样编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                OnPropertyChanged("SampleCode");
            }
        }

        /// <summary>
        /// 试样描述
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("SampleDesc");
            }
        }

        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set
            {
                _reprquantity = value;
                OnPropertyChanged("ReprQuantity");
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// 来样情况
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set
            {
                _sampleorigin = value;
                OnPropertyChanged("SampleOrigin");
            }
        }

        /// <summary>
        /// 取样或加工地点
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
                OnPropertyChanged("SmplPlace");
            }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                OnPropertyChanged("ProjPos");
            }
        }

        /// <summary>
        /// 岩石性状
        /// </summary>
        public string RockProp
        {
            // The other text fields start null, but RockProp starts with a non-empty default, so a
            // new sample already has a rock property before any input.
            get { return _rockprop; }
            set
            {
                _rockprop = value;
                OnPropertyChanged("RockProp");
            }
        }

        #endregion

        
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only the RockProp name is acted on; every other name passes through this
                // override without any work.
                if (propertyName == "RockProp")
                {
                    // The event is null when nobody has subscribed, for example after
                    // deserialization, so the check avoids invoking it.
                    if (SetRockProp != null)
                    {
                        SetRockProp(RockProp);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace, then rethrown so the
                // caller still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }

    #endregion
}
