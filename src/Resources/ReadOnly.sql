-- Locks the company file read only: the licence row records that its user made the file read only and
-- holds the file checked out read only, which the data context's write guard reads. A file without a
-- licence row gets one. Run by CompanyFileManager.MarkAsReadOnly.
INSERT INTO "Licence" ("ProductCode", "ComplianceRegion", "VersionMajor", "VersionMinor", "DataFileId", "NextCheckDate", "MaxConcurrentUsers", "IsEducation", "UserActivatedReadOnly", "CheckedInOutReadOnly")
SELECT 0, 0, 0, 0, 0, '0001-01-01 00:00:00', 0, 0, 1, 1 WHERE NOT EXISTS (SELECT 1 FROM "Licence");
UPDATE "Licence" SET "UserActivatedReadOnly" = 1, "CheckedInOutReadOnly" = 1;
