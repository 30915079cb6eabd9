/*
 * Holds the sample header of a test: serial ID, sample code and description, quantity and unit,
 * sampling place, project position, binder type, cement or lime grade, and usage. Each value has a
 * plain property and a P-prefixed property over one field, and neither raises change notification
 * here. InorgBinderTypeList supplies six fixed binder type names shared by all instances.
 * RefreshData is an optional callback given at construction and is left out of serialization.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test0701SampleEntry : BaseEntry
    {
        /// <summary>
        /// Marked NonSerialized, so a deserialized entry comes back with this field null until it
        /// is set again.
        /// </summary>
        [NonSerialized]
        public Test0701SampleEntryRefreshData RefreshData;

        /// <summary>
        /// Every new entry starts with IsNullEntry true. The other constructor chains here, so it
        /// does too.
        /// </summary>
        public Test0701SampleEntry()
        {
            this.IsNullEntry = true;
        }

        public Test0701SampleEntry(Test0701SampleEntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        /// <summary>
        /// Set only inside this class, by the constructor and by SetNoNull.
        /// </summary>
        public bool IsNullEntry { get; private set; }

        /// <summary>
        /// Static cache that is filled on the first read of InorgBinderTypeList and kept for the
        /// life of the process.
        /// </summary>
        private static List<String> inorgBinderTypeList;
        public static List<String> InorgBinderTypeList
        {
            get
            {
                // The list is created once and the same List instance is returned on every read.
                // An Add or Remove by any caller therefore changes it for all entries.
                if (Test0701SampleEntry.inorgBinderTypeList == null)
                {
                    Test0701SampleEntry.inorgBinderTypeList = new List<String>();
                    Test0701SampleEntry.inorgBinderTypeList.Add("水泥稳定土");
                    Test0701SampleEntry.inorgBinderTypeList.Add("石灰稳定土");
                    Test0701SampleEntry.inorgBinderTypeList.Add("石灰工业废渣稳定土");
                    Test0701SampleEntry.inorgBinderTypeList.Add("级配碎石");
                    Test0701SampleEntry.inorgBinderTypeList.Add("级配砾石");
                    Test0701SampleEntry.inorgBinderTypeList.Add("填隙碎石");
                }
                return Test0701SampleEntry.inorgBinderTypeList;
            }
        }

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _samplecode;
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        private string _sampledesc;
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        private decimal? _reprquantity;
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }
        private string _unit;
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        private string _smplplace;
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        private string _projpos;
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        private string _inorgbindertype;
        public string InorgBinderType
        {
            get { return _inorgbindertype; }
            set { _inorgbindertype = value; }
        }
        private string _cementlimegrade;
        public string CementLimeGrade
        {
            get { return _cementlimegrade; }
            set { _cementlimegrade = value; }
        }
        private decimal? _designusage;
        /// <summary>
        /// Backed by _designusage, which is shared with PUsage.
        /// </summary>
        public decimal? Usage
        {
            get { return _designusage; }
            set { _designusage = value; }
        }

        /// <summary>
        /// Uses the same field as SampleCode. This P property and those after it add no
        /// notification, so writing through either name has the same effect.
        /// </summary>
        public string PSampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }
        public string PSampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }
        public decimal? PReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }
        public string PUnit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public string PSmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }
        public string PProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }
        public string PInorgBinderType
        {
            get { return _inorgbindertype; }
            set { _inorgbindertype = value; }
        }
        public string PCementLimeGrade
        {
            get { return _cementlimegrade; }
            set { _cementlimegrade = value; }
        }
        public decimal? PUsage
        {
            get { return _designusage; }
            set { _designusage = value; }
        }

        /// <summary>
        /// Private helper that runs CheckNull. Exceptions are logged with their stack trace and
        /// thrown again.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "SpecType")
                {

                }

                this.CheckNull();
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
        /// The public way to set IsNullEntry, whose setter is private.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }

    }
}
