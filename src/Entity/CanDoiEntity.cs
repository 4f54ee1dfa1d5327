using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lớp <c>CanDoiEntity</c> đại diện cho bảng <c>CanDoi</c> trong cơ sở dữ liệu
    /// </summary>
    [Serializable]
    public class CanDoiEntity
    {
        #region Private Members

        private long maCanDoi;
        private string maTK = string.Empty;
        private string maCT = string.Empty;
        private string thang = string.Empty;
        private double dUDK;
        private double pSNO;
        private double pSCO;
        private double dUCK;
        private double dUDKNT;
        private double pSNONT;
        private double pSCONT;
        private double dUCKNT;
        #endregion

        #region Constructors

        /// <summary>
        ///  Khởi tạo mới một đối tượng <c>CanDoiEntity</c> rỗng
        /// </summary>
        public CanDoiEntity() { }
        #endregion

        #region Public Properties

        /// <summary>
        /// Trường <c>@maCanDoi</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>long</b> <c>(BigInt)</c>
        /// </summary>
        public long MaCanDoi
        {
            get { return maCanDoi; }
            set { maCanDoi = value; }
        }

        /// <summary>
        /// Trường <c>@maTK</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string MaTK
        {
            get { return maTK; }
            set { maTK = value; }
        }

        /// <summary>
        /// Trường <c>@maCT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string MaCT
        {
            get { return maCT; }
            set { maCT = value; }
        }

        /// <summary>
        /// Trường <c>@thang</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>string</b> <c>(NVarChar)</c>
        /// </summary>
        public string Thang
        {
            get { return thang; }
            set { thang = value; }
        }

        /// <summary>
        /// Trường <c>@dUDK</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double DUDK
        {
            get { return dUDK; }
            set { dUDK = value; }
        }

        /// <summary>
        /// Trường <c>@pSNO</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double PSNO
        {
            get { return pSNO; }
            set { pSNO = value; }
        }

        /// <summary>
        /// Trường <c>@pSCO</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double PSCO
        {
            get { return pSCO; }
            set { pSCO = value; }
        }

        /// <summary>
        /// Trường <c>@dUCK</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double DUCK
        {
            get { return dUCK; }
            set { dUCK = value; }
        }

        /// <summary>
        /// Trường <c>@dUDKNT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double DUDKNT
        {
            get { return dUDKNT; }
            set { dUDKNT = value; }
        }

        /// <summary>
        /// Trường <c>@pSNONT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double PSNONT
        {
            get { return pSNONT; }
            set { pSNONT = value; }
        }

        /// <summary>
        /// Trường <c>@pSCONT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double PSCONT
        {
            get { return pSCONT; }
            set { pSCONT = value; }
        }

        /// <summary>
        /// Trường <c>@dUCKNT</c><br/>
        /// <u>Kiểu dữ liệu</u>: <b>double</b> <c>(Float)</c>
        /// </summary>
        public double DUCKNT
        {
            get { return dUCKNT; }
            set { dUCKNT = value; }
        }
        #endregion
    }
}
