/*
 * Is the record type ND_QuyenBO reads, selects and saves; it only stores values in serializable
 * private fields behind unchecked properties.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="ND_QuyenEntity"/> entity
    /// </summary>
    [Serializable]
    public class ND_QuyenEntity
    {
        #region Instance Varables
        private long maNDQ;
		/// <summary>
		/// MaND is a long here, so an int identifier assigns to it implicitly, while copying it
		/// back into an int needs an explicit cast that can lose data.
		/// </summary>
		private long maND;
		private int maQuyen;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public ND_QuyenEntity()
		{
		}

		public long MaNDQ
		{
			set	{	 maNDQ= value ;	 }
			get	{	 return maNDQ;	}
		}
		public long MaND
		{
			set	{	 maND= value ;	 }
			get	{	 return maND;	}
		}
		public int MaQuyen
		{
			set	{	 maQuyen= value ;	 }
			get	{	 return maQuyen;	}
		}
		public int MaNguoiTao
		{
			set	{	 maNguoiTao= value ;	 }
			get	{	 return maNguoiTao;	}
		}
		public DateTime NgayTao
		{
			set	{	 ngayTao= value ;	 }
			get	{	 return ngayTao;	}
		}
		public int MaNguoiSua
		{
			set	{	 maNguoiSua= value ;	 }
			get	{	 return maNguoiSua;	}
		}
		/// <summary>
		/// NgaySua reads DateTime.MinValue until assigned.
		/// </summary>
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
