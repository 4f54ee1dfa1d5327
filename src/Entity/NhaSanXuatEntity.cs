using System;
namespace BRAMETO.Entity
{
	/// <summary>
	/// Entity thực thể NhaSanXuat
	/// </summary>
	[Serializable]
	public class NhaSanXuatEntity
	{
		#region member fields
		/// <summary>
		/// A MaNhaSX of 0 means the manufacturer has not been saved yet.
		/// </summary>
		private long	maNhaSX		= 0;
		/// <summary>
		/// Text fields start as String.Empty rather than null, so reading them before they are set
		/// returns an empty string.
		/// </summary>
		private string tenSX 		= String.Empty;
		private string quocTich 	= String.Empty;
		private int maNguoiTao		= 0;
		/// <summary>
		/// NgayTao and NgaySua start at DateTime.MinValue until they are loaded from the database.
		/// </summary>
		private DateTime ngayTao;
		private int maNguoiSua		= 0;
		private DateTime ngaySua;
		#endregion

		#region public constructor
		/// <summary>
		/// Contructors
		/// </summary>
		public NhaSanXuatEntity()
		{
		}
		
		
		#endregion
		
		#region public properties
		/// <summary>
		/// MaNhaSX
		/// </summary>
		public long MaNhaSX
		{
			set{ maNhaSX = value;}
			get{ return maNhaSX;}
		}
		///<summary>
		///Access method for the TenSX property.
		///<summary>
		public string TenSX
		{
			set{ tenSX = value;}
			get{ return tenSX;}
		}
		///<summary>
		///Access method for the QuocTich property.
		///<summary>
		public string QuocTich
		{
			set{ quocTich = value;}
			get{ return quocTich;}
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
