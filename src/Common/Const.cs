namespace BRAMETO.Common
{
    /// <summary>
    /// Fixed codes shared across modules; stored rows and lookups depend on these exact values, so
    /// changing one changes behaviour.
    /// </summary>
    public class Const
    {
        /// <summary>
        /// Byte selector values kept apart from the int record codes below.
        /// </summary>
        public const byte SELECT_CAP_MH = 1;
        public const byte SELECT_MAT_HANG = 2;
        public const byte SELECT_CAP_KH = 3;
        public const byte SELECT_KHACH_HANG = 4;
        /// <summary>
        /// Day-first date pattern; parsing with it rejects month-first strings.
        /// </summary>
        public const string DATE_FORMAT = "dd/MM/yyyy";
        public const int MaDVT_DVHK = 1;
        public const int MaLoaiPhieu_Thu = 5;
        public const int MaLoaiPhieu_Chi = 7;
        public const int MaLoaiPhieu_DieuChinhCongNo = 9;
        public const int MaGiaCIF = 7;
        public const int MaTienTeVND = 1;
        public const int MaTienTeUSD = 2;
        public const int MaNCCHK = 1;
        public const int MaNCCReturn = 2;
        public const int MaKhoHN = 4;
    }

    /// <summary>
    /// Loại chỉ tiêu: giá trị của ChiTieu.LoaiChiTieu (chỉ tiêu theo nhóm mặt hàng, khách hàng
    /// hoặc tuyến).
    /// </summary>
    public enum LoaiChiTieu
    {
        MatHang = 1,
        KhachHang = 2,
        Tuyen = 3
    }
}
