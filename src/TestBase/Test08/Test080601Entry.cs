/*
 * Holds averaged results computed over a fixed-layout list of detail rows. Assigning ExpList
 * points each row's GetAvg and GetAvgPctPeelArea delegates at SetAvg, so a row passes back a
 * property name and the header recomputes. SetAvg reads AdheGrade from rows 0–4 into AvgAdheGrade1
 * with no decimals, and PctPeelArea from rows 5–24 into AvgPctPeelArea1 with one decimal. Both
 * averages skip null entries and give null when every entry is null. Method and AvgAdheGrade2 are
 * only set from outside and notify like the other properties.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
	/// <summary>
	/// T_0806_01入口实体类
	/// </summary>
	[Serializable]
	public class Test080601Entry : BaseEntry
	{

		#region 变量定义
		/// <summary>
		/// Defaults to false.
		/// </summary>
		private bool _method = false;
		private decimal? _avgpctpeelarea1;
		private decimal? _avgadhegrade1;
		private decimal? _avgadhegrade2;
		private List<Test080601DetailEntry> expList;
		#endregion 变量定义

		/// <summary>
		/// 老化方法
		/// </summary>
		/// <returns>时间/温度</returns>
		public bool Method
		{
			get { return _method; }
			set
			{
				_method = value;
				OnPropertyChanged("Method");
			}
		}
		/// <summary>
		/// 老化后平均抽出面积1
		/// </summary>
		public decimal? AvgPctPeelArea1
		{
			get { return _avgpctpeelarea1; }
			set
			{
				_avgpctpeelarea1 = value;
				OnPropertyChanged("AvgPctPeelArea1");
			}
		}
		/// <summary>
		/// 老化后平均粘附等级1
		/// </summary>
		public decimal? AvgAdheGrade1
		{
			get { return _avgadhegrade1; }
			set
			{
				_avgadhegrade1 = value;
				OnPropertyChanged("AvgAdheGrade1");
			}
		}
		/// <summary>
		/// 老化后平均粘附等级2
		/// </summary>
		public decimal? AvgAdheGrade2
		{
			get { return _avgadhegrade2; }
			set
			{
				_avgadhegrade2 = value;
				OnPropertyChanged("AvgAdheGrade2");
			}
		}

		/// <summary>
		/// 下一层实体
		/// </summary>
		public List<Test080601DetailEntry> ExpList
		{
			get { return expList; }
			set
			{
				// The value must be non-null, because the loop dereferences it. Only rows present
				// at assignment are wired; rows added to the list afterwards are not.
				expList = value;
				//初始化合并平均值的方法
				foreach (Test080601DetailEntry item in expList)
				{
					// Both delegates go to the same method; the property name it receives picks
					// the branch.
					item.GetAvg = SetAvg;
					item.GetAvgPctPeelArea = SetAvg;
				}
			}
		}

		/// <summary>
		/// 合并平均值
		/// </summary>
		public void SetAvg(string PropertyName)
		{
			// Names are compared exactly, and any other name does nothing. The AdheGrade branch
			// needs at least 5 rows and the PctPeelArea branch at least 25, or the list indexer
			// throws.
			if (PropertyName == "AdheGrade")
			{
				// A null grade stays null, so GetAvg skips it instead of counting it as zero.
				decimal? exp1 = expList[0].AdheGrade == null ? (decimal?)null :
					Convert.ToDecimal(expList[0].AdheGrade);
				decimal? exp2 = expList[1].AdheGrade == null ? (decimal?)null :
					Convert.ToDecimal(expList[1].AdheGrade);
				decimal? exp3 = expList[2].AdheGrade == null ? (decimal?)null :
					Convert.ToDecimal(expList[2].AdheGrade);
				decimal? exp4 = expList[3].AdheGrade == null ? (decimal?)null :
					Convert.ToDecimal(expList[3].AdheGrade);
				decimal? exp5 = expList[4].AdheGrade == null ? (decimal?)null :
					Convert.ToDecimal(expList[4].AdheGrade);
				// Zero decimals. Example: grades 4, 5, 5, null, 5 give sum 19 over 4 present
				// values, so 4.75, which is stored as 5.
				AvgAdheGrade1 = GetAvg(exp1, exp2, exp3, exp4, exp5, 0);
			}
			else if (PropertyName == "PctPeelArea")
			{
				// Twenty consecutive rows, indices 5 through 24, feed the area average.
				decimal? exp1 = expList[5].PctPeelArea;
				decimal? exp2 = expList[6].PctPeelArea;
				decimal? exp3 = expList[7].PctPeelArea;
				decimal? exp4 = expList[8].PctPeelArea;
				decimal? exp5 = expList[9].PctPeelArea;
				decimal? exp6 = expList[10].PctPeelArea;
				decimal? exp7 = expList[11].PctPeelArea;
				decimal? exp8 = expList[12].PctPeelArea;
				decimal? exp9 = expList[13].PctPeelArea;
				decimal? exp10 = expList[14].PctPeelArea;
				decimal? exp11 = expList[15].PctPeelArea;
				decimal? exp12 = expList[16].PctPeelArea;
				decimal? exp13 = expList[17].PctPeelArea;
				decimal? exp14 = expList[18].PctPeelArea;
				decimal? exp15 = expList[19].PctPeelArea;
				decimal? exp16 = expList[20].PctPeelArea;
				decimal? exp17 = expList[21].PctPeelArea;
				decimal? exp18 = expList[22].PctPeelArea;
				decimal? exp19 = expList[23].PctPeelArea;
				decimal? exp20 = expList[24].PctPeelArea;
				// One decimal place, from the last argument.
				AvgPctPeelArea1 = GetAvgPctPeelArea(exp1, exp2, exp3, exp4, exp5, exp6, exp7, exp8, exp9, exp10, exp11, exp12, exp13, exp14, exp15, exp16, exp17, exp18, exp19, exp20, 1);
			}
		}
		/// <summary>
		/// 最终平均值计算
		/// </summary>
		private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5, int len)
		{
			//总计数
			decimal? sum = 0;
			//SUM函数计数器
			int i = 0;
			//判断传入值对应的条目是否有数值
			if (exp1 != null)
			{
				//计算总值
				sum += exp1.Value;
				//对传入参数计数
				i++;
			}
			// Each non-null argument adds to sum and to i, so the divisor is the number of values
			// present, not the number of parameters.
			if (exp2 != null)
			{
				//计算总值
				sum += exp2.Value;
				//对传入参数计数
				i++;
			}
			if (exp3 != null)
			{
				//计算总值
				sum += exp3.Value;
				//对传入参数计数
				i++;
			}
			if (exp4 != null)
			{
				//计算总值
				sum += exp4.Value;
				//对传入参数计数
				i++;
			}
			if (exp5 != null)
			{
				//计算总值
				sum += exp5.Value;
				//对传入参数计数
				i++;
			}
			//判断是否条目全为空，如全部为空则返回空值
			if (sum == 0 && i == 0)
			{
				// Reached only when no argument had a value, since sum stays 0 whenever i is 0.
				// Values that really sum to zero still average to 0.
				return null;
			}
			//拼装平均值计算公式
			return DataConvert.RoundNumeric(Convert.ToDecimal(sum / i), len);
		}

		/// <summary>
		/// 最终抽出面积平均值计算
		/// </summary>
		private decimal? GetAvgPctPeelArea(decimal? exp1, decimal? exp2, decimal? exp3, decimal? exp4, decimal? exp5,
			decimal? exp6, decimal? exp7, decimal? exp8, decimal? exp9, decimal? exp10,
			decimal? exp11, decimal? exp12, decimal? exp13, decimal? exp14, decimal? exp15,
			decimal? exp16, decimal? exp17, decimal? exp18, decimal? exp19, decimal? exp20, int len)
		{
			//总计数
			decimal? sum = 0;
			//SUM函数计数器
			int i = 0;
			//判断传入值对应的条目是否有数值
			if (exp1 != null)
			{
				//计算总值
				sum += exp1.Value;
				//对传入参数计数
				i++;
			}
			// Same accumulation as GetAvg, over twenty arguments instead of five.
			if (exp2 != null)
			{
				//计算总值
				sum += exp2.Value;
				//对传入参数计数
				i++;
			}
			if (exp3 != null)
			{
				//计算总值
				sum += exp3.Value;
				//对传入参数计数
				i++;
			}
			if (exp4 != null)
			{
				//计算总值
				sum += exp4.Value;
				//对传入参数计数
				i++;
			}
			if (exp5 != null)
			{
				//计算总值
				sum += exp5.Value;
				//对传入参数计数
				i++;
			}
			if (exp6 != null)
			{
				//计算总值
				sum += exp6.Value;
				//对传入参数计数
				i++;
			}
			if (exp7 != null)
			{
				//计算总值
				sum += exp7.Value;
				//对传入参数计数
				i++;
			}
			if (exp8 != null)
			{
				//计算总值
				sum += exp8.Value;
				//对传入参数计数
				i++;
			}
			if (exp9 != null)
			{
				//计算总值
				sum += exp9.Value;
				//对传入参数计数
				i++;
			}
			if (exp10 != null)
			{
				//计算总值
				sum += exp10.Value;
				//对传入参数计数
				i++;
			}
			if (exp11 != null)
			{
				//计算总值
				sum += exp11.Value;
				//对传入参数计数
				i++;
			}
			if (exp12 != null)
			{
				//计算总值
				sum += exp12.Value;
				//对传入参数计数
				i++;
			}
			if (exp13 != null)
			{
				//计算总值
				sum += exp13.Value;
				//对传入参数计数
				i++;
			}
			if (exp14 != null)
			{
				//计算总值
				sum += exp14.Value;
				//对传入参数计数
				i++;
			}
			if (exp15 != null)
			{
				//计算总值
				sum += exp15.Value;
				//对传入参数计数
				i++;
			}
			if (exp16 != null)
			{
				//计算总值
				sum += exp16.Value;
				//对传入参数计数
				i++;
			}
			if (exp17 != null)
			{
				//计算总值
				sum += exp17.Value;
				//对传入参数计数
				i++;
			}
			if (exp18 != null)
			{
				//计算总值
				sum += exp18.Value;
				//对传入参数计数
				i++;
			}
			if (exp19 != null)
			{
				//计算总值
				sum += exp19.Value;
				//对传入参数计数
				i++;
			}
			if (exp20 != null)
			{
				//计算总值
				sum += exp20.Value;
				//对传入参数计数
				i++;
			}
			//判断是否条目全为空，如全部为空则返回空值
			if (sum == 0 && i == 0)
			{
				// Null only when all twenty are null. Example: ten present areas summing to 150
				// give 150 / 10 = 15, stored as 15.0 at one decimal.
				return null;
			}
			//拼装平均值计算公式
			return DataConvert.RoundNumeric(Convert.ToDecimal(sum / i), len);
		}
	}
}
