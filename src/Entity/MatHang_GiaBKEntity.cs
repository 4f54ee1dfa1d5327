using System;

namespace BRAMETO.Entity
{
	/// <summary>
    /// Entity giá bán mặt hàng theo khoản chi phí, dùng để ánh xạ với bảng MatHang_GiaBK
    /// </summary>
    [Serializable]
	public class MatHang_GiaBKEntity
	{
		#region Member Variables
		// Khóa chính
		private Int64 maMHGiaBK;
		
		
		/// <summary>
		/// MaMH with MaGia identifies one item price per cost type; this type mirrors
		/// MatHang_GiaEntity with an added Nam, as a per-year price history row.
		/// </summary>
		private Int64 maMH;
		private Int32 maGia;
		private Int32 maTienTe;
		private Double gia;
		/// <summary>
		/// GiaQuyDoi and GiaQuyDoi2 to 4 hold converted values fixed when the row is saved, so
		/// later rate changes do not alter them.
		/// </summary>
		private Double giaQuyDoi;
		private Int32 maNguoiTao;
		private DateTime ngayTao;
		private Int32 maNguoiSua;
		private DateTime ngaySua;
        private Double giaQuyDoi2;
        private Double giaQuyDoi3;
        private Double giaQuyDoi4;
        /// <summary>
        /// Nam is a plain Int32; 0 means it was never set.
        /// </summary>
        private Int32 nam;
		#endregion
		
		#region Constructors
		public MatHang_GiaBKEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Khóa chính
        /// </summary>
        public Int64 MaMHGiaBK
		{
			set { this.maMHGiaBK = value; }
			get { return this.maMHGiaBK; }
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
        /// <summary>
        /// Năm
        /// </summary>
        public Int32 Nam
		{
			set { this.nam = value; }
			get { return this.nam; }
		}
		#endregion
	}
}
