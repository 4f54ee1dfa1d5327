/*
 * Holds one record's values in serializable private fields behind unchecked get/set properties.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="TonKhoEntity"/> entity
    /// </summary>
    [Serializable]
    public class TonKhoEntity
    {
        #region Instance Varables
        private long maTK;
		private long maMH;
		/// <summary>
		/// TenMH is just another settable string, starting as string.Empty; the class does not look
		/// it up from MaMH.
		/// </summary>
		private string tenMH = string.Empty;
		private int maKho;
		private double sL;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		public string TenMH
		{
			set	{	 tenMH= value ;	 }
			get	{	 return tenMH;	}
		}		
		
		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public TonKhoEntity()
		{
		}

		public long MaTK
		{
			set	{	 maTK= value ;	 }
			get	{	 return maTK;	}
		}
		public long MaMH
		{
			set	{	 maMH= value ;	 }
			get	{	 return maMH;	}
		}
		public int MaKho
		{
			set	{	 maKho= value ;	 }
			get	{	 return maKho;	}
		}
		/// <summary>
		/// SL is a double, so fractional quantities such as 2.5 are kept, and nothing here stops
		/// negative values.
		/// </summary>
		public double SL
		{
			set	{	 sL= value ;	 }
			get	{	 return sL;	}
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
		/// NgaySua stays DateTime.MinValue until set.
		/// </summary>
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
