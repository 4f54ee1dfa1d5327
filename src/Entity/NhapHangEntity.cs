using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lớp <c>NhapHangEntity</c> đại diện cho bảng <c>NhapHang</c> trong cơ sở dữ liệu<br/>
    /// <b>File phát sinh tự động. Hạn chế chỉnh sửa</b>
    /// </summary>
    [Serializable]
    public class NhapHangEntity
    {
        #region Private Members

        private long maNH;
        private DateTime ngayNhap;
        /// <summary>
        /// Text fields start as string.Empty so that readers never see null on a fresh entity; the
        /// setters do not enforce this.
        /// </summary>
        private string soCTThu = string.Empty;
        private string maHopDong = string.Empty;
        /// <summary>
        /// An int to match the int MaKho key of KhoEntity.
        /// </summary>
        private int maKho;
        private string nguoiGiao = string.Empty;
        private string dCNguoiGiao = string.Empty;
        private string lyDo = string.Empty;
        private string ghiChu = string.Empty;
        private string loaiGhiSo = string.Empty;
        private int maNguoiTao;
        /// <summary>
        /// The date fields default to DateTime.MinValue, which is outside the SQL datetime range,
        /// until they are set.
        /// </summary>
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        #endregion

        #region Constructors

        /// <summary>
        ///  Khởi tạo mới một đối tượng <c>NhapHangEntity</c> rỗng
        /// </summary>
        public NhapHangEntity() { }
        #endregion

        #region Public Properties

        /// <summary>
        /// Trường <c>@maNH</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaNH
        {
            get { return maNH; }
            // Plain setter with no checks; a value of 0 means no key has been assigned yet.
            set { maNH = value; }
        }

        /// <summary>
        /// Trường <c>@ngayNhap</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>DateTime</b> <c>(DateTime)</c>
        /// </summary>
        public DateTime NgayNhap
        {
            get { return ngayNhap; }
            set { ngayNhap = value; }
        }

        /// <summary>
        /// Trường <c>@soCTThu</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string SoCTThu
        {
            get { return soCTThu; }
            set { soCTThu = value; }
        }

        /// <summary>
        /// Trường <c>@maHopDong</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string MaHopDong
        {
            get { return maHopDong; }
            set { maHopDong = value; }
        }

        /// <summary>
        /// Trường <c>@maKho</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaKho
        {
            get { return maKho; }
            set { maKho = value; }
        }

        /// <summary>
        /// Trường <c>@nguoiGiao</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string NguoiGiao
        {
            get { return nguoiGiao; }
            set { nguoiGiao = value; }
        }

        /// <summary>
        /// Trường <c>@dCNguoiGiao</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string DCNguoiGiao
        {
            get { return dCNguoiGiao; }
            set { dCNguoiGiao = value; }
        }

        /// <summary>
        /// Trường <c>@lyDo</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string LyDo
        {
            get { return lyDo; }
            set { lyDo = value; }
        }

        /// <summary>
        /// Trường <c>@ghiChu</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string GhiChu
        {
            get { return ghiChu; }
            set { ghiChu = value; }
        }

        /// <summary>
        /// Trường <c>@loaiGhiSo</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string LoaiGhiSo
        {
            get { return loaiGhiSo; }
            // No check that the value fits the column length; it stores whatever text is given.
            set { loaiGhiSo = value; }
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
