/*
 * Wraps a test-category summary for list binding: DisplayMember returns its TestCategoryName and
 * ValueMember its TestCategory, so Model must be set before either is read.
 */
namespace Entry.FeeManage
{
    public class FeeProjectModel
    {
        private Test.Model.TestCategorySummaryModel _model;
        public Test.Model.TestCategorySummaryModel Model
        {
            get => _model;
            set => _model = value;
        }
        public string DisplayMember
        {
            get { return Model.TestCategoryName; }
        }
        public string ValueMember
        {
            get { return Model.TestCategory; }
        }
    }
}
