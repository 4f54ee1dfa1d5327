/*
 * A serializable holder of six values for a Gia record: int MaGia, string TenGia, and two int and
 * DateTime pairs; the properties only read and write their fields.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// [Serializable] lets the runtime's serializers copy all six private fields, so renaming or
    /// retyping a field changes the serialized form.
    /// </summary>
    [Serializable]
	public class GiaEntity
	{
		#region Member Variables
		
        private int _MaGia;
        /// <summary>
        /// Starts empty rather than null, so TenGia reads as an empty string until a caller assigns
        /// another value.
        /// </summary>
        private string _TenGia = string.Empty;
        private int _MaNguoiTao;
        /// <summary>
        /// Unset DateTime fields hold DateTime.MinValue, and unset int fields hold 0.
        /// </summary>
        private DateTime _NgayTao;
        private int _MaNguoiSua;
        private DateTime _NgaySua;
		
		#endregion
		//---------------------------------------------------------------------
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public GiaEntity()
		{
		}
		#endregion
		//---------------------------------------------------------------------
        #region Public Properties
        public int MaGia
		{
			get{ return this._MaGia; }
			set{ this._MaGia = value; }
		}
        public string TenGia
		{
			get{ return this._TenGia; }
			set{ this._TenGia = value; }
		}
        public int MaNguoiTao
		{
			get{ return this._MaNguoiTao; }
			set{ this._MaNguoiTao = value; }
		}
        public DateTime NgayTao
		{
			get{ return this._NgayTao; }
			set{ this._NgayTao = value; }
		}
        public int MaNguoiSua
		{
			get{ return this._MaNguoiSua; }
			set{ this._MaNguoiSua = value; }
		}
        public DateTime NgaySua
		{
			get{ return this._NgaySua; }
			set{ this._NgaySua = value; }
		}
		#endregion
	}
}
