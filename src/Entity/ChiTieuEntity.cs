/*
 * Serializable data holder pairing a long key and an int type code with a target object key, a
 * month, a year and a double amount. Every property is a plain get and set with no validation or
 * defaults beyond the language's zeros.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Serializers copy the private fields, so renaming a field changes the serialized form.
    /// </summary>
    [Serializable]
    public class ChiTieuEntity
    {
        #region ủđ
        private long maChiTieu;
        private int loaiChiTieu;
        private long maDoiTuong;
        private int thang;
        private int nam;
        private double chiTieu;
        #endregion

        #region Properties
        public ChiTieuEntity()
        {
        }

        public long MaChiTieu
        {
            get
            {
                return maChiTieu;
            }
            set
            {
                maChiTieu = value;
            }
        }

        public int LoaiChiTieu
        {
            get
            {
                return loaiChiTieu;
            }
            set
            {
                loaiChiTieu = value;
            }
        }

        public long MaDoiTuong
        {
            get
            {
                return maDoiTuong;
            }
            set
            {
                maDoiTuong = value;
            }
        }

        /// <summary>
        /// No range check: any int is stored, so values outside 1 to 12 pass through unchanged.
        /// </summary>
        public int Thang
        {
            get
            {
                return thang;
            }
            set
            {
                thang = value;
            }
        }

        public int Nam
        {
            get
            {
                return nam;
            }
            set
            {
                nam = value;
            }
        }

        /// <summary>
        /// Held as a double, so fractional amounts are kept as given and never rounded here.
        /// </summary>
        public double ChiTieu
        {
            get
            {
                return chiTieu;
            }
            set
            {
                chiTieu = value;
            }
        }
        #endregion
    }
}
