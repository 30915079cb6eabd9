/*
 * Holds one specimen's diameters, heights, load and two strength values, with plain properties and
 * P-prefixed twins over the same fields; only the P setters call OnPropertyChanged. When
 * OnValueChangedCals sees a diameter or height name it runs AutoArea and then AutoCmprStrth; for
 * PLimitLoad it runs only AutoCmprStrth. AutoArea must come first because the strength divides the
 * load by the stored PArea. AutoCmprStrth always ends by computing the converted strength and
 * raising CmprStrthConvChanged. The averages used along the way are read-only properties
 * recomputed on every read.
 */
using System;
using System.Collections.Generic;

using Utlity;

namespace Entry.TestBase.Test03
{
	[Serializable]
	public class Test030101DetailEntry3 : BaseEntry
	{
		//试验数据3的序列
		private int _testdata3id;

		public Test030101DetailEntry3()
		{
		}

		public int TestData3ID
		{
			get { return _testdata3id; }
			set { _testdata3id = value; }
		}

		//唯一识别检测
		private string _testserialid;

		public string TestSerialID
		{
			get { return _testserialid; }
			set { _testserialid = value; }
		}

		//试件编号
		private Nullable<int> _groupid;

		public Nullable<int> GroupID
		{
			get { return _groupid; }
			set { _groupid = value; }
		}

		//测量顺序
		private Nullable<int> _testserial;

		public Nullable<int> TestSerial
		{
			get { return _testserial; }
			set { _testserial = value; }
		}

		//平均直径1
		private Nullable<decimal> _dtop1;

		public Nullable<decimal> Dtop1
		{
			get { return _dtop1; }
			set { _dtop1 = value; }
		}

		//平均直径2
		private Nullable<decimal> _dtop2;

		public Nullable<decimal> Dtop2
		{
			get { return _dtop2; }
			set { _dtop2 = value; }
		}

		//平均直径1
		private Nullable<decimal> _dbottom1;

		public Nullable<decimal> Dbottom1
		{
			get { return _dbottom1; }
			set { _dbottom1 = value; }
		}

		//平均直径2
		private Nullable<decimal> _dbottom2;

		public Nullable<decimal> Dbottom2
		{
			get { return _dbottom2; }
			set { _dbottom2 = value; }
		}

		//平均高度1
		private Nullable<decimal> _h1;

		public Nullable<decimal> h1
		{
			get { return _h1; }
			set { _h1 = value; }
		}

		//平均高度2
		private Nullable<decimal> _h2;

		public Nullable<decimal> h2
		{
			get { return _h2; }
			set { _h2 = value; }
		}

		//承压面积
		private Nullable<decimal> _area;

		public Nullable<decimal> Area
		{
			get { return _area; }
			set { _area = value; }
		}

		//极限荷载
		private Nullable<decimal> _limitload;

		public Nullable<decimal> LimitLoad
		{
			get { return _limitload; }
			set { _limitload = value; }
		}

		//立方体抗压强度值
		private Nullable<decimal> _cmprstrth;

		public Nullable<decimal> CmprStrth
		{
			get { return _cmprstrth; }
			set { _cmprstrth = value; }
		}

		//立方体抗压强度值
		private Nullable<decimal> _cmprstrthconv;

		public Nullable<decimal> CmprStrthConv
		{
			get { return _cmprstrthconv; }
			set { _cmprstrthconv = value; }
		}

		/// <summary>
		/// Field-level NonSerialized keeps subscribers out of serialization. It is raised after
		/// every conversion attempt, including when the result is cleared to null, so listeners can
		/// refresh either way.
		/// </summary>
		[field: NonSerialized]
		public event Action CmprStrthConvChanged;

		public Nullable<decimal> PDtop1
		{
			get { return _dtop1; }
			set
			{
				_dtop1 = value;
				OnPropertyChanged("PDtop1");
			}
		}

		public Nullable<decimal> PDtop2
		{
			get { return _dtop2; }
			set
			{
				_dtop2 = value;
				OnPropertyChanged("PDtop2");
			}
		}

		public Nullable<decimal> PDbottom1
		{
			get { return _dbottom1; }
			set
			{
				_dbottom1 = value;
				OnPropertyChanged("PDbottom1");
			}
		}

		public Nullable<decimal> PDbottom2
		{
			get { return _dbottom2; }
			set
			{
				_dbottom2 = value;
				OnPropertyChanged("PDbottom2");
			}
		}

		public Nullable<decimal> Ph1
		{
			get { return _h1; }
			set
			{
				_h1 = value;
				OnPropertyChanged("Ph1");
			}
		}

		public Nullable<decimal> Ph2
		{
			get { return _h2; }
			set
			{
				_h2 = value;
				OnPropertyChanged("Ph2");
			}
		}

		public Nullable<decimal> PArea
		{
			get { return _area; }
			set
			{
				_area = value;
				OnPropertyChanged("PArea");
			}
		}

		public Nullable<decimal> PLimitLoad
		{
			get { return _limitload; }
			set
			{
				_limitload = value;
				OnPropertyChanged("PLimitLoad");
			}
		}

		public Nullable<decimal> PCmprStrth
		{
			get { return _cmprstrth; }
			set
			{
				_cmprstrth = value;
				OnPropertyChanged("PCmprStrth");
			}
		}

		public Nullable<decimal> PCmprStrthConv
		{
			get { return _cmprstrthconv; }
			set
			{
				_cmprstrthconv = value;
				OnPropertyChanged("PCmprStrthConv");
			}
		}

		/// <summary>
		/// Averages two optional values, falling back to whichever one is present and returning
		/// null when both are missing. No rounding happens here; callers round. Example: (100.2,
		/// null) gives 100.2, and (100.2, 100.4) gives 100.3.
		/// </summary>
		private Func<Nullable<decimal>, Nullable<decimal>, Nullable<decimal>> GetAvg2 =
			(v1, v2) =>
			{
				if (v1 == null)
				{
					return v2;
				}
				if (v2 == null)
				{
					return v1;
				}
				return (v1.Value + v2.Value)/2;
			};

		public Nullable<decimal> PAvgDtop
		{
			get
			{
				var v = GetAvg2(Dtop1, Dtop2);
				return v == null ? null as Nullable<decimal> : DataConvert.RoundNumeric((decimal) v, 1);
			}
		}

		public Nullable<decimal> PAvgDbottom
		{
			get
			{
				var v = GetAvg2(Dbottom1, Dbottom2);
				return v == null ? null as Nullable<decimal> : DataConvert.RoundNumeric((decimal) v, 1);
			}
		}

		public Nullable<decimal> PAvgh
		{
			get
			{
				var v = GetAvg2(h1, h2);
				return v == null ? null as Nullable<decimal> : DataConvert.RoundNumeric((decimal) v, 1);
			}
		}

		public Nullable<decimal> PAvgD
		{
			get
			{
				// Averages whichever of the four diameters are set, dividing by the count present
				// rather than by four. Example: 100.0, 100.4, missing, 99.8 gives 300.2 / 3 =
				// 100.066..., rounded to 100.1. All four missing gives null.
				var nums = new List<Nullable<decimal>> {Dtop1, Dtop2, Dbottom1, Dbottom2};
				var count = 0;
				var v = (decimal) 0;
				foreach (var num in nums)
				{
					if (num != null)
					{
						v += (decimal) num;
						count++;
					}
				}
				if (count == 0)
				{
					return null;
				}
				return DataConvert.RoundNumeric(v/count, 1);
			}
		}

		public override void OnValueChangedCals(string propertyName)
		{
			try
			{
				base.OnValueChangedCals(propertyName);
				// Heights do not affect the area, but they reach the converted strength through
				// PAvgh, which AutoCmprStrth recomputes at its end.
				if (propertyName == "PDtop1" || propertyName == "PDtop2" || propertyName == "PDbottom1" ||
					propertyName == "PDbottom2" || propertyName == "Ph1" || propertyName == "Ph2")
				{
					AutoArea();
					AutoCmprStrth();
				}
				if (propertyName == "PLimitLoad")
				{
					AutoCmprStrth();
				}
			}
			catch (Exception ex)
			{
				LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
				throw ex;
			}
		}

		/// <summary>
		/// Computes a circle area from the rounded top and bottom average diameters, averages the
		/// two areas and rounds to one decimal. If one end has no diameters, the other end's area
		/// is used alone. Example: both ends at 100.0 give 7853.98... each, stored as 7854.0.
		/// </summary>
		private void AutoArea()
		{
			var aretop = GetArea(PAvgDtop);
			var arebtm = GetArea(PAvgDbottom);
			var av = GetAvg2(aretop, arebtm);
			PArea = av == null ? null as Nullable<decimal> : DataConvert.RoundNumeric((decimal) av, 1);
		}

		private Func<Nullable<decimal>, Nullable<decimal>> GetArea =
			d =>
				d == null
					? null
					: 3.14159265358979M*(decimal) d*(decimal) d/4;

		/// <summary>
		/// A missing load, or a missing or zero area, clears the strength instead of dividing.
		/// Example: load 235600 over area 7854.0 gives 29.997..., stored as 30.0. The conversion
		/// runs on both paths, so it never keeps a value from old inputs.
		/// </summary>
		private void AutoCmprStrth()
		{
			if (PLimitLoad == null || PArea == null || PArea == 0)
			{
				PCmprStrth = null;
				AutoCmprStrthConv();
				return;
			}
			PCmprStrth = DataConvert.RoundNumeric(GetCmprStrth((decimal) PLimitLoad, (decimal) PArea), 1);
			AutoCmprStrthConv();
		}

		private Func<decimal, decimal, decimal> GetCmprStrth =
			(limitLoad, area) => limitLoad/area;

		/// <summary>
		/// Uses the rounded stored strength and the rounded averages. A zero average height is
		/// rejected before the division d / h.
		/// </summary>
		private void AutoCmprStrthConv()
		{
			if (PCmprStrth == null || PAvgD == null || PAvgh == null || PAvgh == 0)
			{
				PCmprStrthConv = null;
				if (CmprStrthConvChanged != null) CmprStrthConvChanged();
				return;
			}
			PCmprStrthConv =
				DataConvert.RoundNumeric(GetCmprStrthConv((decimal) PCmprStrth, (decimal) PAvgD, (decimal) PAvgh), 1);
			if (CmprStrthConvChanged != null) CmprStrthConvChanged();
		}

		/// <summary>
		/// Example: strength 30.0, d 100.0 and h 100.0 give 8 × 30 / (7 + 2) = 26.666..., stored as
		/// 26.7. When d / h is 0.5, the result equals the strength.
		/// </summary>
		private Func<decimal, decimal, decimal, decimal> GetCmprStrthConv =
			(cmprStrth, d, h) => 8*cmprStrth/(7+2*d/h);
	}
}
