/*
 * Carries two string filter values, Code and FeeType, as plain properties with no validation or
 * change notification.
 */
namespace Entry.FeeManage
{
  public  class TestFeeTestDetailedCondition
    {
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

      private string feeType;
      public string FeeType
      {
          get { return feeType; }
          set { feeType = value; }
      }
    }
}
