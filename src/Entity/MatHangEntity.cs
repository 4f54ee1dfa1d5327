using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lớp <c>MatHangEntity</c> đại diện cho bảng <c>MatHang</c> trong cơ sở dữ liệu
    /// </summary>
    [Serializable]
    public class MatHangEntity
    {
        #region Private Members

        private long maMH;
        private string code = string.Empty;
        private string tenMH = string.Empty;
        private int maDVT;
        private int maKho;
        private int maNhomMH;
        private double tyLeQuyDoi;
        private string datTa = string.Empty;
        private string size = string.Empty;
        private string canNang = string.Empty;
        private string mauSac = string.Empty;
        private string kieuMau = string.Empty;
        private long maNhaSX;
        private double vAT;
        private double tax;
        private long maMHCha;
        private int maNguoiTao;
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        private int isDeleted;
        private int isMetaMatHang;
        private int maDVT2;
        private double tyLeQuyDoi2;
        private int maDVT3;
        private double tyLeQuyDoi3;
        private int maDVT4;
        private double tyLeQuyDoi4;
        #endregion

        #region Constructors

        /// <summary>
        ///  Khởi tạo mới một đối tượng <c>MatHangEntity</c> rỗng
        /// </summary>
        public MatHangEntity() { }
        #endregion

        #region Public Properties

        /// <summary>
        /// Trường <c>@maMH</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaMH
        {
            get { return maMH; }
            set { maMH = value; }
        }

        /// <summary>
        /// Trường <c>@code</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Trường <c>@tenMH</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string TenMH
        {
            get { return tenMH; }
            set { tenMH = value; }
        }

        /// <summary>
        /// Trường <c>@maDVT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaDVT
        {
            get { return maDVT; }
            set { maDVT = value; }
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
        /// Trường <c>@maNhomMH</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaNhomMH
        {
            get { return maNhomMH; }
            set { maNhomMH = value; }
        }

        /// <summary>
        /// Trường <c>@tyLeQuyDoi</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double TyLeQuyDoi
        {
            get { return tyLeQuyDoi; }
            set { tyLeQuyDoi = value; }
        }

        /// <summary>
        /// Trường <c>@datTa</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string DatTa
        {
            get { return datTa; }
            set { datTa = value; }
        }

        /// <summary>
        /// Trường <c>@size</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Trường <c>@canNang</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string CanNang
        {
            get { return canNang; }
            set { canNang = value; }
        }

        /// <summary>
        /// Trường <c>@mauSac</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string MauSac
        {
            get { return mauSac; }
            set { mauSac = value; }
        }

        /// <summary>
        /// Trường <c>@kieuMau</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string KieuMau
        {
            get { return kieuMau; }
            set { kieuMau = value; }
        }

        /// <summary>
        /// Trường <c>@maNhaSX</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaNhaSX
        {
            get { return maNhaSX; }
            set { maNhaSX = value; }
        }

        /// <summary>
        /// Trường <c>@vAT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double VAT
        {
            get { return vAT; }
            set { vAT = value; }
        }

        /// <summary>
        /// Trường <c>@tax</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double Tax
        {
            get { return tax; }
            set { tax = value; }
        }

        /// <summary>
        /// Trường <c>@maMHCha</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaMHCha
        {
            get { return maMHCha; }
            set { maMHCha = value; }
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

        /// <summary>
        /// Trường <c>@isDeleted</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }

        /// <summary>
        /// Trường <c>@isMetaMatHang</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int IsMetaMatHang
        {
            get { return isMetaMatHang; }
            set { isMetaMatHang = value; }
        }

        /// <summary>
        /// Trường <c>@maDVT2</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaDVT2
        {
            get { return maDVT2; }
            set { maDVT2 = value; }
        }

        /// <summary>
        /// Trường <c>@tyLeQuyDoi2</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double TyLeQuyDoi2
        {
            get { return tyLeQuyDoi2; }
            set { tyLeQuyDoi2 = value; }
        }

        /// <summary>
        /// Trường <c>@maDVT3</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaDVT3
        {
            get { return maDVT3; }
            set { maDVT3 = value; }
        }

        /// <summary>
        /// Trường <c>@tyLeQuyDoi3</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double TyLeQuyDoi3
        {
            get { return tyLeQuyDoi3; }
            set { tyLeQuyDoi3 = value; }
        }

        /// <summary>
        /// Trường <c>@maDVT4</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>int</b> <c>(Int)</c>
        /// </summary>
        public int MaDVT4
        {
            get { return maDVT4; }
            set { maDVT4 = value; }
        }

        /// <summary>
        /// Trường <c>@tyLeQuyDoi4</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double TyLeQuyDoi4
        {
            get { return tyLeQuyDoi4; }
            set { tyLeQuyDoi4 = value; }
        }
        #endregion
    }
}
