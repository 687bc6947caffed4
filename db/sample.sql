-- The rows that other modules of the ERP own and Consign reads. Safe to load twice.

INSERT INTO Loc (LocId, BrPfix) VALUES ('LOC1', 'BR/') ON CONFLICT DO NOTHING;

-- An automatic (0) and a manual (1) number series
INSERT INTO NoMast (NoMastId, NoEntryType) VALUES ('NOAUTO', 0), ('NOMANUAL', 1) ON CONFLICT DO NOTHING;

-- A cash account and a party's control account
INSERT INTO Account (AcMastId, Account, AccountK, Pfix, AcActId) VALUES
    ('CASH', 'Cash', 'Cash', 'CA', '#ACACTCASH'),
    ('PARTIES', 'Consignors', 'Consignors', 'CN', '#ACACTPARTY')
ON CONFLICT DO NOTHING;

-- The party under the control account, with its name in the language of Settings.generalSetting.lang
INSERT INTO AcSub (AcMastId, AcParentId, Account, Name, Pname, Prelation, DoorNo, Add1, Add2, Add3,
                   ResPhoneCode, ResPhoneNo, MobileNo) VALUES
    ('PARTY1', 'PARTIES', 'CN001', 'Ravi Traders', 'Ravi', 'S/o', '12', 'Market Road', 'Ward 4', 'Kochi',
     '0484', '2345678', '9876543210')
ON CONFLICT DO NOTHING;
INSERT INTO AcSubK (AcMastId, Lang, PartyLang, NameK, PNameK, SaluteK, DoorNoK, Add1K, Add2K, Add3K, PostK) VALUES
    ('PARTY1', 'EN', NULL, 'Ravi Traders', 'Ravi', 'Mr', '12', 'Market Road', 'Ward 4', 'Kochi', 'Kochi')
ON CONFLICT DO NOTHING;

-- The consignment bill group, under which bill types are kept
INSERT INTO AllMast (AllMastId, R, T, SlNo, LocID, EDt, PhID, MID, TNo, Name, NameK, Pfix, AllParentId,
                     AllActId, AllSuperId, EntityId, NoMastId, EntityType, SecId, AllGrpCode, Remarks, Type) VALUES
    ('CNGROUP', 0, 0, 0, 'LOC1', '2026-01-01', 'PH1', 'ADMIN', '0', 'Consignment Bills', 'Consignment Bills', '',
     NULL, '#CN', 'CNGROUP', 'CN', NULL, NULL, NULL, '#CN', '', 1)
ON CONFLICT DO NOTHING;
