using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lớp <c>KhoEntity</c> đại diện cho bảng <c>Kho</c> trong cơ sở dữ liệu<br/>
    /// <b>File phát sinh tự động. Hạn chế chỉnh sửa</b>
    /// </summary>
    [Serializable]
    public class KhoEntity
    {
        #region Private Members

        /// <summary>
        /// The key is an int, unlike the long keys of the other entities, so a column read for it
        /// must be cast to int.
        /// </summary>
        private int maKho;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string tenKho = string.Empty;
        private int maNguoiTao;
        private DateTime ngayTao;
        private int maNguoiSua;
        /// <summary>
        /// Defaults to DateTime.MinValue until it is loaded or set.
        /// </summary>
        private DateTime ngaySua;
        #endregion

        #region Constructors

        /// <summary>
        ///  Khởi tạo mới một đối tượng <c>KhoEntity</c> rỗng
        /// </summary>
        public KhoEntity() { }
        #endregion

        #region Public Properties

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
        /// Trường <c>@tenKho</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string TenKho
        {
            get { return tenKho; }
            set { tenKho = value; }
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
