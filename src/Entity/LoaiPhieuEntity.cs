/*
 * Holds one voucher type as a plain serializable data object: a numeric key, a name, two account
 * code strings, a code, creator and editor ids with their timestamps, and an integer flag. Each is
 * exposed through a get/set property with no checks. Its string form is the name, so a list or
 * combo box showing these objects displays the name.
 */
using System;
namespace BRAMETO.Entity
{
	[Serializable]
	public class LoaiPhieuEntity
	{
        private int maLoaiPhieu;
        /// <summary>
        /// String fields start as empty, not null, so they can be read without a null check until a
        /// setter stores null.
        /// </summary>
        private string tenLoaiPhieu = string.Empty;
        private string tKCO = string.Empty;
        private string tKNO = string.Empty;
        private string code = string.Empty;

        private int maNguoiTao;
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        private int phieuThu;
        /// <summary>
        /// Returns only the name, which is the empty string until TenLoaiPhieu is set.
        /// </summary>
        public override string ToString()
        {
            return this.tenLoaiPhieu;
        }
        public LoaiPhieuEntity()
        {
            
        }
        public int MaLoaiPhieu
        {
            set { maLoaiPhieu = value; }
            get { return maLoaiPhieu; }
        }
        public string TenLoaiPhieu
        {
            set { tenLoaiPhieu = value; }
            get { return tenLoaiPhieu; }
        }
        public string TKCO
        {
            set { tKCO = value; }
            get { return tKCO; }
        }
        public string TKNO
        {
            set { tKNO = value; }
            get { return tKNO; }
        }
        public string Code
        {
            set { code = value; }
            get { return code; }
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
        /// <summary>
        /// Phieu thu
        /// </summary>
        public int PhieuThu
        {
            get { return phieuThu; }
            set { phieuThu = value; }
        }


	}
}
