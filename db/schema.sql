-- Consign schema for PostgreSQL. Names are unquoted (PostgreSQL folds them to lower case).
-- Safe to load twice.
SET client_min_messages = warning;

-- The tables of Consign's DataSets, with their columns

CREATE TABLE IF NOT EXISTS ConsItem (
    ConsItemID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    MID varchar,
    OID varchar,
    UN varchar,
    UCID varchar,
    UC varchar,
    AID varchar,
    AP varchar,
    SecID varchar,
    TNo varchar,
    CitCode varchar,
    ItName varchar,
    ItAliasName varchar,
    ItParentId varchar,
    Type smallint,
    UnitId varchar,
    TUnitId varchar,
    IsBatch smallint,
    ItNameK varchar
);

CREATE TABLE IF NOT EXISTS LogMast (
    LogMastId varchar PRIMARY KEY,
    TblName varchar,
    RecId varchar,
    Entry smallint,
    LogDt timestamp,
    LogDesc varchar
);

CREATE TABLE IF NOT EXISTS ConsRack (
    ConsRackID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    MID varchar,
    OID varchar,
    UN varchar,
    UCID varchar,
    UC varchar,
    AID varchar,
    AP varchar,
    SecID varchar,
    TNo varchar,
    Name varchar,
    Type smallint,
    ParentId varchar
);

CREATE TABLE IF NOT EXISTS ConsABillM (
    ConsABillMID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    MID varchar,
    OID varchar,
    UN varchar,
    UCID varchar,
    UC varchar,
    AID varchar,
    AP varchar,
    SecID varchar,
    TNo varchar,
    Dt timestamp,
    VcTypeId varchar,
    VcTypeSubId varchar,
    NomastId varchar,
    AcMastId varchar,
    AcHeadId varchar,
    AcSubId varchar,
    BillNo varchar,
    Pfix varchar,
    VcNo integer,
    Sfix varchar,
    RefNo varchar,
    NoEntryType smallint,
    Tm timestamp
);

CREATE TABLE IF NOT EXISTS ConsABillAdd (
    ConsABillAddID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    TNo varchar,
    ConsABillMId varchar,
    Name varchar,
    Remark varchar,
    ConsRackID varchar,
    TotQty numeric,
    TotTQty numeric,
    TotMkAmount numeric,
    TotRentAmt numeric
);

CREATE TABLE IF NOT EXISTS ConsRef_F (
    ConsRef_FID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    TNo varchar,
    ConsABillMId varchar,
    ConsItemId varchar,
    Qty numeric,
    UnitId varchar,
    TQty numeric,
    TUnitId varchar,
    Rate numeric,
    RatePer varchar,
    MKRate numeric,
    Dt timestamp,
    RefNo varchar,
    ConsRefMId varchar,
    MKAmount numeric,
    ConsRackId varchar,
    ABillNo varchar,
    RentAmt numeric,
    ABillDt timestamp,
    RentDays integer
);

CREATE TABLE IF NOT EXISTS ConsRefDet (
    ConsRefDetID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    TNo varchar,
    ConsABillMId varchar,
    ConsRefMId varchar,
    ConsRef_FId varchar,
    ConsItemId varchar,
    Dt timestamp,
    AcmastId varchar,
    AcHeadId varchar,
    AcSubId varchar,
    Qty numeric,
    UnitId varchar,
    TQty numeric,
    TUnitId varchar,
    Rate numeric,
    MKRate numeric,
    RatePer varchar,
    PurchQty numeric,
    SalesQty numeric,
    RefNo varchar,
    PurchTQty numeric,
    SalesTQty numeric,
    ConsRackId varchar,
    MkAmount numeric
);

CREATE TABLE IF NOT EXISTS ConsRefM (
    ConsRefMID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    MID varchar,
    OID varchar,
    UN varchar,
    UCID varchar,
    UC varchar,
    AID varchar,
    AP varchar,
    SecID varchar,
    TNo varchar,
    ConsABillMId varchar,
    AcMastId varchar,
    AcHeadId varchar,
    AcSubId varchar,
    ConsItemId varchar,
    Dt timestamp,
    VcTypeId varchar,
    VcTypeSubId varchar,
    TrackNo varchar,
    RefNo varchar,
    RefType smallint,
    ConsRefBaseId varchar
);

CREATE TABLE IF NOT EXISTS ConsABills (
    ConsABillsID varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    TNo varchar,
    ConsABillMId varchar,
    RefConsABillMId varchar,
    flag smallint,
    AcmastId varchar,
    AcSubId varchar
);

CREATE TABLE IF NOT EXISTS AllMast (
    AllMastId varchar PRIMARY KEY,
    R smallint,
    T smallint,
    SlNo integer,
    LocID varchar,
    EDt timestamp,
    PhID varchar,
    MID varchar,
    TNo varchar,
    Name varchar,
    NameK varchar,
    Pfix varchar,
    AllParentId varchar,
    AllActId varchar,
    AllSuperId varchar,
    EntityId varchar,
    NoMastId varchar,
    EntityType varchar,
    SecId varchar,
    AllGrpCode varchar,
    Remarks varchar,
    Type smallint
);

CREATE TABLE IF NOT EXISTS BillTypeSet (
    BillTypeSetId varchar PRIMARY KEY,
    AllMastId varchar,
    R smallint,
    AcmastId varchar,
    IsPrg smallint,
    AllowanySec smallint
);

CREATE TABLE IF NOT EXISTS TermMast (
    TermMastId varchar PRIMARY KEY,
    AllMastId varchar,
    Slno integer,
    AdjOrder integer
);

CREATE TABLE IF NOT EXISTS AllList (
    AllListId varchar PRIMARY KEY,
    AllMastId varchar,
    AllParentId varchar
);

-- The tables of the other modules that Consign reads, with the columns it uses

CREATE TABLE IF NOT EXISTS Loc (
    LocId varchar PRIMARY KEY,
    BrPfix varchar
);

CREATE TABLE IF NOT EXISTS NoMast (
    NoMastId varchar PRIMARY KEY,
    NoEntryType smallint
);

-- The last number taken of each series, per location and section
CREATE TABLE IF NOT EXISTS NoCounter (
    NoMastId varchar,
    LocId varchar,
    SecId varchar,
    LastNo integer,
    PRIMARY KEY (NoMastId, LocId, SecId)
);

CREATE TABLE IF NOT EXISTS Account (
    AcMastId varchar PRIMARY KEY,
    Account varchar,
    AccountK varchar,
    Pfix varchar,
    AcActId varchar
);

CREATE TABLE IF NOT EXISTS AcSub (
    AcMastId varchar PRIMARY KEY,
    AcParentId varchar,
    Account varchar,
    Name varchar,
    Pname varchar,
    Prelation varchar,
    DoorNo varchar,
    Add1 varchar,
    Add2 varchar,
    Add3 varchar,
    ResPhoneCode varchar,
    ResPhoneNo varchar,
    MobileNo varchar
);

CREATE TABLE IF NOT EXISTS AcSubK (
    AcMastId varchar,
    Lang varchar,
    PartyLang varchar,
    NameK varchar,
    PNameK varchar,
    SaluteK varchar,
    DoorNoK varchar,
    Add1K varchar,
    Add2K varchar,
    Add3K varchar,
    PostK varchar,
    PRIMARY KEY (AcMastId, Lang)
);

-- Live stock balance per reference, item, location, rack and party
CREATE OR REPLACE VIEW Trig_CurCons AS
SELECT ConsRefMId, ConsItemId, LocId, ConsRackId, AcmastId, AcSubId,
       SUM(PurchQty) - SUM(SalesQty) AS BalQty,
       SUM(PurchTQty) - SUM(SalesTQty) AS BalTQty
FROM ConsRefDet
WHERE R = 0 AND T = 0
GROUP BY ConsRefMId, ConsItemId, LocId, ConsRackId, AcmastId, AcSubId;

-- Live ConsRefDet rows with their item's name
CREATE OR REPLACE VIEW ConsRefDetAll AS
SELECT ConsRefDet.*, ConsItem.ItName
FROM ConsRefDet
INNER JOIN ConsItem ON ConsItem.ConsItemID = ConsRefDet.ConsItemId
WHERE ConsRefDet.R = 0 AND ConsRefDet.T = 0;
