/*
 * Holds one total amount; Carga stores the given decimal without any check and always returns an
 * empty string.
 */
namespace JalveNo
{
    class ClsNegCompDetTotalAmount
    {
        private decimal _TotalAmount;

        public decimal TotalAmount
        {
            get { return _TotalAmount; }
            set { _TotalAmount = value; }
        }

        public string Carga(decimal dcmTotalAmount)
        {
            _TotalAmount = dcmTotalAmount;
            return "";
        }
    }
}
