using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lớp <c>PhieuEntity</c> đại diện cho bảng <c>Phieu</c> trong cơ sở dữ liệu<br/>
    /// <b>File phát sinh tự động. Hạn chế chỉnh sửa</b>
    /// </summary>
    [Serializable]
    public class PhieuEntity
    {
        #region Private Members

        private long maPhieu;
        /// <summary>
        /// Strings start as string.Empty, so a new entity never holds null text, but the setters
        /// still accept null.
        /// </summary>
        private string code = string.Empty;
        private DateTime ngay;
        private long maKH;
        private string tenNguoiNopNhan = string.Empty;
        private string dienGiai = string.Empty;
        private int maLoaiPhieu;
        private int maTienTe;
        /// <summary>
        /// Zero is the default when no related record is set; nothing here separates "none" from an
        /// unset value.
        /// </summary>
        private long maCTLienQuan;
        /// <summary>
        /// Stored as double to match a SQL float column, so exchange rates carry binary rounding.
        /// </summary>
        private double tyGia;
        private int maNguoiTao;
        /// <summary>
        /// Defaults to DateTime.MinValue until it is filled from the database.
        /// </summary>
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        #endregion

        #region Constructors

        /// <summary>
        ///  Khởi tạo mới một đối tượng <c>PhieuEntity</c> rỗng
        /// </summary>
        public PhieuEntity() { }
        #endregion

        #region Public Properties

        /// <summary>
        /// Trường <c>@maPhieu</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaPhieu
        {
            get { return maPhieu; }
            // No validation in the setter; zero keeps the meaning of "not yet saved" in save logic
            // that branches on the key.
            set { maPhieu = value; }
        }

        /// <summary>
        /// Trường <c>@code</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string Code
        {
            get { return code; }
            // Assigning null here undoes the empty-string default set on the field.
            set { code = value; }
        }

        /// <summary>
        /// Trường <c>@ngay</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>DateTime</b> <c>(DateTime)</c>
        /// </summary>
        public DateTime Ngay
        {
            get { return ngay; }
            set { ngay = value; }
        }

        /// <summary>
        /// Trường <c>@maKH</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaKH
        {
            get { return maKH; }
            set { maKH = value; }
        }

        /// <summary>
        /// Trường <c>@tenNguoiNopNhan</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string TenNguoiNopNhan
        {
            get { return tenNguoiNopNhan; }
            set { tenNguoiNopNhan = value; }
        }

        /// <summary>
        /// Trường <c>@dienGiai</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string DienGiai
        {
            get { return dienGiai; }
            set { dienGiai = value; }
        }

        /// <summary>
        /// Trường <c>@maLoaiPhieu</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaLoaiPhieu
        {
            get { return maLoaiPhieu; }
            set { maLoaiPhieu = value; }
        }

        /// <summary>
        /// Trường <c>@maTienTe</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaTienTe
        {
            get { return maTienTe; }
            set { maTienTe = value; }
        }

        /// <summary>
        /// Trường <c>@maCTLienQuan</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaCTLienQuan
        {
            get { return maCTLienQuan; }
            set { maCTLienQuan = value; }
        }

        /// <summary>
        /// Trường <c>@tyGia</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double TyGia
        {
            get { return tyGia; }
            set { tyGia = value; }
        }

        /// <summary>
        /// Trường <c>@maNguoiTao</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaNguoiTao
        {
            get { return maNguoiTao; }
            set { maNguoiTao = value; }
        }

        /// <summary>
        /// Trường <c>@ngayTao</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>DateTime</b> <c>(DateTime)</c>
        /// </summary>
        public DateTime NgayTao
        {
            get { return ngayTao; }
            set { ngayTao = value; }
        }

        /// <summary>
        /// Trường <c>@maNguoiSua</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaNguoiSua
        {
            get { return maNguoiSua; }
            set { maNguoiSua = value; }
        }

        /// <summary>
        /// Trường <c>@ngaySua</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>DateTime</b> <c>(DateTime)</c>
        /// </summary>
        public DateTime NgaySua
        {
            get { return ngaySua; }
            set { ngaySua = value; }
        }
        #endregion
    }
}
