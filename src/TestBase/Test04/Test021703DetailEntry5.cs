/*
 * Holds one detail row with two depth readings and two parallel moisture-content determinations,
 * and recomputes the derived values when a P-prefixed property changes. Each private field backs
 * two properties. The plain one only stores the value. The P-prefixed one also calls
 * OnPropertyChanged with its own name, and OnValueChangedCals matches those names to fill, in this
 * order, the depth average, the water and soil masses, both moisture contents and their average.
 * Tolerance breaches go into OverProofInfo, whose setter re-enters OnValueChangedCals so the text
 * reaches SetMsg. Each pass ends by calling RefreshData.
 */
using System;
using Utlity;
using System.Diagnostics;
using Test;

namespace Entry.TestBase.Test04
{
	[Serializable]
	public class Test021703DetailEntry5 : BaseEntry
	{
		/// <summary>
		/// Text placed in OverProofInfo by AutoWAvg when the two moisture contents differ by more
		/// than IsOverDiff allows.
		/// </summary>
		private const string AVG_MSG1 = "两个含水率的平行差值超限，请重新试验！";
		/// <summary>
		/// Text placed in OverProofInfo by AutoHAvg when h1 and h2 differ by more than 0.5.
		/// </summary>
		private const string HOverDiffMessage = "入土深度允许平行误差为0.5mm";

		#region 定义事件

		/// <summary>
		/// 设置错误消息
		/// </summary>
		[field: NonSerialized]
		public event Test021703EntrySetStr SetMsg;

		/// <summary>
		/// 刷新试验数据
		/// </summary>
		[NonSerialized]
		public Test021703EntryRefreshData RefreshData;

		/// <summary>
		/// 刷新平均值超限
		/// </summary>
		[NonSerialized]
		public Test021703EntryShowAvgMessage RefreshMsg;

		/// <summary>
		/// 设置颜色
		/// </summary>
		[NonSerialized]
		public Test021703EntrySetColor SetColor;

		#endregion

		#region 字段

		/// <summary>
		/// Each of these fields is shared by a plain property and a P-prefixed property, so both
		/// read and write the same value.
		/// </summary>
		private int _testdata1id;
		private string _testserialid;
		private int? _groupserial;
		private decimal? _h1;
		private decimal? _h2;
		private decimal? _havg;
		private string _box1st;
		private decimal? _m1_1st;
		private decimal? _m2_1st;
		private decimal? _m3_1st;
		private decimal? _mwater1st;
		private decimal? _msoil1st;
		private decimal? _w1st;
		private string _box2nd;
		private decimal? _m1_2nd;
		private decimal? _m2_2nd;
		private decimal? _m3_2nd;
		private decimal? _mwater2nd;
		private decimal? _msoil2nd;
		private decimal? _w2nd;
		private decimal? _wavg;
		private string _overProofInfo;

		#endregion

		#region 属性

		public int TestData1ID
		{
			get
			{
				return this._testdata1id;
			}
			set
			{
				this._testdata1id = value;
			}
		}

		public string TestSerialID
		{
			get
			{
				return this._testserialid;
			}
			set
			{
				this._testserialid = value;
			}
		}

		public int? GroupSerial
		{
			get
			{
				return this._groupserial;
			}
			set
			{
				this._groupserial = value;
			}
		}

		public decimal? h1
		{
			get
			{
				return this._h1;
			}
			set
			{
				this._h1 = value;
			}
		}

		public decimal? h2
		{
			get
			{
				return this._h2;
			}
			set
			{
				this._h2 = value;
			}
		}

		public decimal? hAvg
		{
			get
			{
				return this._havg;
			}
			set
			{
				this._havg = value;
			}
		}

		public string Box1st
		{
			get
			{
				return this._box1st;
			}
			set
			{
				this._box1st = value;
			}
		}

		public decimal? m1_1st
		{
			get
			{
				return this._m1_1st;
			}
			set
			{
				this._m1_1st = value;
			}
		}

		public decimal? m2_1st
		{
			get
			{
				return this._m2_1st;
			}
			set
			{
				this._m2_1st = value;
			}
		}

		public decimal? m3_1st
		{
			get
			{
				return this._m3_1st;
			}
			set
			{
				this._m3_1st = value;
			}
		}

		public decimal? mWater1st
		{
			get
			{
				return this._mwater1st;
			}
			set
			{
				this._mwater1st = value;
			}
		}

		public decimal? mSoil1st
		{
			get
			{
				return this._msoil1st;
			}
			set
			{
				this._msoil1st = value;
			}
		}

		public decimal? w1st
		{
			get
			{
				return this._w1st;
			}
			set
			{
				this._w1st = value;
			}
		}

		public string Box2nd
		{
			get
			{
				return this._box2nd;
			}
			set
			{
				this._box2nd = value;
			}
		}

		public decimal? m1_2nd
		{
			get
			{
				return this._m1_2nd;
			}
			set
			{
				this._m1_2nd = value;
			}
		}

		public decimal? m2_2nd
		{
			get
			{
				return this._m2_2nd;
			}
			set
			{
				this._m2_2nd = value;
			}
		}

		public decimal? m3_2nd
		{
			get
			{
				return this._m3_2nd;
			}
			set
			{
				this._m3_2nd = value;
			}
		}

		public decimal? mWater2nd
		{
			get
			{
				return this._mwater2nd;
			}
			set
			{
				this._mwater2nd = value;
			}
		}

		public decimal? mSoil2nd
		{
			get
			{
				return this._msoil2nd;
			}
			set
			{
				this._msoil2nd = value;
			}
		}

		public decimal? w2nd
		{
			get
			{
				return this._w2nd;
			}
			set
			{
				this._w2nd = value;
			}
		}

		public decimal? wAvg
		{
			get
			{
				return this._wavg;
			}
			set
			{
				this._wavg = value;
			}
		}

		/// <summary>
		/// P-prefixed setters store into the same field as their plain twin and then call
		/// OnPropertyChanged with their own name. The names used here are the ones
		/// OnValueChangedCals compares against, so a renamed property must be renamed in both
		/// places.
		/// </summary>
		public int? PGroupSerial
		{
			get
			{
				return this._groupserial;
			}
			set
			{
				this._groupserial = value;
				this.OnPropertyChanged("PGroupSerial");
			}
		}

		public decimal? Ph1
		{
			get
			{
				return this._h1;
			}
			set
			{
				this._h1 = value;
				this.OnPropertyChanged("Ph1");
			}
		}

		public decimal? Ph2
		{
			get
			{
				return this._h2;
			}
			set
			{
				this._h2 = value;
				this.OnPropertyChanged("Ph2");
			}
		}

		public decimal? PhAvg
		{
			get
			{
				return this._havg;
			}
			set
			{
				this._havg = value;
				this.OnPropertyChanged("PhAvg");
			}
		}

		public string PBox1st
		{
			get
			{
				return this._box1st;
			}
			set
			{
				this._box1st = value;
				this.OnPropertyChanged("PBox1st");
			}
		}

		public decimal? Pm1_1st
		{
			get
			{
				return this._m1_1st;
			}
			set
			{
				this._m1_1st = value;
				this.OnPropertyChanged("Pm1_1st");
			}
		}

		public decimal? Pm2_1st
		{
			get
			{
				return this._m2_1st;
			}
			set
			{
				this._m2_1st = value;
				this.OnPropertyChanged("Pm2_1st");
			}
		}

		public decimal? Pm3_1st
		{
			get
			{
				return this._m3_1st;
			}
			set
			{
				this._m3_1st = value;
				this.OnPropertyChanged("Pm3_1st");
			}
		}

		public decimal? PmWater1st
		{
			get
			{
				return this._mwater1st;
			}
			set
			{
				this._mwater1st = value;
				this.OnPropertyChanged("PmWater1st");
			}
		}

		public decimal? PmSoil1st
		{
			get
			{
				return this._msoil1st;
			}
			set
			{
				this._msoil1st = value;
				this.OnPropertyChanged("PmSoil1st");
			}
		}

		public decimal? Pw1st
		{
			get
			{
				return this._w1st;
			}
			set
			{
				this._w1st = value;
				this.OnPropertyChanged("Pw1st");
			}
		}

		public string PBox2nd
		{
			get
			{
				return this._box2nd;
			}
			set
			{
				this._box2nd = value;
				this.OnPropertyChanged("PBox2nd");
			}
		}

		public decimal? Pm1_2nd
		{
			get
			{
				return this._m1_2nd;
			}
			set
			{
				this._m1_2nd = value;
				this.OnPropertyChanged("Pm1_2nd");
			}
		}

		public decimal? Pm2_2nd
		{
			get
			{
				return this._m2_2nd;
			}
			set
			{
				this._m2_2nd = value;
				this.OnPropertyChanged("Pm2_2nd");
			}
		}

		public decimal? Pm3_2nd
		{
			get
			{
				return this._m3_2nd;
			}
			set
			{
				this._m3_2nd = value;
				this.OnPropertyChanged("Pm3_2nd");
			}
		}

		public decimal? PmWater2nd
		{
			get
			{
				return this._mwater2nd;
			}
			set
			{
				this._mwater2nd = value;
				this.OnPropertyChanged("PmWater2nd");
			}
		}

		public decimal? PmSoil2nd
		{
			get
			{
				return this._msoil2nd;
			}
			set
			{
				this._msoil2nd = value;
				this.OnPropertyChanged("PmSoil2nd");
			}
		}

		public decimal? Pw2nd
		{
			get
			{
				return this._w2nd;
			}
			set
			{
				this._w2nd = value;
				this.OnPropertyChanged("Pw2nd");
			}
		}

		public decimal? PwAvg
		{
			get
			{
				return this._wavg;
			}
			set
			{
				this._wavg = value;
				this.OnPropertyChanged("PwAvg");
			}
		}

		/// <summary>
		/// The setter calls OnValueChangedCals directly, so every assignment, including clearing it
		/// to an empty string, goes to SetMsg and then triggers RefreshData.
		/// </summary>
		public string OverProofInfo
		{
			get
			{
				return this._overProofInfo;
			}
			set
			{
				this._overProofInfo = value;

				this.OnValueChangedCals("OverProofInfo");
			}
		}

		#endregion

		#region 计算过程

		/// <summary>
		/// Public static formulas that return unrounded results; rounding is applied by the private
		/// Auto helpers. GetWAvg reuses GetHAvg as a plain mean of two values.
		/// </summary>
		public static Func<decimal, decimal, decimal> GetHAvg = (h1, h2) => { return (h1 + h2) / 2; };
		public static Func<decimal, decimal, decimal> GetMWater = (m2, m3) => { return m2 - m3; };
		public static Func<decimal, decimal, decimal> GetMSoil = (m3, m) => { return m3 - m; };
		/// <summary>
		/// Gives a percentage. Decimal division by a zero mSoil throws, which is why AutoW checks
		/// for zero before calling it.
		/// </summary>
		public static Func<decimal, decimal, decimal> GetW = (mWater, mSoil) => { return mWater * 100 / mSoil; };
		public static Func<decimal, decimal, decimal> GetWAvg = (w1, w2) => { return GetHAvg(w1, w2); };
		/// <summary>
		/// The allowed difference depends on the band of the average: below 5 it is 0.3, from 5 to
		/// 40 it is 1, and above 40 it is 2. The band is chosen from the average after
		/// DataConvert.RoundNumeric with 1, not the raw mean. For example, 12.3 and 13.5 give a
		/// diff of 1.2 and an average of 12.9, which falls in the middle band and returns true.
		/// Values of 3.1 and 3.3 give a diff of 0.2 with average 3.2 and return false.
		/// </summary>
		public static Func<decimal, decimal, bool> IsOverDiff = (w1, w2) =>
		{
			var diff = Math.Abs(w1 - w2);
			var wAvg = DataConvert.RoundNumeric(GetWAvg(w1, w2), 1);
			if (wAvg < 5 && diff > (decimal)0.3)
			{
				return true;
			}
			else if (wAvg >= 5 && wAvg <= 40 && diff > 1)
			{
				return true;
			}
			else if (wAvg > 40 && diff > 2)
			{
				return true;
			}
			else
			{
				return false;
			}
		};

		/// <summary>
		/// 自动填充平均值
		/// </summary>
		private void AutoHAvg()
		{
			// The message is cleared first, so a previous over-limit text disappears once the
			// readings are corrected. If either reading is null, PhAvg becomes null and no message
			// is set.
			OverProofInfo = string.Empty;
			if (this.Ph1 != null && this.Ph2 != null)
			{
				this.PhAvg = DataConvert.RoundNumeric(GetHAvg(this.Ph1.Value, this.Ph2.Value), 2);

				// For example, h1 10.2 and h2 10.8 give PhAvg 10.5 and a difference of 0.6, so the
				// message is set.
				if (Math.Abs(this.Ph1.Value - this.Ph2.Value) > (decimal)0.5)
				{
					OverProofInfo = HOverDiffMessage;
				}

				// SetColor runs whenever both readings exist, whether or not the limit was
				// exceeded.
				if (this.SetColor != null)
				{
					this.SetColor();
				}
			} else
			{
				this.PhAvg = null;
			}
		}


		private decimal? AutoMWater(decimal m2, decimal m3)
		{
			return DataConvert.RoundNumeric(GetMWater(m2, m3), 2);
		}

		private decimal? AutoMSoil(decimal m3, decimal m1)
		{
			return DataConvert.RoundNumeric(GetMSoil(m3, m1), 2);
		}

		private decimal? AutoW(decimal mWater, decimal mSoil)
		{
			// A zero soil mass yields null instead of a moisture content. Otherwise, water 5.20
			// and soil 40.00 give 5.20 × 100 / 40.00, which rounds to 13.0.
			if (mSoil != (decimal)0)
				return DataConvert.RoundNumeric(GetW(mWater, mSoil), 1);
			return null;
		}

		private void AutoWAvg(decimal w1st, decimal w2nd)
		{
			// When the pair exceeds tolerance, no average is kept and only the message remains.
			// Both results are written through wAvg, which shares its field with PwAvg.
			OverProofInfo = string.Empty;
			if (IsOverDiff(w1st, w2nd))
			{
				this.wAvg = null;
				OverProofInfo = AVG_MSG1;
			}
			else
			{
				this.wAvg = DataConvert.RoundNumeric(GetWAvg(w1st, w2nd), 1);
			}
		}

		#endregion

		/// <summary>
		/// 设置当前对象属性改变
		/// </summary>
		/// <param name="propertyName"></param>
		public override void OnValueChangedCals(string propertyName)
		{
			// Each block reacts only to the property names listed in its condition. The water and
			// soil blocks must stay ahead of the moisture-content blocks, because those read
			// PmWater and PmSoil values that were updated earlier in this same call.
			try
			{
				//入土深度平均值修改
				if (propertyName == "Ph1" || propertyName == "Ph2")
				{
					AutoHAvg();
				}


				// 含水率
				//含水率1 =(g1-g2)÷ (g2-g)×100
				//含水率2=(g1-g2)÷ (g2-g)×100
				//含水率平均值=（含水率1+含水率2）÷2
				//判断含水率1，2是否超限，平均值小于5时，二者之差不大于0.3%；平均值≥5且≤40时，二者之差不大于1%；平均值>40时，二者之差不大于2%。
				if (propertyName == "Pm2_1st" || propertyName == "Pm3_1st")
				{
					// Water mass is m2 minus m3. For example, 65.20 and 60.00 give 5.20. If either
					// input is missing, the result is cleared.
					if (this.Pm2_1st != null && this.Pm3_1st != null)
					{
						this.PmWater1st = AutoMWater(this.Pm2_1st.Value, this.Pm3_1st.Value);
					}
					else
					{
						this.PmWater1st = null;
					}
				}

				if (propertyName == "Pm2_2nd" || propertyName == "Pm3_2nd")
				{
					if (this.Pm2_2nd != null && this.Pm3_2nd != null)
					{
						this.PmWater2nd = AutoMWater(this.Pm2_2nd.Value, this.Pm3_2nd.Value);
					}
					else
					{
						this.PmWater2nd = null;
					}
				}


				// Soil mass is m3 minus m1. For example, 60.00 and 20.00 give 40.00.
				if (propertyName == "Pm3_1st" || propertyName == "Pm1_1st")
				{
					if (this.Pm3_1st != null && this.Pm1_1st != null)
					{
						this.PmSoil1st = AutoMSoil(this.Pm3_1st.Value, this.Pm1_1st.Value);
					}
					else
					{
						this.PmSoil1st = null;
					}
				}

				if (propertyName == "Pm3_2nd" || propertyName == "Pm1_2nd")
				{
					if (this.Pm3_2nd != null && this.Pm1_2nd != null)
					{
						this.PmSoil2nd = AutoMSoil(this.Pm3_2nd.Value, this.Pm1_2nd.Value);
					}
					else
					{
						this.PmSoil2nd = null;
					}
				}

				//含水率
				if (propertyName == "Pm3_1st" || propertyName == "Pm1_1st" || propertyName == "Pm2_1st")
				{
					// This block also runs when only m1 changes; in that case PmWater1st is the
					// stored value from earlier edits.
					if (this.PmWater1st != null && this.PmSoil1st != null)
					{
						this.Pw1st = AutoW(this.PmWater1st.Value, this.PmSoil1st.Value);
					}
					else
					{
						this.Pw1st = null;
					}
				}

				if (propertyName == "Pm3_2nd" || propertyName == "Pm1_2nd" || propertyName == "Pm2_2nd")
				{
					if (this.PmWater2nd != null && this.PmSoil2nd != null)
					{
						this.Pw2nd = AutoW(this.PmWater2nd.Value, this.PmSoil2nd.Value);
					}
					else
					{
						this.Pw2nd = null;
					}
				}

				//自动填充含水率的平均值
				if (propertyName == "Pw1st" || propertyName == "Pw2nd")
				{
					// With only one moisture content present, that value is used as the average
					// unchecked. With both present, AutoWAvg applies the tolerance test. With
					// neither, the average is cleared.
					if (this.Pw1st == null && this.Pw2nd != null)
					{
						this.PwAvg = this.Pw2nd;
					}
					else if (this.Pw1st != null && this.Pw2nd == null)
					{
						this.PwAvg = this.Pw1st;
					}
					else if (this.Pw1st != null && this.Pw2nd != null)
					{
						AutoWAvg(this.Pw1st.Value, this.Pw2nd.Value);
					}
					else
					{
						this.PwAvg = null;
					}
				}

				//显示平均值错误
				if (propertyName == "OverProofInfo")
				{
					// This branch is reached through the OverProofInfo setter, including the
					// clearing assignments, so subscribers also receive empty text.
					if (this.SetMsg != null)
					{
						this.SetMsg(this.OverProofInfo);
					}
				}

				//刷新数据
				if (this.RefreshData != null)
				{
					// Runs at the end of every call, so a single edit that sets several P-prefixed
					// properties can call RefreshData several times.
					this.RefreshData();
				}
			}
			catch (Exception e)
			{
				// The message and stack trace are written to the log before the exception is
				// thrown again to the caller.
				LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
				throw e;
			}


		}
	}


}
