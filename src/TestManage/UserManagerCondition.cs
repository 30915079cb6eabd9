/*
 * Holds a user record that serves both as query conditions and as editable user details: codes,
 * name, role and state text, personal, education and job data as strings, a nullable sex flag, and
 * two byte arrays for an electronic signature and a photo. Every property setter stores its field
 * and then calls OnPropertyChanged with its own name. OnValueChangedCals rewrites Birth,
 * EvaluationTime and GraduationTime as yyyy-MM-dd when their text parses as a date, writing the
 * backing field directly. ClearCondition resets most fields through the public setters, so each
 * reset raises its own notification, but it leaves Code unchanged.
 */
using System;

namespace Entry.TestManage
{
    /// <summary>
    /// 用户实体
    /// </summary>
    [Serializable]
    public class UserManagerCondition : BaseEntry
    {
        /// <summary>
        /// ClearCondition leaves the user code as it is, so a reset condition keeps filtering on
        /// the same code.
        /// </summary>
        private string strCode; //用户编码
        private string strName;//用户名称
        private string strRoletype; //角色类型编码
        private string strPersonstate; //人员状态
        /// <summary>
        /// Leader is text rather than a bool; ClearCondition resets it to a fixed text instead of
        /// empty.
        /// </summary>
        private string strLeader;//是否领导
        /// <summary>
        /// The array is held by reference: the getter returns the same array, so editing its bytes
        /// changes the stored signature without a setter call or notification.
        /// </summary>
        private byte[] biElecsign;//电子签名
        /// <summary>
        /// 用户编码
        /// </summary>
        public string Code
        {
            get
            {
                return this.strCode;
            }
            set
            {
                this.strCode = value;
                // Each setter in this class writes the field first and then notifies with its own
                // property name, so handlers read the updated value.
                OnPropertyChanged("Code");
            }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string Name
        {
            get
            {
                return strName;
            }
            set
            {
                strName = value;
                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// 角色类型编码
        /// </summary>
        public string RoleType
        {
            get
            {
                return strRoletype;
            }
            set
            {
                strRoletype = value;
                // Role type is free text here; no check ties it to a known list of roles.
                this.OnPropertyChanged("RoleType");
            }
        }
        /// <summary>
        /// 人员状态
        /// </summary>
        public string PersonState
        {
            get
            {
                return strPersonstate;
            }
            set
            {
                strPersonstate = value;
                this.OnPropertyChanged("PersonState");
            }
        }
        /// <summary>
        /// 是否领导
        /// </summary>
        public string Leader
        {
            get
            {
                return strLeader;
            }
            set
            {
                strLeader = value;
                this.OnPropertyChanged("Leader");
            }
        }
        /// <summary>
        /// 电子签名
        /// </summary>
        public byte[] ElecSign
        {
            get
            {
                return biElecsign;
            }
            set
            {
                biElecsign = value;
                this.OnPropertyChanged("ElecSign");
            }
        }
        /// <summary>
        /// 性别
        /// </summary>
        private bool? bSex = false;

        /// <summary>
        /// 性别
        /// </summary>
        public bool? Sex
        {
            get
            {
                return this.bSex;
            }
            set
            {
                // Nullable, so null can be stored even though the field starts as false and
                // ClearCondition puts false back.
                this.bSex = value;
                OnPropertyChanged("Sex");
            }
        }
        /// <summary>
        /// 民族
        /// </summary>
        private string strNation;
        /// <summary>
        /// 民族
        /// </summary>
        public string Nation
        {
            get
            {
                return this.strNation;
            }
            set
            {
                this.strNation = value;
                OnPropertyChanged("Nation");
            }
        }
        /// <summary>
        /// 毕业学校
        /// </summary>
        private string strGraduateschool;//毕业学校	
        /// <summary>
        /// 毕业学校
        /// </summary>
        public string GraduateSchool
        {
            get
            {
                return strGraduateschool;
            }
            set
            {
                strGraduateschool = value;
                this.OnPropertyChanged("GraduateSchool");
            }
        }
        /// <summary>
        /// 毕业时间
        /// </summary>
        private string dtGraduationtime;//毕业时间
        /// <summary>
        /// 毕业时间
        /// </summary>
        public string GraduationTime
        {
            get
            {
                return dtGraduationtime;
            }
            set
            {
                // Any text is accepted here; conversion to yyyy-MM-dd happens only in
                // OnValueChangedCals, for this property, Birth and EvaluationTime.
                dtGraduationtime = value;
                this.OnPropertyChanged("GraduationTime");
            }
        }
        /// <summary>
        /// 工种类别
        /// </summary>
        private string strCertificatecategory;//工种类别
        /// <summary>
        /// 工种类别
        /// </summary>
        public string CertificateCategory
        {
            get
            {
                return strCertificatecategory;
            }
            set
            {
                strCertificatecategory = value;
                this.OnPropertyChanged("CertificateCategory");
            }
        }
        /// <summary>
        /// 从业年份
        /// </summary>
        private string dtStartworkyear;//从业年份
        /// <summary>
        /// 从业年份
        /// </summary>
        public string StartWorkYear
        {
            get
            {
                return dtStartworkyear;
            }
            set
            {
                // Unlike the date fields, the working start year is never reformatted, so it stays
                // exactly as typed.
                dtStartworkyear = value;
                this.OnPropertyChanged("StartWorkYear");
            }
        }
        /// <summary>
        /// 工种等级
        /// </summary>
        private string strWorkercertificatecode;//工种等级
        /// <summary>
        /// 工种等级
        /// </summary>
        public string WorkerCertificateCode
        {
            get
            {
                return strWorkercertificatecode;
            }
            set
            {
                strWorkercertificatecode = value;
                this.OnPropertyChanged("WorkerCertificateCode");
            }
        }
        /// <summary>
        /// 家庭地址
        /// </summary>
        private string strHomeaddress;//家庭地址
        /// <summary>
        /// 家庭地址
        /// </summary>
        public string HomeAddress
        {
            get
            {
                return strHomeaddress;
            }
            set
            {
                strHomeaddress = value;
                this.OnPropertyChanged("HomeAddress");
            }
        }
        /// <summary>
        /// 出生年月
        /// </summary>
        private string dtBirth;//出生年月
        /// <summary>
        /// 出生年月
        /// </summary>
        public string Birth
        {
            get
            {
                return dtBirth;
            }
            set
            {
                // The setter stores the raw text; tidying into yyyy-MM-dd is left to
                // OnValueChangedCals.
                dtBirth = value;
                this.OnPropertyChanged("Birth");
            }
        }
        /// <summary>
        /// 政治面貌
        /// </summary>
        private string strPoliticalaffiliation;//政治面貌
        /// <summary>
        /// 政治面貌
        /// </summary>
        public string PoliticalAffiliation
        {
            get
            {
                return strPoliticalaffiliation;
            }
            set
            {
                strPoliticalaffiliation = value;
                this.OnPropertyChanged("PoliticalAffiliation");
            }
        }
        /// <summary>
        /// 专业
        /// </summary>
        private string strProfession;//专业
        /// <summary>
        /// 专业
        /// </summary>
        public string Profession
        {
            get
            {
                return strProfession;
            }
            set
            {
                strProfession = value;
                this.OnPropertyChanged("Profession");
            }
        }
        /// <summary>
        /// 学历
        /// </summary>
        private string strDegree;//学历	
        /// <summary>
        /// 学历
        /// </summary>
        public string Degree
        {
            get
            {
                return strDegree;
            }
            set
            {
                strDegree = value;
                this.OnPropertyChanged("Degree");
            }
        }
        /// <summary>
        /// 专业证书编号
        /// </summary>
        private string strCertificatecode;//专业证书编号
        /// <summary>
        /// 专业证书编号
        /// </summary>
        public string CertificateCode
        {
            get
            {
                return strCertificatecode;
            }
            set
            {
                strCertificatecode = value;
                this.OnPropertyChanged("CertificateCode");
            }
        }
        /// <summary>
        /// 技术职称
        /// </summary>
        private string strTechnicaltitle;//	技术职称
        /// <summary>
        /// 技术职称
        /// </summary>
        public string TechnicalTitle
        {
            get
            {
                return strTechnicaltitle;
            }
            set
            {
                strTechnicaltitle = value;
                this.OnPropertyChanged("TechnicalTitle");
            }
        }
        /// <summary>
        /// 职称评定时间
        /// </summary>
        private string dtEvaluationtime;//职称评定时间
        /// <summary>
        /// 职称评定时间
        /// </summary>
        public string EvaluationTime
        {
            get
            {
                return dtEvaluationtime;
            }
            set
            {
                // Same as Birth: the text is stored and announced, and any reformatting happens in
                // OnValueChangedCals.
                dtEvaluationtime = value;
                this.OnPropertyChanged("EvaluationTime");
            }
        }
        /// <summary>
        /// 所属部门
        /// </summary>
        private string strSubordinatedepartment;//所属部门
        /// <summary>
        /// 所属部门
        /// </summary>
        public string SubordinateDepartment
        {
            get
            {
                return strSubordinatedepartment;
            }
            set
            {
                strSubordinatedepartment = value;
                this.OnPropertyChanged("SubordinateDepartment");
            }
        }
        /// <summary>
        /// 职务
        /// </summary>
        private string strPosition;//职务
        /// <summary>
        /// 职务
        /// </summary>
        public string Position
        {
            get
            {
                return strPosition;
            }
            set
            {
                strPosition = value;
                this.OnPropertyChanged("Position");
            }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        private string strPhone;//联系电话
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Phone
        {
            get
            {
                return strPhone;
            }
            set
            {
                strPhone = value;
                this.OnPropertyChanged("Phone");
            }
        }
        /// <summary>
        /// 联系邮箱
        /// </summary>
        private string strEmail;//联系邮箱
        /// <summary>
        /// 联系邮箱
        /// </summary>
        public string Email
        {
            get
            {
                return strEmail;
            }
            set
            {
                strEmail = value;
                this.OnPropertyChanged("Email");
            }
        }
        /// <summary>
        /// 照片
        /// </summary>
        private byte[] biPhoto;//照片
        /// <summary>
        /// 照片
        /// </summary>
        public byte[] Photo
        {
            get
            {
                return biPhoto;
            }
            set
            {
                // Held by reference like ElecSign, so only assigning a new array raises a
                // notification.
                biPhoto = value;
                this.OnPropertyChanged("Photo");
            }
        }
        /// <summary>
        /// 工作经历
        /// </summary>
        private string strWorkexperience;//	工作经历
        /// <summary>
        /// 工作经历
        /// </summary>
        public string WorkExperience
        {
            get
            {
                return strWorkexperience;
            }
            set
            {
                strWorkexperience = value;
                this.OnPropertyChanged("WorkExperience");
            }
        }
        /// <summary>
        /// 操作模式
        /// </summary>
        private string strOperationmode;//操作模式
        /// <summary>
        /// 操作模式
        /// </summary>
        public string OperationMode
        {
            get
            {
                return strOperationmode;
            }
            set
            {
                strOperationmode = value;
                this.OnPropertyChanged("OperationMode");
            }
        }

        /// <summary>
        /// 值改变后的关联 数据格式过度为 字符型 数据格式 用于创建和添加数据
        /// </summary>
        /// <param name="propertyName">当前改变值的属性名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs before the date fields are tidied.
            base.OnValueChangedCals(propertyName);

            if (propertyName == "Birth")
            {
                // Empty, null or non-date text is left as entered.
                DateTime parsed;
                // Parsing follows the current culture's date rules, and a value that includes a
                // time keeps only year, month and day after reformatting.
                if (DateTime.TryParse(dtBirth, out parsed))
                {
                    // Writes the field rather than the Birth property, so the reformatting itself
                    // calls no OnPropertyChanged.
                    dtBirth = parsed.ToString("yyyy-MM-dd");
                }
            }

            // Three separate checks, but one property name can match only one of them, so at most
            // one field is reformatted per call.
            if (propertyName == "EvaluationTime")
            {
                DateTime parsed;
                if (DateTime.TryParse(dtEvaluationtime, out parsed))
                {
                    // Same rule as Birth: only text that parses is replaced, and the field is
                    // written directly.
                    dtEvaluationtime = parsed.ToString("yyyy-MM-dd");
                }
            }
            if (propertyName == "GraduationTime")
            {
                DateTime parsed;
                if (DateTime.TryParse(dtGraduationtime, out parsed))
                {
                    // Graduation time follows the same parse-and-reformat rule, and text that does
                    // not parse is left untouched.
                    dtGraduationtime = parsed.ToString("yyyy-MM-dd");
                }
            }

        }

        /// <summary>
        /// 清除检索内容
        /// </summary>
        public void ClearCondition()
        {

            // Name is cleared but Code is not, so the user code survives a reset.
            Name = string.Empty;
            Degree = string.Empty;
            RoleType = string.Empty;
            // State and leader go back to fixed texts rather than empty strings.
            PersonState = "正常";
            Leader = "否";
            // The byte arrays are set to null rather than to empty arrays.
            ElecSign = null;

            // Sex returns to false, the value the field starts with, not to null.
            Sex=false;
            Nation=string.Empty;
            GraduateSchool =string.Empty;
            GraduationTime=string.Empty;
            CertificateCategory=string.Empty;
            StartWorkYear=string.Empty;
            WorkerCertificateCode=string.Empty;
            HomeAddress=string.Empty;
            // Empty text does not parse as a date, so Birth, GraduationTime and EvaluationTime
            // stay empty after the reset.
            Birth=string.Empty;
            PoliticalAffiliation=string.Empty;
            Profession=string.Empty;
            Degree=string.Empty;
            CertificateCode=string.Empty;
            TechnicalTitle=string.Empty;
            EvaluationTime=string.Empty;
            SubordinateDepartment=string.Empty;
            Position=string.Empty;
            Phone=string.Empty;
            Email=string.Empty;
            // Every reset goes through a public setter, so a cleared condition raises one
            // notification per field.
            Photo=null;
            WorkExperience=string.Empty;
            OperationMode=string.Empty;


        }
    }
}
