/*
 * Builds the data-access object for each table at run time instead of referencing a concrete
 * class. Both static fields come from the same appSettings key "SQLDAL": it is the namespace
 * prefix of every class name, and with "BO" appended it is the name of the assembly to load. Each
 * Create method composes a full type name of the form prefix + ".SQLServerDAL." + table + "DAO",
 * loads that assembly, instantiates the type by reflection and casts it to the matching IDAL
 * interface. The business object classes call these methods from their static readonly field
 * initializers, so each of them holds one instance for the life of the process.
 */
using System.Reflection;
using System.Configuration;

namespace BRAMETO.DALFactory
{
    /// <summary>
    /// This class is used to return instance of the DAO objects of the .NET application.
    /// </summary>
    public sealed class DataAccess
    {
        /// <summary>
        /// Hides the constuctor of the DataAccess class.
        /// </summary>
        private DataAccess()
        {
        }

        /// <summary>
        /// Initialized once, when DataAccess is first touched. If the "SQLDAL" key is absent,
        /// AppSettings returns null and string concatenation treats null as empty, so class names
        /// start with ".SQLServerDAL." and no Create call can find its type.
        /// </summary>
        private static readonly string path = ConfigurationManager.AppSettings["SQLDAL"];
        /// <summary>
        /// Derived from the same key as path, so the assembly name and the namespace prefix can't
        /// drift apart. For example, a value of "Demo" makes every Create method load assembly
        /// "DemoBO" and look for types named "Demo.SQLServerDAL.&lt;Table&gt;DAO".
        /// </summary>
        private static readonly string assembly = ConfigurationManager.AppSettings["SQLDAL"] + "BO";

        /// <summary>
        /// Every Create method has this same two-step shape, and each call makes a new instance.
        /// Nothing is cached here beyond the assembly itself, so sharing comes only from callers
        /// storing the result in a static field.
        /// </summary>
        public static BRAMETO.IDAL.ITonKho CreateTonKho()
        {
            // The type name must match the DAO class's namespace and name exactly, case included,
            // because CreateInstance(string) does a case-sensitive lookup. Here "TonKho" becomes
            // path + ".SQLServerDAL.TonKhoDAO".
            string ClassName = path + ".SQLServerDAL.TonKhoDAO";
            // Assembly.Load throws if the configured assembly can't be found, and a later call
            // returns the already loaded assembly. CreateInstance needs a public parameterless
            // constructor and returns null when no type has that name. The interface cast passes
            // that null through, so the failure appears only when the caller first uses the
            // object. A type that exists but doesn't implement ITonKho throws InvalidCastException
            // right here.
            return (BRAMETO.IDAL.ITonKho)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ITienTe CreateTienTe()
        {
            string ClassName = path + ".SQLServerDAL.TienTeDAO";
            return (BRAMETO.IDAL.ITienTe)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INhapHang CreateNhapHang()
        {
            string ClassName = path + ".SQLServerDAL.NhapHangDAO";
            return (BRAMETO.IDAL.INhapHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ILog CreateLog()
        {
            string ClassName = path + ".SQLServerDAL.LogDAO";
            // Same pattern; the returned object must implement ILog or the cast throws.
            return (BRAMETO.IDAL.ILog)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IDonViTinh CreateDonViTinh()
        {
            string ClassName = path + ".SQLServerDAL.DonViTinhDAO";
            return (BRAMETO.IDAL.IDonViTinh)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ICanDoi CreateCanDoi()
        {
            string ClassName = path + ".SQLServerDAL.CanDoiDAO";
            return (BRAMETO.IDAL.ICanDoi)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IDongKho CreateDongKho()
        {
            string ClassName = path + ".SQLServerDAL.DongKhoDAO";
            return (BRAMETO.IDAL.IDongKho)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IND_Quyen CreateND_Quyen()
        {
            string ClassName = path + ".SQLServerDAL.ND_QuyenDAO";
            // The underscore in the table name is kept as written, so the class looked up is
            // "ND_QuyenDAO".
            return (BRAMETO.IDAL.IND_Quyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IKho CreateKho()
        {
            string ClassName = path + ".SQLServerDAL.KhoDAO";
            return (BRAMETO.IDAL.IKho)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        /// <summary>
        /// Called from TaiKhoanChiTietBO's static field initializer. Any exception thrown here,
        /// such as a missing assembly, therefore surfaces as a TypeInitializationException from
        /// every TaiKhoanChiTietBO member, and that class stays unusable for the rest of the
        /// process.
        /// </summary>
        public static BRAMETO.IDAL.ITaiKhoanChiTiet CreateTaiKhoanChiTiet()
        {
            string ClassName = path + ".SQLServerDAL.TaiKhoanChiTietDAO";
            return (BRAMETO.IDAL.ITaiKhoanChiTiet)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IKhachHang CreateKhachHang()
        {
            string ClassName = path + ".SQLServerDAL.KhachHangDAO";
            return (BRAMETO.IDAL.IKhachHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IPhieu CreatePhieu()
        {
            string ClassName = path + ".SQLServerDAL.PhieuDAO";
            return (BRAMETO.IDAL.IPhieu)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INguoiDung CreateNguoiDung()
        {
            string ClassName = path + ".SQLServerDAL.NguoiDungDAO";
            return (BRAMETO.IDAL.INguoiDung)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IChiTietPhieuBanHang CreateChiTietPhieuBanHang()
        {
            string ClassName = path + ".SQLServerDAL.ChiTietPhieuBanHangDAO";
            // The class name is the table name with "DAO" appended and nothing else changed, so
            // "ChiTietPhieuBanHang" maps to "ChiTietPhieuBanHangDAO".
            return (BRAMETO.IDAL.IChiTietPhieuBanHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ITyGia CreateTyGia()
        {
            string ClassName = path + ".SQLServerDAL.TyGiaDAO";
            return (BRAMETO.IDAL.ITyGia)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IPhieuBanHang CreatePhieuBanHang()
        {
            string ClassName = path + ".SQLServerDAL.PhieuBanHangDAO";
            return (BRAMETO.IDAL.IPhieuBanHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IKhuyenMai CreateKhuyenMai()
        {
            string ClassName = path + ".SQLServerDAL.KhuyenMaiDAO";
            return (BRAMETO.IDAL.IKhuyenMai)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IMatHang_Gia CreateMatHang_Gia()
        {
            string ClassName = path + ".SQLServerDAL.MatHang_GiaDAO";
            return (BRAMETO.IDAL.IMatHang_Gia)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IMatHang_GiaBK CreateMatHang_GiaBK()
        {
            string ClassName = path + ".SQLServerDAL.MatHang_GiaBKDAO";
            // "MatHang_GiaBK" and "MatHang_Gia" resolve to two distinct DAO classes, and each
            // needs its own interface and type in the loaded assembly.
            return (BRAMETO.IDAL.IMatHang_GiaBK)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IPhieuDatHang CreatePhieuDatHang()
        {
            string ClassName = path + ".SQLServerDAL.PhieuDatHangDAO";
            return (BRAMETO.IDAL.IPhieuDatHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IMatHang CreateMatHang()
        {
            string ClassName = path + ".SQLServerDAL.MatHangDAO";
            return (BRAMETO.IDAL.IMatHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INhaCungCap CreateNhaCungCap()
        {
            string ClassName = path + ".SQLServerDAL.NhaCungCapDAO";
            return (BRAMETO.IDAL.INhaCungCap)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IChiTietDatHang CreateChiTietDatHang()
        {
            string ClassName = path + ".SQLServerDAL.ChiTietDatHangDAO";
            return (BRAMETO.IDAL.IChiTietDatHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INhomKhachHang CreateNhomKhachHang()
        {
            string ClassName = path + ".SQLServerDAL.NhomKhachHangDAO";
            return (BRAMETO.IDAL.INhomKhachHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IChiTietNhapHang CreateChiTietNhapHang()
        {
            string ClassName = path + ".SQLServerDAL.ChiTietNhapHangDAO";
            return (BRAMETO.IDAL.IChiTietNhapHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ILichSuTonKho CreateLichSuTonKho()
        {
            string ClassName = path + ".SQLServerDAL.LichSuTonKhoDAO";
            // Feeds LichSuTonKhoBO's shared dal field. A null result here makes every
            // LichSuTonKhoBO call fail with NullReferenceException rather than failing at startup.
            return (BRAMETO.IDAL.ILichSuTonKho)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IModule CreateModule()
        {
            string ClassName = path + ".SQLServerDAL.ModuleDAO";
            // Feeds ModuleBO's dal field. ModuleBO passes int keys to this object, so the IModule
            // implementation found here must accept them.
            return (BRAMETO.IDAL.IModule)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ILoaiPhieu CreateLoaiPhieu()
        {
            string ClassName = path + ".SQLServerDAL.LoaiPhieuDAO";
            return (BRAMETO.IDAL.ILoaiPhieu)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IQuyen CreateQuyen()
        {
            string ClassName = path + ".SQLServerDAL.QuyenDAO";
            // Feeds QuyenBO's dal field, which is created once and shared by all threads that call
            // QuyenBO.
            return (BRAMETO.IDAL.IQuyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IConfigPhieuBanHang CreateConfigPhieuBanHang()
        {
            string ClassName = path + ".SQLServerDAL.ConfigPhieuBanHangDAO";
            // The config-style name is handled no differently: "ConfigPhieuBanHang" maps to
            // "ConfigPhieuBanHangDAO" in the same namespace.
            return (BRAMETO.IDAL.IConfigPhieuBanHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IChiTietPhieu CreateChiTietPhieu()
        {
            string ClassName = path + ".SQLServerDAL.ChiTietPhieuDAO";
            return (BRAMETO.IDAL.IChiTietPhieu)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ITaiKhoan CreateTaiKhoan()
        {
            string ClassName = path + ".SQLServerDAL.TaiKhoanDAO";
            return (BRAMETO.IDAL.ITaiKhoan)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ICongNoTuyen CreateCongNoTuyen()
        {
            string ClassName = path + ".SQLServerDAL.CongNoTuyenDAO";
            return (BRAMETO.IDAL.ICongNoTuyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ILoaiKhachHang CreateLoaiKhachHang()
        {
            string ClassName = path + ".SQLServerDAL.LoaiKhachHangDAO";
            return (BRAMETO.IDAL.ILoaiKhachHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IQuyDoiDVT CreateQuyDoiDVT()
        {
            string ClassName = path + ".SQLServerDAL.QuyDoiDVTDAO";
            return (BRAMETO.IDAL.IQuyDoiDVT)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INhomMatHang CreateNhomMatHang()
        {
            string ClassName = path + ".SQLServerDAL.NhomMatHangDAO";
            return (BRAMETO.IDAL.INhomMatHang)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IGia CreateGia()
        {
            string ClassName = path + ".SQLServerDAL.GiaDAO";
            return (BRAMETO.IDAL.IGia)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ITuyen CreateTuyen()
        {
            string ClassName = path + ".SQLServerDAL.TuyenDAO";
            return (BRAMETO.IDAL.ITuyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INhaSanXuat CreateNhaSanXuat()
        {
            string ClassName = path + ".SQLServerDAL.NhaSanXuatDAO";
            return (BRAMETO.IDAL.INhaSanXuat)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IKHTuyen CreateKHTuyen()
        {
            string ClassName = path + ".SQLServerDAL.KHTuyenDAO";
            // Short names are concatenated literally as well, so "KHTuyen" maps to "KHTuyenDAO".
            return (BRAMETO.IDAL.IKHTuyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ITuyenNV CreateTuyenNV()
        {
            string ClassName = path + ".SQLServerDAL.TuyenNVDAO";
            return (BRAMETO.IDAL.ITuyenNV)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.INhomTuyen CreateNhomTuyen()
        {
            string ClassName = path + ".SQLServerDAL.NhomTuyenDAO";
            return (BRAMETO.IDAL.INhomTuyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IXuat CreateXuat()
        {
            string ClassName = path + ".SQLServerDAL.XuatDAO";
            // Feeds XuatBO's dal field. XuatBO delegates every select, delete and save to the
            // object returned here.
            return (BRAMETO.IDAL.IXuat)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IChiTietXuat CreateChiTietXuat()
        {
            string ClassName = path + ".SQLServerDAL.ChiTietXuatDAO";
            return (BRAMETO.IDAL.IChiTietXuat)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.ILock CreateLock()
        {
            string ClassName = path + ".SQLServerDAL.LockDAO";
            // Feeds LockBO's dal field. The lookup is by class name only, so a LockDAO in any
            // namespace other than the configured one is not found.
            return (BRAMETO.IDAL.ILock)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IModuleLock CreateModuleLock()
        {
            string ClassName = path + ".SQLServerDAL.ModuleLockDAO";
            // ModuleLock has its own interface and DAO type, separate from CreateLock and
            // CreateModule; it shares only the assembly and the name pattern.
            return (BRAMETO.IDAL.IModuleLock)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IModuleLockQuyen CreateModuleLockQuyen()
        {
            string ClassName = path + ".SQLServerDAL.ModuleLockQuyenDAO";
            // Same pattern for ModuleLockQuyen. The resolved name is prefix +
            // ".SQLServerDAL.ModuleLockQuyenDAO".
            return (BRAMETO.IDAL.IModuleLockQuyen)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IChiTieu CreateChiTieu()
        {
            string ClassName = path + ".SQLServerDAL.ChiTieuDAO";
            return (BRAMETO.IDAL.IChiTieu)Assembly.Load(assembly).CreateInstance(ClassName);
        }

        public static BRAMETO.IDAL.IPendingOrder CreatePendingOrder()
        {
            string ClassName = path + ".SQLServerDAL.PendingOrderDAO";
            // A new table needs a method of this same shape, plus a class named table + "DAO" in
            // the ".SQLServerDAL" namespace under the configured prefix, inside the configured
            // "BO" assembly. That class must have a public parameterless constructor and implement
            // the new interface.
            return (BRAMETO.IDAL.IPendingOrder)Assembly.Load(assembly).CreateInstance(ClassName);
        }

    }
}
