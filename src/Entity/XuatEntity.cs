using System;
namespace BRAMETO.Entity
{
	/// <summary>
	/// Entity thực thể Xuat
	/// </summary>
	[Serializable]
	public class XuatEntity
	{
		#region member fields
		/// <summary>
		/// A MaXuat of 0 means the record has not been saved yet.
		/// </summary>
		private long	maXuat		= 0;
		private string code 		= String.Empty;
		/// <summary>
		/// Ngay, NgayTao and NgaySua have no initializer and so start at DateTime.MinValue, which
		/// lies outside the SQL Server datetime range.
		/// </summary>
		private DateTime ngay;
		/// <summary>
		/// TuKho and DenKho hold the source and destination warehouse codes of the transfer, with 0
		/// meaning unset.
		/// </summary>
		private int tuKho			= 0;
		private int denKho			= 0;
		private string dienGiai 	= String.Empty;
		private int maNguoiTao		= 0;
		private DateTime ngayTao;
		private int maNguoiSua		= 0;
		private DateTime ngaySua;
		#endregion

		#region public constructor
		/// <summary>
		/// Contructors
		/// </summary>
		public XuatEntity()
		{
		}
		
		
		#endregion
		
		#region public properties
		/// <summary>
		/// MaXuat
		/// </summary>
		public long MaXuat
		{
			set{ maXuat = value;}
			get{ return maXuat;}
		}
		///<summary>
		///Access method for the Code property.
		///<summary>
		public string Code
		{
			set{ code = value;}
			get{ return code;}
		}
		
		///<summary>
		///Access method for the Ngay property.
		///<summary>
		public DateTime Ngay
		{
			set{ ngay = value;}
			get{ return ngay;}
		}
		
		///<summary>
		///Access method for the TuKho property.
		///<summary>
		public int TuKho
		{
			set{ tuKho = value;}
			get{ return tuKho;}
		}
		
		///<summary>
		///Access method for the DenKho property.
		///<summary>
		public int DenKho
		{
			set{ denKho = value;}
			get{ return denKho;}
		}
		///<summary>
		///Access method for the DienGiai property.
		///<summary>
		public string DienGiai
		{
			set{ dienGiai = value;}
			get{ return dienGiai;}
		}
		///<summary>
		///Access method for the MaNguoiTao property.
		///<summary>
		public int MaNguoiTao
		{
			set{ maNguoiTao = value;}
			get{ return maNguoiTao;}
		}
		
		///<summary>
		///Access method for the NgayTao property.
		///<summary>
		public DateTime NgayTao
		{
			set{ ngayTao = value;}
			get{ return ngayTao;}
		}
		
		///<summary>
		///Access method for the MaNguoiSua property.
		///<summary>
		public int MaNguoiSua
		{
			set{ maNguoiSua = value;}
			get{ return maNguoiSua;}
		}
		
		///<summary>
		///Access method for the NgaySua property.
		///<summary>
		public DateTime NgaySua
		{
			set{ ngaySua = value;}
			get{ return ngaySua;}
		}
		#endregion
	}
}
