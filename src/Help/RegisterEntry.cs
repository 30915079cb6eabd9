/*
 * Stores a project's registration details and verifies them. Each setter stores its value and then
 * calls OnPropertyChanged with the property's own name. isRegistered rebuilds a code from four
 * stored fields and compares it with the saved registration code. Fields start as empty strings
 * and version 0. ProjectCode takes no part in the check, so changing it never alters the result.
 */
using System;
using System.Text;

using Entry;
using Utlity;

namespace Entry.Help
{
    /// <summary>
    /// 工程项目登录信息
    /// </summary>
    [Serializable]
    public class RegisterEntry : BaseEntry
    {
        /// <summary>
        /// 项目编码
        /// </summary>
        public string ProjectCode
        {
            get
            {
                return _projectCode;
            }
            set
            {
                // The field is written before the notification, so handlers that read the property
                // see the new value.
                _projectCode = value;
                this.OnPropertyChanged("ProjectCode");
            }
        }

        /// <summary>
        /// 版本，（0：试用版、1：正式版）
        /// </summary>
        public int VersionType
        {
            get
            {
                return _versionType;
            }
            set
            {
                // Version is part of the hashed text, so changing it breaks a code that matched
                // before.
                _versionType = value;
                this.OnPropertyChanged("VersionType");
            }
        }
        /// <summary>
        /// 第一个项目名称
        /// </summary>
        public string ProjectName1
        {
            get
            {
                return _projectName1;
            }
            set
            {
                _projectName1 = value;
                this.OnPropertyChanged("ProjectName1");
            }
        }

        /// <summary>
        /// 第二个项目名称
        /// </summary>
        public string ProjectName2
        {
            get
            {
                return _projectName2;
            }
            set
            {
                _projectName2 = value;
                this.OnPropertyChanged("ProjectName2");
            }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                _projectName = value;
                this.OnPropertyChanged("ProjectName");
            }
        }

        /// <summary>
        /// 注册码
        /// </summary>
        public string RegisterCode
        {
            get
            {
                return _registerCode;
            }
            set
            {
                _registerCode = value;
                this.OnPropertyChanged("RegisterCode");
            }
        }
        /// <summary>
        /// 是否已注册
        /// </summary>
        /// <returns></returns>
        public bool isRegistered()
        {
            //使用，项目名称
            // 版本，（0：试用版、1：正式版）
            // 第一个项目名称
            // 第二个项目名称
            // 加密生成注册码
            StringBuilder projStr = new StringBuilder();
            // Order is name, version, first name, second name; for example, A, 1, B and C give the
            // text A1BC, and any change to the fields or their order changes every code.
            projStr.Append(_projectName);
            projStr.Append(_versionType);
            projStr.Append(_projectName1);
            projStr.Append(_projectName2);
            string pCode = MD5Util.GetMD5Hash(projStr.ToString());

            // string.Equals is ordinal and case-sensitive, so the stored code must match the hash
            // text exactly; a null stored code returns false.
            return pCode.Equals(_registerCode);
        }

        #region Fields

        private string _projectCode = string.Empty;
        private int _versionType = 0;
        private string _projectName1 = string.Empty;
        private string _projectName2 = string.Empty;
        private string _projectName = string.Empty;
        private string _registerCode = string.Empty;

        #endregion Fields
    }
}
