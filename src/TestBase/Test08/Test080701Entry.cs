/*
 * Holds the header of an asphalt dynamic viscosity test record and its list of parallel test rows,
 * and derives the average viscosity from those rows. Each scalar value has two properties over one
 * backing field: the plain one sets it quietly, and the P-prefixed one also raises
 * OnPropertyChanged. AddNewRow numbers each new row and attaches this entry's ColAvg to the row's
 * ColAvg, so the row can call back into the calculation. ColAvg writes the rounded average to
 * PAvgDynaVisc or clears it, stores any over-tolerance message through SetMsg, and calls
 * RefreshData when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test08
{
	/// <summary>
	/// T0806-1.2沥青动力粘度试验委托单
	/// </summary>
	[Serializable]
	public class Test080701Entry : BaseEntry
	{
		public const int DETAIL1_COUNT = 3;
		/// <summary>
		/// Message stored through SetMsg when a pair of parallel results is farther apart than
		/// ColAvg allows.
		/// </summary>
		private const string MSG1 = "试验结果超差，请重新试验！";

		#region Properties
		private string _testserialid;
		public string TestSerialID
		{
			get { return _testserialid; }
			set { _testserialid = value; }
		}

		private string _operator;
		public string Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}

		/// <summary>
		/// Defaults to the moment the entry is constructed, not the moment it is saved.
		/// </summary>
		private DateTime _operatetime = DateTime.Now;
		public DateTime OperateTime
		{
			get { return _operatetime; }
			set { _operatetime = value; }
		}

		private DateTime? _testdate;
		public DateTime? TestDate
		{
			get { return _testdate; }
			set { _testdate = value; }
		}

		private string _maindevice;
		public string MainDevice
		{
			get { return _maindevice; }
			set { _maindevice = value; }
		}

		private string _judgementbasis;
		public string JudgementBasis
		{
			get { return _judgementbasis; }
			set { _judgementbasis = value; }
		}

		private string _conclusion;
		public string Conclusion
		{
			get { return _conclusion; }
			set { _conclusion = value; }
		}

		private string _remark;
		public string Remark
		{
			get { return _remark; }
			set { _remark = value; }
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

		private string _sampleorigin;
		public string SampleOrigin
		{
			get { return _sampleorigin; }
			set { _sampleorigin = value; }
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

		private string _asphtype;
		public string AsphType
		{
			get { return _asphtype; }
			set { _asphtype = value; }
		}

		private string _asphgrade;
		public string AsphGrade
		{
			get { return _asphgrade; }
			set { _asphgrade = value; }
		}

		private DateTime? _proddate;
		public DateTime? ProdDate
		{
			get { return _proddate; }
			set { _proddate = value; }
		}

		/// <summary>
		/// Result of ColAvg; it is null when no row has a viscosity, when more than three rows do,
		/// or when the results are out of tolerance.
		/// </summary>
		private decimal? _avgdynavisc;
		public decimal? AvgDynaVisc
		{
			get { return _avgdynavisc; }
			set { _avgdynavisc = value; }
		}

		private int _upload = 0;
		public int Upload
		{
			get { return _upload; }
			set { _upload = value; }
		}

		private int _download = 0;
		public int Download
		{
			get { return _download; }
			set { _download = value; }
		}

		/// <summary>
		/// The row list starts empty; rows added through AddNewRow get their serial number and
		/// ColAvg handler, and rows added to the list directly do not.
		/// </summary>
		public Test080701Entry()
		{
			detailEntry = new List<Test080701DetailEntry>();
		}

		/// <summary>
		/// From here on each P-prefixed property shares its backing field with the plain property
		/// of the same name, so both read the same value; only the P version raises
		/// OnPropertyChanged, and it passes its own P name.
		/// </summary>
		public string PTestSerialID
		{
			get { return _testserialid; }
			set
			{
				_testserialid = value; OnPropertyChanged("PTestSerialID");
			}
		}

		public string POperator
		{
			get { return _operator; }
			set
			{
				_operator = value; OnPropertyChanged("POperator");
			}
		}

		public DateTime POperateTime
		{
			get { return _operatetime; }
			set
			{
				_operatetime = value; OnPropertyChanged("POperateTime");
			}
		}

		public DateTime? PTestDate
		{
			get { return _testdate; }
			set
			{
				_testdate = value; OnPropertyChanged("PTestDate");
			}
		}

		public string PMainDevice
		{
			get { return _maindevice; }
			set
			{
				_maindevice = value; OnPropertyChanged("PMainDevice");
			}
		}

		public string PJudgementBasis
		{
			get { return _judgementbasis; }
			set
			{
				_judgementbasis = value; OnPropertyChanged("PJudgementBasis");
			}
		}

		public string PConclusion
		{
			get { return _conclusion; }
			set
			{
				_conclusion = value; OnPropertyChanged("PConclusion");
			}
		}

		public string PRemark
		{
			get { return _remark; }
			set
			{
				_remark = value; OnPropertyChanged("PRemark");
			}
		}

		public string PSampleCode
		{
			get { return _samplecode; }
			set
			{
				_samplecode = value; OnPropertyChanged("PSampleCode");
			}
		}

		public string PSampleDesc
		{
			get { return _sampledesc; }
			set
			{
				_sampledesc = value; OnPropertyChanged("PSampleDesc");
			}
		}

		public decimal? PReprQuantity
		{
			get { return _reprquantity; }
			set
			{
				_reprquantity = value; OnPropertyChanged("PReprQuantity");
			}
		}

		public string PUnit
		{
			get { return _unit; }
			set
			{
				_unit = value; OnPropertyChanged("PUnit");
			}
		}

		public string PSampleOrigin
		{
			get { return _sampleorigin; }
			set
			{
				_sampleorigin = value; OnPropertyChanged("PSampleOrigin");
			}
		}

		public string PSmplPlace
		{
			get { return _smplplace; }
			set
			{
				_smplplace = value; OnPropertyChanged("PSmplPlace");
			}
		}

		public string PProjPos
		{
			get { return _projpos; }
			set
			{
				_projpos = value; OnPropertyChanged("PProjPos");
			}
		}

		public string PAsphType
		{
			get { return _asphtype; }
			set
			{
				_asphtype = value; OnPropertyChanged("PAsphType");
			}
		}

		public string PAsphGrade
		{
			get { return _asphgrade; }
			set
			{
				_asphgrade = value; OnPropertyChanged("PAsphGrade");
			}
		}

		public DateTime? PProdDate
		{
			get { return _proddate; }
			set
			{
				_proddate = value; OnPropertyChanged("PProdDate");
			}
		}

		public decimal? PAvgDynaVisc
		{
			get { return _avgdynavisc; }
			set
			{
				_avgdynavisc = value; OnPropertyChanged("PAvgDynaVisc");
			}
		}

		/// <summary>
		/// Replacing the list keeps the rows as given; ColAvg handlers are attached only by
		/// AddNewRow.
		/// </summary>
		private List<Test080701DetailEntry> detailEntry;
		public List<Test080701DetailEntry> DetailEntry
		{
			get { return detailEntry; }
			set { detailEntry = value; }
		}

		public int PUpload
		{
			get { return _upload; }
			set
			{
				_upload = value; OnPropertyChanged("PUpload");
			}
		}

		public int PDownload
		{
			get { return _download; }
			set
			{
				_download = value; OnPropertyChanged("PDownload");
			}
		}
		#endregion Properties
		/// <summary>
		/// 添加一行的时候使用
		/// </summary>
		public void AddNewRow()
		{
			// Returns without adding a row and without calling RefreshData once MAX_DETAIL rows
			// exist.
			if (DetailEntry.Count >= MAX_DETAIL)
			{
				return;
			}
			Test080701DetailEntry dentry = new Test080701DetailEntry();
			// Serial numbers are 1-based and follow the current count, so with two rows already
			// present the new one gets 3.
			dentry.TestSerial = DetailEntry.Count + 1;
			// Attaches this entry's ColAvg to the row so the row can trigger the average
			// recalculation.
			dentry.ColAvg += ColAvg;
			DetailEntry.Add(dentry);

			if (RefreshData != null)
			{
				RefreshData();
			}
		}

		public void SetMsg(string value)
		{
			// Stores the message in OverProofInfo; ColAvg passes an empty string to clear it.
			OverProofInfo = value;
		}

		#region 计算相关
		/// <summary>
		/// 平行试验超差判定
		/// </summary>
		public void ColAvg()
		{
			// Clears any earlier over-tolerance message first, so a message remains only if this
			// run again finds values out of tolerance.
			SetMsg(string.Empty);
			// Only rows that have a viscosity take part, in list order; a blank row in between
			// shifts the later values forward in this list.
			var list = DetailEntry.Select(o => o.PDynaVisc).Where(visc => visc != null).ToList();
			decimal? avgVisc = null;
			// There is no case for zero or for more than three values, so in those cases avgVisc
			// stays null and PAvgDynaVisc is cleared.
			switch (list.Count)
			{
				// 1个值的时候直接去当前粘度值为平均值
				case 1:
					avgVisc = list[0].Value;
					break;
				case 2:
					// The two results may differ by at most 7% of the average from GetAve; for
					// example, with 100 and 106 and an average of 103, the limit is 7.21 and the
					// difference of 6 passes.
					var avg = Utlity.TestCalculate.GetAve(list);
					var absdiff = Math.Abs(list[0].Value - list[1].Value);
					var allowdiff = avg * 0.07M;
					if (absdiff > allowdiff && allowdiff != null)
					{
						SetMsg(MSG1);
						avgVisc = null;
					}
					else
						avgVisc = avg;
					break;
				case 3:
					// All three pairs are checked against 7% of the three-value average, in the
					// order first-second, first-third, second-third; the first failing pair sets
					// the message and leaves avgVisc null.
					var avg1 = Utlity.TestCalculate.GetAve(list);
					var absdiff1 = Math.Abs(list[0].Value - list[1].Value);
					var allowdiff1 = avg1 * 0.07M;
					if (absdiff1 > allowdiff1 && allowdiff1 != null)
					{
						SetMsg(MSG1);
						avgVisc = null;
					}
					else
					{
						var absdiff2 = Math.Abs(list[0].Value - list[2].Value);
						var allowdiff2 = avg1 * 0.07M;
						if (absdiff2 > allowdiff2 && allowdiff2 != null)
						{
							SetMsg(MSG1);
							avgVisc = null;
						}
						else
						{
							var absdiff3 = Math.Abs(list[1].Value - list[2].Value);
							var allowdiff3 = avg1 * 0.07M;
							if (absdiff3 > allowdiff3 && allowdiff3 != null)
							{
								SetMsg(MSG1);
								avgVisc = null;
							}
							else
								avgVisc = avg1;
						}
					}
					break;
			}
			if (avgVisc != null)
			{
				// Rounds the accepted average to one digit before storing it through the notifying
				// property.
				PAvgDynaVisc = DataConvert.RoundNumeric(avgVisc.Value, 1);
			}
			else
			{
				PAvgDynaVisc = null;
			}
			if (RefreshData != null)
			{
				RefreshData();
			}
		}

		#endregion
	}
}
