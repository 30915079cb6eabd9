/*
 * Settings for a temperature-control instrument entry, built on BaseEntry. Four properties
 * (BaudRate, SerialPort, AgreementVersion and DeviceName) call the RefreshData callback whenever
 * their value actually changes. DeviceCode, DeviceTypeName and DeviceTypeCode are set silently.
 * The callback is passed through the second constructor or assigned directly, and it may be null.
 */
using System;

namespace Entry.DeviceManage.SubItem2
{
    /// <summary>
    /// 智能温度控制仪表详情
    /// </summary>
    [Serializable]
    public class DeviceOtherDetailEntry : BaseEntry
    {
        /// <summary>
        /// Shared by all four notifying setters. The parameterless constructor leaves it null, and
        /// in that case changes are stored without notice.
        /// </summary>
        public DeviceOtherDetailEntryRefreshData RefreshData;
        public DeviceOtherDetailEntry()
            : base()
        { }
        public DeviceOtherDetailEntry(DeviceOtherDetailEntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        #region 扩展
        private int? _baudrate;
        /// <summary>
        /// 波特率
        /// </summary>
        public int? BaudRate
        {
            get { return _baudrate; }
            // Compares nullable ints before storing: 9600 over 9600 is not a change, but null to
            // 9600 is. The value is stored before the call, so the callback sees the new value.
            set
            {
                var isChanged = false;
                if (_baudrate != value)
                {
                    isChanged = true;
                }
                _baudrate = value;
                if (isChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        private string _serialport;
        /// <summary>
        /// 串口
        /// </summary>
        public string SerialPort
        {
            get { return _serialport; }
            // String != compares by value, so assigning an equal string does not notify. Going
            // from null to an empty string does count as a change.
            set
            {
                var isChanged = false;
                if (_serialport != value)
                {
                    isChanged = true;
                }
                _serialport = value;
                if (isChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        private string _agreementversion;
        /// <summary>
        /// 协议
        /// </summary>
        public string AgreementVersion
        {
            get { return _agreementversion; }
            set
            {
                var isChanged = false;
                if (_agreementversion != value)
                {
                    isChanged = true;
                }
                _agreementversion = value;
                if (isChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }



        private string _devicename;
        /// <summary>
        /// Uses the same change-then-notify pattern as the connection settings above.
        /// </summary>
        public string DeviceName
        {
            get { return _devicename; }
            set
            {
                var isChanged = false;
                if (_devicename != value)
                {
                    isChanged = true;
                }
                _devicename = value;
                if (isChanged)
                {
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                }
            }
        }

        private int? _devicecode;
        /// <summary>
        /// Unlike the properties above, this one and the two type fields below never invoke
        /// RefreshData.
        /// </summary>
        public int? DeviceCode
        {
            get { return _devicecode; }
            set { _devicecode = value; }
        }



        private string _devicetypename;
        public string DeviceTypeName
        {
            get { return _devicetypename; }
            set { _devicetypename = value; }
        }

        private string _devicetypecode;
        public string DeviceTypeCode
        {
            get { return _devicetypecode; }
            set { _devicetypecode = value; }
        }
        #endregion
    }
}
