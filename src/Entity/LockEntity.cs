/*
 * Holds one record's values in serializable private fields behind get/set properties that store
 * whatever is assigned.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="LockEntity"/> entity
    /// </summary>
    [Serializable]
    public class LockEntity
    {
        #region Instance Varables
        private long maLock;
		private string tenLock = string.Empty;
		private int maModuleLock;
		/// <summary>
		/// TuNgay and DenNgay are independent: nothing stops DenNgay from being earlier than
		/// TuNgay, and both are DateTime.MinValue until set.
		/// </summary>
		private DateTime tuNgay;
		private DateTime denNgay;
		/// <summary>
		/// Active is an int rather than a bool, so any value, not just 0 or 1, is kept.
		/// </summary>
		private int active;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public LockEntity()
		{
		}

		/// <summary>
		/// MaLock is a long while MaModuleLock is an int, so a value above int.MaxValue fits only
		/// the first.
		/// </summary>
		public long MaLock
		{
			set	{	 maLock= value ;	 }
			get	{	 return maLock;	}
		}
		public string TenLock
		{
			set	{	 tenLock= value ;	 }
			get	{	 return tenLock;	}
		}
		public int MaModuleLock
		{
			set	{	 maModuleLock= value ;	 }
			get	{	 return maModuleLock;	}
		}
		public DateTime TuNgay
		{
			set	{	 tuNgay= value ;	 }
			get	{	 return tuNgay;	}
		}
		public DateTime DenNgay
		{
			set	{	 denNgay= value ;	 }
			get	{	 return denNgay;	}
		}
		public int Active
		{
			set	{	 active= value ;	 }
			get	{	 return active;	}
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
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
