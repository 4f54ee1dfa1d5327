using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// Class NhomMatHangEntity.
	/// Entity Class of Table NhomMatHang.
	/// </summary>
    [Serializable]
	public class NhomMatHangEntity
	{
		#region Private Fields
		
		/// <summary>
		/// Unset ints stay 0 and unset DateTime fields stay DateTime.MinValue, so 0 and MinValue
		/// also mean "not set".
		/// </summary>
		private int maNhomMH;
		/// <summary>
		/// Strings start empty, so reading them before assignment never yields null; a caller can
		/// still set null.
		/// </summary>
		private string code = string.Empty;
		private string tenNhomMH = string.Empty;
		/// <summary>
		/// Parent group key. The default of 0 is indistinguishable from an explicit 0.
		/// </summary>
		private int maNhomMHCha;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Default contructor.
		/// </summary>
		public NhomMatHangEntity()
		{
		}
		
		#endregion
	
		#region Public Properties
				
		/// <summary>
		/// Gets or sets the maNhomMH value.
		/// </summary>
		public int MaNhomMH
		{			
			get { return maNhomMH;}	
			
			set { maNhomMH = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the code value.
		/// </summary>
		public string Code
		{			
			get { return code;}	
			
			set { code = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the tenNhomMH value.
		/// </summary>
		public string TenNhomMH
		{			
			get { return tenNhomMH;}	
			
			set { tenNhomMH = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maNhomMHCha value.
		/// </summary>
		public int MaNhomMHCha
		{			
			get { return maNhomMHCha;}	
			
			set { maNhomMHCha = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maNguoiTao value.
		/// </summary>
		public int MaNguoiTao
		{			
			get { return maNguoiTao;}	
			
			set { maNguoiTao = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the ngayTao value.
		/// </summary>
		public DateTime NgayTao
		{			
			get { return ngayTao;}	
			
			set { ngayTao = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maNguoiSua value.
		/// </summary>
		public int MaNguoiSua
		{			
			get { return maNguoiSua;}	
			
			set { maNguoiSua = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the ngaySua value.
		/// </summary>
		public DateTime NgaySua
		{			
			get { return ngaySua;}	
			
			set { ngaySua = value; }			
		}		
		
		#endregion
	}
}
