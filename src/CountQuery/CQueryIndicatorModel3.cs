/*
 * Serializable row of query results that carries a test's report identity and paired yield and
 * limit strength values, using only get/set pairs over private fields.
 */
using System;
namespace Entry.CountQuery
{

	/// <summary>
	/// CQueryIndicatorModel3:实体类
	/// </summary>
	[Serializable]
	public class CQueryIndicatorModel3 
	{
		public CQueryIndicatorModel3()
		{}
		#region Model
		private int _testserial;
		private string _reportcode;
		private string _proddateorbatch;
		/// <summary>
		/// The test date is kept as a string, so no date parsing or validation happens here.
		/// </summary>
		private string _testdate;
		private string _subproject;
		private string _strthgrade;
		/// <summary>
		/// These nullable decimals stay null when a value is absent, so consumers must handle null
		/// rather than assume zero.
		/// </summary>
		private decimal? _d;
		private decimal? _yieldstrth1;
		private decimal? _yieldstrth2;
		private decimal? _limitstrth1;
		private decimal? _limitstrth2;
        /// <summary>
        /// Nullable, so an unset state differs from state 0.
        /// </summary>
        private int? _collectionstate;
		public int TestSerial
		{
			set{ _testserial=value;}
			get{return _testserial;}
		}
		public string ReportCode
		{
			set{ _reportcode=value;}
			get{return _reportcode;}
		}
		public string ProdDateOrBatch
		{
			set{ _proddateorbatch=value;}
			get{return _proddateorbatch;}
		}
		public string TestDate
		{
			set{ _testdate=value;}
			get{return _testdate;}
		}
		public string SubProject
		{
			set{ _subproject=value;}
			get{return _subproject;}
		}
		public string StrthGrade
		{
			set{ _strthgrade=value;}
			get{return _strthgrade;}
		}
		public decimal? D
		{
			set{ _d=value;}
			get{return _d;}
		}
		public decimal? YieldStrth1
		{
			set{ _yieldstrth1=value;}
			get{return _yieldstrth1;}
		}
		public decimal? YieldStrth2
		{
			set{ _yieldstrth2=value;}
			get{return _yieldstrth2;}
		}
		public decimal? LimitStrth1
		{
			set{ _limitstrth1=value;}
			get{return _limitstrth1;}
		}
        public decimal? LimitStrth2
		{
			set{ _limitstrth2=value;}
			get{return _limitstrth2;}
		}
        public int? CollectionState
        {
            set { _collectionstate = value; }
            get { return _collectionstate; }
        }
		#endregion Model

	}
}
