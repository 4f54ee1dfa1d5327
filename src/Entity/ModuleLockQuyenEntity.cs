/*
 * A serializable holder that links an int MaModuleLock with an int MaQuyen under a long key
 * MaModuleLockQuyen, plus two int and DateTime pairs; each property just reads or writes its
 * backing field.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
	public class ModuleLockQuyenEntity
	{
		#region Member Variables
		
        /// <summary>
        /// Stays 0 until it is set; as a long, it can exceed the int range of MaModuleLock and
        /// MaQuyen.
        /// </summary>
        private long _MaModuleLockQuyen;
        private int _MaModuleLock;
        private int _MaQuyen;
        private int _MaNguoiTao;
        /// <summary>
        /// Unassigned DateTime fields default to DateTime.MinValue, so a fresh instance reports
        /// that value for NgayTao and NgaySua rather than the current time.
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
		public ModuleLockQuyenEntity()
		{
		}
		#endregion
		//---------------------------------------------------------------------
        #region Public Properties
        public long MaModuleLockQuyen
		{
			get{ return this._MaModuleLockQuyen; }
			set{ this._MaModuleLockQuyen = value; }
		}
        public int MaModuleLock
        {
            get { return this._MaModuleLock; }
            set { this._MaModuleLock = value; }
        }
        public int MaQuyen
        {
            get { return this._MaQuyen; }
            set { this._MaQuyen = value; }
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
