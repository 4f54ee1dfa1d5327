/*
 * Serializable data holder of three int fields, one string and two DateTime fields behind
 * unchecked get/set properties. TienTeDAO fills it from result columns and sends it back through
 * SaveTienTe.
 */
using System;
namespace BRAMETO.Entity
{ 	
	#region TienTeEntity
	[Serializable]
	public class TienTeEntity
	{
		public TienTeEntity() 
		{
		}

        #region Private Properties
 		/// <summary>
 		/// Defaults to 0, which SaveTienTe treats as the sign to insert a new row rather than
 		/// update one.
 		/// </summary>
 		private int maTienTe ;
		private string tenTienTe = string.Empty;
		private int maNguoiTao ;
		private DateTime ngayTao;
		private int maNguoiSua ;
		private DateTime ngaySua;

        #endregion
		
		#region Public Properties
		
		public int MaTienTe
		{
			set { maTienTe = value; }
			get { return maTienTe; }
		}

		public string TenTienTe
		{
			set { tenTienTe = value; }
			get { return tenTienTe; }
        }

		public int MaNguoiTao
		{
			set { maNguoiTao = value; }
			get { return maNguoiTao; }
		}

		public DateTime NgayTao
		{
			set { ngayTao = value; }
			get { return ngayTao; }
		}

		public int MaNguoiSua
		{
			set { maNguoiSua = value; }
			get { return maNguoiSua; }
		}

		public DateTime NgaySua
		{
			set { ngaySua = value; }
			get { return ngaySua; }
        }
		#endregion
	}
	#endregion 
}
