/*
 * Holds the header data of one sample: descriptive strings, mix values, the forming date, and
 * static option lists for binder type and mold method shared by all instances. Most setters only
 * store. SpecType, DesignStrth and RoadGrade also call OnDetailPropertyChanged, which passes the
 * new value to SetSpecType, SetDesignStrth or SetRoadGrade when that event has handlers.
 * IsNullEntry starts true in both constructors, and within this class only SetNoNull clears it.
 * SFormDate exposes FormDate as a yyyy-MM-dd string and parses text back into the same field.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 无机结合料稳定材料取样制件
    /// </summary>
    [Serializable]
    public class Test0702SampleEntry : BaseEntry
    {

        /// <summary>
        /// 抽象工厂
        /// </summary>
        [NonSerialized]
        public Test0702SampleEntryRefreshData RefreshData;

        /// <summary>
        /// 设计强度
        /// </summary>
        [field: NonSerialized]
        public event TestSetDec SetDesignStrth;

        /// <summary>
        /// 规格类型
        /// </summary>
        [field: NonSerialized]
        public event TestSetStr SetSpecType;

        /// <summary>
        /// 公路等级
        /// </summary>
        [field: NonSerialized]
        public event TestSetStr SetRoadGrade;

        /// <summary>
        /// 检测对象是否是空的
        /// </summary>
        private bool _isNullEntry;

        /// <summary>
        /// 检测对象是否是空的
        /// </summary>
        public bool IsNullEntry
        {
            get
            {
                return _isNullEntry;
            }
            // The private setter limits changes to this class: the constructor sets the flag and
            // SetNoNull clears it.
            private set
            {
                _isNullEntry = value;
            }
        }

        #region Construction

        /// <summary>
        /// 构造函数
        /// </summary>
        public Test0702SampleEntry()
        {
            // Every instance starts marked as empty until SetNoNull is called.
            IsNullEntry = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so IsNullEntry is set before the delegate is
        /// stored.
        /// </summary>
        public Test0702SampleEntry(Test0702SampleEntryRefreshData refreshData)
            : this()
        {
            // The stored delegate is marked NonSerialized and is not carried through binary
            // serialization.
            RefreshData = refreshData;
        }
        #endregion

        #region Model List

        /// <summary>
        /// Static, so one list serves every instance.
        /// </summary>
        private static List<string> inorgBinderTypeList;

        public static List<string> InorgBinderTypeList
        {
            get
            {
                // Built on first read. Later reads return the same List instance, so any change a
                // caller makes to it is seen by every caller.
                if (inorgBinderTypeList == null)
                {
                    inorgBinderTypeList = new List<string>();
                    inorgBinderTypeList.Add("水泥稳定土");
                    inorgBinderTypeList.Add("石灰稳定土");
                    inorgBinderTypeList.Add("石灰工业废渣稳定土");
                    inorgBinderTypeList.Add("级配碎石");
                    inorgBinderTypeList.Add("级配砾石");
                    // Six entries in all, with no empty choice.
                    inorgBinderTypeList.Add("填隙碎石");
                }
                return inorgBinderTypeList;

            }
        }




        private static List<string> moldMethodList;

        public static List<string> MoldMethodList
        {
            get
            {
                // Same lazy pattern as InorgBinderTypeList, with its own static field.
                if (moldMethodList == null)
                {
                    moldMethodList = new List<string>();
                    // The first option is string.Empty, ahead of the three named methods.
                    moldMethodList.Add(string.Empty);
                    moldMethodList.Add("静力压实法");
                    moldMethodList.Add("击实法");
                    moldMethodList.Add("振动压实法");
                }
                return moldMethodList;

            }
        }
        #endregion

        #region WCF属性
        /// <summary>
        /// 检测样品编号
        /// </summary>
        private string _testserialid;

        /// <summary>
        /// 送检单位编号
        /// </summary>
        private string _samplecode;

        /// <summary>
        /// 样品描述
        /// </summary>
        private string _sampledesc;

        /// <summary>
        /// 代表数量
        /// </summary>
        private decimal? _reprquantity;

        /// <summary>
        /// 单位代号
        /// </summary>
        private string _unit;

        /// <summary>
        /// 取样地点
        /// </summary>
        private string _smplplace;

        /// <summary>
        /// 工程部位
        /// </summary>
        private string _projpos;

        /// <summary>
        /// 无机结合料种类
        /// </summary>
        private string _inorgbindertype;

        /// <summary>
        /// 水泥或石灰剂量
        /// </summary>
        private string _cementlimegrade;

        /// <summary>
        /// 掺加量
        /// </summary>
        private decimal? _usage;

        /// <summary>
        /// 规格类型
        /// </summary>
        private string _spectype;

        /// <summary>
        /// 最佳含水率
        /// </summary>
        private decimal? _wopti;

        /// <summary>
        /// 最大干密度
        /// </summary>
        private decimal? _dmaxdry;

        /// <summary>
        /// 设计强度
        /// </summary>
        private decimal? _designstrth;

        /// <summary>
        /// 成型方法
        /// </summary>
        private string _moldmethod;

        /// <summary>
        /// 成型日期
        /// </summary>
        private DateTime? _formdate;

        /// <summary>
        /// 公路等级
        /// </summary>
        private string _roadgrade;

        /// <summary>
        /// 桩号
        /// </summary>
        private string _stakeno;

        /// <summary>
        /// 检测样品编号
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        /// <summary>
        /// 送检单位编号
        /// </summary>
        public string SampleCode
        {
            get
            {
                return _samplecode;
            }
            set
            {
                _samplecode = value;
            }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        public string SampleDesc
        {
            get
            {
                return _sampledesc;
            }
            set
            {
                _sampledesc = value;
            }
        }

        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? ReprQuantity
        {
            get
            {
                return _reprquantity;
            }
            set
            {
                _reprquantity = value;
            }
        }

        /// <summary>
        /// 单位代号
        /// </summary>
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
            }
        }

        /// <summary>
        /// 取样地点
        /// </summary>
        public string SmplPlace
        {
            get
            {
                return _smplplace;
            }
            set
            {
                _smplplace = value;
            }
        }

        /// <summary>
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get
            {
                return _projpos;
            }
            set
            {
                _projpos = value;
            }
        }

        /// <summary>
        /// 无机结合料种类
        /// </summary>
        public string InorgBinderType
        {
            get
            {
                return _inorgbindertype;
            }
            set
            {
                // Stored as given. This setter does not compare the value against
                // InorgBinderTypeList.
                _inorgbindertype = value;
            }
        }

        /// <summary>
        /// 水泥或石灰剂量
        /// </summary>
        public string CementLimeGrade
        {
            get
            {
                return _cementlimegrade;
            }
            set
            {
                _cementlimegrade = value;
            }
        }

        /// <summary>
        /// 掺加量
        /// </summary>
        public decimal? Usage
        {
            get
            {
                return _usage;
            }
            set
            {
                _usage = value;
            }
        }

        /// <summary>
        /// 规格类型
        /// </summary>
        public string SpecType
        {
            get
            {
                return _spectype;
            }
            set
            {
                _spectype = value;
                // SetSpecType is raised on each set, even when the value is unchanged.
                OnDetailPropertyChanged("SpecType");

            }
        }

        /// <summary>
        /// 最佳含水率
        /// </summary>
        public decimal? wOpti
        {
            get
            {
                return _wopti;
            }
            set
            {
                _wopti = value;
            }
        }

        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? dMaxDry
        {
            get
            {
                return _dmaxdry;
            }
            set
            {
                _dmaxdry = value;
            }
        }

        /// <summary>
        /// 设计强度
        /// </summary>
        public decimal? DesignStrth
        {
            get
            {
                return _designstrth;
            }
            set
            {
                _designstrth = value;
                // Unlike wOpti and dMaxDry, this setter notifies listeners.
                OnDetailPropertyChanged("DesignStrth");
            }
        }

        /// <summary>
        /// 成型方法
        /// </summary>
        public string MoldMethod
        {
            get
            {
                return _moldmethod;
            }
            set
            {
                // Stored as given. This setter does not compare the value against MoldMethodList.
                _moldmethod = value;
            }
        }

        /// <summary>
        /// 成型日期
        /// </summary>
        public DateTime? FormDate
        {
            get
            {
                return _formdate;
            }
            set
            {
                // FormDate and SFormDate share _formdate, so a write through either is seen by
                // both.
                _formdate = value;
            }
        }


        /// <summary>
        /// 成型日期
        /// </summary>
        public string SFormDate
        {
            get
            {
                // Null gives string.Empty. Otherwise the date part is formatted as yyyy-MM-dd, and
                // any time part is dropped from the text.
                return _formdate == null ? string.Empty : _formdate.Value.ToString("yyyy-MM-dd");
            }
            set
            {
                DateTime date;
                // TryParse uses the current culture's formats. Null, empty or unparsable text
                // clears the date instead of throwing.
                if (DateTime.TryParse(value, out date))
                {
                    // Any time part in the parsed text is kept in _formdate, even though the
                    // getter shows only the date.
                    _formdate = date;
                }
                else
                {
                    _formdate = (DateTime?)null;
                }
            }
        }


        /// <summary>
        /// 公路等级
        /// </summary>
        public string RoadGrade
        {
            get
            {
                return _roadgrade;
            }
            set
            {
                _roadgrade = value;
                // SetRoadGrade is raised on each set.
                OnDetailPropertyChanged("RoadGrade");
            }
        }

        /// <summary>
        /// 桩号
        /// </summary>
        public string StakeNo
        {
            get
            {
                return _stakeno;
            }
            set
            {
                _stakeno = value;
            }
        }
        #endregion

        #region 内部计算和逻辑方法
        /// <summary>
        /// 实体属性改变方法
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {

                // Each notifying property name maps to one event. The null checks skip the raise
                // when no handler is attached.
                if (propertyName == "SpecType")
                {
                    if (SetSpecType != null)
                    {
                        // Handlers run synchronously inside the SpecType setter. A handler
                        // exception therefore reaches the catch below after _spectype is already
                        // stored.
                        SetSpecType(this.SpecType);
                    }
                }
                if (propertyName == "RoadGrade")
                {
                    if (SetRoadGrade != null)
                    {
                        SetRoadGrade(this.RoadGrade);
                    }
                }

                if (propertyName == "DesignStrth")
                {
                    if (SetDesignStrth != null)
                    {
                        // The value is passed as decimal?, so a cleared strength reaches handlers
                        // as null.
                        SetDesignStrth(this.DesignStrth);
                    }
                }

                // CheckNull has an empty body, so setters never change IsNullEntry.
                CheckNull();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows to the caller of the setter.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void CheckNull()
        {
        }

        /// <summary>
        /// 泯灭NullEntry标识
        /// </summary>
        public void SetNoNull()
        {
            // One-way: nothing in this class sets IsNullEntry back to true after construction.
            this.IsNullEntry = false;
        }

        #endregion

    }
}
