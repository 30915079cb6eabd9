/*
 * Carries one specimen record for automatic data collection: test and specimen identifiers, device
 * names, loading readings, end-of-test details, an operator and a set of deletion fields. Every
 * property is a plain pass-through to its own field, with no notification or validation. Nullable
 * types mark values that may be absent. SpecSerialID, GetDpmtData, DeleteID and DbCreateTime are
 * non-nullable value types, so they always hold a value.
 */
using System;

namespace Entry.AutoCollection
{
    /// <summary>
    /// 试件信息
    /// </summary>
    public class SpecimenInfoEntry
    {
        private string _testserialid;
        /// <summary>
        /// 主键
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        private string _testcode;
        /// <summary>
        /// 试验编码
        /// </summary>
        public string TestCode
        {
            get { return _testcode; }
            set { _testcode = value; }
        }
        /// <summary>
        /// 试验名称
        /// </summary>
        private string _testname;
        public string TestName
        {
            get { return _testname; }
            set { _testname = value; }
        }
        private string _testrules;

        public string TestRules
        {
            get { return _testrules; }
            set { _testrules = value; }
        }

        /// <summary>
        /// Non-nullable, so an instance never given a specimen serial reports 0 rather than null.
        /// </summary>
        private int _specserialid;
        public int SpecSerialID
        {
            get { return _specserialid; }
            set { _specserialid = value; }
        }
        private string _speccode;
        public string SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }
        private string _devicetypename;
        public string DeviceTypeName
        {
            get { return _devicetypename; }
            set { _devicetypename = value; }
        }
        private string _testdevicename;
        public string TestDeviceName
        {
            get { return _testdevicename; }
            set { _testdevicename = value; }
        }
        /// <summary>
        /// PressMeasure through CollectionFrequency are nullable, so an absent reading stays null
        /// and is never mistaken for a stored 0.
        /// </summary>
        private int? _pressmeasure;
        public int? PressMeasure
        {
            get { return _pressmeasure; }
            set { _pressmeasure = value; }
        }
        /// <summary>
        /// Starts false, and nothing in this class changes it.
        /// </summary>
        private bool _getdpmtdata = false;
        public bool GetDpmtData
        {
            get { return _getdpmtdata; }
            set { _getdpmtdata = value; }
        }
        private decimal? _averageloadingspeed;
        public decimal? AverageLoadingSpeed
        {
            get { return _averageloadingspeed; }
            set { _averageloadingspeed = value; }
        }
        private int? _loadingspeedstate;
        public int? LoadingSpeedState
        {
            get { return _loadingspeedstate; }
            set { _loadingspeedstate = value; }
        }
        private int? _testendtype;
        public int? TestEndType
        {
            get { return _testendtype; }
            set { _testendtype = value; }
        }
        private DateTime? _testendtime;
        public DateTime? TestEndTime
        {
            get { return _testendtime; }
            set { _testendtime = value; }
        }
        private int? _collectionfrequency;
        public int? CollectionFrequency
        {
            get { return _collectionfrequency; }
            set { _collectionfrequency = value; }
        }
        private string _testoperator;
        public string TestOperator
        {
            get { return _testoperator; }
            set { _testoperator = value; }
        }
        /// <summary>
        /// DeleteID starts false and does not depend on DelOperator, DeleteReason or DeleteDate.
        /// Setting it fills none of them, so each must be set separately.
        /// </summary>
        private bool _deleteid = false;
        public bool DeleteID
        {
            get { return _deleteid; }
            set { _deleteid = value; }
        }
        private string _deloperator;
        public string DelOperator
        {
            get { return _deloperator; }
            set { _deloperator = value; }
        }
        private string _deletereason;
        public string DeleteReason
        {
            get { return _deletereason; }
            set { _deletereason = value; }
        }
        private DateTime? _deletedate;
        public DateTime? DeleteDate
        {
            get { return _deletedate; }
            set { _deletedate = value; }
        }
        private DateTime? _specimentesttime;
        public DateTime? SpecimenTestTime
        {
            get { return _specimentesttime; }
            set { _specimentesttime = value; }
        }
        /// <summary>
        /// Set from the local clock when the object is constructed, so a new record carries its
        /// creation time until a caller overwrites it.
        /// </summary>
        private DateTime _dbcreatetime = DateTime.Now;
        public DateTime DbCreateTime
        {
            get { return _dbcreatetime; }
            set { _dbcreatetime = value; }
        }
    }
}
