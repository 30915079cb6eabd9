/*
 * Holds one sample record as a serializable set of fields behind properties. The descriptive
 * sample fields, from SampleCode through ModifierType, raise the inherited OnPropertyChanged with
 * their own name on every set. The key, operator, dates, device, basis, conclusion, remark and
 * transfer flags store values without notifying.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
	/// <summary>
	/// 沥青老化模块样品类。
	/// </summary>
	[Serializable]
	public class Test0802SampleEntry : BaseEntry
	{
		/// <summary>
		/// Set to the local clock time when the object is constructed; callers overwrite it to
		/// record a different time.
		/// </summary>
		private DateTime _operatetime = DateTime.Now;
		private string _testserialid;
		private string _operator;
		private Nullable<DateTime> _testdate;
		private string _maindevice;
		private string _judgementbasis;
		private string _conclusion;
		private string _remark;
		private string _samplecode;
		private string _sampledesc;
		private Nullable<decimal> _reprquantity;
		private string _unit;
		private string _sampleorigin;
		private string _smplplace;
		private string _projpos;
		private string _asphtype;
		private string _asphgrade;
		/// <summary>
		/// Kept as a string, so no date parsing or validation happens here.
		/// </summary>
		private string _proddate;
		private string _modifiertype;
		/// <summary>
		/// Upload and Download are plain ints starting at 0, and any integer is accepted.
		/// </summary>
		private int _upload = 0;
		private int _download = 0;

		/// <summary>
		/// PK
		/// </summary>
		public string TestSerialID { get => _testserialid; set => _testserialid = value; }
		/// <summary>
		/// 试验人
		/// </summary>
		public string Operator { get => _operator; set => _operator = value; }
		/// <summary>
		/// 操作时间
		/// </summary>
		public DateTime OperateTime { get => _operatetime; set => _operatetime = value; }
		/// <summary>
		/// 试验日期
		/// </summary>
		public Nullable<DateTime> TestDate { get => _testdate; set => _testdate = value; }
		/// <summary>
		/// 主要设备
		/// </summary>
		public string MainDevice { get => _maindevice; set => _maindevice = value; }
		/// <summary>
		/// 计算依据
		/// </summary>
		public string JudgementBasis { get => _judgementbasis; set => _judgementbasis = value; }
		/// <summary>
		/// 结论
		/// </summary>
		public string Conclusion { get => _conclusion; set => _conclusion = value; }
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark { get => _remark; set => _remark = value; }
		/// <summary>
		/// 样品代号
		/// </summary>
		public string SampleCode
		{
			// Each notifying setter stores first and then raises the change, so listeners read the
			// new value. The name is a string literal, so renaming the property needs the literal
			// changed too, or listeners matching on the name miss it.
			get => _samplecode; set
			{
				_samplecode = value;
				OnPropertyChanged("SampleCode");
			}
		}

		/// <summary>
		/// 样品描述
		/// </summary>
		public string SampleDesc
		{
			get => _sampledesc; set
			{
				_sampledesc = value;
				OnPropertyChanged("SampleDesc");
			}
		}
		/// <summary>
		/// 代表数量
		/// </summary>		
		public Nullable<decimal> ReprQuantity
		{
			// A null quantity is stored and still raises the change.
			get => _reprquantity; set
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
			get => _unit; set
			{
				_unit = value;
				OnPropertyChanged("Unit");
			}
		}
		/// <summary>
		/// 样品来源
		/// </summary>
		public string SampleOrigin
		{
			get => _sampleorigin; set
			{
				_sampleorigin = value;
				OnPropertyChanged("SampleOrigin");
			}
		}
		/// <summary>
		/// 取样地点
		/// </summary>
		public string SmplPlace
		{
			get => _smplplace; set
			{
				_smplplace = value;
				OnPropertyChanged("SmplPlace");
			}
		}
		/// <summary>
		/// 工程位置
		/// </summary>		
		public string ProjPos
		{
			get => _projpos; set
			{
				_projpos = value;
				OnPropertyChanged("ProjPos");
			}
		}
		/// <summary>
		/// 沥青类型
		/// </summary>
		public string AsphType
		{
			get => _asphtype; set
			{
				_asphtype = value;
				OnPropertyChanged("AsphType");
			}
		}
		/// <summary>
		/// 样品规格
		/// </summary>
		public string AsphGrade
		{
			get => _asphgrade; set
			{
				_asphgrade = value;
				OnPropertyChanged("AsphGrade");
			}
		}
		/// <summary>
		/// 生产日期
		/// </summary>
		public string ProdDate
		{
			get => _proddate; set
			{
				_proddate = value;
				OnPropertyChanged("ProdDate");
			}
		}
		/// <summary>
		/// 改性剂种类
		/// </summary>
		public string ModifierType
		{
			get => _modifiertype; set
			{
				_modifiertype = value;
				OnPropertyChanged("ModifierType");
			}
		}

		/// <summary>
		/// 上传状态
		/// </summary>
		public int Upload { get => _upload; set => _upload = value; }
		/// <summary>
		/// 下载状态 
		/// </summary>
		public int Download { get => _download; set => _download = value; }
	}
}
