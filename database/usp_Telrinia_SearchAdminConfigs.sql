-- Administrator settings as FieldName, FieldValue rows; an empty or NULL filter matches every row.
-- p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_SearchAdminConfigs;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SearchAdminConfigs(
    IN p_chrFieldName  VARCHAR(100),
    IN p_chrFieldValue VARCHAR(4000),
    IN p_intLang       INT)
BEGIN
    SELECT FieldName, FieldValue
    FROM Configuration
    WHERE (p_chrFieldName IS NULL OR p_chrFieldName = '' OR FieldName = p_chrFieldName)
      AND (p_chrFieldValue IS NULL OR p_chrFieldValue = '' OR FieldValue = p_chrFieldValue)
    ORDER BY FieldName;
END//
DELIMITER ;
