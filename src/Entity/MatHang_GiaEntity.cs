using System;

namespace BRAMETO.Entity
{
	/// <summary>
    /// Entity giá bán mặt hàng theo khoản chi phí, dùng để ánh xạ với bảng MatHang_Gia
    /// </summary>
    [Serializable]
	public class MatHang_GiaEntity
	{
		#region Member Variables
		// Khóa chính
		private Int64 maMHGia;
		// Tên hiển thị
		private String tenGia = String.Empty;
		// Tên hiển thị
		private String tenTienTe = String.Empty;
	
		/// <summary>
		/// TenGia and TenTienTe are display names only and have no matching fields in
		/// MatHang_GiaBKEntity.
		/// </summary>
		private Int64 maMH;
		private Int32 maGia;
		private Int32 maTienTe;
		private Double gia;
		private Double giaQuyDoi;
		private Int32 maNguoiTao;
		private DateTime ngayTao;
		private Int32 maNguoiSua;
		private DateTime ngaySua;
        /// <summary>
        /// The converted prices are stored values set by callers; nothing in this class recomputes
        /// them from Gia.
        /// </summary>
        private Double giaQuyDoi2;
        private Double giaQuyDoi3;
        private Double giaQuyDoi4;
		#endregion
		
		#region Constructors
		public MatHang_GiaEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Tên khoản chi phí
        /// </summary>
        public String TenGia
		{
			set{ tenGia = value; }
			get{ return tenGia; }
		}
        /// <summary>
        /// Tên tiền tệ
        /// </summary>
        public String TenTienTe
		{
			set{ tenTienTe = value; }
			get{ return tenTienTe; }
		}
        /// <summary>
        /// Khóa chính
        /// </summary>
        public Int64 MaMHGia
		{
			set { this.maMHGia = value; }
			get { return this.maMHGia; }
		}
        /// <summary>
        /// Mã mặt hàng
        /// </summary>
        public Int64 MaMH
		{
			set { this.maMH = value; }
			get { return this.maMH; }
		}
        /// <summary>
        /// Mã khoản chi phí
        /// </summary>
        public Int32 MaGia
		{
			set { this.maGia = value; }
			get { return this.maGia; }
		}
        /// <summary>
        /// Mã tiền tệ
        /// </summary>
        public Int32 MaTienTe
		{
			set { this.maTienTe = value; }
			get { return this.maTienTe; }
		}
        /// <summary>
        /// Giá theo tiền tệ này
        /// </summary>
        public Double Gia
		{
			set { this.gia = value; }
			get { return this.gia; }
		}
        /// <summary>
        /// Giá quy đổi theo tiền tệ mặc định
        /// </summary>
        public Double GiaQuyDoi
		{
			set { this.giaQuyDoi = value; }
			get { return this.giaQuyDoi; }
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
        /// <summary>
        /// Giá quy đổi theo TienTe2 tại thời điểm lưu bản ghi
        /// </summary>
        public Double GiaQuyDoi2
		{
			set { this.giaQuyDoi2 = value; }
			get { return this.giaQuyDoi2; }
		}
        /// <summary>
        /// Giá quy đổi theo TienTe3 tại thời điểm lưu bản ghi
        /// </summary>
        public Double GiaQuyDoi3
		{
			set { this.giaQuyDoi3 = value; }
			get { return this.giaQuyDoi3; }
		}
        /// <summary>
        /// Giá quy đổi theo TienTe4 tại thời điểm lưu bản ghi
        /// </summary>
        public Double GiaQuyDoi4
		{
			set { this.giaQuyDoi4 = value; }
			get { return this.giaQuyDoi4; }
		}
		#endregion
	}
}
