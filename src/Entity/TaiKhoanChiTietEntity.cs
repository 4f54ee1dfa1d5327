/*
 * Serializable data holder with a long key, three strings and two int/DateTime pairs; each
 * property passes straight through to its field, with no checks or change notification.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
    public class TaiKhoanChiTietEntity
    {
        public TaiKhoanChiTietEntity() { }

        #region Properties
        private long maTKCT = 0;
        /// <summary>
        /// Strings start as string.Empty, so an unset one reads as empty rather than null; a caller
        /// can still assign null through the setter.
        /// </summary>
        private string maTK = string.Empty;
        private string maCT = string.Empty;
        private string tenTKCT = string.Empty;
        private int maNguoiTao = 0;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue, because a DateTime field cannot hold null.
        /// </summary>
        private DateTime ngayTao = new DateTime();
        private int maNguoiSua = 0;
        private DateTime ngaySua = new DateTime();
        
        public long MaTKCT
		{
			get { return this.maTKCT; }
			set { this.maTKCT = value; }
		}
        
        public string MaTK
		{
			get { return this.maTK; }
			set { this.maTK = value; }
		}
        
        public string MaCT
		{
			get { return this.maCT; }
			set { this.maCT = value; }
		}
        
        public string TenTKCT
		{
			get { return this.tenTKCT; }
			set { this.tenTKCT = value; }
		}
        
        public int MaNguoiTao
		{
			get { return this.maNguoiTao; }
			set { this.maNguoiTao = value; }
		}
        
        public DateTime NgayTao
		{
			get { return this.ngayTao; }
			set { this.ngayTao = value; }
		}
        
        public int MaNguoiSua
		{
			get { return this.maNguoiSua; }
			set { this.maNguoiSua = value; }
		}
        
        public DateTime NgaySua
		{
			get { return this.ngaySua; }
			set { this.ngaySua = value; }
		}
		#endregion
    }
}
