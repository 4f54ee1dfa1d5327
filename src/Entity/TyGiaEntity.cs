using System;

namespace BRAMETO.Entity
{
	/// <summary>
    /// Entity tỷ giá, dùng để ánh xạ với bảng TyGia
    /// </summary>
    [Serializable]
	public class TyGiaEntity
	{
		#region Member Variables
		// Khóa chính
		private Int64 maTG;
		
		
		/// <summary>
		/// MaTienTe1 and MaTienTe2 name the two currencies the rate TyLe links.
		/// </summary>
		private Int32 maTienTe1;
		private Int32 maTienTe2;
		/// <summary>
		/// Unset DateTime fields stay DateTime.MinValue, which lies outside SQL Server's datetime
		/// range if saved unchanged.
		/// </summary>
		private DateTime ngay;
		private Double tyLe;
		private Int32 maNguoiTao;
		private DateTime ngayTao;
		private Int32 maNguoiSua;
		private DateTime ngaySua;
		#endregion
		
		#region Constructors
		public TyGiaEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Mã tỷ giá
        /// </summary>
        public Int64 MaTG
		{
			set { this.maTG = value; }
			get { return this.maTG; }
		}
        /// <summary>
        /// Mã tiền tệ 1
        /// </summary>
        public Int32 MaTienTe1
		{
			set { this.maTienTe1 = value; }
			get { return this.maTienTe1; }
		}
        /// <summary>
        /// Mã tiền tệ 2
        /// </summary>
        public Int32 MaTienTe2
		{
			set { this.maTienTe2 = value; }
			get { return this.maTienTe2; }
		}
        /// <summary>
        /// Ngày áp dụng tỷ giá
        /// </summary>
        public DateTime Ngay
		{
			set { this.ngay = value; }
			get { return this.ngay; }
		}
        /// <summary>
        /// Tỷ lệ chuyển đổi giữa tiền tệ 1 và tiền tệ 2
        /// </summary>
        public Double TyLe
		{
			set { this.tyLe = value; }
			get { return this.tyLe; }
		}
        /// <summary>
        /// Mã người tạo bản ghi
        /// </summary>
        public Int32 MaNguoiTao
		{
			set { this.maNguoiTao = value; }
			get { return this.maNguoiTao; }
		}
        /// <summary>
        /// Thời gian tạo bản ghi
        /// </summary>
        public DateTime NgayTao
		{
			set { this.ngayTao = value; }
			get { return this.ngayTao; }
		}
        /// <summary>
        /// Mã người sửa bản ghi
        /// </summary>
        public Int32 MaNguoiSua
		{
			set { this.maNguoiSua = value; }
			get { return this.maNguoiSua; }
		}
        /// <summary>
        /// Thời gian sửa bản ghi cuối cùng
        /// </summary>
        public DateTime NgaySua
		{
			set { this.ngaySua = value; }
			get { return this.ngaySua; }
		}
		#endregion
	}
}
