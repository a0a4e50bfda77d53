-- Takes a smart card provider (p_chrFieldName 'WebClientCSP', p_chrFieldValue its name) from the web
-- client's list (008 ManageWebClient.aspx). p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_DeleteWCConfigs;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_DeleteWCConfigs(
    IN p_chrFieldName  VARCHAR(100),
    IN p_chrFieldValue VARCHAR(4000),
    IN p_chrUpdater    VARCHAR(450),
    IN p_intLang       INT)
BEGIN
    DELETE FROM WebClientCSP WHERE p_chrFieldName LIKE 'WebClientCSP%' AND CSP = p_chrFieldValue;
END//
DELIMITER ;
