/*
 * Holds the descriptive fields of one sample record linked to a test by TestSerialID, plus two
 * static choice lists for binder type and molding method. The data properties are plain get/set
 * pairs with no change tracking, so assigning them triggers nothing. RefreshData is a callback a
 * caller can attach. IsNullEntry is fixed to true at construction and can only be changed from
 * inside the class.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test0704SampleEntry : BaseEntry
    {
        /// <summary>
        /// Marked NonSerialized, so the attached callback and the object it targets are not carried
        /// along when the entry is serialized; after deserialization it is null and has to be
        /// attached again.
        /// </summary>
        [NonSerialized]
        public Test0704SampleEntryRefreshData RefreshData;

        /// <summary>
        /// Backing list for InorgBinderTypeList; it is static, so one list is shared by every
        /// instance and stays null until the property is first read.
        /// </summary>
        private static List<string> inorgBinderTypeList;

        private static List<string> moldMethodList;

        private String _testserialid;

        private String _samplecode;

        private String _sampledesc;

        private Decimal? _reprquantity;

        private String _unit;

        private String _sampleorigin;

        private String _smplplace;

        private String _projpos;

        /// <summary>
        /// Starts every new entry with IsNullEntry true; the setter is private, so only code in
        /// this class can change it later.
        /// </summary>
        public Test0704SampleEntry()
            : base()
        {
            this.IsNullEntry = true; 
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so IsNullEntry is already true before the
        /// callback is stored.
        /// </summary>
        public Test0704SampleEntry(Test0704SampleEntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        private bool isNullEntry;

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
        /// 无机结合料类型
        /// </summary>
        public static List<string> InorgBinderTypeList
        {
            get
            {
                // Built on first access and returned as the same List object afterwards, so an
                // item added or removed by any caller is seen by every later caller.
                if (inorgBinderTypeList == null)
                {
                    inorgBinderTypeList = new List<string>();
                    inorgBinderTypeList.Add("水泥稳定土");
                    inorgBinderTypeList.Add("石灰稳定土");
                    inorgBinderTypeList.Add("石灰工业废渣稳定土");
                    inorgBinderTypeList.Add("级配碎石");
                    inorgBinderTypeList.Add("级配砾石");
                    inorgBinderTypeList.Add("填隙碎石");
                }
                return inorgBinderTypeList;
            }
        }

        /// <summary>
        /// 试件成型方法List
        /// </summary>
        public static List<string> MoldMethodList
        {
            get
            {
                // Same first-access pattern as InorgBinderTypeList: the three entries are added
                // once, in this order, and the shared instance is returned from then on.
                if (moldMethodList == null)
                {
                    moldMethodList = new List<string>();
                    moldMethodList.Add("静力压实法");
                    moldMethodList.Add("击实法");
                    moldMethodList.Add("振动压实法");
                }
                return moldMethodList;
            }
        }

 
        /// <summary>
        /// Ties this sample to its test record; stored exactly as given, with no null or format
        /// check.
        /// </summary>
        public String TestSerialID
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


        public String SampleCode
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


        public String SampleDesc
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
        /// Nullable so an unentered quantity stays null rather than becoming zero.
        /// </summary>
        public Decimal? ReprQuantity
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


        public String Unit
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


        public String SampleOrigin
        {
            get
            {
                return _sampleorigin;
            }
            set
            {
                _sampleorigin = value;
            }
        }


        public String SmplPlace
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


        public String ProjPos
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
        /// Any exception from the checks is written with its stack trace to the LogManage error log
        /// and then thrown again to the caller.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "SpecType")
                {
                }

                CheckNull();
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        private void CheckNull()
        {
        }

        /// <summary>
        /// Sets IsNullEntry to true, the same value every constructor assigns.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }
}
