/*
 * Carries one record's values as a serializable set of private fields exposed through unchecked
 * get/set properties. String fields start as string.Empty, so a new instance reads as empty text
 * rather than null, while numeric fields start at zero and DateTime fields at DateTime.MinValue.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="KhachHangEntity"/> entity
    /// </summary>
    [Serializable]
    public class KhachHangEntity
    {
        #region Instance Varables
        private long maKH;
		/// <summary>
		/// The empty-string defaults hold only until a setter runs; the setters accept null, so
		/// code reading these properties after an assignment cannot rely on a non-null value.
		/// </summary>
		private string code = string.Empty;
		private string tenKH = string.Empty;
		private string diaChi = string.Empty;
		private string quan = string.Empty;
		private string tP = string.Empty;
		private string tel = string.Empty;
		private string fax = string.Empty;
		/// <summary>
		/// HanMucNo is a double, so a value like 0.1 is stored as its nearest binary approximation.
		/// </summary>
		private double hanMucNo;
		private string maSoThue = string.Empty;
		private int maGia;
		private long maTuyen;
		private int maNhomKH;
		private int maLoaiKH;
		/// <summary>
		/// DuocChietKhau and IsDeleted are plain ints, not bools; nothing here limits them to 0 or
		/// 1, so any int a caller assigns is kept as is.
		/// </summary>
		private int duocChietKhau;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;
		private int isDeleted;
		private long maKHCha;
		private string codeMoi = string.Empty;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public KhachHangEntity()
		{
		}

		public long MaKH
		{
			set	{	 maKH= value ;	 }
			get	{	 return maKH;	}
		}
		public string Code
		{
			set	{	 code= value ;	 }
			get	{	 return code;	}
		}
		public string TenKH
		{
			set	{	 tenKH= value ;	 }
			get	{	 return tenKH;	}
		}
		public string DiaChi
		{
			set	{	 diaChi= value ;	 }
			get	{	 return diaChi;	}
		}
		public string Quan
		{
			set	{	 quan= value ;	 }
			get	{	 return quan;	}
		}
		public string TP
		{
			set	{	 tP= value ;	 }
			get	{	 return tP;	}
		}
		public string Tel
		{
			set	{	 tel= value ;	 }
			get	{	 return tel;	}
		}
		public string Fax
		{
			set	{	 fax= value ;	 }
			get	{	 return fax;	}
		}
		public double HanMucNo
		{
			set	{	 hanMucNo= value ;	 }
			get	{	 return hanMucNo;	}
		}
		public string MaSoThue
		{
			set	{	 maSoThue= value ;	 }
			get	{	 return maSoThue;	}
		}
		public int MaGia
		{
			set	{	 maGia= value ;	 }
			get	{	 return maGia;	}
		}
		public long MaTuyen
		{
			set	{	 maTuyen= value ;	 }
			get	{	 return maTuyen;	}
		}
		public int MaNhomKH
		{
			set	{	 maNhomKH= value ;	 }
			get	{	 return maNhomKH;	}
		}
		public int MaLoaiKH
		{
			set	{	 maLoaiKH= value ;	 }
			get	{	 return maLoaiKH;	}
		}
		public int DuocChietKhau
		{
			set	{	 duocChietKhau= value ;	 }
			get	{	 return duocChietKhau;	}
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
		public int IsDeleted
		{
			set	{	 isDeleted= value ;	 }
			get	{	 return isDeleted;	}
		}
		/// <summary>
		/// MaKHCha has the same long type as MaKH, but the class does not check that it matches an
		/// existing record or differs from MaKH.
		/// </summary>
		public long MaKHCha
		{
			set	{	 maKHCha= value ;	 }
			get	{	 return maKHCha;	}
		}
		public string CodeMoi
		{
			set	{	 codeMoi= value ;	 }
			get	{	 return codeMoi;	}
		}

		#endregion
	}
}
