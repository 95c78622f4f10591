-- The program's databases in their plainest working form: the tables, columns and keys that its
-- SQL reads and writes. Load it as the server's administrator: mariadb < schema.sql
CREATE DATABASE IF NOT EXISTS cs2002 CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS emr CHARACTER SET utf8mb4;
-- The month-table database, Global.Var.JinryoDB: WSREC.JinryoDir ("jinryo") + Saup ("01").
CREATE DATABASE IF NOT EXISTS jinryo01 CHARACTER SET utf8mb4;

USE cs2002;

CREATE TABLE IF NOT EXISTS member (
  user_id VARCHAR(20) NOT NULL PRIMARY KEY,
  user_pass VARCHAR(64) NOT NULL DEFAULT '',
  user_name VARCHAR(50) NOT NULL DEFAULT '',
  user_bu VARCHAR(10) NOT NULL DEFAULT '',
  user_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  user_part VARCHAR(10) NOT NULL DEFAULT '',
  user_lock VARCHAR(1) NOT NULL DEFAULT '0'
);

CREATE TABLE IF NOT EXISTS doctor (
  doctor_code VARCHAR(10) NOT NULL,
  doctor_ymd VARCHAR(8) NOT NULL,
  doctor_myung VARCHAR(50) NOT NULL DEFAULT '',
  PRIMARY KEY (doctor_code, doctor_ymd)
);

-- Patient register.
CREATE TABLE IF NOT EXISTS wj (
  wj_chart VARCHAR(20) NOT NULL PRIMARY KEY,
  wj_suname VARCHAR(50) NOT NULL DEFAULT '',
  wj_sex VARCHAR(1) NOT NULL DEFAULT '',
  wj_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  wj_birthday VARCHAR(8) NOT NULL DEFAULT '',
  wj_tel VARCHAR(20) NOT NULL DEFAULT '',
  wj_hptel VARCHAR(20) NOT NULL DEFAULT '',
  wj_lymd VARCHAR(8) NOT NULL DEFAULT ''
);

-- Insurance kind (yuhyung) history of a chart.
CREATE TABLE IF NOT EXISTS bh (
  bh_chart VARCHAR(20) NOT NULL,
  bh_chymd VARCHAR(8) NOT NULL,
  bh_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  PRIMARY KEY (bh_chart, bh_chymd)
);

-- Today's reception.
CREATE TABLE IF NOT EXISTS jd (
  jd_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  jd_chart VARCHAR(20) NOT NULL DEFAULT '',
  jd_ymd VARCHAR(8) NOT NULL DEFAULT '',
  jd_check VARCHAR(1) NOT NULL DEFAULT '',
  jd_etc1 VARCHAR(10) NOT NULL DEFAULT '',
  jd_boryu VARCHAR(1) NOT NULL DEFAULT '',
  jd_suname VARCHAR(50) NOT NULL DEFAULT '',
  jd_sex VARCHAR(1) NOT NULL DEFAULT '',
  jd_nai VARCHAR(10) NOT NULL DEFAULT '',
  jd_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  jd_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  KEY (jd_ymd)
);

-- Admissions, their insurance periods, and the ward/bed history.
CREATE TABLE IF NOT EXISTS it (
  it_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  it_chart VARCHAR(20) NOT NULL DEFAULT '',
  it_ibymd VARCHAR(8) NOT NULL DEFAULT '',
  it_gubun VARCHAR(1) NOT NULL DEFAULT '',
  it_teymd VARCHAR(8) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS ich (
  ch_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ch_itauto BIGINT NOT NULL DEFAULT 0,
  ch_chart VARCHAR(20) NOT NULL DEFAULT '',
  ch_saup VARCHAR(2) NOT NULL DEFAULT '',
  ch_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  ch_jabo VARCHAR(1) NOT NULL DEFAULT '',
  ch_startymd VARCHAR(8) NOT NULL DEFAULT '',
  ch_endymd VARCHAR(8) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS bsh (
  bsh_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  bsh_chart VARCHAR(20) NOT NULL DEFAULT '',
  bsh_ibymd VARCHAR(8) NOT NULL DEFAULT '',
  bsh_ymd VARCHAR(8) NOT NULL DEFAULT '',
  bsh_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  bsh_bscode VARCHAR(10) NOT NULL DEFAULT ''
);

-- The latest ward/bed entry of an admission on or before a date, as 'jinchal|bscode'.
CREATE OR REPLACE FUNCTION usf_bsh_latestdata(chart VARCHAR(20), ymd VARCHAR(8), ibymd VARCHAR(8))
RETURNS VARCHAR(100) READS SQL DATA
RETURN (SELECT CONCAT(bsh_jinchal, '|', bsh_bscode) FROM bsh
        WHERE bsh_chart = chart AND bsh_ibymd = ibymd AND bsh_ymd <= ymd
        ORDER BY bsh_ymd DESC, bsh_auto DESC LIMIT 1);

-- One part ('jinchal' or 'bscode') of a usf_bsh_latestdata value.
CREATE OR REPLACE FUNCTION usf_bsh_conv(name VARCHAR(20), data VARCHAR(100))
RETURNS VARCHAR(100) DETERMINISTIC
RETURN CASE name WHEN 'jinchal' THEN SUBSTRING_INDEX(data, '|', 1)
                 WHEN 'bscode' THEN SUBSTRING_INDEX(data, '|', -1) END;

-- Stations (bsb_index '1' rows).
CREATE TABLE IF NOT EXISTS bsbase (
  bsb_station VARCHAR(10) NOT NULL,
  bsb_index VARCHAR(1) NOT NULL,
  bsb_stationname VARCHAR(50) NOT NULL DEFAULT '',
  PRIMARY KEY (bsb_station, bsb_index)
);

CREATE TABLE IF NOT EXISTS baselist (
  bl_gubun VARCHAR(20) NOT NULL,
  bl_code VARCHAR(20) NOT NULL,
  bl_myung VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (bl_gubun, bl_code)
);

CREATE TABLE IF NOT EXISTS versionlist (
  vl_gubun VARCHAR(10) NOT NULL DEFAULT '',
  vl_version VARCHAR(20) NOT NULL,
  vl_date VARCHAR(8) NOT NULL DEFAULT '',
  PRIMARY KEY (vl_gubun, vl_version)
);

CREATE TABLE IF NOT EXISTS firstchart (
  fc_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  fc_saup VARCHAR(2) NOT NULL DEFAULT '',
  fc_chart VARCHAR(20) NOT NULL DEFAULT '',
  fc_suname VARCHAR(50) NOT NULL DEFAULT '',
  fc_weibgu VARCHAR(1) NOT NULL DEFAULT '',
  fc_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  fc_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  fc_fymd VARCHAR(8) NOT NULL DEFAULT '',
  fc_time VARCHAR(4) NOT NULL DEFAULT '',
  fc_sex VARCHAR(1) NOT NULL DEFAULT '',
  fc_age VARCHAR(3) NOT NULL DEFAULT '',
  fc_cc TEXT,
  fc_pi TEXT,
  fc_phx TEXT,
  fc_shx TEXT,
  fc_fhx TEXT,
  fc_ros TEXT,
  fc_plan TEXT
);

CREATE TABLE IF NOT EXISTS progressnote (
  prog_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  prog_chart VARCHAR(20) NOT NULL DEFAULT '',
  prog_weibgu VARCHAR(1) NOT NULL DEFAULT '',
  prog_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  prog_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  prog_ymd VARCHAR(8) NOT NULL DEFAULT '',
  prog_time VARCHAR(6) NOT NULL DEFAULT '',
  prog_rtf MEDIUMTEXT,
  prog_username VARCHAR(20) NOT NULL DEFAULT ''
);

-- Treatment history (modCommon.HistoryTableNameSeek).
CREATE TABLE IF NOT EXISTS dd (
  dd_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  dd_saup VARCHAR(2) NOT NULL DEFAULT '',
  dd_weibgu VARCHAR(1) NOT NULL DEFAULT '',
  dd_chart VARCHAR(20) NOT NULL DEFAULT '',
  dd_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  dd_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  dd_ymd VARCHAR(8) NOT NULL DEFAULT '',
  dd_dup INT NOT NULL DEFAULT 0,
  dd_chojae VARCHAR(1) NOT NULL DEFAULT '',
  dd_gubun VARCHAR(2) NOT NULL DEFAULT '',
  dd_code VARCHAR(20) NOT NULL DEFAULT '',
  dd_myung VARCHAR(100) NOT NULL DEFAULT '',
  dd_ilto VARCHAR(10) NOT NULL DEFAULT '',
  dd_haesu VARCHAR(10) NOT NULL DEFAULT '',
  dd_chongto VARCHAR(10) NOT NULL DEFAULT '',
  dd_yongbup VARCHAR(50) NOT NULL DEFAULT '',
  dd_gupyeo VARCHAR(1) NOT NULL DEFAULT '',
  dd_yewe VARCHAR(1) NOT NULL DEFAULT '',
  dd_chamgo VARCHAR(100) NOT NULL DEFAULT '',
  dd_mcode VARCHAR(20) NOT NULL DEFAULT '',
  dd_seq BIGINT NOT NULL DEFAULT 0,
  dd_mcseq BIGINT NOT NULL DEFAULT 0
);

-- Tests (gd03), their ordered items (ch03) and results (la03), for LaRepository.GetGumasList.
CREATE TABLE IF NOT EXISTS gd03 (
  gd_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  gd_saup VARCHAR(2) NOT NULL DEFAULT '',
  gd_weibgu VARCHAR(1) NOT NULL DEFAULT '',
  gd_chart VARCHAR(20) NOT NULL DEFAULT '',
  gd_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  gd_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  gd_ymd VARCHAR(8) NOT NULL DEFAULT '',
  gd_sebugubun VARCHAR(10) NOT NULL DEFAULT '',
  gd_chamgo VARCHAR(100) NOT NULL DEFAULT '',
  gd_sex VARCHAR(1) NOT NULL DEFAULT '',
  gd_nai VARCHAR(10) NOT NULL DEFAULT '',
  gd_dc VARCHAR(1) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS ch03 (
  ch_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ch_gdauto BIGINT NOT NULL DEFAULT 0,
  ch_chart VARCHAR(20) NOT NULL DEFAULT '',
  ch_ymd VARCHAR(8) NOT NULL DEFAULT '',
  ch_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  ch_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  ch_gubun VARCHAR(2) NOT NULL DEFAULT '',
  ch_sebugubun VARCHAR(10) NOT NULL DEFAULT '',
  ch_mcodegubun VARCHAR(1) NOT NULL DEFAULT '',
  ch_dup1 INT NOT NULL DEFAULT 0,
  ch_yscode VARCHAR(20) NOT NULL DEFAULT '',
  ch_myung VARCHAR(100) NOT NULL DEFAULT '',
  ch_chk VARCHAR(1) NOT NULL DEFAULT '',
  ch_dc VARCHAR(1) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS la03 (
  la_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  la_gdauto BIGINT NOT NULL DEFAULT 0,
  la_chauto BIGINT NOT NULL DEFAULT 0,
  la_dup INT NOT NULL DEFAULT 0,
  la_yscode VARCHAR(20) NOT NULL DEFAULT '',
  la_subcode VARCHAR(20) NOT NULL DEFAULT '',
  la_submyung VARCHAR(100) NOT NULL DEFAULT '',
  la_values VARCHAR(50) NOT NULL DEFAULT '',
  la_jungsang VARCHAR(100) NOT NULL DEFAULT '',
  la_danwi VARCHAR(20) NOT NULL DEFAULT '',
  la_dc VARCHAR(1) NOT NULL DEFAULT ''
);

USE emr;

CREATE TABLE IF NOT EXISTS tablet_patient (
  tp_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  tp_chart VARCHAR(20) NOT NULL DEFAULT '',
  tp_ymd VARCHAR(8) NOT NULL DEFAULT '',
  tp_kind VARCHAR(1) NOT NULL DEFAULT '',
  tp_inuser VARCHAR(20) NOT NULL DEFAULT '',
  tp_update VARCHAR(14) NOT NULL DEFAULT '',
  UNIQUE KEY (tp_chart, tp_ymd, tp_kind)
);

CREATE TABLE IF NOT EXISTS tablet_image (
  ti_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ti_tpauto BIGINT NOT NULL DEFAULT 0,
  ti_dup INT NOT NULL DEFAULT 0,
  ti_image LONGBLOB,
  UNIQUE KEY (ti_tpauto, ti_dup)
);

CREATE TABLE IF NOT EXISTS tablet_strokes (
  ts_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ts_id VARCHAR(20) NOT NULL DEFAULT '',
  ts_dup INT NOT NULL DEFAULT 0,
  ts_strokes LONGBLOB
);

-- Calls between the desk and a tablet: tc_to 0 is a call to the tablet, 1 the tablet's own.
CREATE TABLE IF NOT EXISTS tablet_call (
  tc_computer VARCHAR(50) NOT NULL,
  tc_to TINYINT NOT NULL,
  tc_chart VARCHAR(20) NOT NULL DEFAULT '',
  tc_ymd VARCHAR(8) NOT NULL DEFAULT '',
  tc_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  tc_jinchal VARCHAR(10) NOT NULL DEFAULT '',
  tc_date TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (tc_computer, tc_to)
);

CREATE TABLE IF NOT EXISTS tablet_chart_set (
  tcs_chart VARCHAR(20) NOT NULL PRIMARY KEY,
  tcs_firstex TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS mrform (
  mrf_code VARCHAR(20) NOT NULL PRIMARY KEY,
  mrf_name VARCHAR(100) NOT NULL DEFAULT ''
);

USE jinryo01;

-- The shape of the month tables jr{yyyyMM}, which the desk program makes in real use:
-- CREATE TABLE jr202401 LIKE jr000000.
CREATE TABLE IF NOT EXISTS jr000000 (
  jr_auto BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  jr_chart VARCHAR(20) NOT NULL DEFAULT '',
  jr_ymd VARCHAR(8) NOT NULL DEFAULT '',
  jr_weibgu VARCHAR(1) NOT NULL DEFAULT '',
  jr_dc VARCHAR(1) NOT NULL DEFAULT '',
  jr_suname VARCHAR(50) NOT NULL DEFAULT '',
  jr_sex VARCHAR(1) NOT NULL DEFAULT '',
  jr_age INT NOT NULL DEFAULT 0,
  jr_yuhyung VARCHAR(10) NOT NULL DEFAULT '',
  jr_jinchal VARCHAR(10) NOT NULL DEFAULT ''
);
