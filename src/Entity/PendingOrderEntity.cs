using System;

namespace BRAMETO.Entity
{
	/// <summary>
    /// Entity Pending order, dùng để ánh xạ với bảng PendingOrder
    /// </summary>
    [Serializable]
	public class PendingOrderEntity
	{
		#region Member Variables
		// Khóa chính
		private Int64 maPO;
		
		
		/// <summary>
		/// MaMH refers to an item; SL is a double so fractional quantities can be stored.
		/// </summary>
		private Int64 maMH;
		private Double sL;
		#endregion
		
		#region Constructors
		public PendingOrderEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Mã pending order
        /// </summary>
        public Int64 MaPO
		{
			set { this.maPO = value; }
			get { return this.maPO; }
		}
        /// <summary>
        /// Mã mặt hàng trong danh sách
        /// </summary>
        public Int64 MaMH
		{
			set { this.maMH = value; }
			get { return this.maMH; }
		}
        /// <summary>
        /// Số lượng mặt hàng trong danh sách đặt
        /// </summary>
        public Double SL
		{
			set { this.sL = value; }
			get { return this.sL; }
		}
		#endregion
	}
}
