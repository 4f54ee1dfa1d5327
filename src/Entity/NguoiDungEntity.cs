using System;

namespace BRAMETO.Entity
{
	/// <summary>
    /// Entity người dùng, dùng để ánh xạ với bảng NguoiDung
    /// </summary>
    [Serializable]
	public class NguoiDungEntity
	{
		#region Member Variables
		// Khóa chính
		private Int32 maND;
		
		
		/// <summary>
		/// String fields start as String.Empty so reads never give null unless a caller sets null.
		/// </summary>
		private String tenDangNhap = String.Empty;
		/// <summary>
		/// MatMa is held as a plain string field; this class applies no transformation to it.
		/// </summary>
		private String matMa = String.Empty;
		private String ten = String.Empty;
		private String chucVu = String.Empty;
		private String dienThoai = String.Empty;
		private String diaChi = String.Empty;
		private String tP = String.Empty;
		/// <summary>
		/// NgayBatDauLam defaults to DateTime.MinValue when not set.
		/// </summary>
		private DateTime ngayBatDauLam;
		private String taiKhoanNganHang = String.Empty;
		private String nganHang = String.Empty;
		private Int32 maNguoiTao;
		private DateTime ngayTao;
		private Int32 maNguoiSua;
		private DateTime ngaySua;
		#endregion
		
		#region Constructors
		public NguoiDungEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Mã người dùng
        /// </summary>
        public Int32 MaND
		{
			set { this.maND = value; }
			get { return this.maND; }
		}
        /// <summary>
        /// Tên đăng nhập
        /// </summary>
        public String TenDangNhap
		{
			set{ tenDangNhap = value; }
			get{ return tenDangNhap; }
		}
        /// <summary>
        /// Mật mã
        /// </summary>
        public String MatMa
		{
			set{ matMa = value; }
			get{ return matMa; }
		}
        /// <summary>
        /// Tên đầy đủ của người dùng
        /// </summary>
        public String Ten
		{
			set{ ten = value; }
			get{ return ten; }
		}
        /// <summary>
        /// Chức vụ
        /// </summary>
        public String ChucVu
		{
			set{ chucVu = value; }
			get{ return chucVu; }
		}
        /// <summary>
        /// số điện thoại liên lạc
        /// </summary>
        public String DienThoai
		{
			set{ dienThoai = value; }
			get{ return dienThoai; }
		}
        /// <summary>
        /// Địa chỉ hiện tại
        /// </summary>
        public String DiaChi
		{
			set{ diaChi = value; }
			get{ return diaChi; }
		}
        /// <summary>
        /// Tỉnh / thành phố
        /// </summary>
        public String TP
		{
			set{ tP = value; }
			get{ return tP; }
		}
        /// <summary>
        /// Ngày bắt đầu làm
        /// </summary>
        public DateTime NgayBatDauLam
		{
			set { this.ngayBatDauLam = value; }
			get { return this.ngayBatDauLam; }
		}
        /// <summary>
        /// Số tài khoản ngân hàng
        /// </summary>
        public String TaiKhoanNganHang
		{
			set{ taiKhoanNganHang = value; }
			get{ return taiKhoanNganHang; }
		}
        /// <summary>
        /// Tên ngân hàng
        /// </summary>
        public String NganHang
		{
			set{ nganHang = value; }
			get{ return nganHang; }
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
