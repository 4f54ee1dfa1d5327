/*
 * A mutable, serializable data holder: a 64-bit record id, a 64-bit MaTuyen, a text Thang and four
 * double amounts. Each property reads and writes its backing field directly, with no checks. Every
 * field starts at zero or an empty string, so a freshly built instance is a complete all-default
 * record.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
    public class CongNoTuyenEntity
    {
        private Int64 maCongNoTuyen = 0;
        private Int64 maTuyen = 0;
        /// <summary>
        /// Stored as free text rather than a date, so nothing here checks its format.
        /// </summary>
        private string thang = string.Empty;      
        private double dUDK = 0;
        private double pSNO = 0;
        private double pSCO = 0;
        private double dUCK = 0;

        public CongNoTuyenEntity()
		{
		}

        public Int64 MaCongNoTuyen
        {
            get { return maCongNoTuyen; }
            set { maCongNoTuyen = value; }
        }

        public Int64 MaTuyen
        {
            get { return maTuyen; }
            set { maTuyen = value; }
        }

        public string Thang
        {
            get { return thang; }
            set { thang = value; }
        }

        public double DUDK
        {
            get { return dUDK; }
            set { dUDK = value; }
        }

        public double PSNO
        {
            get { return pSNO; }
            set { pSNO = value; }
        }

        public double PSCO
        {
            get { return pSCO; }
            set { pSCO = value; }
        }

        public double DUCK
        {
            get { return dUCK; }
            set { dUCK = value; }
        }
    }
}
