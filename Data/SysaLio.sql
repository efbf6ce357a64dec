-- Schema of Data\SysaLio.mdb. The OleDb stand-in (stubs/OleDb) makes the database file from this
-- script when it is missing. Jet DDL; one statement per ';' at a line end.

-- site (one row, downloaded from the centre) and its messages
CREATE TABLE xx_kdxx (id counter PRIMARY KEY, xxdm text(20), xxmc text(100), xxdz text(200), lxdh text(50), jkr text(50), zkg text(50), xxqhm text(50), ksks text(1), xzsq text(1), scsj text(1), lrks text(1), scks text(1), xzks text(1), xgsj text(50), yjpf text(1), ckcj text(1), zkzh text(1), csh text(1), msg Memo, xxmm text(50));
CREATE TABLE kd_msg (id INTEGER, rq text(50), msg Memo, rd text(2));
CREATE TABLE sys_netconn (HostIP text(100), Port text(10), Path text(200));
CREATE TABLE SYS_USER (yhid text(20), yhmm text(50));
INSERT INTO SYS_USER (yhid, yhmm) VALUES ('0001', '0001');

-- students, classes, candidates
CREATE TABLE xs_jbxx (xjh text(50), xxdm text(20), xm text(50), xb text(2), bh text(20), zp LONGBINARY);
CREATE TABLE xx_bj (bh text(20), bjmc text(50), xxdm text(20));
CREATE TABLE xs_ksxx (xjh text(50), zkzh text(50), xxdm text(20), ksh text(20), kch INTEGER, kcmc text(50), kc INTEGER, zwh text(20), sfpf text(1), kszt text(1), jsjm text(50), dlsj text(50), lksj text(50), yksj INTEGER, zxzt text(1));
CREATE TABLE xs_zkzcs (X1 INTEGER, X2 INTEGER, X3 INTEGER, X4 INTEGER);
INSERT INTO xs_zkzcs (X1, X2, X3, X4) VALUES (0, 0, 0, 0);
CREATE TABLE xs_dlzt (zkzh text(50));

-- exams, rooms, seats, sittings
CREATE TABLE KS_KSXX (KSH text(20), KSMC text(100), KSRQ DATETIME, JSRQ DATETIME, KSSJ INTEGER, CJFS text(1), MBID text(20), TKH text(20), DLFS text(1), ZFS DOUBLE, QYBZ text(1));
CREATE TABLE ks_kc (kch INTEGER, kcmc text(50), ps INTEGER, ls INTEGER, rs INTEGER);
CREATE TABLE ks_kcip (id counter PRIMARY KEY, kch INTEGER, zwh text(20), jsj text(50));
CREATE TABLE ks_kcsj (ksh text(20), kch INTEGER, kc INTEGER, kssj DATETIME, jssj DATETIME);

-- paper templates and papers
CREATE TABLE KS_SJMB (MBID text(20), MBMC text(100), TKH text(20), ZFS DOUBLE, MBLX text(1), ZSD text(50));
CREATE TABLE KS_SJCS (ID counter PRIMARY KEY, MBID text(20), TX text(1), NYD text(1), ZSD text(50), FS DOUBLE, SL INTEGER);
CREATE TABLE KS_SJ (SJH text(20), MBID text(20), TKH text(20), ZFS DOUBLE);
CREATE TABLE KS_SJXQ (SJH text(20), TX text(1), PTH INTEGER, GTH INTEGER, FS DOUBLE);
CREATE TABLE ks_paper (ExamneeID text(50), ExamID text(20), paper Memo, updatetime DATETIME);

-- scores
CREATE TABLE CJ_CJQD (ID counter PRIMARY KEY, ZKZH text(50), KSH text(20), XZT1 DOUBLE, XZT2 DOUBLE, TKT DOUBLE, PDT DOUBLE, CZT DOUBLE, YYT DOUBLE, ZF DOUBLE, DJ text(10), BZ text(200), PercentScore DOUBLE);

-- question banks: the list and the two built-in banks, made as QuestionGroupDataAccessAccess makes a bank
CREATE TABLE ST_TKXX (DM text(20), MC text(100));
INSERT INTO ST_TKXX (DM, MC) VALUES ('1', '系统题库');
INSERT INTO ST_TKXX (DM, MC) VALUES ('2', '用户题库');
CREATE TABLE [ST_TK_SYS] ([TH] counter PRIMARY KEY not null,[TMMS] Memo ,[XX1] text(200) null,[XX2] text(200),[XX3] text(200),[XX4] text(200),[TX] text(1),[ZSD] text(2),[NYD] text(1),[TP] text(200),[DA] text(200));
CREATE TABLE [ST_CZT_SYS] ([ID] counter PRIMARY KEY not null ,[TH] INTEGER ,[MS] Memo,[CZM] INTEGER ,[CS1] text(200),[CS2] text(200) ,[CS3] text(200) ,[CS4] text(200) ,[CS5] text(200) ,[CS6] text(200),[CS7] text(200),[CS8] text(200),[SFJF] INTEGER,CONSTRAINT [FK_ST_TK_SYS]  FOREIGN KEY (TH) REFERENCES  ST_TK_SYS  ON UPDATE CASCADE ON DELETE CASCADE);
CREATE TABLE [ST_TK_USER] ([TH] counter PRIMARY KEY not null,[TMMS] Memo ,[XX1] text(200) null,[XX2] text(200),[XX3] text(200),[XX4] text(200),[TX] text(1),[ZSD] text(2),[NYD] text(1),[TP] text(200),[DA] text(200));
CREATE TABLE [ST_CZT_USER] ([ID] counter PRIMARY KEY not null ,[TH] INTEGER ,[MS] Memo,[CZM] INTEGER ,[CS1] text(200),[CS2] text(200) ,[CS3] text(200) ,[CS4] text(200) ,[CS5] text(200) ,[CS6] text(200),[CS7] text(200),[CS8] text(200),[SFJF] INTEGER,CONSTRAINT [FK_ST_TK_USER]  FOREIGN KEY (TH) REFERENCES  ST_TK_USER  ON UPDATE CASCADE ON DELETE CASCADE);
