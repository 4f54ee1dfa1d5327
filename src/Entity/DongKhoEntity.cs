using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// Class DongKhoEntity.
	/// Entity Class of Table DongKho.
	/// </summary>
    [Serializable]
	public class DongKhoEntity
	{
		#region Private Fields
		
		/// <summary>
		/// With [Serializable], the private field names are part of the serialized form. Renaming
		/// one breaks data written earlier.
		/// </summary>
		private long maDongKho;
		/// <summary>
		/// Kept as free text; nothing here checks it against TuNgay or DenNgay.
		/// </summary>
		private string thang = string.Empty;
		private DateTime tuNgay;
		/// <summary>
		/// Nothing enforces TuNgay &lt;= DenNgay.
		/// </summary>
		private DateTime denNgay;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Default contructor.
		/// </summary>
		public DongKhoEntity()
		{
		}
		
		#endregion
	
		#region Public Properties
				
		/// <summary>
		/// Gets or sets the maDongKho value.
		/// </summary>
		public long MaDongKho
		{			
			get { return maDongKho;}	
			
			set { maDongKho = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the thang value.
		/// </summary>
		public string Thang
		{			
			get { return thang;}	
			
			set { thang = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the tuNgay value.
		/// </summary>
		public DateTime TuNgay
		{			
			get { return tuNgay;}	
			
			set { tuNgay = value; }			
		}		
		
				
		/// <summary>
		/// Gets or sets the denNgay value.
		/// </summary>
		public DateTime DenNgay
		{			
			get { return denNgay;}	
			
			set { denNgay = value; }			
		}		
		
		#endregion
	}
}
