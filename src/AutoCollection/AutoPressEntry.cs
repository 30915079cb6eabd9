/*
 * Holds one automatically collected reading as plain get/set properties. A reading carries test
 * and spec identifiers, a device type name, an optional collection location, and optional
 * pressure, voltage and displacement values, plus a record time and a completion flag. The class
 * does not derive from BaseEntry, so setting a property raises no change notification and nothing
 * is recalculated.
 */
using System;

namespace Entry.AutoCollection
{
    public class AutoPressEntry
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AutoPressEntry()
        { }

        #region Model
        private string _testserialid;
        private string _testcode;
        private int _specserialid;
        private string _speccode;
        private string _devicetypename;
        private int? _collectionlocationserial;
        /// <summary>
        /// The three measured values are nullable, so a reading can be stored before every channel
        /// has a value, and readers must check HasValue before using .Value.
        /// </summary>
        private decimal? _pressurevalue;
        private decimal? _voltagevalue;
        private decimal? _displacement;
        /// <summary>
        /// Defaults to the local clock time at the moment the object is constructed, not the moment
        /// a value is assigned, so a reading kept a while before being filled keeps its
        /// construction time unless RecordTime is set.
        /// </summary>
        private DateTime _recordtime = DateTime.Now;
        /// <summary>
        /// A new reading starts as not complete until CompleteID is set to true.
        /// </summary>
        private bool _completeid = false;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public string TestCode
        {
            get { return _testcode; }
            set { _testcode = value; }
        }

        public int SpecSerialID
        {
            get { return _specserialid; }
            set { _specserialid = value; }
        }

        public string SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }

        public string DeviceTypeName
        {
            get { return _devicetypename; }
            set { _devicetypename = value; }
        }

        public int? CollectionLocationSerial
        {
            get { return _collectionlocationserial; }
            set { _collectionlocationserial = value; }
        }

        public decimal? PressureValue
        {
            get { return _pressurevalue; }
            set { _pressurevalue = value; }
        }

        public decimal? VoltageValue
        {
            get { return _voltagevalue; }
            set { _voltagevalue = value; }
        }

        /// <summary>
        /// 位移值
        /// </summary>
        public decimal? Displacement
        {
            get { return _displacement; }
            set { _displacement = value; }

        }   

        public DateTime RecordTime
        {
            get { return _recordtime; }
            set { _recordtime = value; }
        }

        public bool CompleteID
        {
            get { return _completeid; }
            set { _completeid = value; }
        }
        #endregion

    }
}
