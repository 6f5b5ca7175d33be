/*
 * Holds one allowance-or-charge total: its type, a special-services type and an amount. Each carga
 * overload assigns only the fields it receives and always returns an empty string. Fields an
 * overload omits keep whatever was set before, or their default on a new object.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace JalveNo
{
    class ClsNegCompDetTotalAllowanceCharge
    {
        private CompDetNetAllowanceOrChargeType _allowanceOrChargeType;
        private CompDetNetSpecialServicesType _SpecialServicesType;
        private decimal _Amount;

        public CompDetNetAllowanceOrChargeType AllowanceOrChargeType
        {
            get { return _allowanceOrChargeType; }
            set { _allowanceOrChargeType = value; }
        }
        public CompDetNetSpecialServicesType SpecialServicesType
        {
            get { return _SpecialServicesType; }
            set { _SpecialServicesType = value; }
        }

        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        public string carga(CompDetNetAllowanceOrChargeType EnumAllowanceOrChargeType,CompDetNetSpecialServicesType EnumSpecialServicesType,decimal dcmAmount)
        {
            _allowanceOrChargeType = EnumAllowanceOrChargeType;
            _SpecialServicesType = EnumSpecialServicesType;
            _Amount = dcmAmount; 
            return "";
        }
        /// <summary>
        /// Leaves SpecialServicesType untouched, so on a fresh object it keeps the enum's default
        /// value.
        /// </summary>
        public string carga(CompDetNetAllowanceOrChargeType EnumAllowanceOrChargeType, decimal dcmAmount)
        {
            _allowanceOrChargeType = EnumAllowanceOrChargeType;            
            _Amount = dcmAmount;
            return "";
        }
        /// <summary>
        /// Leaves Amount untouched, so on a fresh object it stays 0.
        /// </summary>
        public string carga(CompDetNetAllowanceOrChargeType EnumAllowanceOrChargeType, CompDetNetSpecialServicesType EnumSpecialServicesType)
        {
            _allowanceOrChargeType = EnumAllowanceOrChargeType;
            _SpecialServicesType = EnumSpecialServicesType;
            return "";
        }



    }
}
