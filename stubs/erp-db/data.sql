-- Sample data for the ERP stand-in: one company (SMAKEY 1) with one branch, three objects of two
-- customers, three employees, wages, invoices, purchase orders, timesheets and absences in 2026,
-- and the query and field definitions of QuateFen's views.
USE PUB;

INSERT INTO SOB VALUES (1,1,101,'Rathaus','Musterstadt',1,1,1,201,301), (1,1,102,'Schule Nord','Musterstadt',1,1,1,201,301), (1,1,103,'Klinik Süd','Beispielstadt',2,1,2,202,302);
INSERT INTO SOG VALUES (1,1,'Verwaltung'), (1,2,'Gesundheit');
INSERT INTO SSA VALUES (1,1,1,'Standort Mitte');
INSERT INTO TBL VALUES (1,'Bayern'), (2,'Hessen');
INSERT INTO SKU VALUES (1,1,201,'Stadt Musterstadt',1,1,1,1), (1,1,202,'Klinikverbund',1,2,1,1);
INSERT INTO TKB VALUES (1,1,'Öffentlich'), (1,2,'Gesundheit');
INSERT INTO TKG VALUES (1,1,'A-Kunden');
INSERT INTO TKT VALUES (1,1,'Süd');
INSERT INTO SPE VALUES (1,11,'Anna Adler','2020-01-01',NULL,1), (1,12,'Bernd Berg','2026-03-15',NULL,1), (1,13,'Clara Christ','2019-05-01','2026-10-31',1);
INSERT INTO SLK VALUES (1,1,'Unterhaltsreinigung'), (1,2,'Glasreinigung');
INSERT INTO TPK VALUES ('U','Urlaub'), ('K','Krankheit');
INSERT INTO ALA VALUES (1,'Grundlohn'), (2,'Zuschlag');
INSERT INTO SNL VALUES (1,1,'Niederlassung Mitte');
INSERT INTO TOB VALUES (1,'Büro'), (2,'Schule');
INSERT INTO TAR VALUES (1,'Herr'), (2,'Frau');

-- wages: minutes, rate, surcharge percent, quantity
INSERT INTO BLO VALUES
 (1,1,1,101,1,11,'UR',1,'Lohn','2026-03-02',1,480,15.00,0,0),
 (1,1,1,101,1,11,'UR',1,'Lohn','2026-03-03',1,240,15.00,0,0),
 (1,1,1,101,1,12,'UR',1,'Lohn','2026-03-16',1,480,14.00,0,0),
 (1,1,2,102,1,11,'UR',1,'Lohn','2026-04-01',1,360,15.00,0,0),
 (1,1,1,103,2,13,'GR',2,'Zuschlag','2026-04-02',1,120,20.00,125,0);

-- invoices (RKO_RECHNR 0: not printed yet) and their positions
INSERT INTO RKO VALUES (1,1,501,1,101,201,11,301,'2026-03-31',7001,'R'), (1,1,502,2,102,201,11,301,'2026-04-30',7002,'R'), (1,1,503,1,103,202,13,302,'2026-04-30',0,'R');
INSERT INTO RPZ VALUES (1,501,1,101,1,'UR',1,'1',20,400.00,0), (1,502,2,102,1,'UR',1,'1',6,150.00,0), (1,503,3,103,2,'GR',1,'1',2,100.00,10);

-- purchase orders
INSERT INTO TBS VALUES
 (1,301,'2026-01-01','2026-12-31','2025-12-15','BS Stadt 2026',1000.00,'K-100','Max','Amt','0711 1','','','amt@stadt.example',0,1,'A'),
 (1,302,'2026-01-01','2026-12-31','2025-12-20','BS Klinik 2026',500.00,'K-200','Eva','Heil','0711 2','','','eva@klinik.example',1,2,'A');

-- timesheets: shifts (hours and minutes from/to) and absences (TPKKEY)
INSERT INTO ESJ VALUES
 (1,801,101,201,301,11,'UR','2026-03-02','1',480,1,6,0,14,0,1,'D',1,1,1,1,''),
 (1,802,101,201,301,12,'UR','2026-03-16','2',300,1,17,30,22,30,1,'D',1,1,1,2,''),
 (1,803,103,202,0,13,'GR','2026-04-02','1',120,1,10,0,12,0,2,'D',1,1,1,3,''),
 (1,804,0,0,0,11,'','2026-04-06','1',480,0,0,0,0,0,1,'',1,1,1,4,'U'),
 (1,805,103,202,0,13,'','2026-04-07','1',240,0,0,0,0,0,2,'',1,1,1,5,'K');
-- the rating of timesheet 802 and the billing keys with their customer rates (key 901 for timesheet 803, which has no order of its own)
INSERT INTO BFA VALUES (1,802,101,'2026-03-16',20.00,'H',0,300,0);
INSERT INTO AAK VALUES (1,1,0,0,900,'UR',101,11,'2026-01-01',NULL,'A',''), (1,1,0,0,901,'GR',103,13,'2026-01-01','2026-12-31','A','');
INSERT INTO AAZ VALUES (1,900,'UR','2026-01-01',25.00,1,101), (1,901,'GR','2026-01-01',40.00,1,103);

-- target hours: Monday to Friday, 8 hours a day (parameter 803), the calendar of 2026 with two
-- holidays and no entry for the Tuesday after them, object target minutes, assignments of
-- employees to objects
INSERT INTO SPL VALUES (1,11,1,1,1,1,1,0,0,0,8.00,160.00), (1,12,1,1,1,1,1,0,0,0,8.00,160.00), (1,13,1,1,1,1,1,0,0,0,8.00,160.00);
INSERT INTO TPA VALUES (0,803,1), (0,960,0);
INSERT INTO KTK
 WITH RECURSIVE days(d) AS (SELECT DATE '2026-01-01' UNION ALL SELECT d + INTERVAL 1 DAY FROM days WHERE d < DATE '2026-12-31')
 SELECT 1, 0, 0, d, CASE WHEN d IN ('2026-04-03','2026-04-06') THEN 'F' WHEN DAYOFWEEK(d) IN (1,7) THEN 'W' ELSE 'A' END FROM days WHERE d <> '2026-04-07';
INSERT INTO SLP VALUES (1,101,'2026-03-01',6000,1,'Unterhaltsreinigung'), (1,101,'2026-03-15',3000,1,'Unterhaltsreinigung'), (1,102,'2026-04-01',1500,1,'Unterhaltsreinigung');
INSERT INTO DPO VALUES (1,1,101,11,'A'), (1,1,102,11,'A'), (1,1,103,13,'A');

-- the user's settings row: target hours between these dates
INSERT INTO REG VALUES ('ADMIN','pivotaufr.p','2026-03-01','2026-04-30',1);

-- the views: Typ 'A' asks for the period; SQL_Query holds the query, or for the views that
-- Mainform computes the company and branch fragments
INSERT INTO PIV_QUERY VALUES
 (1,'A','SELECT r.RKO_BUCHDAT, o.SOB_NAME1, z.RPZKEY, z.RPZ_SUMME AS ''Umsatz'' FROM PUB.RKO r JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY LEFT OUTER JOIN PUB.SOB o ON r.SMAKEY = o.SMAKEY AND r.SOBKEY = o.SOBKEY WHERE r.SMAKEY = 1 AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum)','Umsatz pro Objekt','',1,'ADMIN',1),
 (2,'A','= 1;= 1','Lohn Faktur Auswertung (Objektbezogen)','',1,'ADMIN',2),
 (3,'A','= 1;= 1','Lohn Faktur Auswertung (Kundenbezogen)','',1,'ADMIN',3),
 (4,'A','= 1;= 1','Lohn Faktur Auswertung einfach','',1,'ADMIN',4),
 (5,'A','SELECT e.SPEKEY, e.SOBKEY, e.SKUKEY, e.ESJ_DATUM, e.ESJ_VONSTD, e.ESJ_VONSTD AS ''Von-Stunden'', e.ESJ_VONMIN, e.ESJ_BISSTD, e.ESJ_BISMIN, e.SLKKEY, e.ESJ_DISKZ, e.SNLKEY_Heimat, e.SNLKEY_Einsatz, p.SPE_NAME1, o.SOB_NAME1, k.SKU_NAME1, s.SLK_BEZ, e.ESJ_Arbeitszeit, e.ESJ_SLKANFAKT AS ''Bewertet'', CONCAT(e.ESJ_VONSTD, '':'', LPAD(e.ESJ_VONMIN, 2, ''0'')) AS ''Uhrzeit'', 1 AS ''Anzahl'', e.ESJ_VONSTD AS ''Beginn'' FROM PUB.ESJ e LEFT OUTER JOIN PUB.SPE p ON e.SMAKEY = p.SMAKEY AND e.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.SOB o ON e.SMAKEY = o.SMAKEY AND e.SOBKEY = o.SOBKEY LEFT OUTER JOIN PUB.SKU k ON e.SMAKEY = k.SMAKEY AND e.SKUKEY = k.SKUKEY LEFT OUTER JOIN PUB.SLK s ON e.SMAKEY = s.SMAKEY AND e.SLKKEY = s.SLKKEY WHERE e.SMAKEY = 1 AND e.TPKKEY = '''' AND e.ESJ_DATUM >= TO_DATE(vondatum) AND e.ESJ_DATUM <= TO_DATE(bisdatum)','Anzahl Mitarbeiter pro Anfangs-Stunde','',1,'ADMIN',5),
 (6,'A','= 1','Bestellscheine','',1,'ADMIN',6),
 (7,'A','SELECT t.TOB_BEZ, l.SPEKEY, l.AAKKEY, l.BLO_AbrechnungsGruppe, l.BLO_DATUM, (l.BLO_MIN / 60) AS ''Ist-Stunden'', (l.BLO_BETR * l.BLO_MIN / 60) AS ''Ist-Betrag'', l.ALAKEY, l.SKSKEY, l.BLO_BETR AS ''Satz'', l.BLO_MENGE AS ''Tage / Menge'', l.BLO_ZUSPRZ AS ''Prozent'', p.SPE_NAME1, a.ALA_BEZ, l.SOBKEY, o.SOB_NAME1, o.SKUKEY, k.SKU_NAME1, l.SNLKEY, n.SNL_NAME, l.AAZ_NormalArbeitszeit, p.SPE_EINTRDAT, p.SPE_AUSTRDAT, p.TBLKEY FROM PUB.BLO l LEFT OUTER JOIN PUB.SPE p ON l.SMAKEY = p.SMAKEY AND l.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.TOB t ON l.TOBKEY = t.TOBKEY LEFT OUTER JOIN PUB.ALA a ON l.ALAKEY = a.ALAKEY LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SOBKEY = o.SOBKEY LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SKUKEY = k.SKUKEY LEFT OUTER JOIN PUB.SNL n ON l.SMAKEY = n.SMAKEY AND l.SNLKEY = n.SNLKEY WHERE l.SMAKEY = 1 AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum)','Lohnabrechnung gesamt mit Sollstunden','',1,'ADMIN',7),
 (8,'A','SELECT e.SPEKEY, e.SOBKEY, e.SKUKEY, e.ESJ_DATUM, e.SLKKEY, e.AAKKEY, e.SMAKEY_Heimat, e.SNLKEY_Heimat, e.SNLKEY_Einsatz, e.ESJ_STDNWNR, p.SPE_NAME1, o.SOB_NAME1, o.SOB_NAME2, k.SKU_NAME1, s.SLK_BEZ, e.ESJ_Arbeitszeit, e.TPKKEY, t.TPK_BEZ, (e.ESJ_Arbeitszeit / 60) AS ''Stunden'', 1 AS ''Anzahl'', e.ESJ_DISKZ AS ''Dispo-Kennz.'', e.ESJ_SLKANFAKT AS ''Bewertet'', CONCAT(e.ESJ_VONSTD, '':'', LPAD(e.ESJ_VONMIN, 2, ''0'')) AS ''Uhrzeit'' FROM PUB.ESJ e LEFT OUTER JOIN PUB.SPE p ON e.SMAKEY = p.SMAKEY AND e.SPEKEY = p.SPEKEY LEFT OUTER JOIN PUB.SOB o ON e.SMAKEY = o.SMAKEY AND e.SOBKEY = o.SOBKEY LEFT OUTER JOIN PUB.SKU k ON e.SMAKEY = k.SMAKEY AND e.SKUKEY = k.SKUKEY LEFT OUTER JOIN PUB.SLK s ON e.SMAKEY = s.SMAKEY AND e.SLKKEY = s.SLKKEY LEFT OUTER JOIN PUB.TPK t ON e.TPKKEY = t.TPKKEY WHERE e.SMAKEY = 1 AND e.TPKKEY <> '''' AND e.ESJ_DATUM >= TO_DATE(vondatum) AND e.ESJ_DATUM <= TO_DATE(bisdatum)','Abwesenheiten pro Objekt','',1,'ADMIN',8),
 (9,'A','SELECT p.SPE_NAME1, e.ESJ_DATUM, (e.ESJ_VONSTD * 60 + e.ESJ_VONMIN) AS ''VonZeit'', (e.ESJ_BISSTD * 60 + e.ESJ_BISMIN) AS ''BisZeit'' FROM PUB.ESJ e LEFT OUTER JOIN PUB.SPE p ON e.SMAKEY = p.SMAKEY AND e.SPEKEY = p.SPEKEY WHERE e.SMAKEY = 1 AND e.TPKKEY = '''' AND e.ESJ_DATUM >= TO_DATE(vondatum) AND e.ESJ_DATUM <= TO_DATE(bisdatum)','Zeitimport','',1,'ADMIN',9),
 (10,'A','SELECT o.SOB_NAME1 FROM PUB.SOB o','Interne Testansicht','',0,'ADMIN',10);

-- MariaDB's ODBC driver under Mono hands back a text with an 'Ø' one character short, so the
-- names of the two average rate fields carry one trailing space that the reading drops.
INSERT INTO PIV_Fields VALUES
 (1,'Row',0,'Objekt','Objekt','SOB_NAME1',''), (1,'Column',0,'Monat','Monat','RKO_BUCHDAT','DateMonth'),
 (1,'Data',0,'Umsatz','Umsatz','Umsatz','Decimal'), (1,'Data',1,'Positionen','Positionen','RPZKEY','Count'),
 (2,'Row',0,'Objekt','Objekt','SOB_NAME1',''), (2,'Column',0,'Jahr','Jahr','BLO_DATUM','DateYear'),
 (2,'Data',0,'Lohn Betrag','Lohn Betrag','Lohn Betrag','Decimal'), (2,'Data',1,'Faktur Betrag','Faktur Betrag','Faktur Betrag','Decimal'),
 (2,'Data',2,'Differenz Betrag','Differenz Betrag','Differenz Betrag','Decimal'), (2,'Data',3,'Lohn %','Lohn %','Lohn %','Percentage'),
 (2,'Data',4,'Lohn Ø-Satz ','Lohn Ø-Satz ','Lohn Ø-Satz ','CustomSummary'),
 (3,'Row',0,'Kunde','Kunde','SKU_NAME1',''), (3,'Data',0,'Lohn Betrag','Lohn Betrag','Lohn Betrag','Decimal'),
 (3,'Data',1,'Faktur Betrag','Faktur Betrag','Faktur Betrag','Decimal'), (3,'Data',2,'Differenz %','Differenz %','Differenz %','Percentage'),
 (3,'Data',3,'Faktur Ø-Satz ','Faktur Ø-Satz ','Faktur Ø-Satz ','CustomSummary'),
 (4,'Row',0,'Objekt','Objekt','SOB_NAME1',''), (4,'Column',0,'Schlüssel','Schlüssel','AAKKEY',''),
 (4,'Data',0,'Lohn Betrag','Lohn Betrag','Lohn Betrag','Decimal'), (4,'Data',1,'Faktur Betrag','Faktur Betrag','Faktur Betrag','Decimal'),
 (4,'Data',2,'Differenz Betrag','Differenz Betrag','Differenz Betrag','Decimal'),
 (5,'Row',0,'Tageszeit','Tageszeit','Von-Stunden','CustomGroup'), (5,'Row',1,'Stunde','Stunde','Von-Stunden',''),
 (5,'Data',0,'Mitarbeiter','Mitarbeiter','SPEKEY','Count'),
 (6,'Row',0,'Bestellschein','Bestellschein','TBS_Bez',''), (6,'Row',1,'Objekt','Objekt','SOB_NAME1',''),
 (6,'Data',0,'Auftragssumme','Auftragssumme','TBS_AuftrSumme','Decimal'), (6,'Data',1,'Rechnungen','Rechnungen','Rechnungsbetrag gesamt','Decimal'),
 (6,'Data',2,'ungebucht','ungebucht','ungebuchte Rechnungen','Decimal'), (6,'Data',3,'Differenz Zeile','Differenz Zeile','Differenz Zeile','Decimal'),
 (6,'Data',4,'Differenz Gesamt','Differenz Gesamt','Differenz Gesamt','Decimal'), (6,'Data',5,'Bewertet','Bewertet','Bewertete Summe','Decimal'),
 (6,'Data',6,'Geplant','Geplant','geplante Summe','Decimal'),
 (7,'Row',0,'Mitarbeiter','Mitarbeiter','SPE_NAME1',''), (7,'Column',0,'Monat','Monat','BLO_DATUM','DateMonth'),
 (7,'Data',0,'Ist-Stunden','Ist-Stunden','Ist-Stunden','Decimal'), (7,'Data',1,'Soll-Stunden','Soll-Stunden','Soll-Stunden','Decimal'),
 (7,'Data',2,'Soll-Ist','Soll-Ist','Differenz Soll-Ist','CustomSummary'),
 (8,'Row',0,'Objekt','Objekt','SOB_NAME1',''), (8,'Row',1,'Abwesenheit','Abwesenheit','TPK_BEZ',''),
 (8,'Data',0,'Stunden','Stunden','Stunden','Decimal'), (8,'Data',1,'Anzahl','Anzahl','Anzahl','Decimal'),
 (9,'Row',0,'Mitarbeiter','Mitarbeiter','SPE_NAME1',''), (9,'Row',1,'Datum','Datum','ESJ_DATUM','Date'),
 (9,'Data',0,'Von (Ist)','Von (Ist)','VonZeit','Time'), (9,'Data',1,'Bis (Ist)','Bis (Ist)','BisZeit','Time'),
 (10,'Row',0,'Objekt','Objekt','SOB_NAME1','');
