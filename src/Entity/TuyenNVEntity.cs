using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lớp <c>TuyenNVEntity</c> đại diện cho bảng <c>TuyenNV</c> trong cơ sở dữ liệu<br/>
    /// <b>File phát sinh tự động. Hạn chế chỉnh sửa</b>
    /// </summary>
    [Serializable]
    public class TuyenNVEntity
    {
        #region Private Members

        /// <summary>
        /// Value-type fields default to 0 and DateTime.MinValue; the DAO classes use a zero key to
        /// mean a record that has not been saved yet.
        /// </summary>
        private long maTuyenNV;
        private int maTuyen;
        private int maNV;
        /// <summary>
        /// The date range bounds have no check here that TuNgay comes before DenNgay.
        /// </summary>
        private DateTime tuNgay;
        private DateTime denNgay;
        private int maNguoiTao;
        /// <summary>
        /// NgayTao and NgaySua default to DateTime.MinValue, which lies below the SQL Server
        /// datetime range, so they must be set before being sent as datetime.
        /// </summary>
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        #endregion

        #region Constructors

        /// <summary>
        ///  Khởi tạo mới một đối tượng <c>TuyenNVEntity</c> rỗng
        /// </summary>
        public TuyenNVEntity() { }
        #endregion

        #region Public Properties

        /// <summary>
        /// Trường <c>@maTuyenNV</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaTuyenNV
        {
            get { return maTuyenNV; }
            // A plain setter with no validation, like every property in this class.
            set { maTuyenNV = value; }
        }

        /// <summary>
        /// Trường <c>@maTuyen</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaTuyen
        {
            get { return maTuyen; }
            set { maTuyen = value; }
        }

        /// <summary>
        /// Trường <c>@maNV</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaNV
        {
            get { return maNV; }
            set { maNV = value; }
        }

        /// <summary>
        /// Trường <c>@tuNgay</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>DateTime</b> <c>(DateTime)</c>
        /// </summary>
        public DateTime TuNgay
        {
            get { return tuNgay; }
            set { tuNgay = value; }
        }

        /// <summary>
        /// Trường <c>@denNgay</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>DateTime</b> <c>(DateTime)</c>
        /// </summary>
        public DateTime DenNgay
        {
            get { return denNgay; }
            set { denNgay = value; }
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
