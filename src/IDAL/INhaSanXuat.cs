using System.Data;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.Entity;

namespace BRAMETO.IDAL
{
    /// <summary>
    /// Data-access contract for manufacturers; the business layer depends only on this interface,
    /// and DataAccess supplies the implementation.
    /// </summary>
    public interface INhaSanXuat
    {
        #region General Methods
        /// <summary>
        /// Selects all NhaSanXuats.
        /// </summary>
        /// <returns>List</returns>
        IList<NhaSanXuatEntity> SelectAll();

        /// <summary>
        /// Selects NhaSanXuats by condition
        /// </summary>
        /// <returns>List</returns>
        IList<NhaSanXuatEntity> SelectByCondition(string whereClause, string orderBy);

        /// <summary>
        /// Selects the table by condition.
        /// </summary>
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        /// <summary>
        /// Gets a NhaSanXuat.
        /// </summary>
        /// <param name="maNhaSX">The ma nha SX.</param>
        NhaSanXuatEntity GetNhaSanXuat(long maNhaSX);

        /// <summary>
        /// Deletes a NhaSanXuat.
        /// </summary>
        /// <param name="maNhaSX">The ma nha SX.</param>
        void DeleteNhaSanXuat(long maNhaSX);

        /// <summary>
        /// Deletes NhaSanXuats by condition
        /// </summary>
        void DeleteNhaSanXuatByCondition(string whereClause);

        /// <summary>
        /// Saves a NhaSanXuat.
        /// </summary>
        /// <param name="entity">The entity.</param>
        NhaSanXuatEntity SaveNhaSanXuat(NhaSanXuatEntity entity);
        #endregion

    }
}
