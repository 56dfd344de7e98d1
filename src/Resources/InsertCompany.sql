-- Rows a new company file needs before it is first opened. Run by CompanyFileManager.InsertCompanySettings
-- after the schema is created; the company settings, preferences, accounts and tax codes are added
-- from the new-file settings by the other Insert methods. The company's details are entered later
-- through CompanyInfo.
INSERT INTO "CompanyInfo" ("RecordID", "ChangeCtr", "CompanyName", "TradingName") VALUES (1, randomblob(8), '', '');
