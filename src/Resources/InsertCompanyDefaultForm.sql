-- The form chosen for each kind of printed form in a new company file (CompanyDefaultForm: FormType, FormName).
-- Run by CompanyFileManager.InsertCompanyDefaultForm.
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (1, 'Service Invoice', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (2, 'Item Invoice', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (3, 'Professional Invoice', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (4, 'Time Billing Invoice', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (5, 'Miscellaneous Invoice', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (6, 'Service Purchase', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (7, 'Item Purchase', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (8, 'Professional Purchase', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (9, 'Miscellaneous Purchase', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (10, 'Statement', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (11, 'Remittance Advice', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (12, 'Receipt', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (13, 'Cheque', randomblob(8));
INSERT INTO "CompanyDefaultForm" ("FormType", "FormName", "ChangeCtr") VALUES (14, 'Pay Slip', randomblob(8));
