CREATE TABLE "Mata_Kuliah" ("Kode_mk" VARCHAR2(20), "Nama" VARCHAR2(100));
