using System.Data;
using BRAMETO.Entity;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;
using System.Collections.Generic;

namespace BRAMETO.BusinessLogic
{
    /// <summary>
    /// Lớp <c>TienTeBO</c> gọi các phương thức liên quan đến bảng <c>TienTe</c>
    /// </summary>
    public class TienTeBO
    {
        #region Constructors

        /// <summary>
        /// Created once per AppDomain and shared by all callers. If DataAccess.CreateTienTe throws,
        /// the type initializer fails and every later use of TienTeBO throws
        /// TypeInitializationException.
        /// </summary>
        private static readonly ITienTe dal = DataAccess.CreateTienTe();
        #endregion

        #region Public Methods

        /// <summary>
        /// Phương thức <c>SelectAll</c> lấy về <c>IList</c> chứa các <c>TienTeEntity</c> từ bảng <c>TienTe</c>
        /// </summary>
        /// <returns><c>IList</c> chứa đối tượng <c>TienTeEntity</c></returns>
        public static IList<TienTeEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        /// <summary>
        /// Phương thức <c>SelectByCondition</c> lấy về <c>IList</c> chứa các <c>TienTeEntity</c> xác định bởi <c>whereClause</c>
        /// và sắp xếp <c>OrderBy</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c>; Nhập <c>string.Empty</c> nếu không có</param>
        /// <param name="orderBy">Điều kiện sau mệnh đề <c>Order By</c>; Nhập <c>string.Empty</c> nếu không có</param> 
        /// <returns><c>IList</c> chứa đối tượng <c>TienTeEntity</c></returns> 
        public static IList<TienTeEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // The condition strings go to the data layer unchanged; this layer adds no checks.
            return dal.SelectByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Phương thức <c>SelectTableByCondition</c> lấy về <c>DataSet</c> chứa các bản ghi xác định bởi <c>whereClause</c>
        /// và sắp xếp <c>OrderBy</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c>; Nhập <c>string.Empty</c> nếu không có</param>
        /// <param name="orderBy">Điều kiện sau mệnh đề <c>Order By</c>; Nhập <c>string.Empty</c> nếu không có</param> 
        /// <returns><c>DataSet</c> chứa các bản ghi</returns>
        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Phương thức <c>GetTienTe</c> trả về 1 đối tượng <c>TienTeEntity</c>
        /// </summary>
        /// <param name="maTienTe">Trường <c>@MaTienTe</c></param>
        /// <returns>Đối tượng <c>TienTeEntity</c></returns>
        public static TienTeEntity GetTienTe(int maTienTe)
        {
            // Whatever the data layer returns for a missing key is passed straight through.
            return dal.GetTienTe(maTienTe);
        }

        /// <summary>
        /// Phương thức <c>DeleteTienTe</c> xóa bản ghi trên bảng <c>TienTe</c> với khóa <c>maTienTe</c>
        /// </summary>
        /// <param name="maTienTe">Trường <c>@MaTienTe</c></param>
        public static void DeleteTienTe(int maTienTe)
        {
            dal.DeleteTienTe(maTienTe);
        }

        /// <summary>
        /// Phương thức <c>DeleteTienTeByCondition</c> xóa bản ghi trên bảng <c>TienTe</c> với điều kiện <c>whereClause</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c></param> 
        public static void DeleteTienTeByCondition(string whereClause)
        {
            // Passes the condition text on without checks, so the data layer alone decides which
            // rows are deleted.
            dal.DeleteTienTeByCondition(whereClause);
        }

        /// <summary>
        /// Phương thức <c>SaveTienTe</c> kiểm tra khóa chính <c>MaTienTe</c>. Nếu bằng <c>0</c> thì phương thức <c>Insert</c>
        /// ngược lại phương thức <c>Update</c>
        /// </summary>
        /// <param name="entity">Đối tượng <c>TienTeEntity</c> được <c>Insert</c> hoặc <c>Update</c></param> 
        /// <returns>Đối tượng <c>TienTeEntity</c> đã được <c>Insert</c> hoặc <c>Update</c></returns>
        public static TienTeEntity SaveTienTe(TienTeEntity entity)
        {
            // Whether this inserts or updates depends on the data layer's test of MaTienTe, which
            // by the contract above is a zero check.
            return dal.SaveTienTe(entity);
        }
        #endregion
    }
}
