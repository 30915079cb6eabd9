/*
 * One row of an asphalt dynamic viscosity test at two speeds, with up to three readings per speed.
 * When any reading changes, OnValueChangedCals averages the available readings for each speed and
 * then averages those two results into AprtVisc. It also checks that the two speed averages differ
 * by no more than 3.5% of AprtVisc. If they differ by more, AprtVisc is cleared and the warning
 * text goes to SetMsg; otherwise SetMsg receives an empty string. The GetAvg overloads average
 * only the arguments that are present, so a missing reading shrinks the divisor instead of
 * counting as zero.
 */
using System;

namespace Entry.TestBase.Test08
{
	[Serializable]
	public class Test081801DetailEntry : BaseEntry
	{
		#region MyRegion

		/// <summary>
		/// Passed to SetMsg by OnValueChangedCals when IsOverDiff reports that the two speed
		/// averages are too far apart.
		/// </summary>
		private const string AvgMessage = "两次试验结果差值＞平均值的3.5%，请重新试验！";
		/// <summary>
		/// Marked NonSerialized so the handler is left out when the row is serialized; it may be
		/// null, and each call checks for that.
		/// </summary>
		[NonSerialized]
		public Test081801EntryShowAvgMessage SetMsg;

		private int? _t;
		public int? T
		{
			get { return _t; }
			set
			{
				_t = value;
				OnPropertyChanged("T");
			}
		}

		private decimal? _visc1st1;
		/// <summary>
		/// 1.8cm/S速度下沥青的动力粘度试验结果
		/// </summary>
		public decimal? Visc1st1
		{
			get { return _visc1st1; }
			set
			{
				_visc1st1 = value;
				OnPropertyChanged("Visc1st1");
			}
		}

		private decimal? _visc2nd1;
		public decimal? Visc2nd1
		{
			get { return _visc2nd1; }
			set
			{
				_visc2nd1 = value;
				OnPropertyChanged("Visc2nd1");
			}
		}

		private decimal? _visc3rd1;
		public decimal? Visc3rd1
		{
			get { return _visc3rd1; }
			set
			{
				_visc3rd1 = value;
				OnPropertyChanged("Visc3rd1");
			}
		}

		private decimal? _avgvisc1;
		/// <summary>
		/// 1.8cm/S速度下沥青的动力粘度平均值
		/// </summary>
		public decimal? AvgVisc1
		{
			get { return _avgvisc1; }
			set
			{
				_avgvisc1 = value;
				OnPropertyChanged("AvgVisc1");
			}
		}

		private decimal? _visc1st2;
		/// <summary>
		/// 2.2cm/S速度下沥青的动力粘度试验结果
		/// </summary>
		public decimal? Visc1st2
		{
			get { return _visc1st2; }
			set
			{
				_visc1st2 = value;
				OnPropertyChanged("Visc1st2");
			}
		}

		private decimal? _visc2nd2;
		public decimal? Visc2nd2
		{
			get { return _visc2nd2; }
			set
			{
				_visc2nd2 = value;
				OnPropertyChanged("Visc2nd2");
			}
		}

		private decimal? _visc3rd2;
		public decimal? Visc3rd2
		{
			get { return _visc3rd2; }
			set
			{
				_visc3rd2 = value;
				OnPropertyChanged("Visc3rd2");
			}
		}

		private decimal? _avgvisc2;
		/// <summary>
		/// 2.2cm/S速度下沥青的动力粘度平均值
		/// </summary>
		public decimal? AvgVisc2
		{
			get { return _avgvisc2; }
			set
			{
				_avgvisc2 = value;
				OnPropertyChanged("AvgVisc2");
			}
		}

		private decimal? _aprtvisc;
		public decimal? AprtVisc
		{
			get { return _aprtvisc; }
			set
			{
				_aprtvisc = value;
				OnPropertyChanged("AprtVisc");
			}
		}

		/// <summary>
		/// Upload and Download set their fields without OnPropertyChanged, unlike the other
		/// properties of this row.
		/// </summary>
		private int _upload = 0;
		public int Upload
		{
			get { return _upload; }
			set
			{
				_upload = value;
			}
		}

		private int _download = 0;
		public int Download
		{
			get { return _download; }
			set
			{
				_download = value;
			}
		}
		#endregion

		public override void OnValueChangedCals(string PropertyName)
		{
			base.OnValueChangedCals(PropertyName);
			// Only the six readings trigger recalculation; the averages and AprtVisc set below are
			// not in this list.
			if (PropertyName == "Visc1st1" || PropertyName == "Visc2nd1" || PropertyName == "Visc3rd1"
				|| PropertyName == "Visc1st2" || PropertyName == "Visc2nd2" || PropertyName == "Visc3rd2")
			{
				// When all three readings are missing the average is cleared; otherwise at least
				// one is present, so GetAvg returns a value and the cast never meets null.
				if (Visc1st1 == null && Visc2nd1 == null && Visc3rd1 == null)
				{
					AvgVisc1 = null;
				}
				else
				{
					AvgVisc1 = Utlity.DataConvert.RoundNumeric((decimal)GetAvg(Visc1st1, Visc2nd1, Visc3rd1, 2), 2);
				}
				if (Visc1st2 == null && Visc2nd2 == null && Visc3rd2 == null)
				{
					AvgVisc2 = null;
				}
				else
				{
					AvgVisc2 = Utlity.DataConvert.RoundNumeric((decimal)GetAvg(Visc1st2, Visc2nd2, Visc3rd2, 2), 2);
				}
				// AprtVisc averages the two speed averages, or takes the one that is present, or
				// is null when both are missing.
				AprtVisc = GetAvg(AvgVisc1, AvgVisc2, 2);
				// Example: averages of 100.00 and 104.00 give an AprtVisc of 102.00 and a limit of
				// 3.57, so the difference of 4 clears AprtVisc and shows the message.
				if (IsOverDiff(AvgVisc1, AvgVisc2, AprtVisc))
				{
					if (SetMsg != null)
					{
						SetMsg(AvgMessage);
					}
					AprtVisc = null;
				}
				else
				{
					if (SetMsg != null)
					{
						SetMsg(string.Empty);
					}
				}
			}
		}

		/// <summary>
		/// 得到平均数
		/// </summary>
		private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, int len)
		{
			// Divides by the count of non-null arguments, which is 3, 2 or 1; for example, null,
			// 10 and 12 give 11. Returns null only when all three are null.
			decimal? T = null;
			if (exp1 != null && exp2 != null && exp3 != null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
			}
			else if (exp1 == null && exp2 != null && exp3 != null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
			}
			else if (exp1 != null && exp2 == null && exp3 != null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
			}
			else if (exp1 != null && exp2 != null && exp3 == null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
			}
			else if (exp1 != null && exp2 == null && exp3 == null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp1.Value), len);
			}
			else if (exp1 == null && exp2 != null && exp3 == null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp2.Value), len);
			}
			else if (exp1 == null && exp2 == null && exp3 != null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp3.Value), len);
			}
			return T;
		}

		/// <summary>
		/// 得到平均数
		/// </summary>
		private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
		{
			// Returns the mean when both values are present, the single present value when only
			// one is, and null when neither is.
			decimal? T = null;
			if (exp1 != null && exp2 != null)
			{
				T = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
			}
			else if (exp1 == null && exp2 != null)
			{
				T = Utlity.DataConvert.RoundNumeric(exp2.Value, len);
			}
			else if (exp1 != null && exp2 == null)
			{
				T = Utlity.DataConvert.RoundNumeric(exp1.Value, len);
			}
			return T;
		}

		/// <summary>
		/// 是否超差
		/// </summary>
		private bool IsOverDiff(decimal? w1, decimal? w2, decimal? wavg)
		{
			// Returns false whenever either speed average or the overall average is missing, so a
			// result from only one speed is never flagged.
			var ret = false;

			if (w1 != null && w2 != null && wavg != null)
			{
				var dif = Math.Abs(Convert.ToDecimal(w1 - w2));
				var bjz1 = wavg * 0.035M;
				// The difference must exceed 3.5% of the overall average; a difference exactly at
				// the limit passes.
				if (dif > bjz1 && bjz1 != null)
				{
					ret = true;
				}
			}
			return ret;
		}
	}
}
