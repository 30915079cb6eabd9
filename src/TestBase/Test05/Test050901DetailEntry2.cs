/*
 * Holds one detail row of a volume-method test and derives Blee1 as TotalWaterAbso divided by
 * SpecS, rounded to two places. The plain and P-prefixed properties share the same backing fields.
 * Only the P setters for the two inputs call OnPropertyChanged with their own names. When
 * OnValueChangedCals receives either of those names, AutoBlee1 rewrites PBlee1 and raises
 * Blee1Changed.
 */
using System;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test05
{
	/// <summary> 
	/// 体积法
	/// </summary>
	[Serializable]
    public class Test050901DetailEntry2 : BaseEntry
	{
        /// <summary>
        /// Raised after every recalculation, whether Blee1 was computed or cleared. The
        /// NonSerialized attribute keeps subscribers out of the serialized entry.
        /// </summary>
        [field: NonSerialized]
        public event Action Blee1Changed;
		public Test050901DetailEntry2()
		{
		}
		#region model
		private int? _testserial;
		private decimal? _totalwaterabso;
		private decimal? _specs;
		private decimal? _blee1;
		public int? TestSerial
		{
			set{ _testserial=value;}
			get{return _testserial;}
		}
		/// <summary> 
		/// 体积法
		/// </summary>
		public decimal? TotalWaterAbso
		{
			set{ _totalwaterabso=value;}
			get{return _totalwaterabso;}
		}
		/// <summary> 
		/// 体积法
		/// </summary>
		public decimal? SpecS
		{
			set{ _specs=value;}
			get{return _specs;}
		}
		/// <summary> 
		/// 体积法
		/// </summary>
		public decimal? Blee1
		{
			set{ _blee1=value;}
			get{return _blee1;}
		}
		
		/// <summary> 
		/// 体积法
		/// </summary>
		public decimal? PTotalWaterAbso
		{
			// Shares _totalwaterabso with TotalWaterAbso. Only this setter reports the change, so
			// use it when Blee1 must follow.
			set{ _totalwaterabso=value;OnPropertyChanged("PTotalWaterAbso");}
			get{return _totalwaterabso;}
		}
		/// <summary> 
		/// 体积法
		/// </summary>
		public decimal? PSpecS
		{
			set{ _specs=value;OnPropertyChanged("PSpecS");}
			get{return _specs;}
		}
		/// <summary> 
		/// 体积法
		/// </summary>
		public decimal? PBlee1
		{
			// Unlike PTotalWaterAbso and PSpecS, this setter calls no OnPropertyChanged, so
			// AutoBlee1 writing here does not report a further change.
			set{ _blee1=value;}
			get{return _blee1;}
		}

		#endregion model
        public override void OnValueChangedCals(string propertyName)
        {
            try
            { 
                base.OnValueChangedCals(propertyName);
                // The base handling runs first for every name, and only the two inputs trigger a
                // recalculation.
                if (propertyName == "PTotalWaterAbso" || propertyName == "PSpecS")
                {
                    AutoBlee1();
                }
            }
            catch (Exception ex)
            {

                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                Utlity.LogManage.GetInstance().WriteError(
                    ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private Func<decimal,decimal,decimal> GetBlee1=
            (totalWaterAbso,specS)=>{return  totalWaterAbso / specS ;};

        private void AutoBlee1()
        {
            // A null input or a zero SpecS clears PBlee1 instead of dividing, so GetBlee1 never
            // receives a zero divisor.
            if (PTotalWaterAbso == null || PSpecS == null
                || PSpecS == 0)
            {
                PBlee1 = null;
                if (Blee1Changed != null) Blee1Changed();
            }
            else
            {
                // Example: PTotalWaterAbso 10 and PSpecS 3 give 3.333..., which is stored as 3.33.
                PBlee1 = GetBlee1(PTotalWaterAbso.Value, PSpecS.Value).RoundNumeric(2);
                if (Blee1Changed != null) Blee1Changed();
            }
        }

    }
}
