-- Schema of Data\Temp.mdb (answer papers kept as plain XML). The OleDb stand-in (stubs/OleDb) makes
-- the database file from this script when it is missing.
CREATE TABLE ks_paper (ExamneeID text(50), ExamID text(20), paper Memo, updatetime DATETIME);
