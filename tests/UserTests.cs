/*
 * Integration tests run against the database for users, rights and the rights given to each user,
 * modules, module locks and the rights under them, locks, the action log, and per-user sales
 * settings. Each test makes its own rows with random U() suffixes and drives the BO methods in
 * turn: save to insert, save again with the key to update, read, select by raw where and order
 * text, and delete by key and by condition. A missing key reads back as an entity whose key is 0.
 * WriteLog_ThroughSqlHelper sets the shared LogBO.NguoiDung member, which turns on logging of
 * calls made through SqlHelper, and clears it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;

namespace BRAMETO.Tests
{
    /// <summary>
    /// Users, rights, modules, locks, the action log and sales settings (db/030_users.sql).
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Ten hex characters of a fresh GUID, which keep names, logins and codes unique per call.
        /// </summary>
        static string U() { return Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>
        /// Saves a user with every field filled and returns the saved entity with MaND and the
        /// dates that the save fills. tp lets a test give several users the same city, or none.
        /// </summary>
        static NguoiDungEntity NewUser(string tp = "TP-x")
        {
            string u = U();
            var e = new NguoiDungEntity
            {
                TenDangNhap = "u" + u, MatMa = "pw", Ten = "Nguyễn Văn " + u, ChucVu = "NV",
                DienThoai = "0901", DiaChi = "Số 1 " + u, TP = tp, NgayBatDauLam = new DateTime(2023, 5, 2),
                TaiKhoanNganHang = "12345", NganHang = "VCB", MaNguoiTao = 3, MaNguoiSua = 4
            };
            return NguoiDungBO.SaveNguoiDung(e);
        }

        // ------------------------------------------------------------ job 1: users and rights
        [Fact]
        public void NguoiDung_CrudAndSearch()
        {
            NguoiDungEntity nd = NewUser();
            Assert.True(nd.MaND > 0);
            // On insert the save fills NgayTao and sets NgaySua to the same value.
            Assert.NotEqual(DateTime.MinValue, nd.NgayTao);
            Assert.Equal(nd.NgayTao, nd.NgaySua);

            NguoiDungEntity got = NguoiDungBO.GetNguoiDung(nd.MaND);
            Assert.Equal(nd.TenDangNhap, got.TenDangNhap);
            Assert.Equal(nd.Ten, got.Ten);
            Assert.Equal("12345", got.TaiKhoanNganHang);
            Assert.Equal(new DateTime(2023, 5, 2), got.NgayBatDauLam);
            Assert.Equal(nd.NgayTao, got.NgayTao);
            // MaNguoiSua is the 4 that NewUser set.
            Assert.Equal(4, got.MaNguoiSua);

            // update: same key, new values, NgaySua back from the procedure
            got.Ten = "Trần Thị Bình"; got.TP = "Huế"; got.MaNguoiSua = 9;
            NguoiDungEntity upd = NguoiDungBO.SaveNguoiDung(got);
            Assert.Equal(nd.MaND, upd.MaND);
            // The update returns the same key with a new NgaySua no earlier than creation.
            Assert.True(upd.NgaySua >= nd.NgayTao);
            got = NguoiDungBO.GetNguoiDung(nd.MaND);
            Assert.Equal("Trần Thị Bình", got.Ten);
            Assert.Equal(9, got.MaNguoiSua);
            Assert.Equal(upd.NgaySua, got.NgaySua);
            // The update leaves NgayTao as it was stored on insert.
            Assert.Equal(nd.NgayTao, got.NgayTao);

            // search: list, DataSet, all; order text used and left empty
            NguoiDungEntity nd2 = NewUser();
            string both = "MaND IN (" + nd.MaND + "," + nd2.MaND + ")";
            IList<NguoiDungEntity> l = NguoiDungBO.SelectByCondition(both, "MaND DESC");
            // Keys grow in insert order, so descending order lists nd2 before nd.
            Assert.Equal(new[] { nd2.MaND, nd.MaND }, l.Select(x => x.MaND).ToArray());
            Assert.Equal(2, NguoiDungBO.SelectByCondition(both, "").Count);
            // A null order text works like an empty one.
            Assert.Single(NguoiDungBO.SelectByCondition("TenDangNhap = '" + nd2.TenDangNhap + "'", null));
            DataTable t = NguoiDungBO.SelectTableByCondition("MaND = " + nd.MaND, "").Tables[0];
            Assert.Equal("Trần Thị Bình", t.Rows[0]["Ten"]);
            Assert.Equal("Huế", t.Rows[0]["TP"]);
            Assert.Contains(NguoiDungBO.SelectAll(), x => x.MaND == nd2.MaND && x.TenDangNhap == nd2.TenDangNhap);
            // a bad where text comes back as SqlException
            Assert.Throws<SqlException>(() => NguoiDungBO.SelectByCondition("NoSuchColumn = 1", ""));

            // delete by key, delete by condition; a missing key gives an empty entity
            NguoiDungBO.DeleteNguoiDung(nd.MaND);
            // A deleted key reads back as an entity with MaND 0; the condition delete then removes
            // nd2.
            Assert.Equal(0, NguoiDungBO.GetNguoiDung(nd.MaND).MaND);
            NguoiDungBO.DeleteNguoiDungByCondition(both);
            Assert.Empty(NguoiDungBO.SelectByCondition(both, ""));

            // update of a key that no longer exists changes nothing and still returns NgaySua
            nd2.Ten = "ghost";
            NguoiDungBO.SaveNguoiDung(nd2);
            Assert.Equal(0, NguoiDungBO.GetNguoiDung(nd2.MaND).MaND);
        }

        [Fact]
        public void Quyen_And_ND_Quyen_Crud()
        {
            // The module is saved first so the right can point at its MaModule.
            ModuleEntity m = ModuleBO.SaveModule(new ModuleEntity { TenModule = "M" + U() });
            QuyenEntity q = QuyenBO.SaveQuyen(new QuyenEntity
            {
                TenQuyen = "Q" + U(), TenForm = "frmKho", TenButton = "btnLuu", MaModule = m.MaModule,
                MaNguoiTao = 1, MaNguoiSua = 2
            });
            Assert.True(q.MaQuyen > 0);
            QuyenEntity gq = QuyenBO.GetQuyen(q.MaQuyen);
            Assert.Equal(q.TenQuyen, gq.TenQuyen);
            Assert.Equal("frmKho", gq.TenForm);
            Assert.Equal("btnLuu", gq.TenButton);
            Assert.Equal(m.MaModule, gq.MaModule);
            // The NgayTao returned by the save equals the stored value.
            Assert.Equal(q.NgayTao, gq.NgayTao);
            gq.TenButton = "btnXoa";
            QuyenBO.SaveQuyen(gq);
            Assert.Equal("btnXoa", QuyenBO.GetQuyen(q.MaQuyen).TenButton);
            // After the update, only this right has btnXoa under the module.
            Assert.Single(QuyenBO.SelectByCondition("MaModule = " + m.MaModule + " AND TenButton = 'btnXoa'", "TenQuyen"));
            Assert.Equal(q.TenQuyen, QuyenBO.SelectTableByCondition("MaQuyen = " + q.MaQuyen, "").Tables[0].Rows[0]["TenQuyen"]);
            Assert.Contains(QuyenBO.SelectAll(), x => x.MaQuyen == q.MaQuyen);

            // a user's right: MaND and the key are long
            NguoiDungEntity nd = NewUser();
            ND_QuyenEntity nq = ND_QuyenBO.SaveND_Quyen(new ND_QuyenEntity { MaND = nd.MaND, MaQuyen = q.MaQuyen, MaNguoiTao = 5, MaNguoiSua = 6 });
            Assert.True(nq.MaNDQ > 0);
            ND_QuyenEntity gnq = ND_QuyenBO.GetND_Quyen(nq.MaNDQ);
            Assert.Equal((long)nd.MaND, gnq.MaND);
            Assert.Equal(q.MaQuyen, gnq.MaQuyen);
            Assert.Equal(5, gnq.MaNguoiTao);
            Assert.Equal(nq.NgayTao, gnq.NgayTao);
            QuyenEntity q2 = QuyenBO.SaveQuyen(new QuyenEntity { TenQuyen = "Q" + U(), MaModule = m.MaModule });
            gnq.MaQuyen = q2.MaQuyen; gnq.MaNguoiSua = 7;
            // The link moves to the second right, and the NgaySua returned by the save equals the
            // one stored.
            DateTime sua = ND_QuyenBO.SaveND_Quyen(gnq).NgaySua;
            gnq = ND_QuyenBO.GetND_Quyen(nq.MaNDQ);
            Assert.Equal(q2.MaQuyen, gnq.MaQuyen);
            Assert.Equal(sua, gnq.NgaySua);
            ND_QuyenBO.SaveND_Quyen(new ND_QuyenEntity { MaND = nd.MaND, MaQuyen = q.MaQuyen });
            // A second link gives the user the first right again. Ordered by MaQuyen, q comes
            // before q2 because it was saved first.
            Assert.Equal(new[] { q.MaQuyen, q2.MaQuyen },
                ND_QuyenBO.SelectByCondition("MaND = " + nd.MaND, "MaQuyen").Select(x => x.MaQuyen).ToArray());
            Assert.Equal(2, ND_QuyenBO.SelectTableByCondition("MaND = " + nd.MaND, "").Tables[0].Rows.Count);
            Assert.Contains(ND_QuyenBO.SelectAll(), x => x.MaNDQ == nq.MaNDQ);
            ND_QuyenBO.DeleteND_Quyen(nq.MaNDQ);
            Assert.Equal(0, ND_QuyenBO.GetND_Quyen(nq.MaNDQ).MaNDQ);
            // The key delete removes the first link and the condition delete the second.
            ND_QuyenBO.DeleteND_QuyenByCondition("MaND = " + nd.MaND);
            Assert.Empty(ND_QuyenBO.SelectByCondition("MaND = " + nd.MaND, ""));

            QuyenBO.DeleteQuyen(q.MaQuyen);
            Assert.Equal(0, QuyenBO.GetQuyen(q.MaQuyen).MaQuyen);
            // q2 is the only right left under the module and is removed by the condition delete.
            QuyenBO.DeleteQuyenByCondition("MaModule = " + m.MaModule);
            Assert.Empty(QuyenBO.SelectByCondition("MaModule = " + m.MaModule, ""));
        }

        [Fact]
        public void SelectAllTPNguoiDung_ListsEachCityOnce()
        {
            string tp = "TP " + U();
            NewUser(tp); NewUser(tp); NewUser("");
            // Two users share the new city and one has none. The list holds that city once, leaves
            // out the empty value, and has no two entries that are equal when case is ignored.
            DataTable t = GeneralDAL.SelectAllTPNguoiDung().Tables[0];
            List<string> cities = t.Rows.Cast<DataRow>().Select(r => (string)r["TP"]).ToList();
            Assert.Single(cities, c => c == tp);
            Assert.DoesNotContain("", cities);
            Assert.Equal(cities.Count, cities.Distinct(StringComparer.OrdinalIgnoreCase).Count());
        }

        // ------------------------------------------------------------ job 2: modules and locks
        [Fact]
        public void Module_ModuleLock_ModuleLockQuyen_Crud()
        {
            ModuleEntity m = ModuleBO.SaveModule(new ModuleEntity { TenModule = "M" + U(), MaNguoiTao = 1, MaNguoiSua = 1 });
            Assert.True(m.MaModule > 0);
            Assert.Equal(m.TenModule, ModuleBO.GetModule(m.MaModule).TenModule);
            m.TenModule = "M" + U(); m.MaNguoiSua = 8;
            // The update returns its NgaySua, and the stored row matches it along with the new
            // name and MaNguoiSua.
            DateTime sua = ModuleBO.SaveModule(m).NgaySua;
            ModuleEntity gm = ModuleBO.GetModule(m.MaModule);
            Assert.Equal(m.TenModule, gm.TenModule);
            Assert.Equal(8, gm.MaNguoiSua);
            Assert.Equal(sua, gm.NgaySua);
            Assert.Single(ModuleBO.SelectByCondition("TenModule = '" + m.TenModule + "'", "MaModule"));
            Assert.Equal(m.MaModule, ModuleBO.SelectTableByCondition("MaModule = " + m.MaModule, "").Tables[0].Rows[0]["MaModule"]);
            Assert.Contains(ModuleBO.SelectAll(), x => x.MaModule == m.MaModule);

            // Module locks are saved on their own; their rights are linked below through
            // ModuleLockQuyen.
            ModuleLockEntity ml = ModuleLockBO.SaveModuleLock(new ModuleLockEntity { TenModuleLock = "Khóa bán hàng " + U(), MaNguoiTao = 2 });
            Assert.True(ml.MaModuleLock > 0);
            ModuleLockEntity gml = ModuleLockBO.GetModuleLock(ml.MaModuleLock);
            Assert.Equal(ml.TenModuleLock, gml.TenModuleLock);
            Assert.Equal(ml.NgayTao, gml.NgayTao);
            gml.TenModuleLock = "Khóa nhập hàng " + U();
            ModuleLockBO.SaveModuleLock(gml);
            Assert.Equal(gml.TenModuleLock, ModuleLockBO.GetModuleLock(ml.MaModuleLock).TenModuleLock);
            Assert.Single(ModuleLockBO.SelectByCondition("TenModuleLock = '" + gml.TenModuleLock + "'", ""));
            Assert.Single(ModuleLockBO.SelectTableByCondition("MaModuleLock = " + ml.MaModuleLock, "TenModuleLock").Tables[0].Rows);
            Assert.Contains(ModuleLockBO.SelectAll(), x => x.MaModuleLock == ml.MaModuleLock);

            QuyenEntity q = QuyenBO.SaveQuyen(new QuyenEntity { TenQuyen = "Q" + U(), MaModule = m.MaModule });
            QuyenEntity q2 = QuyenBO.SaveQuyen(new QuyenEntity { TenQuyen = "Q" + U(), MaModule = m.MaModule });
            // Links the lock to the first right; the update later moves the link to the second
            // right.
            ModuleLockQuyenEntity mq = ModuleLockQuyenBO.SaveModuleLockQuyen(new ModuleLockQuyenEntity { MaModuleLock = ml.MaModuleLock, MaQuyen = q.MaQuyen, MaNguoiTao = 3 });
            Assert.True(mq.MaModuleLockQuyen > 0);
            ModuleLockQuyenEntity gmq = ModuleLockQuyenBO.GetModuleLockQuyen(mq.MaModuleLockQuyen);
            Assert.Equal(ml.MaModuleLock, gmq.MaModuleLock);
            Assert.Equal(q.MaQuyen, gmq.MaQuyen);
            Assert.Equal(mq.NgayTao, gmq.NgayTao);
            gmq.MaQuyen = q2.MaQuyen;
            ModuleLockQuyenBO.SaveModuleLockQuyen(gmq);
            Assert.Equal(q2.MaQuyen, ModuleLockQuyenBO.GetModuleLockQuyen(mq.MaModuleLockQuyen).MaQuyen);
            // A second link to the first right; ordered by MaQuyen, the lock lists q then q2.
            ModuleLockQuyenBO.SaveModuleLockQuyen(new ModuleLockQuyenEntity { MaModuleLock = ml.MaModuleLock, MaQuyen = q.MaQuyen });
            Assert.Equal(new[] { q.MaQuyen, q2.MaQuyen },
                ModuleLockQuyenBO.SelectByCondition("MaModuleLock = " + ml.MaModuleLock, "MaQuyen").Select(x => x.MaQuyen).ToArray());
            Assert.Equal(2, ModuleLockQuyenBO.SelectTableByCondition("MaModuleLock = " + ml.MaModuleLock, "").Tables[0].Rows.Count);
            Assert.Contains(ModuleLockQuyenBO.SelectAll(), x => x.MaModuleLockQuyen == mq.MaModuleLockQuyen);
            ModuleLockQuyenBO.DeleteModuleLockQuyen(mq.MaModuleLockQuyen);
            Assert.Equal(0, ModuleLockQuyenBO.GetModuleLockQuyen(mq.MaModuleLockQuyen).MaModuleLockQuyen);
            // The condition delete removes the remaining link.
            ModuleLockQuyenBO.DeleteModuleLockQuyenByCondition("MaModuleLock = " + ml.MaModuleLock);
            Assert.Empty(ModuleLockQuyenBO.SelectByCondition("MaModuleLock = " + ml.MaModuleLock, ""));

            ModuleLockBO.DeleteModuleLock(ml.MaModuleLock);
            Assert.Equal(0, ModuleLockBO.GetModuleLock(ml.MaModuleLock).MaModuleLock);
            // A second lock, removed by a condition on its unique name.
            ModuleLockEntity ml2 = ModuleLockBO.SaveModuleLock(new ModuleLockEntity { TenModuleLock = "K" + U() });
            ModuleLockBO.DeleteModuleLockByCondition("TenModuleLock = '" + ml2.TenModuleLock + "'");
            Assert.Equal(0, ModuleLockBO.GetModuleLock(ml2.MaModuleLock).MaModuleLock);

            ModuleBO.DeleteModule(m.MaModule);
            Assert.Equal(0, ModuleBO.GetModule(m.MaModule).MaModule);
            // A second module, removed by a condition on its key.
            ModuleEntity m2 = ModuleBO.SaveModule(new ModuleEntity { TenModule = "M" + U() });
            ModuleBO.DeleteModuleByCondition("MaModule = " + m2.MaModule);
            Assert.Empty(ModuleBO.SelectByCondition("MaModule = " + m2.MaModule, ""));
        }

        [Fact]
        public void Lock_Crud_And_BaoVeData()
        {
            // Locks belong to a module lock, so one is made first.
            ModuleLockEntity ml = ModuleLockBO.SaveModuleLock(new ModuleLockEntity { TenModuleLock = "K" + U() });
            LockEntity lk = LockBO.SaveLock(new LockEntity
            {
                TenLock = "L" + U(), MaModuleLock = ml.MaModuleLock, TuNgay = new DateTime(2024, 1, 1),
                DenNgay = new DateTime(2024, 1, 31), Active = 1, MaNguoiTao = 2, MaNguoiSua = 2
            });
            Assert.True(lk.MaLock > 0);
            LockEntity g = LockBO.GetLock(lk.MaLock);
            Assert.Equal(lk.TenLock, g.TenLock);
            Assert.Equal(ml.MaModuleLock, g.MaModuleLock);
            Assert.Equal(new DateTime(2024, 1, 31), g.DenNgay);
            Assert.Equal(1, g.Active);
            Assert.Equal(lk.NgayTao, g.NgayTao);
            g.Active = 0; g.DenNgay = new DateTime(2024, 2, 29);
            // Turning the lock off and moving its end keeps the key and returns the new NgaySua.
            DateTime sua = LockBO.SaveLock(g).NgaySua;
            g = LockBO.GetLock(lk.MaLock);
            Assert.Equal(0, g.Active);
            Assert.Equal(new DateTime(2024, 2, 29), g.DenNgay);
            Assert.Equal(sua, g.NgaySua);
            LockEntity lk2 = LockBO.SaveLock(new LockEntity
            {
                TenLock = "L" + U(), MaModuleLock = ml.MaModuleLock, TuNgay = new DateTime(2023, 1, 1),
                DenNgay = new DateTime(2023, 12, 31), Active = 1
            });
            string cond = "MaModuleLock = " + ml.MaModuleLock;
            // lk2 has the earlier TuNgay, so it comes first; only lk2 is still active.
            Assert.Equal(new[] { lk2.MaLock, lk.MaLock }, LockBO.SelectByCondition(cond, "TuNgay").Select(x => x.MaLock).ToArray());
            Assert.Single(LockBO.SelectByCondition(cond + " AND Active = 1", ""));
            Assert.Equal(2, LockBO.SelectTableByCondition(cond, "").Tables[0].Rows.Count);
            Assert.Contains(LockBO.SelectAll(), x => x.MaLock == lk2.MaLock);

            // BaoVeData: every lock gets the period, Active stays as it was
            DateTime tu = new DateTime(2025, 3, 1), den = new DateTime(2025, 3, 31, 23, 59, 59);
            // The period end is read back with its time of day intact.
            GeneralDAL.BaoVeData(tu, den);
            foreach (LockEntity x in LockBO.SelectByCondition(cond, "MaLock"))
            {
                Assert.Equal(tu, x.TuNgay);
                Assert.Equal(den, x.DenNgay);
            }
            // Active is left as each lock had it: 0 for lk and 1 for lk2.
            Assert.Equal(0, LockBO.GetLock(lk.MaLock).Active);
            Assert.Equal(1, LockBO.GetLock(lk2.MaLock).Active);
            // This check covers every lock in the table, not just this test's two.
            Assert.DoesNotContain(LockBO.SelectAll(), x => x.TuNgay != tu || x.DenNgay != den);

            LockBO.DeleteLock(lk.MaLock);
            Assert.Equal(0, LockBO.GetLock(lk.MaLock).MaLock);
            // lk2 is removed by a condition on the module lock.
            LockBO.DeleteLockByCondition(cond);
            Assert.Empty(LockBO.SelectByCondition(cond, ""));
        }

        // ------------------------------------------------------------ job 3: action log
        [Fact]
        public void Log_Crud()
        {
            // A user of its own, so the condition on NguoiDung sees only this test's entries.
            int who = NewUser().MaND;
            LogEntity lg = LogBO.SaveLog(new LogEntity
            {
                Ngay = new DateTime(2024, 6, 1, 8, 30, 0), NguoiDung = who, IP = "10.0.0.1", Action = "Test", DienGiai = "@A=1;@B=x"
            });
            Assert.True(lg.MaLogs > 0);
            LogEntity g = LogBO.GetLog(lg.MaLogs);
            Assert.Equal(new DateTime(2024, 6, 1, 8, 30, 0), g.Ngay);
            Assert.Equal(who, g.NguoiDung);
            Assert.Equal("10.0.0.1", g.IP);
            Assert.Equal("@A=1;@B=x", g.DienGiai);
            // A 4000-character DienGiai is stored and read back whole, and the update keeps
            // MaLogs.
            g.Action = "Test2"; g.DienGiai = new string('x', 4000);
            Assert.Equal(lg.MaLogs, LogBO.SaveLog(g).MaLogs);
            g = LogBO.GetLog(lg.MaLogs);
            Assert.Equal("Test2", g.Action);
            Assert.Equal(4000, g.DienGiai.Length);
            LogBO.SaveLog(new LogEntity { Ngay = new DateTime(2024, 6, 2), NguoiDung = who, Action = "Test3" });
            // Ordered by Ngay descending, the later Test3 entry comes before Test2.
            Assert.Equal(new[] { "Test3", "Test2" }, LogBO.SelectByCondition("NguoiDung = " + who, "Ngay DESC").Select(x => x.Action).ToArray());
            Assert.Equal(2, LogBO.SelectTableByCondition("NguoiDung = " + who, "").Tables[0].Rows.Count);
            Assert.Contains(LogBO.SelectAll(), x => x.MaLogs == lg.MaLogs);
            LogBO.DeleteLog(lg.MaLogs);
            Assert.Equal(0, LogBO.GetLog(lg.MaLogs).MaLogs);
            LogBO.DeleteLogByCondition("NguoiDung = " + who);
            Assert.Empty(LogBO.SelectByCondition("NguoiDung = " + who, ""));
        }

        // An empty (or null) where text lists every row, ordered by the order text when one is given.
        [Fact]
        public void EmptyWhere_ListsEveryRow_PricesCurrenciesRightsLog()
        {
            // A right link and a log entry are saved so that these tables have at least one row to
            // compare.
            NguoiDungEntity nd = NewUser();
            ND_QuyenBO.SaveND_Quyen(new ND_QuyenEntity { MaND = nd.MaND, MaQuyen = QuyenBO.SaveQuyen(new QuyenEntity { TenQuyen = "Q" + U() }).MaQuyen });
            LogBO.SaveLog(new LogEntity { Ngay = DateTime.Now, NguoiDung = nd.MaND, Action = "Test" });

            // With an empty where text, the prices ordered by MaGia match every key from
            // SelectAll, sorted.
            Assert.Equal(GiaBO.SelectAll().Select(x => x.MaGia).OrderBy(x => x), GiaBO.SelectByCondition("", "MaGia").Select(x => x.MaGia));
            // Null where and order texts also return every row.
            Assert.Equal(GiaBO.SelectAll().Count, GiaBO.SelectTableByCondition(null, null).Tables[0].Rows.Count);
            // The first two currencies by key are VND and USD.
            Assert.Equal(new[] { "VND", "USD" }, TienTeBO.SelectByCondition(string.Empty, "MaTienTe").Select(x => x.TenTienTe).Take(2));
            Assert.Equal(TienTeBO.SelectAll().Count, TienTeBO.SelectTableByCondition(string.Empty, "").Tables[0].Rows.Count);
            // For right links and log entries, both list forms with an empty where text return as
            // many rows as SelectAll.
            Assert.Equal(ND_QuyenBO.SelectAll().Count, ND_QuyenBO.SelectByCondition(string.Empty, "MaNDQ").Count);
            Assert.Equal(ND_QuyenBO.SelectAll().Count, ND_QuyenBO.SelectTableByCondition(string.Empty, "").Tables[0].Rows.Count);
            Assert.Equal(LogBO.SelectAll().Count, LogBO.SelectByCondition(string.Empty, "Ngay").Count);
            Assert.Equal(LogBO.SelectAll().Count, LogBO.SelectTableByCondition(string.Empty, string.Empty).Tables[0].Rows.Count);
        }

        [Fact]
        public void WriteLog_ThroughSqlHelper()
        {
            NguoiDungEntity nd = NewUser();
            string cond = "NguoiDung = " + nd.MaND;
            string ten = "M" + U();
            try
            {
                // signed in: one save leaves one row with the action and the @name=value list
                // (outputs are still empty when the call is logged)
                LogBO.NguoiDung = nd;
                ModuleEntity m = ModuleBO.SaveModule(new ModuleEntity { TenModule = ten, MaNguoiTao = 7, MaNguoiSua = 8 });
                LogBO.NguoiDung = null;
                IList<LogEntity> logs = LogBO.SelectByCondition(cond, "MaLogs");
                Assert.Single(logs);
                Assert.Equal("InsertModule", logs[0].Action);
                // The entry holds the procedure name as Action and each parameter as @name=value,
                // joined by semicolons in parameter order; the IP is empty.
                Assert.Equal("@TenModule=" + ten + ";@MaNguoiTao=7;@NgayTao=;@MaNguoiSua=8;@NgaySua=;@MaModule=", logs[0].DienGiai);
                Assert.Equal("", logs[0].IP);
                // Ngay is the time of the call and must be within five minutes of now.
                Assert.True(Math.Abs((DateTime.Now - logs[0].Ngay).TotalMinutes) < 5);

                // not signed in: nothing is logged
                ModuleBO.SaveModule(m);
                ModuleBO.DeleteModule(m.MaModule);
                // Still only the one row from the insert.
                Assert.Single(LogBO.SelectByCondition(cond, ""));

                // signed in: an update and a call with no parameters; text commands are not logged
                LogBO.NguoiDung = nd;
                ModuleBO.SaveModule(new ModuleEntity { MaModule = m.MaModule, TenModule = ten });
                ModuleBO.SelectAll();
                GeneralDAL.GetConfigurationPhieuBH(nd.MaND);
                LogBO.NguoiDung = null;
                logs = LogBO.SelectByCondition(cond, "MaLogs");
                // The update and the select with no parameters each add a row; the GeneralDAL call
                // adds none.
                Assert.Equal(new[] { "InsertModule", "UpdateModule", "SelectModulesAll" }, logs.Select(x => x.Action).ToArray());
                // Only the start is checked: for an update the key comes first, then the name.
                Assert.StartsWith("@MaModule=" + m.MaModule + ";@TenModule=" + ten + ";", logs[1].DienGiai);
                // A call with no parameters logs an empty DienGiai.
                Assert.Equal("", logs[2].DienGiai);

                // usp_InsertLog never logs itself: saving a log entry while signed in adds just that entry
                LogBO.NguoiDung = nd;
                LogBO.SaveLog(new LogEntity { Ngay = DateTime.Now, NguoiDung = nd.MaND, Action = "Manual" });
                LogBO.NguoiDung = null;
                // The three earlier rows plus the Manual entry make four.
                Assert.Equal(4, LogBO.SelectByCondition(cond, "").Count);

                // the call is logged before it runs, so a failing call still leaves its row
                LogBO.NguoiDung = nd;
                Assert.Throws<SqlException>(() => ModuleBO.SelectByCondition("NoSuchColumn = 1", ""));
                LogBO.NguoiDung = null;
                logs = LogBO.SelectByCondition(cond, "MaLogs DESC");
                // Newest first: the failed select left its row, with the where text and an empty
                // order text.
                Assert.Equal("SelectModulesDynamic", logs[0].Action);
                Assert.Equal("@WhereCondition=NoSuchColumn = 1;@OrderByExpression=", logs[0].DienGiai);
            }
            finally
            {
                // Cleared in finally so that a failed assert does not leave logging on for later
                // calls.
                LogBO.NguoiDung = null;
            }
        }

        // ------------------------------------------------------------ job 4: sales settings
        [Fact]
        public void ConfigPhieuBanHang_Crud()
        {
            int kho = KhoBO.SaveKho(new KhoEntity { TenKho = "K" + U() }).MaKho;
            int nd = NewUser().MaND, nd2 = NewUser().MaND;
            // Inserting a setting returns it with its new MaConfig.
            ConfigPhieuBanHangEntity c = ConfigPhieuBanHangBO.SaveConfigPhieuBanHang(new ConfigPhieuBanHangEntity { MaKho = kho, MaND = nd, Prefix = "A" });
            Assert.True(c.MaConfig > 0);
            ConfigPhieuBanHangEntity g = ConfigPhieuBanHangBO.GetConfigPhieuBanHang(c.MaConfig);
            Assert.Equal(kho, g.MaKho);
            Assert.Equal(nd, g.MaND);
            Assert.Equal("A", g.Prefix);
            g.Prefix = "B"; g.MaND = nd2;
            // Saving with the key set updates the row in place and returns the same key.
            Assert.Equal(c.MaConfig, ConfigPhieuBanHangBO.SaveConfigPhieuBanHang(g).MaConfig);
            g = ConfigPhieuBanHangBO.GetConfigPhieuBanHang(c.MaConfig);
            Assert.Equal("B", g.Prefix);
            Assert.Equal(nd2, g.MaND);
            ConfigPhieuBanHangBO.SaveConfigPhieuBanHang(new ConfigPhieuBanHangEntity { MaKho = kho, MaND = nd, Prefix = "C" });
            // A second setting for the warehouse; ordered by Prefix, the list gives B then C.
            Assert.Equal(new[] { "B", "C" }, ConfigPhieuBanHangBO.SelectByCondition("MaKho = " + kho, "Prefix").Select(x => x.Prefix).ToArray());
            Assert.Equal(2, ConfigPhieuBanHangBO.SelectTableByCondition("MaKho = " + kho, "").Tables[0].Rows.Count);
            Assert.Contains(ConfigPhieuBanHangBO.SelectAll(), x => x.MaConfig == c.MaConfig);
            ConfigPhieuBanHangBO.DeleteConfigPhieuBanHang(c.MaConfig);
            Assert.Equal(0, ConfigPhieuBanHangBO.GetConfigPhieuBanHang(c.MaConfig).MaConfig);
            // The condition delete removes the setting still on the warehouse.
            ConfigPhieuBanHangBO.DeleteConfigPhieuBanHangByCondition("MaKho = " + kho);
            Assert.Empty(ConfigPhieuBanHangBO.SelectByCondition("MaKho = " + kho, ""));
        }

        [Fact]
        public void ConfigurationPhieuBH_SaveGet_And_NguoiDungFromKho()
        {
            int kho1 = KhoBO.SaveKho(new KhoEntity { TenKho = "K" + U() }).MaKho;
            int kho2 = KhoBO.SaveKho(new KhoEntity { TenKho = "K" + U() }).MaKho;
            int nd = NewUser().MaND, nd2 = NewUser().MaND;

            // no setting yet
            Assert.Null(GeneralDAL.GetConfigurationPhieuBH(nd));
            Assert.Empty(GeneralDAL.GetNguoiDungFromKho(kho1).Tables[0].Rows);

            // first save inserts the user's row, VND by default
            GeneralDAL.SaveConfigurationPhieuBH(nd, kho1);
            DataRow r = GeneralDAL.GetConfigurationPhieuBH(nd);
            Assert.Equal(kho1, r["MaKho"]);
            Assert.Equal(nd, r["MaND"]);
            // MaConfig is kept to show that the later save reuses this row.
            long maConfig = (long)r["MaConfig"];
            DataTable t = GeneralDAL.GetNguoiDungFromKho(kho1).Tables[0];
            Assert.Single(t.Rows);
            Assert.Equal(nd, t.Rows[0]["MaND"]);
            Assert.Equal(BRAMETO.Common.Const.MaTienTeVND, t.Rows[0]["MaTienTe"]);

            // second save moves the same row to the other warehouse
            GeneralDAL.SaveConfigurationPhieuBH(nd, kho2);
            r = GeneralDAL.GetConfigurationPhieuBH(nd);
            Assert.Equal(maConfig, (long)r["MaConfig"]);
            Assert.Equal(kho2, r["MaKho"]);
            Assert.Single(ConfigPhieuBanHangBO.SelectByCondition("MaND = " + nd, ""));
            Assert.Empty(GeneralDAL.GetNguoiDungFromKho(kho1).Tables[0].Rows);

            // two users on one warehouse; other users untouched
            GeneralDAL.SaveConfigurationPhieuBH(nd2, kho2);
            Assert.Equal(new[] { nd, nd2 }, GeneralDAL.GetNguoiDungFromKho(kho2).Tables[0].Rows.Cast<DataRow>()
                .Select(x => (int)x["MaND"]).OrderBy(x => x).ToArray());
            Assert.Equal(kho2, GeneralDAL.GetConfigurationPhieuBH(nd)["MaKho"]);
        }
    }
}
