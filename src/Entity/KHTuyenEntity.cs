/*
 * A mutable, serializable record that ties a 64-bit MaKH to an int MaTuyen over a TuNgay–DenNgay
 * span, with creator and editor ids and times. Properties pass straight through to fields and do
 * no validation, so nothing here checks that TuNgay precedes DenNgay.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
    public class KHTuyenEntity
    {
        private Int64 maKHTuyen = 0;
        private Int64 maKH = 0;
        /// <summary>
        /// Typed int, unlike the Int64 MaTuyen in CongNoTuyenEntity, so copying a value from there
        /// into here needs an explicit narrowing cast.
        /// </summary>
        private int maTuyen = 0;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so an unset date reads as the minimum date
        /// rather than as a missing value.
        /// </summary>
        private DateTime tuNgay = new DateTime();
        private DateTime denNgay = new DateTime();
        private int maNguoiTao = 0;
        private DateTime ngayTao = new DateTime();
        private int maNguoiSua = 0;
        private DateTime ngaySua = new DateTime();

        public KHTuyenEntity()
        {
        }

        public Int64 MaKHTuyen
        {
            get { return maKHTuyen; }
            set { maKHTuyen = value; }
        }

        public Int64 MaKH
        {
            get { return maKH; }
            set { maKH = value; }
        }

        public int MaTuyen
        {
            get { return maTuyen; }
            set { maTuyen = value; }
        }

        public DateTime TuNgay
        {
            get { return tuNgay; }
            set { tuNgay = value; }
        }

        public DateTime DenNgay
        {
            get { return denNgay; }
            set { denNgay = value; }
        }

        public int MaNguoiTao
        {
            get { return maNguoiTao; }
            set { maNguoiTao = value; }
        }

        public DateTime NgayTao
        {
            get { return ngayTao; }
            set { ngayTao = value; }
        }

        public int MaNguoiSua
        {
            get { return maNguoiSua; }
            set { maNguoiSua = value; }
        }

        public DateTime NgaySua
        {
            get { return ngaySua; }
            set { ngaySua = value; }
        }
    }
}
