/*
 * A plain pair of strings, a description and a value. It has no change notification, so a bound
 * view does not see later assignments.
 */
namespace CDSystem.Chart.ViewModel
{
    public class IntegrationSummaryViewModel
    {
        private string _Description;
        private string _value;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {                
                _value = value;
            }
        }
    }
}
