/*
 * Holds one unit-of-measure record as plain get/set properties with no validation, marked
 * serializable.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Đối tượng đơn vị tính sản phẩm.
    /// </summary>
    [Serializable()]
    public class DonViTinhEntity
    {
        private int maDVT;

        public int MaDVT
        {
            get { return maDVT; }
            set { this.maDVT = value; }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so TenDVT on a new instance returns empty
        /// until a caller assigns another value.
        /// </summary>
        private string tenDVT = String.Empty;

        public string TenDVT
        {
            get { return tenDVT; }
            set { this.tenDVT = value; }
        }
        private int maNguoiTao;

        public int MaNguoiTao
        {
            get { return maNguoiTao; }
            set { this.maNguoiTao = value; }
        }
        /// <summary>
        /// Both DateTime fields stay at DateTime.MinValue until assigned.
        /// </summary>
        private DateTime ngayTao;

        public DateTime NgayTao
        {
            get { return ngayTao; }
            set { this.ngayTao = value; }
        }
        private int maNguoiSua;

        public int MaNguoiSua
        {
            get { return maNguoiSua; }
            set { this.maNguoiSua = value; }
        }
        private DateTime ngaySua;
		
        public DateTime NgaySua
		{
            get { return ngaySua; }
            set { this.ngaySua = value; }
        }
   }
}
