/*
 * Saves a PhieuBanHangEntity header with its ChiTietPhieuBanHangEntity lines, and keeps an
 * accounting voucher (a PhieuEntity whose Code is "X" plus the header Code) in step with it. The
 * DataTable-based saves first check stock for new or line-less invoices and the customer's debt
 * against HanMucNo, and stop through ErrorUpdate if either fails. They then write the header from
 * a clone, the lines, the deletions and the voucher; on any exception they undo those writes by
 * hand before raising ErrorUpdate. The IList overload instead runs in a TransactionScope and lets
 * exceptions reach the caller. The remaining methods pass straight through to the shared
 * data-access object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;
using BRAMETO.Common;
using BRAMETO.Entity;
using System.Data;
using BRAMETO.SQLServerDAL;

namespace BRAMETO.BusinessLogic
{
    /// <summary>
    /// Every member is static, so the events and dal are shared by all callers in the process, and
    /// a handler stays attached until it is removed.
    /// </summary>
    public class PhieuBanHangBO
    {
        #region Data Members

        /// <summary>
        /// Created once when the class is first used; every header read, save and delete in this
        /// class goes through this one object.
        /// </summary>
        private static readonly IPhieuBanHang dal = DataAccess.CreatePhieuBanHang();

        #endregion /* Data Members */

        #region Properties
        #endregion /* Properties */

        #region Methods
        /// <summary>
        /// Raised with a null sender after each line is saved and again after that line's two
        /// voucher entries are saved.
        /// </summary>
        public static event UpdateChiTietComplete AfterUpdateChiTiet;
        /// <summary>
        /// Raised with EventArgs.Empty only after the header, lines, deletions and voucher were all
        /// written without an exception.
        /// </summary>
        public static event UpdateBanHangComplete AfterUpdate;
        /// <summary>
        /// Raised by the DataTable-based saves for a stock shortfall, an exceeded debt limit or an
        /// exception during the writes; they return after raising it, so handlers are the only way
        /// a caller learns of the failure.
        /// </summary>
        public static event UpdateBanHangError ErrorUpdate;

        /// <summary>
        /// Doubles each single quote so a code can sit inside a quoted SQL literal, e.g. AB'1
        /// becomes AB''1; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Saves the header, then each line, then deletes the listed lines inside one
        /// TransactionScope; if any step throws, Complete is never reached, the scope rolls back
        /// when disposed and the exception reaches the caller.
        /// </summary>
        public static void SaveFullPhieuBanHang(PhieuBanHangEntity entity,
                                                IList<ChiTietPhieuBanHangEntity> lstChiTiet,
                                                IList<ChiTietPhieuBanHangEntity> lstChiTietDel)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    // The connection manager's own transaction is opened inside the scope. It is
                    // ended in the finally below, after the scope, also when a save throws.
                    SQLConnectionManager.BeginTransaction();

                    // Only the local variable takes the returned header; the caller's reference is
                    // unchanged, but the lines below read MaPhieuBH from the returned object.
                    entity = dal.SavePhieuBanHang(entity);
                    for (int i = 0; i < lstChiTiet.Count; i++)
                    {
                        // Only lines without a header key take the new one; a line that already
                        // has a MaPhieuBH keeps it.
                        if (lstChiTiet[i].MaPhieuBH == 0)
                            lstChiTiet[i].MaPhieuBH = entity.MaPhieuBH;
                        // The saved line is written back into the caller's list, so afterwards the
                        // list holds what SaveChiTietPhieuBanHang returned.
                        lstChiTiet[i] = ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(lstChiTiet[i]);
                    }

                    // Deletions run after all saves and use only MaCTPhieuBH from each entity.
                    foreach (ChiTietPhieuBanHangEntity x in lstChiTietDel)
                    {
                        ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                    }

                    scope.Complete();
                }
            }
            finally
            {
                SQLConnectionManager.EndTransaction();
            }

        }

        /// <summary>
        /// Takes one untyped argument, which must be a List&lt;object&gt; holding the header, the
        /// DataTable of lines and the list of lines to delete, in that order; any other shape fails
        /// with a cast or index exception.
        /// </summary>
        public static void SaveFullPhieuBanHang(object o)
        {
            List<Object> objCuaTui = (List<object>)o;
            SaveFullPhieuBanHang((PhieuBanHangEntity)objCuaTui[0],
                                 (DataTable)objCuaTui[1],
                                 (IList<ChiTietPhieuBanHangEntity>)objCuaTui[2]);
        }

        /// <summary>
        /// Lines come from the Object column of dtChiTiet, and rows holding DBNull there are
        /// skipped in every loop. Checks run first and end the call without writing anything; the
        /// writes are not in a transaction, so the catch block reverses them itself.
        /// </summary>
        public static void SaveFullPhieuBanHang(PhieuBanHangEntity entity,
                                                DataTable dtChiTiet,
                                                IList<ChiTietPhieuBanHangEntity> lstChiTietDel)
        {
            // Stored lines are read only to decide whether the stock check runs; for a new header
            // MaPhieuBH is 0, so the condition reads MaPhieuBH=0.
            DataTable dt = ChiTietPhieuBanHangBO.SelectTableByCondition("MaPhieuBH=" + entity.MaPhieuBH, "").Tables[0];
            double giaTri = 0;
            PhieuBanHangEntity cloneEntity = null;
            List<ChiTietPhieuBanHangEntity> lstChiTietCloned = new List<ChiTietPhieuBanHangEntity>();

            // Kiem tra ton kho
            if (entity.MaPhieuBH == 0 || dt.Rows.Count <= 0)
            {
                // This block runs only for a new header or one with no stored lines, so an edited
                // invoice with lines skips both the stock check and the estimate; giaTri then
                // stays 0 and the debt check compares only the current debt with HanMucNo.
                string soLuong = "";
                List<ChiTietPhieuBanHangEntity> lstChiTietSai = new List<ChiTietPhieuBanHangEntity>();

                foreach (DataRow row in dtChiTiet.Rows)
                {
                    if (row["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ent = (ChiTietPhieuBanHangEntity)row["Object"];
                        double tiLeQuyDoi = GeneralDAL.GetTyLeQuyDoi(ent.MaMH, ent.MaDVT);
                        double tonKho = GeneralDAL.GetTonKho(ent.MaMH, ent.MaKho);
                        // Stock is compared after scaling SLBan by the unit's conversion ratio: 3
                        // units at ratio 12 need 36, so a stock of 30 fails and the line is
                        // listed.
                        if (tonKho < ent.SLBan * tiLeQuyDoi)
                        {
                            MatHangEntity mh = MatHangBO.GetMatHang(ent.MaMH); ;
                            // Each short line appends one text line, so the message reports every
                            // shortfall, not only the first.
                            soLuong += string.Format("{0} Ton Kho = {1} Ban = {2}*{3} \n",
                                mh.Code, tonKho, ent.SLBan, tiLeQuyDoi);
                            lstChiTietSai.Add(ent);
                        }

                        // This is the credit-check estimate. ChietKhau is a rate when LoaiCK is 0 and
                        // an amount otherwise. For example, with a rate, Gia 100, SLBan 2, ChietKhau
                        // 0.1 and Tax 0.05 give 100*2*(1-0.1+0.05) = 190.
                        giaTri += ent.Gia * ent.SLBan * (1 + ent.Tax) - ((ent.LoaiCK == 0) ? (ent.Gia * ent.SLBan * ent.ChietKhau) : ent.ChietKhau);
                    }
                }

                // Any shortfall ends the call before the debt check and before any write.
                if (soLuong != "")
                {
                    // Co ton kho bi am
                    EventArgsError e = new EventArgsError(soLuong);
                    e.ChiTietSai = lstChiTietSai;
                    if (ErrorUpdate != null)
                    {
                        ErrorUpdate(null, e);
                    }
                    return;
                }
            }

            // The estimate is divided by TyGia only when the header currency is Const.MaTienTeVND,
            // before it is added to the debt from GeneralDAL.GetNoUSDKH; e.g. 2000 at TyGia 20
            // adds 100.
            if (entity.MaTienTe == Const.MaTienTeVND)
                giaTri /= entity.TyGia;
            // Kiem tra cong no khach hang
            KhachHangEntity kh = KhachHangBO.GetKhachHang(entity.MaKH);
            double congNo = GeneralDAL.GetNoUSDKH(kh.MaKH);
            // The save is refused only when debt plus estimate is above HanMucNo; reaching the
            // limit exactly is still allowed.
            if ((kh.HanMucNo < (congNo + giaTri)))
            {
                EventArgsError e = new EventArgsError("Nợ khách hàng quá hạn mức. Không thể xuất bán hàng.");
                if (ErrorUpdate != null)
                {
                    ErrorUpdate(null, e);
                }
                return;
            }

            // The header is saved through a clone so entity keeps its original MaPhieuBH; the
            // catch block tests entity.MaPhieuBH == 0 to tell a new invoice from an edited one.
            cloneEntity = (PhieuBanHangEntity)entity.Clone();
            // The stored header and lines, put back when saving an existing invoice fails.
            PhieuBanHangEntity entityCu = GetPhieuBanHang(entity.MaPhieuBH);
            IList<ChiTietPhieuBanHangEntity> lstChiTietCu = ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + entity.MaPhieuBH, "");

            try
            {
                // The return value is not used; the lines below read MaPhieuBH from cloneEntity
                // itself, so a new header's key must be set on that object by the save.
                dal.SavePhieuBanHang(cloneEntity);
                foreach (DataRow row in dtChiTiet.Rows)
                {
                    if (row["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ent = (ChiTietPhieuBanHangEntity)row["Object"];
                        // The row's own entity takes the header key, but its clone is what gets
                        // saved and recorded in lstChiTietCloned, so the catch block knows exactly
                        // which lines this call wrote.
                        ent.MaPhieuBH = cloneEntity.MaPhieuBH;
                        ChiTietPhieuBanHangEntity ctCloned = (ChiTietPhieuBanHangEntity)ent.Clone();
                        ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(ctCloned);
                        lstChiTietCloned.Add(ctCloned);

                        if (AfterUpdateChiTiet != null)
                        {
                            EventArgsChiTiet ev = new EventArgsChiTiet("Cập nhật CT", ctCloned);
                            AfterUpdateChiTiet(null, ev);
                        }
                    }
                }

                // For an edited invoice, a line removed here is restored by the catch block if a
                // later step throws.
                foreach (ChiTietPhieuBanHangEntity x in lstChiTietDel)
                {
                    ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                }

                #region Doanh Thu
                // Luu chung tu
                ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where MaCTLienQuan=" + entity.MaPhieuBH + " AND MaLoaiPhieu=0 AND Left(Code,1)='X')");
                // Any voucher from an earlier save is removed first: its entries matched by
                // MaCTLienQuan, MaLoaiPhieu 0 and a Code starting with X, then the header matched
                // by Code.
                PhieuBO.DeletePhieuByCondition("Code='X" + EscapeSql(entity.Code) + "'");

                // The voucher copies customer, currency, date and rate from the saved header and
                // links back through MaCTLienQuan; the entries below read its MaPhieu after
                // PhieuBO.SavePhieu.
                PhieuEntity newPhieu = new PhieuEntity();
                newPhieu.Code = "X" + cloneEntity.Code;
                newPhieu.DienGiai = "";
                newPhieu.MaCTLienQuan = cloneEntity.MaPhieuBH;
                newPhieu.MaKH = cloneEntity.MaKH;
                newPhieu.MaLoaiPhieu = 0;
                newPhieu.MaTienTe = cloneEntity.MaTienTe;
                newPhieu.Ngay = cloneEntity.Ngay;
                newPhieu.TyGia = cloneEntity.TyGia;

                PhieuBO.SavePhieu(newPhieu);


                foreach (DataRow row in dtChiTiet.Rows)
                {
                    if (row["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ent = (ChiTietPhieuBanHangEntity)row["Object"];

                        // giaTri is reused here, its estimate no longer needed. VAT is taken as
                        // included: SLBan 2, Gia 100, Tax 0, LoaiCK 0, ChietKhau 0.1 and VAT 0.1
                        // give 200 - 20 = 180, vat = 180*0.1/1.1 ≈ 16.36 and net ≈ 163.64.
                        double chietKhau = (ent.LoaiCK == 0) ? (ent.SLBan * ent.Gia * ent.ChietKhau) : ent.ChietKhau;
                        giaTri = ent.SLBan * ent.Gia * (1 + ent.Tax) - chietKhau;
                        double vat = giaTri * ent.VAT / (1 + ent.VAT);
                        giaTri = giaTri - vat;


                        // Each line yields two entries sharing debit account 1311: the net amount
                        // first, then the VAT amount, both at the voucher's TyGia.
                        ChiTietPhieuEntity ctPhieu = new ChiTietPhieuEntity();
                        ctPhieu.DienGiai = "";
                        ctPhieu.GiaTri = giaTri;
                        ctPhieu.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu.TKCO = "5111";
                        ctPhieu.TKNO = "1311";
                        ctPhieu.TyGia = newPhieu.TyGia;
                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu);

                        ChiTietPhieuEntity ctPhieu2 = new ChiTietPhieuEntity();
                        ctPhieu2.DienGiai = "";
                        ctPhieu2.GiaTri = vat;
                        ctPhieu2.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu2.TKCO = "3331";
                        ctPhieu2.TKNO = "1311";
                        ctPhieu2.TyGia = newPhieu.TyGia;
                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu2);

                        // This second call passes the row's own entity, while the first call
                        // passed the saved clone.
                        if (AfterUpdateChiTiet != null)
                        {
                            EventArgsChiTiet ev = new EventArgsChiTiet("Cập nhật Kế Toán CT", ent);
                            AfterUpdateChiTiet(null, ev);
                        }
                    }
                }

                #endregion

                // Reached only when every write succeeded and no handler threw; an exception from
                // any handler, this one included, is caught below and starts the undo.
                if (AfterUpdate != null)
                {
                    AfterUpdate(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Revert Phieu Ban Hang
                if (entity.MaPhieuBH == 0)
                {
                    // For a new invoice the undo removes the voucher entries and header matched by
                    // the new key and Code, then the lines this call saved, then the header.
                    ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where MaCTLienQuan=" + cloneEntity.MaPhieuBH + " AND Code='X" + EscapeSql(cloneEntity.Code) + "')");
                    PhieuBO.DeletePhieuByCondition("MaCTLienQuan=" + cloneEntity.MaPhieuBH + " AND Code='X" + EscapeSql(cloneEntity.Code) + "'");
                    foreach (ChiTietPhieuBanHangEntity x in lstChiTietCloned)
                    {
                        ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                    }
                    if (cloneEntity != null)
                        DeletePhieuBanHang(cloneEntity.MaPhieuBH);
                }
                else
                {
                    // For an edited invoice the header read before the try is written back over
                    // the new values.
                    SavePhieuBanHang(entityCu);
                    // Lines this save added go; the stored lines are written back, and one that
                    // the save deleted is inserted again.
                    foreach (ChiTietPhieuBanHangEntity x in lstChiTietCloned)
                    {
                        // A clone whose key matches a stored line is left alone; the loop below
                        // overwrites it with the stored values.
                        if (!lstChiTietCu.Any(c => c.MaCTPhieuBH == x.MaCTPhieuBH))
                            ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                    }
                    foreach (ChiTietPhieuBanHangEntity ent in lstChiTietCu)
                    {
                        // The lookup's result is read directly, so GetChiTietPhieuBanHang must
                        // return an entity with MaCTPhieuBH 0, not null, for a line that no longer
                        // exists.
                        if (ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(ent.MaCTPhieuBH).MaCTPhieuBH == 0)
                            ent.MaCTPhieuBH = 0;
                        ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(ent);
                    }

                    // Revert Chung Tu
                    ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where Code='X" + EscapeSql(entity.Code) + "')");
                    // The voucher is then rebuilt from the stored header and lines, with entries
                    // computed as in the save, after removing whatever voucher exists under the X
                    // code.
                    PhieuBO.DeletePhieuByCondition("Code='X" + EscapeSql(entity.Code) + "'");

                    PhieuEntity newPhieu = new PhieuEntity();
                    newPhieu.Code = "X" + entityCu.Code;
                    newPhieu.DienGiai = "";
                    newPhieu.MaCTLienQuan = entityCu.MaPhieuBH;
                    newPhieu.MaKH = entityCu.MaKH;
                    newPhieu.MaLoaiPhieu = 0;
                    newPhieu.MaTienTe = entityCu.MaTienTe;
                    newPhieu.Ngay = entityCu.Ngay;
                    newPhieu.TyGia = entityCu.TyGia;

                    // Create new Phieu
                    PhieuBO.SavePhieu(newPhieu);

                    // Create Chi Tiet Phieu
                    foreach (ChiTietPhieuBanHangEntity ent in lstChiTietCu)
                    {
                        double chietKhau = (ent.LoaiCK == 0) ? (ent.SLBan * ent.Gia * ent.ChietKhau) : ent.ChietKhau;
                        giaTri = ent.SLBan * ent.Gia * (1 + ent.Tax) - chietKhau;
                        double vat = giaTri * ent.VAT / (1 + ent.VAT);
                        giaTri = giaTri - vat;


                        ChiTietPhieuEntity ctPhieu = new ChiTietPhieuEntity();
                        ctPhieu.DienGiai = "";
                        ctPhieu.GiaTri = giaTri;
                        ctPhieu.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu.TKCO = "5111";
                        ctPhieu.TKNO = "1311";
                        ctPhieu.TyGia = newPhieu.TyGia;

                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu);

                        ChiTietPhieuEntity ctPhieu2 = new ChiTietPhieuEntity();
                        ctPhieu2.DienGiai = "";
                        ctPhieu2.GiaTri = vat;
                        ctPhieu2.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu2.TKCO = "3331";
                        ctPhieu2.TKNO = "1311";
                        ctPhieu2.TyGia = newPhieu.TyGia;
                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu2);
                    }
                }



                // The exception is not rethrown, so the caller returns normally; an exception
                // thrown during the undo itself escapes to the caller and this event is not
                // raised.
                EventArgsError e = new EventArgsError("Save Phieu xuat BH bi loi! Xin vui lòng lưu lại lần nữa?\n" + ex.Message);
                if (ErrorUpdate != null)
                {
                    ErrorUpdate(null, e);
                }
            }
        }

        /// <summary>
        /// Runs the same checks, writes, events and undo as the DataTable overload of
        /// SaveFullPhieuBanHang, with no transaction around the writes.
        /// </summary>
        public static void SaveFullPhieuBanHangTransaction(PhieuBanHangEntity entity,
                                                DataTable dtChiTiet,
                                                IList<ChiTietPhieuBanHangEntity> lstChiTietDel)
        {
            // The stored-line count decides the stock check, as in the other overload; a missing
            // header gives zero rows and the check runs.
            DataTable dt = ChiTietPhieuBanHangBO.SelectTableByCondition("MaPhieuBH=" + entity.MaPhieuBH, "").Tables[0];
            double giaTri = 0;
            PhieuBanHangEntity cloneEntity = null;
            List<ChiTietPhieuBanHangEntity> lstChiTietCloned = new List<ChiTietPhieuBanHangEntity>();

            // Kiem tra ton kho
            if (entity.MaPhieuBH == 0 || dt.Rows.Count <= 0)
            {
                // soLuong doubles as the failure flag: it stays empty only when every line has
                // enough stock.
                string soLuong = "";
                List<ChiTietPhieuBanHangEntity> lstChiTietSai = new List<ChiTietPhieuBanHangEntity>();

                foreach (DataRow row in dtChiTiet.Rows)
                {
                    if (row["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ent = (ChiTietPhieuBanHangEntity)row["Object"];
                        double tiLeQuyDoi = GeneralDAL.GetTyLeQuyDoi(ent.MaMH, ent.MaDVT);
                        double tonKho = GeneralDAL.GetTonKho(ent.MaMH, ent.MaKho);
                        // A line with SLBan 0 never fails, since 0 times any ratio is 0.
                        if (tonKho < ent.SLBan * tiLeQuyDoi)
                        {
                            MatHangEntity mh = MatHangBO.GetMatHang(ent.MaMH); ;
                            soLuong += string.Format("{0} Ton Kho = {1} Ban = {2}*{3} \n",
                                mh.Code, tonKho, ent.SLBan, tiLeQuyDoi);
                            lstChiTietSai.Add(ent);
                        }

                        // With LoaiCK not 0, ChietKhau is a fixed amount: Gia 100, SLBan 2, Tax 0
                        // and ChietKhau 15 add 200 - 15 = 185.
                        giaTri += ent.Gia * ent.SLBan * (1 + ent.Tax) - ((ent.LoaiCK == 0) ? (ent.Gia * ent.SLBan * ent.ChietKhau) : ent.ChietKhau);
                    }
                }

                // Stops before the debt check, so a caller sees at most one ErrorUpdate for a
                // refused save.
                if (soLuong != "")
                {
                    // Co ton kho bi am
                    EventArgsError e = new EventArgsError(soLuong);
                    e.ChiTietSai = lstChiTietSai;
                    if (ErrorUpdate != null)
                    {
                        ErrorUpdate(null, e);
                    }
                    return;
                }
            }

            // Only the Const.MaTienTeVND case is converted; other currencies add the estimate
            // unchanged.
            if (entity.MaTienTe == Const.MaTienTeVND)
                giaTri /= entity.TyGia;
            // Kiem tra cong no khach hang
            KhachHangEntity kh = KhachHangBO.GetKhachHang(entity.MaKH);
            double congNo = GeneralDAL.GetNoUSDKH(kh.MaKH);
            // A customer whose HanMucNo is below the current debt is refused even when the
            // estimate is 0.
            if ((kh.HanMucNo < (congNo + giaTri)))
            {
                EventArgsError e = new EventArgsError("Nợ khách hàng quá hạn mức. Không thể xuất bán hàng.");
                if (ErrorUpdate != null)
                {
                    ErrorUpdate(null, e);
                }
                return;
            }

            TonKhoDAO tokDAO = new TonKhoDAO();

            // Cloning and the stored snapshot happen before the try, so an exception here reaches
            // the caller without ErrorUpdate.
            cloneEntity = (PhieuBanHangEntity)entity.Clone();
            // The stored header and lines, put back when saving an existing invoice fails.
            PhieuBanHangEntity entityCu = GetPhieuBanHang(entity.MaPhieuBH);
            IList<ChiTietPhieuBanHangEntity> lstChiTietCu = ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + entity.MaPhieuBH, "");

            try
            {
                // cloneEntity receives the key the lines and voucher use below.
                dal.SavePhieuBanHang(cloneEntity);
                foreach (DataRow row in dtChiTiet.Rows)
                {
                    if (row["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ent = (ChiTietPhieuBanHangEntity)row["Object"];
                        // Setting the key before cloning makes the saved clone carry the header
                        // key too.
                        ent.MaPhieuBH = cloneEntity.MaPhieuBH;
                        ChiTietPhieuBanHangEntity ctCloned = (ChiTietPhieuBanHangEntity)ent.Clone();
                        ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(ctCloned);
                        lstChiTietCloned.Add(ctCloned);

                        if (AfterUpdateChiTiet != null)
                        {
                            EventArgsChiTiet ev = new EventArgsChiTiet("Cập nhật CT", ctCloned);
                            AfterUpdateChiTiet(null, ev);
                        }
                    }
                }

                // Lines to delete are removed by key alone, whatever header they belong to.
                foreach (ChiTietPhieuBanHangEntity x in lstChiTietDel)
                {
                    ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                }

                #region Doanh Thu
                // Luu chung tu
                ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where MaCTLienQuan=" + entity.MaPhieuBH + " AND MaLoaiPhieu=0 AND Left(Code,1)='X')");
                // The old voucher header is matched by Code alone, so any voucher with the same X
                // code is removed.
                PhieuBO.DeletePhieuByCondition("Code='X" + EscapeSql(entity.Code) + "'");

                PhieuEntity newPhieu = new PhieuEntity();
                newPhieu.Code = "X" + cloneEntity.Code;
                newPhieu.DienGiai = "";
                newPhieu.MaCTLienQuan = cloneEntity.MaPhieuBH;
                newPhieu.MaKH = cloneEntity.MaKH;
                newPhieu.MaLoaiPhieu = 0;
                newPhieu.MaTienTe = cloneEntity.MaTienTe;
                newPhieu.Ngay = cloneEntity.Ngay;
                newPhieu.TyGia = cloneEntity.TyGia;

                // The voucher header is saved before its entries because each entry needs
                // newPhieu.MaPhieu.
                PhieuBO.SavePhieu(newPhieu);


                foreach (DataRow row in dtChiTiet.Rows)
                {
                    if (row["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ent = (ChiTietPhieuBanHangEntity)row["Object"];

                        #region Ke Toan
                        // With LoaiCK 1, Gia 50, SLBan 4, Tax 0, ChietKhau 20 and VAT 0 the line
                        // gives 200 - 20 = 180, vat 0 and net 180.
                        double chietKhau = (ent.LoaiCK == 0) ? (ent.SLBan * ent.Gia * ent.ChietKhau) : ent.ChietKhau;
                        giaTri = ent.SLBan * ent.Gia * (1 + ent.Tax) - chietKhau;
                        double vat = giaTri * ent.VAT / (1 + ent.VAT);
                        giaTri = giaTri - vat;


                        ChiTietPhieuEntity ctPhieu = new ChiTietPhieuEntity();
                        ctPhieu.DienGiai = "";
                        ctPhieu.GiaTri = giaTri;
                        ctPhieu.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu.TKCO = "5111";
                        ctPhieu.TKNO = "1311";
                        ctPhieu.TyGia = newPhieu.TyGia;
                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu);

                        ChiTietPhieuEntity ctPhieu2 = new ChiTietPhieuEntity();
                        ctPhieu2.DienGiai = "";
                        ctPhieu2.GiaTri = vat;
                        ctPhieu2.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu2.TKCO = "3331";
                        ctPhieu2.TKNO = "1311";
                        ctPhieu2.TyGia = newPhieu.TyGia;
                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu2);

                        // Handlers get the row's entity after both of its entries are saved.
                        if (AfterUpdateChiTiet != null)
                        {
                            EventArgsChiTiet ev = new EventArgsChiTiet("Cập nhật Kế Toán CT", ent);
                            AfterUpdateChiTiet(null, ev);
                        }
                        #endregion
                    }
                }

                #endregion

                // Not raised on any refusal or failure path.
                if (AfterUpdate != null)
                {
                    AfterUpdate(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Revert Phieu Ban Hang
                if (entity.MaPhieuBH == 0)
                {
                    // The voucher entries go before the voucher header, and the lines before the
                    // sale header.
                    ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where MaCTLienQuan=" + cloneEntity.MaPhieuBH + " AND Code='X" + EscapeSql(cloneEntity.Code) + "')");
                    PhieuBO.DeletePhieuByCondition("MaCTLienQuan=" + cloneEntity.MaPhieuBH + " AND Code='X" + EscapeSql(cloneEntity.Code) + "'");
                    foreach (ChiTietPhieuBanHangEntity x in lstChiTietCloned)
                    {
                        ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                    }
                    if (cloneEntity != null)
                        DeletePhieuBanHang(cloneEntity.MaPhieuBH);
                }
                else
                {
                    // The header snapshot taken before the try is what restores the edited
                    // invoice.
                    SavePhieuBanHang(entityCu);
                    // Lines this save added go; the stored lines are written back, and one that
                    // the save deleted is inserted again.
                    foreach (ChiTietPhieuBanHangEntity x in lstChiTietCloned)
                    {
                        // Only clones with a key absent from the snapshot are deleted.
                        if (!lstChiTietCu.Any(c => c.MaCTPhieuBH == x.MaCTPhieuBH))
                            ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(x.MaCTPhieuBH);
                    }
                    foreach (ChiTietPhieuBanHangEntity ent in lstChiTietCu)
                    {
                        // A reset key makes SaveChiTietPhieuBanHang write the stored line as a new
                        // row.
                        if (ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(ent.MaCTPhieuBH).MaCTPhieuBH == 0)
                            ent.MaCTPhieuBH = 0;
                        ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(ent);
                    }

                    // Revert Chung Tu
                    ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where Code='X" + EscapeSql(entity.Code) + "')");
                    // The rebuilt voucher takes its Code from entityCu, so it matches the restored
                    // header.
                    PhieuBO.DeletePhieuByCondition("Code='X" + EscapeSql(entity.Code) + "'");

                    PhieuEntity newPhieu = new PhieuEntity();
                    newPhieu.Code = "X" + entityCu.Code;
                    newPhieu.DienGiai = "";
                    newPhieu.MaCTLienQuan = entityCu.MaPhieuBH;
                    newPhieu.MaKH = entityCu.MaKH;
                    newPhieu.MaLoaiPhieu = 0;
                    newPhieu.MaTienTe = entityCu.MaTienTe;
                    newPhieu.Ngay = entityCu.Ngay;
                    newPhieu.TyGia = entityCu.TyGia;

                    // Create new Phieu
                    PhieuBO.SavePhieu(newPhieu);

                    // Create Chi Tiet Phieu
                    foreach (ChiTietPhieuBanHangEntity ent in lstChiTietCu)
                    {
                        // Entries are rebuilt from the snapshot lines, not the rows from
                        // dtChiTiet.
                        double chietKhau = (ent.LoaiCK == 0) ? (ent.SLBan * ent.Gia * ent.ChietKhau) : ent.ChietKhau;
                        giaTri = ent.SLBan * ent.Gia * (1 + ent.Tax) - chietKhau;
                        double vat = giaTri * ent.VAT / (1 + ent.VAT);
                        giaTri = giaTri - vat;


                        ChiTietPhieuEntity ctPhieu = new ChiTietPhieuEntity();
                        ctPhieu.DienGiai = "";
                        ctPhieu.GiaTri = giaTri;
                        ctPhieu.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu.TKCO = "5111";
                        ctPhieu.TKNO = "1311";
                        ctPhieu.TyGia = newPhieu.TyGia;

                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu);

                        ChiTietPhieuEntity ctPhieu2 = new ChiTietPhieuEntity();
                        ctPhieu2.DienGiai = "";
                        ctPhieu2.GiaTri = vat;
                        ctPhieu2.MaPhieu = newPhieu.MaPhieu;

                        ctPhieu2.TKCO = "3331";
                        ctPhieu2.TKNO = "1311";
                        ctPhieu2.TyGia = newPhieu.TyGia;
                        ChiTietPhieuBO.SaveChiTietPhieu(ctPhieu2);
                    }
                }



                // Raised last, after the undo finishes.
                EventArgsError e = new EventArgsError("Save Phieu xuat BH bi loi! Xin vui lòng lưu lại lần nữa?\n" + ex.Message);
                if (ErrorUpdate != null)
                {
                    ErrorUpdate(null, e);
                }
            }
        }

        /// <summary>
        /// Deletes every line whose MaPhieuBH matches before deleting the header, so no line is
        /// left pointing at a removed header.
        /// </summary>
        public static void DeleteFullPhieuBanHang(long MaPhieuBH)
        {
            ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHangByCondition(
                string.Format("MaPhieuBH={0}", MaPhieuBH));
            DeletePhieuBanHang(MaPhieuBH);
        }

        #region Select
        public static IList<PhieuBanHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        /// <summary>
        /// whereClause and orderBy are passed unchanged to dal.
        /// </summary>
        public static IList<PhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Returns a DataSet; callers in this class read only its first table.
        /// </summary>
        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        #endregion /* Select */

        #region Get
        /// <summary>
        /// The DataTable-based saves call this before writing and write its result back on failure,
        /// so it must return the stored header for an existing key.
        /// </summary>
        public static PhieuBanHangEntity GetPhieuBanHang(long maPhieuBH)
        {
            return dal.GetPhieuBanHang(maPhieuBH);
        }
        #endregion /* Get */

        #region Delete
        /// <summary>
        /// Removes only the header; DeleteFullPhieuBanHang removes the lines first.
        /// </summary>
        public static void DeletePhieuBanHang(long maPhieuBH)
        {
            dal.DeletePhieuBanHang(maPhieuBH);
        }

        /// <summary>
        /// whereClause is passed unchanged to dal.
        /// </summary>
        public static void DeletePhieuBanHangByCondition(string whereClause)
        {
            dal.DeletePhieuBanHangByCondition(whereClause);
        }
        #endregion /* Delete */

        #region Save
        /// <summary>
        /// The undo path of the DataTable-based saves calls this to write the stored header back.
        /// </summary>
        public static PhieuBanHangEntity SavePhieuBanHang(PhieuBanHangEntity entity)
        {
            return dal.SavePhieuBanHang(entity);
        }
        #endregion /* Save */

        #endregion /* Methods */
    }
}
