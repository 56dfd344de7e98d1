-- Locks the company file read only: the licence row records that its user made the file read only.
-- Run by CompanyFileManager.MarkAsReadOnly.
UPDATE "Licence" SET "UserActivatedReadOnly" = 1;
