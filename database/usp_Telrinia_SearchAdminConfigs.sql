-- Administrator settings as FieldName, FieldValue rows with their language (LCID, 0 for every language), the
-- smart card providers as WebClientCSP0n (n their place); an empty or NULL filter matches every row. Second
-- result: the columns the resource list can show, as Value, Text (008 ResourceView). p_intLang is taken and
-- not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchAdminConfigs;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchAdminConfigs(
    IN p_chrFieldName  VARCHAR(100),
    IN p_chrFieldValue VARCHAR(4000),
    IN p_intLang       INT)
BEGIN
    SELECT FieldName, FieldValue, LCID
    FROM (SELECT FieldName, FieldValue, LCID FROM Configuration
          UNION ALL SELECT CONCAT('WebClientCSP0', Position), CSP, 0 FROM WebClientCSP) c
    WHERE (p_chrFieldName IS NULL OR p_chrFieldName = '' OR FieldName = p_chrFieldName)
      AND (p_chrFieldValue IS NULL OR p_chrFieldValue = '' OR FieldValue = p_chrFieldValue)
    ORDER BY FieldName, LCID;

    SELECT Value, Text FROM ResourceListColumns ORDER BY Value;
END//
DELIMITER ;
