/*
 * Extends SetParaBaseEntry with one plain integer, StartSpecCode, that raises no change
 * notification.
 */
namespace Entry.AutoCollection
{
    public class SetParaPressEntry : SetParaBaseEntry
    {
        private int _startSpecCode;
        public int StartSpecCode
        {
            get { return _startSpecCode; }
            set { _startSpecCode = value; }
        }
    }
}
