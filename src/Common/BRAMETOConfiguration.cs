using System.Web;
namespace BRAMETO.Common
{
	/// <summary>
	/// Summary description for BRAMETOConfiguration
	/// </summary>
	public class BRAMETOConfiguration
	{
		/// <summary>
		/// Lay thong tin lien he
		/// </summary>
		/// <returns></returns>
		public static string LienLacCongTy()
		{
			// Returns a fixed contact string. Changing the contact means editing and rebuilding
			// this code.
			return "TRẦN VĂN AN / 5550100 - 0900.000.000";
		}
	}
}
