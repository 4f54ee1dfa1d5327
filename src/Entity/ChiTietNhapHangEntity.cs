using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// Class ChiTietNhapHangEntity.
	/// Entity Class of Table ChiTietNhapHang.
	/// </summary>
    [Serializable]
	public class ChiTietNhapHangEntity
	{
		#region Private Fields
		
		/// <summary>
		/// Keys mix long and int types, so values must fit the width declared here.
		/// </summary>
		private long maChiTietNH;
		private long maNH;
		private long maMH;
		private int maNCC;
		private int maDVT;
		/// <summary>
		/// Quantity and price are double, so sums of values such as 0.1 + 0.2 give
		/// 0.30000000000000004, not exactly 0.3.
		/// </summary>
		private double soLuong;
		/// <summary>
		/// No range check, so negative or zero prices are accepted as set.
		/// </summary>
		private double gia;
		private int maNguoiTao;
		/// <summary>
		/// Stays DateTime.MinValue until assigned.
		/// </summary>
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Default contructor.
		/// </summary>
		public ChiTietNhapHangEntity()
		{
		}
		
		#endregion
	
		#region Public Properties
				
		/// <summary>
		/// Gets or sets the maChiTietNH value.
		/// </summary>
		public long MaChiTietNH
		{			
			get { return maChiTietNH;}	
			
			set { maChiTietNH = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maNH value.
		/// </summary>
		public long MaNH
		{			
			get { return maNH;}	
			
			set { maNH = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maMH value.
		/// </summary>
		public long MaMH
		{			
			get { return maMH;}	
			
			set { maMH = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maNCC value.
		/// </summary>
		public int MaNCC
		{			
			get { return maNCC;}	
			
			set { maNCC = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the maDVT value.
		/// </summary>
		public int MaDVT
		{			
			get { return maDVT;}	
			
			set { maDVT = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the soLuong value.
		/// </summary>
		public double SoLuong
		{			
			get { return soLuong;}	
			
			set { soLuong = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the gia value.
		/// </summary>
		public double Gia
		{			
			get { return gia;}	
			
			set { gia = value; }			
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
